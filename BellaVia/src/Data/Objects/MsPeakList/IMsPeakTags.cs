/*
 * Holds the tag for one peak, paired by index with IMsPeakList.Peaks; its only member is a
 * background flag.
 */
using System.Runtime.InteropServices;

namespace BellaVia.Data.Objects.MsPeakList
{
	[ComVisible(true)]
	public interface IMsPeakTags
	{
		bool BackgroundFlag { get; }
	}
}
