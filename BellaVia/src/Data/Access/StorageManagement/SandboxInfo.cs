/*
 * Unchanging record of one sandbox's Guid, parents, checkpoint flag, schema, metadata, data source
 * and type, set once by the constructor and read through getters. Schema may be null, as it is for
 * result sandboxes and for the infos built by Sandbox.Info.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System;

namespace BellaVia.Data.Access.StorageManagement {
  class SandboxInfo : ISandboxInfo {
    IDataSource m_DataSource;
    bool m_HasCheckpoint;
    BellaVia.Data.IMetadata m_Metadata;
    IList<Guid> m_Parents;
    Guid m_SandboxGuid;
    ISchemaBase m_Schema;
    SandboxType m_Type;

    public SandboxInfo(IDataSource dataSource, bool hasCheckpoint, BellaVia.Data.IMetadata metadata, IList<Guid> parents, Guid sandboxGuid, ISchemaBase schema, SandboxType type) {
      m_DataSource = dataSource;
      m_HasCheckpoint = hasCheckpoint;
      m_Metadata = metadata;
      m_Parents = parents;
      m_SandboxGuid = sandboxGuid;
      m_Schema = schema;
      m_Type = type;
    }

    public IDataSource DataSource { get { return m_DataSource; } }
    public bool HasCheckpoint { get { return m_HasCheckpoint; } }
    public BellaVia.Data.IMetadata Metadata { get { return m_Metadata; } }
    /// <summary>
    /// Wraps the stored list in a new read-only view on each read, so callers cannot add or remove
    /// parents, though later changes to the original list still show through; a null list makes
    /// this getter throw.
    /// </summary>
    public IList<Guid> Parents { get { return new ReadOnlyCollection<Guid>(m_Parents);} }
    public Guid SandboxGuid { get { return m_SandboxGuid; } }
    public ISchemaBase Schema { get { return m_Schema; } }
    public SandboxType Type { get { return m_Type; } }
  }
}
