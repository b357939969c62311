/*
 * Builds filesystem Sandbox objects and passes along the three factories it received, so every
 * sandbox creates its infos the same way. The constructor throws ArgumentNullException for any
 * null factory, so a missing dependency fails here rather than later, when a sandbox's Info is
 * first read.
 */
using System;
using BellaVia.Data.Access.StorageManagement.Internal;
using BellaVia.Data;

namespace BellaVia.Data.Access.StorageManagement.Filesystem {
  public class SandboxFactory : IFilesystemSandboxFactory {
    readonly IDataSourceFactory m_DataSourceFactory;
    readonly ISandboxInfoFactory m_SandboxInfoFactory;
    readonly IMetadataFactory m_MetadataFactory;

    public SandboxFactory(IDataSourceFactory dataSourceFatory, ISandboxInfoFactory sandboxInfoFactory, IMetadataFactory metadataFactory) {
      if(null == dataSourceFatory) {
        throw new ArgumentNullException(@"dataSourceFatory");
      }
      if(null == sandboxInfoFactory) {
        throw new ArgumentNullException(@"sandboxInfoFactory");
      }
      if(null == metadataFactory) {
        throw new ArgumentNullException(@"metadataFactory");
      }
      m_DataSourceFactory = dataSourceFatory;
      m_SandboxInfoFactory = sandboxInfoFactory;
      m_MetadataFactory = metadataFactory;
    }

    #region ISandboxFactoryFileSystem Members

    /// <summary>
    /// Does no checks of its own: the path is not tested for existence, and the Guid, flags and
    /// type are used exactly as given.
    /// </summary>
    public ISandbox Create(String path, Guid sandboxGuid, bool writable, bool hasCheckpoint, SandboxType type) {
      return new Sandbox(path, sandboxGuid, writable, hasCheckpoint, type, m_DataSourceFactory, m_MetadataFactory, m_SandboxInfoFactory);
    }
    #endregion
  }
}
