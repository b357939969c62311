using System;
using System.IO;

namespace BellaVia.Storage
{
    /// <summary>
    /// Factory for container streams.
    /// </summary>
    public interface IStreamFactory : IDisposable
    {
        /// <summary>
        /// The guid of the container these streams belong to.
        /// </summary>
        Guid ContainerGuid
        {
            get;
        }

        // Open a Read-Only stream.
        Stream CreateReadOnlyStream(uint streamID);

        // Open a Read-Write Stream or Create a new one.
        Stream CreateReadWriteStream(out uint streamID, out bool bCreateNew, Guid sandboxGuid);

        // Create a new stream to write the journal to.
        Stream CreateJournalWriteStream(uint streamID);

        // Close the journal write stream.
        void CommitJournalWriteStream(uint streamID);

        // Check if a journal stream is still open
        void CheckNoJournalStream(uint streamID);

        // Check if stream can be shrinked
        void CheckSizeForShrink(uint streamID);
    }
}
