/*
 * Creates, on each call, a new HashableRangeStreamImpl wrapping the given HashableStream.
 */
namespace BellaVia.Storage.Utilities
{
    public class HashableRangeStreamFactory : IHashableRangeStreamFactory
    {
        public HashableRangeStream Create(HashableStream stream)
        {
            return new HashableRangeStreamImpl(stream);
        }
    }
}
