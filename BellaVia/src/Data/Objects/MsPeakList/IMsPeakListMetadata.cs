/*
 * Holds the metadata common to all peak lists: the parent spectrum guid and an optional parent
 * mass, which is null when unset.
 */
using System;
using System.Runtime.InteropServices;

namespace BellaVia.Data.Objects.MsPeakList
{
	[ComVisible(true)]
	public interface IMsPeakListMetadata
	{
		Guid ParentSpectrumGuid { get; set; }
		Nullable<double> ParentMass { get; set; }
	}
}
