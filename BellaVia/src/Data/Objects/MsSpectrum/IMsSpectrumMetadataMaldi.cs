/*
 * MALDI spectrum metadata built on top of the shared integer codes. Unlike the ESI variant,
 * RetentionTime is nullable here, and every numeric field can be null to show that it is absent.
 * Dates, chip, spot, target and run identifiers, and user comments are free strings, and this
 * interface enforces no format on them.
 */
using System;
using System.Runtime.InteropServices;

namespace BellaVia.Data.Objects.MsSpectrum
{
	[ComVisible(true)]
	public interface IMsSpectrumMetadataMaldi : IMsSpectrumMetadata
	{
		Nullable<double> RetentionTime { get; set; }
		Nullable<int> ExpNo { get; set; }
		Nullable<int> ShotCount { get; set; }
		Nullable<int> LaserFocus { get; set; }
		Nullable<bool> IsCalibrant { get; set; }
		Nullable<double> LaserAtten { get; set; }
		Nullable<double> LaserRepRate { get; set; }
		Nullable<double> ParentMass { get; set; }
		string SpectrumType { get; set; }
		string DateTime { get; set; }
		string CalibDateTime { get; set; }
		string ChipNumber { get; set; }
		string SpotNumber { get; set; }
		string TargetId { get; set; }
		string RunId { get; set; }
		string AbsSampleCarrierPosition { get; set; }
		string UserComment1 { get; set; }
		string UserComment2 { get; set; }
	}
}
