/*
 * MALDI peak list metadata uses nullable counts and a nullable charge so that absent values show
 * as null. The program name, version, date and mass control list are kept as strings, and
 * RawSpectrumGuid links the peak list to its raw spectrum.
 */
using System;
using System.Runtime.InteropServices;

namespace BellaVia.Data.Objects.MsPeakList
{
	[ComVisible(true)]
	public interface IMsPeakListMetadataMaldi : IMsPeakListMetadata
	{
		Nullable<uint> CountOfAveragedSpectra { get; set; }
		string ProgramName { get; set; }
		string ProgramVersion { get; set; }
		string DateTime { get; set; }
		string MassControlListName { get; set; }
		Nullable<int> ParentCharge { get; set; }
		Guid RawSpectrumGuid { get; set; }
	}
}
