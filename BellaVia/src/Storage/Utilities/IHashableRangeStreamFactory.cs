/*
 * Wraps a HashableStream in a HashableRangeStream.
 */
namespace BellaVia.Storage.Utilities
{
	public interface IHashableRangeStreamFactory
	{
		HashableRangeStream Create(HashableStream stream);
	}
}
