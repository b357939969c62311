/*
 * Routes storage unit requests between two injected factories, one for the newer storage format
 * and one for the old filesystem format. Creation calls are forwarded by kind: old-format creation
 * goes to the filesystem factory and the others go to the storage factory. Open and CanOpen look
 * at the folder's files to decide. A folder with Storage.mcf_idx goes to the storage factory even
 * if old-format files are also present, because that test runs first.
 */
using System;
using System.Collections.Generic;
using System.IO;

using BellaVia.Data;


using BellaVia.Data.Access.StorageManagement.Properties;

namespace BellaVia.Data.Access.StorageManagement {
  public class StorageUnitFactory : IStorageUnitFactory {
    IStorageUnitFactory m_FactoryStorage;
    IStorageUnitFactory m_FactoryFilesystem;

    public StorageUnitFactory(IStorageUnitFactory factoryStorage, IStorageUnitFactory factoryFilesystem) {
      if(null == factoryStorage) {
        throw new ArgumentNullException(@"factoryStorage");
      }
      if(null == factoryFilesystem) {
        throw new ArgumentNullException(@"factoryFilesystem");
      }
      m_FactoryStorage = factoryStorage;
      m_FactoryFilesystem = factoryFilesystem;
    }

    #region IStorageUnitFactory Members

    public IStorageUnit CreateOldFileSystem(string path, string name) {
      return m_FactoryFilesystem.CreateOldFileSystem(path, name);
    }

    public IStorageUnit CreateStorage(Guid repository, IEnumerable<string> hierarchy, string name, IStorageUnitMetadata metadata) {
      return m_FactoryStorage.CreateStorage(repository, hierarchy, name, metadata);
    }

    public IStorageUnit CreateStorageFileSystem(string path, string name, IStorageUnitMetadata metadata) {
      return m_FactoryStorage.CreateStorageFileSystem(path, name, metadata);
    }

    /// <summary>
    /// Example: a folder holding only analysis.yep goes to the filesystem factory, and an existing
    /// folder with no recognised files throws ArgumentException naming path. For a missing folder,
    /// HasUntData lists the directory, so the exception comes from there.
    /// </summary>
    public IStorageUnit Open(string path, bool writable) {
      if(DataFormatHelper.HasMinosData(path)) {
        return m_FactoryStorage.Open(path, writable);
      }
      else if(DataFormatHelper.HasBafOrYepData(path) || DataFormatHelper.HasUntData(path)) {
        return m_FactoryFilesystem.Open(path, writable);
      }
      else {
        String message = String.Format(Resource.NoSupportedStorageUnit, path);
        throw new ArgumentException(message, @"path");
      }
    }

    /// <summary>
    /// Checks the directory first, so the file probes never run on a missing path; a folder with no
    /// recognised files returns false rather than throwing as Open does.
    /// </summary>
    public bool CanOpen(string path) {
      if(Directory.Exists(path)) {
        if(DataFormatHelper.HasMinosData(path)) {
          return m_FactoryStorage.CanOpen(path);
        }
        else if(DataFormatHelper.HasBafOrYepData(path) || DataFormatHelper.HasUntData(path)) {
          return m_FactoryFilesystem.CanOpen(path);
        }
      }
      return false;
    }
    #endregion
  }
}
