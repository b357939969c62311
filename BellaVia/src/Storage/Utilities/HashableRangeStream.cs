namespace BellaVia.Storage.Utilities
{
    /// <summary>
    /// Base class offering a <see cref="RangeStream"/> interface on a <see cref="HashableStream"/>.
    /// </summary>
    public abstract class HashableRangeStream : RangeStream
    {
        /// <summary>
        /// Calling StartHash will start adding up all reads and writes to its underlying stream until StopHash is called. 
        /// </summary>
        /// <seealso cref="StopHash"/>
        public abstract void StartHash();
        /// <summary>
        /// Calling StopHash will stop adding up all reads and writes to its underlying stream and return the hash. 
        /// </summary>
        /// <returns>The hash from all stuff read and written until now.</returns>
        public abstract byte[] StopHash();
    }
}
