/*
 * Creates and opens old-format filesystem storage units and gives each one the four factories it
 * received, after checking that none is null. CreateOldFileSystem is the only member that writes
 * to disk, making an empty folder named by path plus name. Open and CanOpen only build a unit over
 * an existing folder or test one, and both newer-format creation calls throw
 * NotSupportedException. The composite StorageUnitFactory routes old-format folders here.
 */
using System;
using System.Collections.Generic;
using System.IO;

using BellaVia.Data;
using BellaVia.Data.Access.StorageManagement.Filesystem.Properties;
using BellaVia.Data.Access.StorageManagement.Internal;

namespace BellaVia.Data.Access.StorageManagement.Filesystem {
  public class StorageUnitFactory : IStorageUnitFactory {
    readonly ISandboxInfoFactory m_SandboxInfoFactory;
    readonly IMetadataFactory m_MetadataFactory;
    readonly IDataSourceFactory m_DataSourceFactory;
    readonly IFilesystemSandboxFactory m_SandboxFactory;

    public StorageUnitFactory(ISandboxInfoFactory sandboxInfoFactory, IMetadataFactory metadataFactory, IDataSourceFactory dataSourceFactory, IFilesystemSandboxFactory sandboxFactory) {
      if(null == sandboxInfoFactory) {
        throw new ArgumentNullException(@"sandboxInfoFactory");
      }
      if(null == metadataFactory) {
        throw new ArgumentNullException(@"metadataFactory");
      }
      if(null == dataSourceFactory) {
        throw new ArgumentNullException(@"dataSourceFactory");
      }
      if(null == sandboxFactory) {
        throw new ArgumentNullException(@"sandboxFactory");
      }

      m_SandboxInfoFactory = sandboxInfoFactory;
      m_MetadataFactory = metadataFactory;
      m_DataSourceFactory = dataSourceFactory;
      m_SandboxFactory = sandboxFactory;
    }

    #region IStorageUnitFactory Members

    /// <summary>
    /// Throws if the combined folder already exists, so an existing storage is never reused; the
    /// new unit is writable and, being empty, lists the default raw MS and result sandboxes.
    /// </summary>
    public IStorageUnit CreateOldFileSystem(string path, string name) {
      String path2 = Path.Combine(path, name);
      if(Directory.Exists(path2)) {
        String message = String.Format(Resource.StorageAlreadyExists, path2);
        throw new InvalidOperationException(message);
      }
      Directory.CreateDirectory(path2);
      return new StorageUnit(path2, true, m_SandboxInfoFactory, m_MetadataFactory, m_DataSourceFactory, m_SandboxFactory);
    }

    public IStorageUnit CreateStorage(Guid repository, IEnumerable<string> hierarchy, string name, IStorageUnitMetadata metadata) {
      string message = String.Format(Resource.UnsupportedMethod, "CreateStorage");
      throw new NotSupportedException(message);
    }

    public IStorageUnit CreateStorageFileSystem(string path, string name, IStorageUnitMetadata metadata) {
      string message = String.Format(Resource.UnsupportedMethod, "CreateStorageFileSystem");
      throw new NotSupportedException(message);
    }

    /// <summary>
    /// Checks neither that the folder exists nor that it holds old-format data; the composite
    /// factory's Open does that before calling here.
    /// </summary>
    public IStorageUnit Open(string path, bool writable) {
      return new StorageUnit(path, writable, m_SandboxInfoFactory, m_MetadataFactory, m_DataSourceFactory, m_SandboxFactory);
    }

    /// <summary>
    /// Any existing directory counts, whatever it contains.
    /// </summary>
    public bool CanOpen(string path) {
      if(Directory.Exists(path)) {
        return true;
      }
      return false;
    }
    #endregion
  }
}
