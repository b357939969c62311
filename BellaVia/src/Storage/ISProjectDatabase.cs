using System;
using System.Collections.Generic;
using System.Data.SQLite;
using BellaVia.Data;
using BellaVia.DataManagement.Utilities;

namespace BellaVia.Storage
{
    /// <summary>
    /// Interface for internal database of a project.
    /// </summary>
    public interface ISProjectDatabase : IDisposable
    {
        // Setup tables.
        void CreateTablesV1();
        /// <summary>
        /// The V1 and V2 table sets set up the schema; GetProjectDbVersion tells which version the
        /// database holds.
        /// </summary>
        void CreateTablesV2();

        // Transactions
        void StartTransaction();
        /// <summary>
        /// Commit and rollback both expect a transaction that StartTransaction opened;
        /// HasOpenTransaction tells whether one exists.
        /// </summary>
        void CommitTransaction();
        void RollbackTransaction();
        bool HasOpenTransaction
        {
            get;
        }

        // Project Guid
        Guid GetProjectGuid();
        /// <summary>
        /// The project guid is stored once when the project database is created.
        /// </summary>
        void InsertProjectGuid(Guid projectGuid);

        // Project database version.
        int GetProjectDbVersion();

        // Gets all metadata grouped as a KeyValuePair < permanentName, displayName > that can be attached to objects.
        Dictionary<long, KeyValuePair<string, string>> GetAllMetadataStrings();

        // Gets or sets metadata to a (sandbox)guid.
        IMetadata GetMetadata(Guid guid);
        void AddMetadata(Guid guid, IMetadata metadata);

        // Checks if Metadata exists by permanent name and returns MetadataId.
        bool HasMetadataId(out Int64 metadataId, string permanentName);

        // Inserts new MetadataId to permanentName.
        void InsertMetadataId(string permanentName, string displayName);

        // Returns all root sandboxes
        List<Guid> GetRootSandboxes();

        // Returns all guids of all sandboxes.
        List<Guid> GetSandboxes();

        // Returns all guids of all sandboxes in combination with all their parents guids.
        Dictionary<Guid, IList<Guid>> GetSandboxesWithParents();

        // Returns all guids of all sandboxes in combination with the id of a datasource that can be gathered.
        IDictionary<Guid, long> GetSandboxesAndDataSources();

        // Returns the datasource id of passed sandbox.
        bool GetDataSourceIdForSandbox(out long dataSourceId, Guid sandboxGuid);

        // Get information about all deleted sandboxes.
        IDictionary<Guid, IDeletedSandboxInfo> GetDeletedSandboxes(IDeletedSandboxInfoFactoryInternal deleteInfoFactory);

        // Insert info of a new sandbox.
        void InsertSandboxInfo(Guid sandboxGuid, SandboxTypeValue sandboxType);

        // Adds child objects to parents.
        void AddSandboxParent(Int64 guidA, Int64 guidB, Guid parentGuid);

        // Remove references to a sandbox to delete it.
        void RemoveAllReferencesToSandbox(Guid sandbox);

        // Flags the given sandbox to be deleted and inserts meta data about it.
        void MarkSandboxDeleted(Guid sandboxGuid, IDeletedSandboxInfo deleteInfo);

        // Checks if given datasource is already registered.
        bool HasDataSource(out long dataSourceId, IDataSource datasource);

        // Gets a registered datasource.
        IDataSource GetDataSource(Int64 dataSourceId);

        // Insert datasource and return its id.
        void InsertDataSource(IDataSource datasource);

        // Associates a datasource to a sandbox.
        void InsertSandboxDatasource(Guid sandboxGuid, Int64 dataSourceId);

        // Gets a sandbox associated to an alias
        Guid GetTipSandbox(string identification);

        // Checks if alias is associated to a sandbox
        bool HasTipSandbox(string identification);

        // Gets all aliases
        IDictionary<string, Guid> RetrieveAllTipSandboxes();

        // Creates an alias for a given sandbox if necessary.
        void SetTipSandbox(string identification, Guid sandboxGuid);
    }
}
