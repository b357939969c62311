/*
 * ESI peak list metadata adds a retention time that cannot be null.
 */
using System.Runtime.InteropServices;

namespace BellaVia.Data.Objects.MsPeakList
{
	[ComVisible(true)]
	public interface IMsPeakListMetadataEsi : IMsPeakListMetadata
	{
		double RetentionTime { get; set; }
	}
}
