/*
 * Builds one process-wide set of data-access factories in static fields and hands them out through
 * IFactory. The storage-unit factory is assembled last from two branches, storage and filesystem,
 * and takes several of the earlier singletons as arguments. Static initializers run top to bottom,
 * so the order of the fields below matters.
 */
using System.Runtime.InteropServices;

using BellaVia.Data;
using BellaVia.Data.Transfer;
using BellaVia.Data.Access;
using BellaVia.Data.Access.StorageManagement;
using BellaVia.Data.Access.StorageManagement.Storage;
using BellaVia.Data.Access.StorageManagement.Filesystem;
using BellaVia.Storage;
using IDataSourceFactory = BellaVia.Storage.IDataSourceFactory;
using BellaVia.Data.Schema;

namespace BellaVia.DataManagement  {
  [ComVisible(true)]
  public class Factory : IFactory {
    /// <summary>
    /// These fields are static, so every Factory instance, including one created through COM,
    /// returns the same objects.
    /// </summary>
    static private readonly ICountedSProjectFactory m_CountedProjectFactory = new CountedSProjectFactory();
    static private readonly ICountedSandboxFactory m_CountedSandboxFactory = new CountedSandboxFactory();
    static private readonly IDataSourceFactory m_DataSourceFactory = new BellaVia.Storage.DataSourceFactory();
    static private readonly IDeletedSandboxInfoFactory m_DeletedSandboxInfoFactory = new DeletedSandboxInfoFactory();
    static private readonly IMetadataFactory m_MetadataFactory = new MetadataFactory();
    static private readonly IDtoDeserializer m_DefaultDeserializer = GetDefaultDeserializer();
    static private readonly ISProjectFactory m_SProjectFactory = new SProjectFactory();
    static private readonly ISProjectInDotDDirectoryFactory m_SProjectDotDFactory = new ProjectInDotDDirectoryFactory();
    /// <summary>
    /// This must stay below the fields it consumes. GetStorageUnitFactory reads m_SProjectFactory,
    /// m_SProjectDotDFactory, m_CountedProjectFactory, m_DataSourceFactory and m_MetadataFactory.
    /// If this line moved above any of them, it would pass null for that field.
    /// </summary>
    static private readonly IStorageUnitFactory m_StorageUnitFactory = GetStorageUnitFactory();

    static IStorageUnitFactory GetStorageUnitFactory() {
      return new BellaVia.Data.Access.StorageManagement.StorageUnitFactory(
        GetStorageUnitFactoryStorage(),
        GetStorageUnitFactoryFilesystem());
    }
    /// <summary>
    /// The storage branch gets the shared singletons. Each call also creates fresh
    /// StorageManagement DataSourceFactory and SandboxInfoFactory objects, which are separate from
    /// the Storage-namespace m_DataSourceFactory.
    /// </summary>
    static IStorageUnitFactory GetStorageUnitFactoryStorage() {
      var nivSandboxFactoryFs = GetSandboxFactoryFilesystem();
      var sandboxFactoryStorage = new BellaVia.Data.Access.StorageManagement.Storage.SandboxFactory( new BellaVia.Data.Access.StorageManagement.DataSourceFactory(), new BellaVia.Data.Access.StorageManagement.SandboxInfoFactory());
      return new BellaVia.Data.Access.StorageManagement.Storage.StorageUnitFactory(
        m_SProjectFactory,
        m_SProjectDotDFactory,
        m_CountedProjectFactory,
        m_DataSourceFactory,
        new BellaVia.Data.Access.StorageManagement.DataSourceFactory(),
        new BellaVia.Data.Access.StorageManagement.SandboxInfoFactory(),
        m_MetadataFactory,
        nivSandboxFactoryFs,
        sandboxFactoryStorage,
        new BellaVia.Data.Schema.SchemaFactory());
    }
    /// <summary>
    /// Reads m_MetadataFactory, so it must only run after that field is set. Each call returns a
    /// new instance, so the two branches hold separate filesystem sandbox factories.
    /// </summary>
    static BellaVia.Data.Access.StorageManagement.Filesystem.SandboxFactory GetSandboxFactoryFilesystem() {
      var nivSandboxFactoryFs = new BellaVia.Data.Access.StorageManagement.Filesystem.SandboxFactory(new BellaVia.Data.Access.StorageManagement.DataSourceFactory(), new BellaVia.Data.Access.StorageManagement.SandboxInfoFactory(), m_MetadataFactory);
      return nivSandboxFactoryFs;
    }
    static IStorageUnitFactory GetStorageUnitFactoryFilesystem() {

      return new BellaVia.Data.Access.StorageManagement.Filesystem.StorageUnitFactory(
        new BellaVia.Data.Access.StorageManagement.SandboxInfoFactory(),
        m_MetadataFactory,
        new BellaVia.Data.Access.StorageManagement.DataSourceFactory(),
        GetSandboxFactoryFilesystem());
    }
    static IDtoDeserializer GetDefaultDeserializer(){
      var res=new BellaVia.Data.Transfer.DefaultDtoDeserializer();
      return res;
    }

    #region IFactory Members

    /// <summary>
    /// Each getter returns the cached static object, so repeated reads return the same reference.
    /// </summary>
    public ICountedSProjectFactory CountedSProjectFactory {
      get { return m_CountedProjectFactory; }
    }

    public ICountedSandboxFactory CountedSandboxFactory {
      get { return m_CountedSandboxFactory; }
    }

    public IDataSourceFactory DataSourceFactory {
      get { return m_DataSourceFactory; }
    }

    public IDeletedSandboxInfoFactory DeletedSandboxInfoFactory {
      get { return m_DeletedSandboxInfoFactory; }
    }

    public IMetadataFactory MetadataFactory {
      get { return m_MetadataFactory; }
    }

    public ISProjectFactory SProjectFactory {
      get { return m_SProjectFactory; }
    }

    public ISProjectInDotDDirectoryFactory SProjectInDotDDirectoryFactory {
      get { return m_SProjectDotDFactory; }
    }

    public IStorageUnitFactory StorageUnitFactory {
      get { return m_StorageUnitFactory; }
    }

    #endregion
  }
}
