/*
 * Spectrum metadata shared by the ESI and MALDI variants, whose four fields are all integer codes.
 */
using System.Runtime.InteropServices;

namespace BellaVia.Data.Objects.MsSpectrum
{
	[ComVisible(true)]
	public interface IMsSpectrumMetadata
	{
		int Polarity { get; set; }
		int AcquisitionMode { get; set; }
		int ScanMode { get; set; }
		int MsLevel { get; set; }
	}
}
