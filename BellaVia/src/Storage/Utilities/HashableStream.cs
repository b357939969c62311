using System.IO;

namespace BellaVia.Storage.Utilities
{
    /// <summary>
    /// Base class offering a stream which caluclates the checksum over the stream content written to it.
    /// </summary>
    public abstract class HashableStream : Stream
    {
        /// <summary>
        /// Calling StartHash will start adding up all writes to its underlying stream until StopHash is called. 
        /// </summary>
        /// <seealso cref="StopHash"/>
        public abstract void StartHash();
        /// <summary>
        /// Calling StopHash will stop adding up all writes to its underlying stream and return the hash. 
        /// </summary>
        /// <returns>The hash from all stuff written until now.</returns>
        public abstract byte[] StopHash();
    }
}
