/*
 * Represents one sandbox of an old-format filesystem storage, keeping only the folder path,
 * sandbox Guid, flags and type it was constructed with and no open files or other resources. Info
 * builds a new sandbox info on every read, with an empty parent list, no schema, and metadata and
 * data source freshly taken from the injected factories, so two reads never return the same
 * object. Disposal only sets a flag, and the finalizer goes through the same guard. Path exposes
 * the folder to filesystem-specific callers.
 */
using System;
using System.Collections.Generic;
using BellaVia.Data.Access.StorageManagement.Internal;
using BellaVia.Data;

namespace BellaVia.Data.Access.StorageManagement.Filesystem {
  class Sandbox : ISandbox, ISandboxProviderFileSystem {
    bool m_AlreadyDisposed = false;

    readonly String m_Path;
    readonly Guid m_SandboxGuid;
    readonly bool m_Writable;
    readonly bool m_HasCheckpoint;
    readonly SandboxType m_SandboxType;
    readonly IDataSourceFactory m_DataSourceFactory;
    readonly IMetadataFactory m_MetadataFactory;
    readonly ISandboxInfoFactory m_SandboxInfoFactory;

    public Sandbox(String path, Guid sandboxGuid, bool writable, bool hasCheckpoint, SandboxType sandboxType, IDataSourceFactory dataSourceFactory, IMetadataFactory metadataFactory, ISandboxInfoFactory sandboxInfoFactory) {
      m_Path = path;
      m_SandboxGuid = sandboxGuid;
      m_Writable = writable;
      m_HasCheckpoint = hasCheckpoint;
      m_SandboxType = sandboxType;
      m_DataSourceFactory = dataSourceFactory;
      m_MetadataFactory = metadataFactory;
      m_SandboxInfoFactory = sandboxInfoFactory;
    }

    #region ISandbox Members

    public ISandboxInfo Info {
      get {
        // Schema is passed as null here, unlike the raw sandbox infos from
        // StorageUnit.ListSandboxes, which carry dummy schemas.
        ISandboxInfo r = m_SandboxInfoFactory.Create(m_SandboxGuid, new List<Guid>(), m_HasCheckpoint, m_MetadataFactory.Create(), null, m_DataSourceFactory.Create(), m_SandboxType);
        return r;
      }
    }

    public bool IsWritable { get { return m_Writable; } }

    #endregion

    #region IDisposable Members

    public void Dispose() {
      Dispose(true);
      GC.SuppressFinalize(this);
    }

    #endregion

    ~Sandbox() {
      Dispose(false);
    }

    protected virtual void Dispose(bool isDisposing) {
      // The guard makes a second Dispose call do nothing.
      if(m_AlreadyDisposed) { return; }
      m_AlreadyDisposed = true;
    }
    #region ISandboxProviderFileSystem Members

    public String Path {
      get { return m_Path;}
    }

    #endregion
  }
}
