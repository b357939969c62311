/*
 * Wraps a plain stream in a RangeStream.
 */
using System.IO;

namespace BellaVia.Storage.Utilities
{
	public interface IRangeStreamFactory
	{
		RangeStream Create(Stream stream);
	}
}
