/*
 * Reads and updates what the project database records about a sandbox, keyed by its guid: its
 * metadata, type, checkpoint state, and parent and child sandboxes.
 */
using System;
using System.Collections.Generic;
using BellaVia.Data;

namespace BellaVia.Storage
{
    /// <summary>
    /// Interface for sandbox information relative to the project database.
    /// </summary>
    public interface ISandboxInfoInProjectDatabase : IDisposable
    {
        IMetadata GetSandboxMetadata(Guid sandboxGuid);
        SandboxTypeValue GetSandboxType(Guid sandboxGuid);
        bool SandboxHasCheckpoint(Guid sandboxGuid);

        List<Guid> GetParentSandboxes(Guid sandboxGuid);

        List<Guid> GetChildSandboxes(Guid sandboxGuid);

        void UpdateCheckpointSandbox(Guid sandboxGuid);

        /// <summary>
        /// Adds metadata to the sandbox's existing record instead of replacing it.
        /// </summary>
        void AppendMetadata(Guid sandboxGuid, IMetadata metadata);
    }
}
