/*
 * Presents one old-format folder as a storage unit whose sandboxes are fixed Guids from
 * DataFormatHelper, not records read from disk. ListSandboxes checks which data files the folder
 * holds and reports the raw MS sandbox, the raw LC sandbox or both, or a default raw MS and result
 * pair when neither kind is found. OpenSandbox and CreateSandbox map those Guids back to sandbox
 * objects through the injected sandbox factory. Nothing changes after construction except the
 * disposed flag.
 */
using System;
using System.Collections.Generic;
using System.IO;

using BellaVia.Data;

using BellaVia.Data.Access.StorageManagement.Filesystem.Properties;
using BellaVia.Data.Access.StorageManagement.Internal;

namespace BellaVia.Data.Access.StorageManagement.Filesystem {
  public class StorageUnit : IStorageUnit {
    bool m_AlreadyDisposed = false;
    
    /// <summary>
    /// Folder of this storage; every sandbox this unit creates or opens receives this same path.
    /// </summary>
    readonly String m_Path;
    readonly bool m_Writable;
    readonly ISandboxInfoFactory m_SandboxInfoFactory;
    readonly IMetadataFactory m_MetadataFactory;
    readonly IDataSourceFactory m_DataSourceFactory;
    readonly IFilesystemSandboxFactory m_SandboxFactory;

    public StorageUnit(String path, bool writable, ISandboxInfoFactory sandboxInfoFactory, IMetadataFactory metadataFactory, IDataSourceFactory dataSourceFactory, IFilesystemSandboxFactory sandboxFactory) {
      m_Path = path;
      m_Writable = writable;
      m_SandboxInfoFactory = sandboxInfoFactory;
      m_MetadataFactory = metadataFactory;
      m_DataSourceFactory = dataSourceFactory;
      m_SandboxFactory = sandboxFactory;
    }

    #region IStorageProviderFileSystem Members

    /// <summary>
    /// Accepted only on a writable unit and only with an empty schema Guid; parents and dataSource
    /// are ignored. The result is always writable and without a checkpoint, and two calls with the
    /// same type yield sandboxes with the same Guid.
    /// </summary>
    public ISandbox CreateSandbox(IList<Guid> parents, Guid schemaGuid, IDataSource dataSource, SandboxType type) {
      if(!this.IsWritable) {
        String message = String.Format(Resource.NotWritable, m_Path);
        throw new InvalidOperationException(message);
      }
      if(Guid.Empty != schemaGuid) {
        String message = String.Format(Resource.SchemaGuidNotSupported, schemaGuid);
        throw new ArgumentException(message, "schemaGuid");
      }
      // RawData maps to OldSandboxRawMsGuid, and every other SandboxType maps to
      // OldSandboxResGuid; the LC Guid is never chosen here.
      Guid sgr = (SandboxType.RawData == type) ? DataFormatHelper.OldSandboxRawMsGuid : DataFormatHelper.OldSandboxResGuid;
      return m_SandboxFactory.Create(m_Path, sgr, true, false, type);
    }


    public ISandbox CreateSandboxByRef(Guid parent, Guid schema, IDataSource dataSource) {
      throw new NotSupportedException(Resource.CreateByRefNotSupported);
    }

    public Guid GetTipSandbox(string identification) {
      throw new NotSupportedException(Resource.TipSandboxNotSupported);
    }

    /// <summary>
    /// Always false, in line with RetrieveAllTipSandboxes returning an empty dictionary while
    /// GetTipSandbox and SetTipSandbox throw.
    /// </summary>
    public bool HasTipSandbox(string identification) {
      return false;
    }

    public bool IsWritable { get { return m_Writable; } }

    /// <summary>
    /// Builds a new list on each call from a fresh look at the folder; HasUntData lists the
    /// directory, so a missing folder makes this throw.
    /// </summary>
    public IList<ISandboxInfo> ListSandboxes() {
      List<ISandboxInfo> r = new List<ISandboxInfo>();
      bool hasBafOrYepData = DataFormatHelper.HasBafOrYepData(m_Path);
      bool hasUntData = DataFormatHelper.HasUntData(m_Path);

      // Example: a folder with analysis.baf and one .unt file yields two raw infos, MS first and
      // LC second, both with a checkpoint; a folder with only .unt files yields just the LC info.
      if(hasBafOrYepData || hasUntData) {
        if(hasBafOrYepData) {
          ISandboxInfo ai = m_SandboxInfoFactory.Create(DataFormatHelper.OldSandboxRawMsGuid, new List<Guid>(), true, m_MetadataFactory.Create(), new DummySchemaMs(),
            m_DataSourceFactory.Create(), SandboxType.RawData);
          r.Add(ai);
        }
        if(hasUntData) {
          ISandboxInfo ai = m_SandboxInfoFactory.Create(DataFormatHelper.OldSandboxRawLcGuid, new List<Guid>(), true, m_MetadataFactory.Create(), new DummySchemaLc(),
            m_DataSourceFactory.Create(), SandboxType.RawData);
          r.Add(ai);
        }
      }
      else {
        // With neither kind of file, as in the empty folder made by CreateOldFileSystem, the unit
        // reports a raw MS info with a checkpoint plus a result info with no checkpoint and no
        // schema.
        ISandboxInfo aim = m_SandboxInfoFactory.Create(DataFormatHelper.OldSandboxRawMsGuid, new List<Guid>(), true, m_MetadataFactory.Create(), new DummySchemaMs(),
            m_DataSourceFactory.Create(), SandboxType.RawData);
        r.Add(aim);
        ISandboxInfo air = m_SandboxInfoFactory.Create(DataFormatHelper.OldSandboxResGuid, new List<Guid>(), false, m_MetadataFactory.Create(), null,
          m_DataSourceFactory.Create(), SandboxType.ResultData);
        r.Add(air);
      }
      return r;
    }

    public IMethodHandling MethodHandling {
      get {
        throw new Exception("The method or operation is not implemented.");
      }
      set {
        throw new Exception("The method or operation is not implemented.");
      } 
    }

    /// <summary>
    /// Both raw Guids open as RawData and the result Guid opens as ResultData; any other Guid
    /// throws ArgumentException. The writable argument is passed on as given, and each returned
    /// sandbox reports no checkpoint.
    /// </summary>
    public ISandbox OpenSandbox(Guid sandboxGuid, bool writable) {
      if(DataFormatHelper.OldSandboxRawMsGuid == sandboxGuid || DataFormatHelper.OldSandboxRawLcGuid == sandboxGuid) {
        return m_SandboxFactory.Create(m_Path, sandboxGuid, writable, false, SandboxType.RawData);
      }
      else if(DataFormatHelper.OldSandboxResGuid == sandboxGuid) {
        return m_SandboxFactory.Create(m_Path, sandboxGuid, writable, false, SandboxType.ResultData);
      }
      else {
        string message = String.Format(Resource.UnsupportedSandbox, sandboxGuid);
        throw new ArgumentException(message, @"sandboxGuid");
      }
    }

    public IDictionary<String, Guid> RetrieveAllTipSandboxes() {
      return new Dictionary<String, Guid>();
    }

    public void SetTipSandbox(string identification, Guid sandboxGuid) {
      throw new NotSupportedException(Resource.TipSandboxNotSupported);
    }

    /// <summary>
    /// Every old-format unit reports this same fixed Guid, so the Guid does not identify a
    /// particular folder; StorageUnitString returns the path instead.
    /// </summary>
    public Guid StorageUnitGuid { get { return DataFormatHelper.OldStorageGuid; } }

    /// <summary>
    /// Asks the metadata factory on each read; the unit keeps no metadata of its own.
    /// </summary>
    public IMetadata StorageUnitMetadata { get { return m_MetadataFactory.Create(); } }

    public string StorageUnitString { get { return m_Path; } }
    #endregion

    #region IDisposable Members

    public void Dispose() {
      Dispose(true);
      GC.SuppressFinalize(this);
    }

    #endregion

    ~StorageUnit() {
      Dispose(false);
    }

    /// <summary>
    /// Holds no resources, so disposal only sets the flag, and isDisposing is not consulted.
    /// </summary>
    protected virtual void Dispose(bool isDisposing) {
      if(m_AlreadyDisposed) { return; }
      m_AlreadyDisposed = true;
    }
  }
}
