/*
 * A profile spectrum exposing its intensity array with the minimum and maximum intensity. The
 * compressor factory property has only a setter, so the object receives a factory but never hands
 * one back.
 */
using System.Runtime.InteropServices;
using BellaVia.Data.Compression;

namespace BellaVia.Data.Objects.MsSpectrum
{
	[ComVisible(true)]
	public interface IMsSpectrumProfile
	{
		double MinIntensity { get; }
		double MaxIntensity { get; }
		double[] Intensities { get; }

		ICompressorFactory CompressionFactory { set; }

		object TransformatorDto { get; set; }
	}
}
