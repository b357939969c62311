/*
 * Extends a peak with fit and shape measures. Every extra value is nullable, so a missing field
 * reads as null rather than zero. EMG and Gaussian masses appear next to the base Mass, and
 * PeakType is an integer code.
 */
using System;
using System.Runtime.InteropServices;

namespace BellaVia.Data.Objects.MsPeakList
{
	[ComVisible(true)]
	public interface IMsPeakSnap : IMsPeak
	{
		Nullable<double> BaselineHeight { get; }
		Nullable<double> ChiSquare { get; }
		Nullable<double> EndMass { get; }
		Nullable<double> Goodness { get; }
		Nullable<double> MassEmg { get; }
		Nullable<double> MassGaussian { get; }
		Nullable<double> PeakArea { get; }
		Nullable<int> PeakType { get; }
		Nullable<double> PeakWidth { get; }
		Nullable<double> Resolution { get; }
		Nullable<double> SigmaEmg { get; }
		Nullable<double> SignalToNoise { get; }
		Nullable<double> StartMass { get; }
		Nullable<double> TauEmg { get; }
	}
}
