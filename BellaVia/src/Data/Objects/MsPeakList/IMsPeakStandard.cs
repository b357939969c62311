/*
 * Holds the subset of IMsPeakSnap's optional measures, without the EMG, Gaussian, chi-square and
 * goodness values. Each is nullable, so null means the value was not recorded.
 */
using System;
using System.Runtime.InteropServices;

namespace BellaVia.Data.Objects.MsPeakList
{
	[ComVisible(true)]
	public interface IMsPeakStandard : IMsPeak
	{
		Nullable<double> BaselineHeight { get; }
		Nullable<double> EndMass { get; }
		Nullable<double> PeakArea { get; }
		Nullable<int> PeakType { get; }
		Nullable<double> PeakWidth { get; }
		Nullable<double> Resolution { get; }
		Nullable<double> SignalToNoise { get; }
		Nullable<double> StartMass { get; }
	}
}
