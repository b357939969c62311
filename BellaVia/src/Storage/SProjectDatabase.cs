/*
 * Gives one project's SQLite-backed store a typed API. It creates the schema, forwards transaction
 * control, and reads and writes the project guid, metadata ids, sandboxes with their parents and
 * data sources, named tip sandboxes and deletion records. Every member reaches the database
 * through the DatabaseCommon held by the shared reference m_srDatabaseCommon, which the
 * constructor takes a reference on and Dispose releases. Sandbox and project guids are split by
 * m_GuidHelper into two 64-bit values (guidA, guidB) before binding, and rebuilt from the same two
 * columns when read. Lookups that expect a single row read a second row only to detect duplicates,
 * logging and throwing InvalidOperationException when one appears.
 */
#region Using directives

using System;
using System.IO;
using System.Data;
using System.Data.Common;
using System.Data.SQLite;
using System.Globalization;
using System.Collections;
using System.Collections.Generic;

using Common.Logging;

using BellaVia.Data;
using BellaVia.Storage.Properties;
using BellaVia.Storage.Utilities;
using BellaVia.DataManagement.Utilities;


#endregion

namespace BellaVia.Storage
{
    #region SProjectDatabase

    /// <summary>
    /// Every member other than Dispose dereferences m_srDatabaseCommon.Get, so the shared reference
    /// must still hold a live DatabaseCommon whenever they are called.
    /// </summary>
    public class SProjectDatabase : ISProjectDatabase, IDisposable
    {
        #region Constructors

        /// <summary>
        /// The reference is taken before anything else because reading the project guid already
        /// goes through it. With bOpenExisting true, the project table must hold exactly one guid
        /// (see GetProjectGuid). With false, m_ProjectGuid starts as Guid.Empty, the value of new
        /// Guid(), until InsertProjectGuid records a real one.
        /// </summary>
        public SProjectDatabase(IGuidHelper guidHelper, SharedDisposeReference<DatabaseCommon> srDatabaseCommon, bool bOpenExisting)
        {
            m_GuidHelper = guidHelper;
            m_srDatabaseCommon = srDatabaseCommon;
            m_srDatabaseCommon.AddRef();

            try
            {
                // Any exception from GetProjectGuid, such as the not-unique
                // InvalidOperationException, lands in the catch below.
                m_ProjectGuid = bOpenExisting ? GetProjectGuid() : new System.Guid();
            }
            catch (Exception)
            {
                // The reference taken above is released and the field cleared, so a failed
                // construction keeps no share of the database. The original exception is then
                // rethrown unchanged.
                if (null != m_srDatabaseCommon)
                {
                    m_srDatabaseCommon.Release();
                    m_srDatabaseCommon = null;
                }
                throw;
            }
        }

        /// <summary>
        /// The finalizer path passes false, so the shared reference, itself a managed object, is
        /// not touched from the finalizer thread; it is released through an explicit Dispose.
        /// </summary>
        ~SProjectDatabase()
        {
            Dispose(false);
        }


        #endregion

        #region ISProjectDatabase Members

        #region IDisposable Members

        /// <summary>
        /// Suppressing finalization after the release leaves nothing for the finalizer to repeat.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);

            System.GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Runs its work at most once per instance: m_AlreadyDisposed makes a second call return
        /// immediately. On the disposing path the reference is released only while Get still yields
        /// a database. The flag is set on both paths, so a finalizer running after an explicit
        /// Dispose does nothing.
        /// </summary>
        protected virtual void Dispose(bool isDisposing)
        {
            if (m_AlreadyDisposed)
            {
                return;
            }

            if (isDisposing)
            {
                if (null != m_srDatabaseCommon.Get)
                {
                    m_srDatabaseCommon.Release();
                }
            }

            m_AlreadyDisposed = true;
        }
        #endregion

        #region Table Schema

        /// <summary>
        /// Runs the whole V1 schema script as one command text, executed directly on the command.
        /// </summary>
        public void CreateTablesV1()
        {
            using (DbCommand cmd = m_srDatabaseCommon.Get.CreateCommand())
            {
                cmd.CommandText = SProjectDatabaseStrings.ProjectDbCreateStatementsV1();

                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Creates only the tip-sandbox table. InsertTipSandbox also calls this to recover when an
        /// insert fails because that table is missing.
        /// </summary>
        public void CreateTableTipSandbox()
        {
            using (DbCommand cmd = m_srDatabaseCommon.Get.CreateCommand())
            {
                cmd.CommandText = SProjectDatabaseStrings.ProjectDbCreateStatementTipSandbox();

                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Same pattern as CreateTablesV1, with the V2 script.
        /// </summary>
        public void CreateTablesV2()
        {
            using (DbCommand cmd = m_srDatabaseCommon.Get.CreateCommand())
            {
                cmd.CommandText = SProjectDatabaseStrings.ProjectDbCreateStatementsV2();

                cmd.ExecuteNonQuery();
            }
        }

        #endregion

        #region Transaction

        /// <summary>
        /// The four transaction members forward straight to the shared DatabaseCommon; this class
        /// keeps no transaction state of its own.
        /// </summary>
        public void StartTransaction()
        {
            m_srDatabaseCommon.Get.StartTransaction();
        }


        public void CommitTransaction()
        {
            m_srDatabaseCommon.Get.CommitTransaction();
        }


        public void RollbackTransaction()
        {
            m_srDatabaseCommon.Get.RollbackTransaction();
        }


        public bool HasOpenTransaction
        {
            get
            {
                return m_srDatabaseCommon.Get.HasOpenTransaction();
            }
        }

        #endregion

        #region Project
        // =========================================

        /*
        * PROJECT =================================
        */

        public System.Guid GetProjectGuid()
        {
            // Runs the project-guid query with an empty parameter list, passing the performance
            // logger to ListGuids.
            List<KeyValuePair<string, object>> NoParameters = new List<KeyValuePair<string, object>>();

            List<System.Guid> guids = m_srDatabaseCommon.Get.ListGuids(DatabaseCommonStrings.SelectProjectGuidStatement, NoParameters, m_LogPerf, "ProjectGuid");

            // Exactly one row is required. An empty table (Count 0) and a duplicated guid (Count
            // 2) both log an error and throw InvalidOperationException with that count in the
            // message.
            if (1 != guids.Count)
            {
                string errMsg = string.Format(Resources.ResIDb_ProjectGuidNotUnique, guids.Count);
                m_Log.Error(errMsg);
                throw new InvalidOperationException(errMsg);
            }

            return guids[0];
        }

        public void InsertProjectGuid(System.Guid projectGuid)
        {
            long guidA, guidB;

            // GuidToInt fills guidA and guidB from the 128-bit guid, matching the two integer
            // columns the project table stores.
            m_GuidHelper.GuidToInt(out guidA, out guidB, projectGuid);

            // The shared list is cleared first so no parameter left over from an earlier call is
            // bound to this command.
            m_ObjectList.Clear();
            m_ObjectList.Add(new KeyValuePair<string, object>(DatabaseCommonStrings.ParameterNameGuidA, guidA));
            m_ObjectList.Add(new KeyValuePair<string, object>(DatabaseCommonStrings.ParameterNameGuidB, guidB));

            using (DbCommand cmd = m_srDatabaseCommon.Get.CreateCommand())
            {
                cmd.CommandText = DatabaseCommonStrings.InsertProjectGuidStatement;

                DatabaseCommon.SetDbCmdParameter(m_ObjectList, cmd);

                m_srDatabaseCommon.Get.OptionalTransactionExecuteNonQuery(cmd);
            }

            // The cached guid changes only after the insert returns. A failed insert therefore
            // leaves the previous value in place, for example Guid.Empty on a new database.
            m_ProjectGuid = projectGuid;
        }

        // ==========================================
        /*
        * METADATA ===================================
        */

        /// <summary>
        /// Reads metadata from the database.
        /// </summary>
        /// <param name="guid">Guid for the metadata ID</param>
        /// <returns>The metadata</returns>
        public IMetadata GetMetadata(Guid guid)
        {
            // Both metadata members forward to DatabaseCommon without using m_ObjectList or the
            // guid helper.
            return m_srDatabaseCommon.Get.GetMetadata(guid);
        }

        /// <summary>
        /// Adds metadata to the database.
        /// </summary>
        /// <param name="guid">guid to the ID</param>
        /// <param name="metadata">Metadata object having the values</param>
        public void AddMetadata(Guid guid, IMetadata metadata)
        {
            m_srDatabaseCommon.Get.AddMetadata(guid, metadata);
        }

        /*
        * METADATA_ID =============================================
        */

        /// <summary>
        /// Gets all metadata ids with their permanent and display names.
        /// </summary>
        /// <returns>The metadata names keyed by metadata id</returns>
        public Dictionary<long, KeyValuePair<string, string>> GetAllMetadataStrings()
        {
            // Builds a map from metadata id to (permanent name, display name), reading columns 0
            // to 2 by position. An empty table yields an empty map. If the query returns the same
            // id twice, Dictionary.Add throws ArgumentException.
            Dictionary<long, KeyValuePair<string, string>> retList = new Dictionary<long, KeyValuePair<string, string>>();

            using (DbCommand cmd = m_srDatabaseCommon.Get.CreateCommand())
            {
                cmd.CommandText = SProjectDatabaseStrings.SelectAllMetadataIdStatement;

                using (IDataReader reader = m_srDatabaseCommon.Get.OptionalTransactionExecuteReader(cmd))
                {
                    while (reader.Read())
                    {
                        // The unboxing cast expects an Int64 value; a DBNull or a boxed Int32
                        // would throw InvalidCastException.
                        long metadataId = (Int64)reader[0];

                        string permanentName = (string)reader[1];
                        string displayName = (string)reader[2];

                        retList.Add(metadataId, new KeyValuePair<string, string>(permanentName, displayName));
                    }
                }
            }

            return retList;
        }

        /// <summary>
        /// Looks up the id for one permanent name. No row returns false with metadataId 0. One row
        /// returns true with the id. A second row logs fatally and throws
        /// InvalidOperationException.
        /// </summary>
        public bool HasMetadataId(out long metadataId, string permanentName)
        {
            bool bFound = false;
            metadataId = 0;

            m_ObjectList.Clear();
            m_ObjectList.Add(new KeyValuePair<string, object>(DatabaseCommonStrings.ParameterNamePermanentName, permanentName));

            using (DbCommand cmd = m_srDatabaseCommon.Get.CreateCommand())
            {
                cmd.CommandText = SProjectDatabaseStrings.SelectMetadataIdForPermanentNameStatement;

                DatabaseCommon.SetDbCmdParameter(m_ObjectList, cmd);

                using (IDataReader reader = m_srDatabaseCommon.Get.OptionalTransactionExecuteReader(cmd))
                {
                    // metadataId is already set from the first row before the second Read, but the
                    // throw means the caller never receives it.
                    if (reader.Read())
                    {
                        bFound = true;
                        metadataId = (Int64)reader[0];

                        if (reader.Read())
                        {
                            string errMsg = string.Format(Resources.ResIDb_MetadataIdNotUnique, m_ProjectGuid, permanentName);
                            m_Log.Fatal(errMsg);
                            throw new InvalidOperationException(errMsg);
                        }
                    }
                }
            }

            return bFound;

        }

        /// <summary>
        /// Inserts the pair with no uniqueness check of its own; a repeated permanent name only
        /// surfaces later, when HasMetadataId finds two rows and throws.
        /// </summary>
        public void InsertMetadataId(string permanentName, string displayName)
        {
            m_ObjectList.Clear();
            m_ObjectList.Add(new KeyValuePair<string, object>(DatabaseCommonStrings.ParameterNamePermanentName, permanentName));
            m_ObjectList.Add(new KeyValuePair<string, object>(DatabaseCommonStrings.ParameterNameDisplayName, displayName));

            using (DbCommand cmd = m_srDatabaseCommon.Get.CreateCommand())
            {
                cmd.CommandText = SProjectDatabaseStrings.InsertMetadataIdStatement;

                DatabaseCommon.SetDbCmdParameter(m_ObjectList, cmd);

                m_srDatabaseCommon.Get.OptionalTransactionExecuteNonQuery(cmd);
            }
        }



        // ==========================================
        /*
        * SANDBOX ==================================
        */

        public List<Guid> GetRootSandboxes()
        {
            // Clearing the list makes ListGuids run the root-sandbox query with no parameters.
            m_ObjectList.Clear();

            return m_srDatabaseCommon.Get.ListGuids(SProjectDatabaseStrings.SelectRootSandboxesStatement, m_ObjectList, m_LogPerf, "RootSandboxes");

        }

        /// <summary>
        /// Returns the guid of each row from the same query GetSandboxesAndDataSources uses, in row
        /// order; duplicates, if any, are kept.
        /// </summary>
        public List<Guid> GetSandboxes()
        {
            List<Guid> retSandboxes = new List<Guid>();

            using (DbCommand cmd = m_srDatabaseCommon.Get.CreateCommand())
            {
                cmd.CommandText = SProjectDatabaseStrings.SelectAllSandboxesStatement;

                using (IDataReader reader = m_srDatabaseCommon.Get.OptionalTransactionExecuteReader(cmd))
                {
                    while (reader.Read())
                    {
                        long guidA = (Int64)reader[0];
                        long guidB = (Int64)reader[1];
                        long dataSourceId = (Int64)reader[2];

                        // Rebuilds the guid from the two stored halves, the inverse of GuidToInt
                        // used by the insert methods.
                        Guid sandboxGuid = m_GuidHelper.IntToGuid(guidA, guidB);

                        retSandboxes.Add(sandboxGuid);
                    }
                }
            }

            return retSandboxes;

        }

        /// <summary>
        /// Groups (sandbox, other) guid pairs by sandbox: rows (S, P1) and (S, P2) give S -&gt;
        /// [P1, P2]. A sandbox appears only if the query returns at least one row for it, and each
        /// list follows row order.
        /// </summary>
        public Dictionary<Guid, IList<Guid>> GetSandboxesWithParents()
        {
            Dictionary<Guid, IList<Guid>> retSandboxes = new Dictionary<Guid, IList<Guid>>();

            using (DbCommand cmd = m_srDatabaseCommon.Get.CreateCommand())
            {
                cmd.CommandText = SProjectDatabaseStrings.SelectSandboxesWithParentsStatement;

                using (IDataReader reader = m_srDatabaseCommon.Get.OptionalTransactionExecuteReader(cmd))
                {
                    while (reader.Read())
                    {
                        long guidA = (Int64)reader[0];
                        long guidB = (Int64)reader[1];

                        long otherGuidA = (Int64)reader[2];
                        long otherGuidB = (Int64)reader[3];

                        Guid sandboxGuid = m_GuidHelper.IntToGuid(guidA, guidB);
                        Guid otherGuid = m_GuidHelper.IntToGuid(otherGuidA, otherGuidB);

                        // The first row for a sandbox creates its list; later rows append to that
                        // list.
                        if (false == retSandboxes.ContainsKey(sandboxGuid))
                        {
                            retSandboxes.Add(sandboxGuid, new List<Guid>());
                        }

                        retSandboxes[sandboxGuid].Add(otherGuid);
                    }
                }
            }

            return retSandboxes;
        }

        /// <summary>
        /// Maps each sandbox guid to the data source id in column 2. An empty table gives an empty
        /// map, and a guid returned twice makes Dictionary.Add throw ArgumentException.
        /// </summary>
        public IDictionary<Guid, long> GetSandboxesAndDataSources()
        {
            Dictionary<Guid, long> retSandboxes = new Dictionary<Guid, long>();

            using (DbCommand cmd = m_srDatabaseCommon.Get.CreateCommand())
            {
                cmd.CommandText = SProjectDatabaseStrings.SelectAllSandboxesStatement;

                using (IDataReader reader = m_srDatabaseCommon.Get.OptionalTransactionExecuteReader(cmd))
                {
                    while (reader.Read())
                    {
                        long guidA = (Int64)reader[0];
                        long guidB = (Int64)reader[1];
                        long dataSourceId = (Int64)reader[2];

                        Guid sandboxGuid = m_GuidHelper.IntToGuid(guidA, guidB);

                        retSandboxes.Add(sandboxGuid, dataSourceId);
                    }
                }
            }

            return retSandboxes;


        }

        /// <summary>
        /// Finds the data source of one sandbox by its split guid. No row returns false and 0. One
        /// row returns true and the id. A second row means the sandbox is not unique, so it logs
        /// fatally and throws InvalidOperationException.
        /// </summary>
        public bool GetDataSourceIdForSandbox(out long dataSourceId, Guid sandboxGuid)
        {
            bool bFound = false;

            long guidA, guidB;
            m_GuidHelper.GuidToInt(out guidA, out guidB, sandboxGuid);

            dataSourceId = 0;

            m_ObjectList.Clear();
            m_ObjectList.Add(new KeyValuePair<string, object>(DatabaseCommonStrings.ParameterNameGuidA, guidA));
            m_ObjectList.Add(new KeyValuePair<string, object>(DatabaseCommonStrings.ParameterNameGuidB, guidB));

            using (DbCommand cmd = m_srDatabaseCommon.Get.CreateCommand())
            {
                cmd.CommandText = SProjectDatabaseStrings.SelectDataSourceForSandboxStatement;

                DatabaseCommon.SetDbCmdParameter(m_ObjectList, cmd);

                using (IDataReader reader = m_srDatabaseCommon.Get.OptionalTransactionExecuteReader(cmd))
                {
                    if (reader.Read())
                    {
                        bFound = true;
                        dataSourceId = (long)reader[0];

                        if (reader.Read())
                        {
                            string errMsg = string.Format(Resources.ResIDb_SandboxGuidNotUnique, m_ProjectGuid, sandboxGuid.ToString());
                            m_Log.Fatal(errMsg);
                            throw new InvalidOperationException(errMsg);
                        }
                    }
                }
            }

            return bFound;
        }

        /// <summary>
        /// Registers a sandbox with its type stored as the enum's int value and HasCheckpoint set
        /// to false. Data source links and parents are written separately, by
        /// InsertSandboxDatasource and AddSandboxParent.
        /// </summary>
        public void InsertSandboxInfo(Guid sandboxGuid, SandboxTypeValue sandboxType)
        {
            long guidA, guidB;

            m_GuidHelper.GuidToInt(out guidA, out guidB, sandboxGuid);


            m_ObjectList.Clear();
            m_ObjectList.Add(new KeyValuePair<string, object>(DatabaseCommonStrings.ParameterNameGuidA, guidA));
            m_ObjectList.Add(new KeyValuePair<string, object>(DatabaseCommonStrings.ParameterNameGuidB, guidB));
            // The explicit int cast stores the numeric enum value, so renumbering SandboxTypeValue
            // would change how existing rows read.
            m_ObjectList.Add(new KeyValuePair<string, object>(DatabaseCommonStrings.ParameterNameSandboxType, (int)sandboxType));
            m_ObjectList.Add(new KeyValuePair<string, object>(DatabaseCommonStrings.ParameterNameHasCheckpoint, false));

            using (DbCommand cmd = m_srDatabaseCommon.Get.CreateCommand())
            {
                cmd.CommandText = SProjectDatabaseStrings.InsertSandboxStateStatement;

                DatabaseCommon.SetDbCmdParameter(m_ObjectList, cmd);

                m_srDatabaseCommon.Get.OptionalTransactionExecuteNonQuery(cmd);
            }
        }

        /// <summary>
        /// The child sandbox arrives already split into guidA and guidB, while the parent arrives
        /// as a Guid and is split here. The child binds to the GuidA/GuidB parameters and the
        /// parent to OtherGuidA/OtherGuidB.
        /// </summary>
        public void AddSandboxParent(long guidA, long guidB, Guid parentGuid)
        {
            long parentGuidA, parentGuidB;
            m_GuidHelper.GuidToInt(out parentGuidA, out parentGuidB, parentGuid);

            m_ObjectList.Clear();
            m_ObjectList.Add(new KeyValuePair<string, object>(DatabaseCommonStrings.ParameterNameGuidA, guidA));
            m_ObjectList.Add(new KeyValuePair<string, object>(DatabaseCommonStrings.ParameterNameGuidB, guidB));
            m_ObjectList.Add(new KeyValuePair<string, object>(DatabaseCommonStrings.ParameterNameOtherGuidA, parentGuidA));
            m_ObjectList.Add(new KeyValuePair<string, object>(DatabaseCommonStrings.ParameterNameOtherGuidB, parentGuidB));

            using (DbCommand cmd = m_srDatabaseCommon.Get.CreateCommand())
            {
                cmd.CommandText = SProjectDatabaseStrings.InsertSandboxParentStatement;

                DatabaseCommon.SetDbCmdParameter(m_ObjectList, cmd);

                m_srDatabaseCommon.Get.OptionalTransactionExecuteNonQuery(cmd);
            }
        }

        /// <summary>
        /// Runs one statement bound to the sandbox's split guid; the tables it touches are defined
        /// by RemoveReferencesToSandboxStatement.
        /// </summary>
        public void RemoveAllReferencesToSandbox(Guid sandbox)
        {
            long guidA, guidB;

            m_GuidHelper.GuidToInt(out guidA, out guidB, sandbox);

            m_ObjectList.Clear();
            m_ObjectList.Add(new KeyValuePair<string, object>(DatabaseCommonStrings.ParameterNameGuidA, guidA));
            m_ObjectList.Add(new KeyValuePair<string, object>(DatabaseCommonStrings.ParameterNameGuidB, guidB));

            using (DbCommand cmd = m_srDatabaseCommon.Get.CreateCommand())
            {
                cmd.CommandText = SProjectDatabaseStrings.RemoveReferencesToSandboxStatement;

                DatabaseCommon.SetDbCmdParameter(m_ObjectList, cmd);

                m_srDatabaseCommon.Get.OptionalTransactionExecuteNonQuery(cmd);
            }
        }

        // ==========================================

        /*
        * DATAGATHERING ==================================
        */

        public bool HasDataSource(out long dataSourceId, IDataSource datasource)
        {
            // Matches a data source on all six identifying fields. No match returns false and 0,
            // and a single match returns true with its id. Two matches log an error naming every
            // field plus the project guid, then throw InvalidOperationException.
            bool bFound = false;
            dataSourceId = 0;

            m_ObjectList.Clear();
            m_ObjectList.Add(new KeyValuePair<string, object>(DatabaseCommonStrings.ParameterNameProgramName, datasource.ProgramName));
            m_ObjectList.Add(new KeyValuePair<string, object>(DatabaseCommonStrings.ParameterNameProgramVersion, datasource.ProgramVersion));
            m_ObjectList.Add(new KeyValuePair<string, object>(DatabaseCommonStrings.ParameterNameRegUser, datasource.RegisteredUser));
            m_ObjectList.Add(new KeyValuePair<string, object>(DatabaseCommonStrings.ParameterNameRegOrganization, datasource.RegisteredOrganization));
            m_ObjectList.Add(new KeyValuePair<string, object>(DatabaseCommonStrings.ParameterNameSerial, datasource.SerialNumber));
            m_ObjectList.Add(new KeyValuePair<string, object>(DatabaseCommonStrings.ParameterNameLicense, datasource.LicenseNumber));

            using (DbCommand cmd = m_srDatabaseCommon.Get.CreateCommand())
            {
                cmd.CommandText = SProjectDatabaseStrings.SelectDataSourceIdStatement;

                DatabaseCommon.SetDbCmdParameter(m_ObjectList, cmd);

                using (IDataReader reader = m_srDatabaseCommon.Get.OptionalTransactionExecuteReader(cmd))
                {
                    if (reader.Read())
                    {
                        bFound = true;
                        dataSourceId = (long)reader[0];

                        if (reader.Read())
                        {
                            string errMsg = string.Format(Resources.ResIDb_DatasourceNotUnique,
                                datasource.ProgramName,
                                datasource.ProgramVersion,
                                datasource.RegisteredUser,
                                datasource.RegisteredOrganization,
                                datasource.SerialNumber,
                                datasource.LicenseNumber,
                                m_ProjectGuid);

                            m_Log.Error(errMsg);
                            throw new InvalidOperationException(errMsg);
                        }
                    }
                }
            }

            return bFound;
        }

        /// <summary>
        /// Rebuilds a DataSource from one row, reading columns by name rather than position. An
        /// unknown id returns null, and a second row for the same id logs fatally and throws.
        /// </summary>
        public IDataSource GetDataSource(long dataSourceId)
        {
            IDataSource retDataSource = null;

            m_ObjectList.Clear();
            m_ObjectList.Add(new KeyValuePair<string, object>(DatabaseCommonStrings.ParameterNameId, dataSourceId));

            using (DbCommand cmd = m_srDatabaseCommon.Get.CreateCommand())
            {
                cmd.CommandText = SProjectDatabaseStrings.SelectDataSourceDataForIdStatement;

                DatabaseCommon.SetDbCmdParameter(m_ObjectList, cmd);

                using (IDataReader reader = m_srDatabaseCommon.Get.OptionalTransactionExecuteReader(cmd))
                {
                    if (reader.Read())
                    {
                        // Each string cast throws InvalidCastException if that column holds NULL.
                        string programName = (string)reader[SProjectDatabaseStrings.ColumnProgramName];
                        string programVersion = (string)reader[SProjectDatabaseStrings.ColumnProgramVersion];
                        string registeredUser = (string)reader[SProjectDatabaseStrings.ColumnRegisteredUser];
                        string registeredOrganization = (string)reader[SProjectDatabaseStrings.ColumnRegisteredOrganization];
                        string serial = (string)reader[SProjectDatabaseStrings.ColumnSerialNumber];
                        string license = (string)reader[SProjectDatabaseStrings.ColumnLicenseNumber];

                        retDataSource = new DataSource(programName, programVersion, registeredUser, registeredOrganization, serial, license);

                        if (reader.Read())
                        {
                            string errMsg = string.Format(Resources.ResIDb_DatasourceForIdNotUnique, m_ProjectGuid, dataSourceId);
                            m_Log.Fatal(errMsg);
                            throw new InvalidOperationException(errMsg);
                        }
                    }
                }
            }

            return retDataSource;
        }

        /// <summary>
        /// Inserts the six fields with no duplicate check. If the same combination is inserted
        /// twice, the next HasDataSource lookup for it throws.
        /// </summary>
        public void InsertDataSource(IDataSource datasource)
        {
            m_ObjectList.Clear();
            m_ObjectList.Add(new KeyValuePair<string, object>(DatabaseCommonStrings.ParameterNameProgramName, datasource.ProgramName));
            m_ObjectList.Add(new KeyValuePair<string, object>(DatabaseCommonStrings.ParameterNameProgramVersion, datasource.ProgramVersion));
            m_ObjectList.Add(new KeyValuePair<string, object>(DatabaseCommonStrings.ParameterNameRegUser, datasource.RegisteredUser));
            m_ObjectList.Add(new KeyValuePair<string, object>(DatabaseCommonStrings.ParameterNameRegOrganization, datasource.RegisteredOrganization));
            m_ObjectList.Add(new KeyValuePair<string, object>(DatabaseCommonStrings.ParameterNameSerial, datasource.SerialNumber));
            m_ObjectList.Add(new KeyValuePair<string, object>(DatabaseCommonStrings.ParameterNameLicense, datasource.LicenseNumber));

            using (DbCommand cmd = m_srDatabaseCommon.Get.CreateCommand())
            {
                cmd.CommandText = SProjectDatabaseStrings.InsertDataSourceStatement;

                DatabaseCommon.SetDbCmdParameter(m_ObjectList, cmd);

                m_srDatabaseCommon.Get.OptionalTransactionExecuteNonQuery(cmd);
            }
        }

        /// <summary>
        /// Binds the sandbox's split guid and the data source id. Nothing here checks for an
        /// existing link; if the query in GetDataSourceIdForSandbox later returns two rows, that
        /// method throws.
        /// </summary>
        public void InsertSandboxDatasource(Guid sandboxGuid, long dataSourceId)
        {
            long guidA, guidB;

            m_GuidHelper.GuidToInt(out guidA, out guidB, sandboxGuid);

            m_ObjectList.Clear();
            m_ObjectList.Add(new KeyValuePair<string, object>(DatabaseCommonStrings.ParameterNameGuidA, guidA));
            m_ObjectList.Add(new KeyValuePair<string, object>(DatabaseCommonStrings.ParameterNameGuidB, guidB));
            m_ObjectList.Add(new KeyValuePair<string, object>(DatabaseCommonStrings.ParameterNameId, dataSourceId));

            using (DbCommand cmd = m_srDatabaseCommon.Get.CreateCommand())
            {
                cmd.CommandText = SProjectDatabaseStrings.InsertSandboxDatasourceStatement;

                DatabaseCommon.SetDbCmdParameter(m_ObjectList, cmd);

                m_srDatabaseCommon.Get.OptionalTransactionExecuteNonQuery(cmd);
            }
        }

        // ==========================================

        /*
        * TIPSANDBOX ==================================
        */

        public Guid GetTipSandbox(string identification)
        {
            // Reloads every tip sandbox on each call and looks the identifier up. An absent
            // identifier throws ArgumentException, including when the tip table does not exist
            // yet.
            IDictionary<string, Guid> tips = GetAllTipSandboxes();

            if (false == tips.ContainsKey(identification))
            {
                // The message is formatted with the invariant culture, unlike the other resource
                // messages in this class.
                throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, Resources.ResIDb_NoTipSandbox, identification));
            }

            return tips[identification];

        }

        /// <summary>
        /// Also reads the whole tip table per call; a missing table counts as no tip.
        /// </summary>
        public bool HasTipSandbox(string identification)
        {
            IDictionary<string, Guid> tips = GetAllTipSandboxes();

            return tips.ContainsKey(identification);
        }

        /// <summary>
        /// Each call returns a newly built dictionary, so a caller's changes to it do not reach the
        /// database.
        /// </summary>
        public IDictionary<string, Guid> RetrieveAllTipSandboxes()
        {
            return GetAllTipSandboxes();
        }

        /// <summary>
        /// The sandbox must appear in GetSandboxes first; otherwise ArgumentException names the
        /// project and sandbox and nothing is written. Calling this twice with the same identifier
        /// takes the insert path the first time and the update path the second.
        /// </summary>
        public void SetTipSandbox(string identification, Guid sandboxGuid)
        {
            List<Guid> SandboxGuids = GetSandboxes();
            if (false == SandboxGuids.Contains(sandboxGuid))
            {
                throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, Resources.ResIDb_NoSandboxForGuid, m_ProjectGuid, sandboxGuid));
            }

            if (HasTipSandbox(identification))
            {
                UpdateTipSandbox(identification, sandboxGuid);
            }
            else
            {
                InsertTipSandbox(identification, sandboxGuid);
            }
        }

        /// <summary>
        /// If the retry after creating the table fails too, that second exception is not caught
        /// here and leaves the method.
        /// </summary>
        private void InsertTipSandbox(string identification, Guid sandboxGuid)
        {
            try
            {
                DoInsertTipSandbox(identification, sandboxGuid);
            }
            // Legacy database problem. During non-debug runs, an exception will be caught. During debug runs,
            // sqlite will break for the exception before.
            // If this exception is intercepted, the database is considered to have been just made and the breakpoint
            // is intercepted and the table created. Then the insert will continue as expected.
            catch (Exception e)
            {
                // The first failure is logged at info level before deciding whether it can be
                // recovered, so a rethrown error still leaves a log entry.
                string msg = string.Format(Resources.ResIDb_ProjectTipSandboxInsert, m_ProjectGuid);
                m_Log.Info(msg, e);

                // Check if the exception is relevant
                if (false == e.Message.Contains("TipSandbox"))
                {
                    // If the error is another error, then we don't know how to handle it.
                    throw;
                }

                // The table is created and the insert retried once, outside any further try, so
                // this path runs at most one recovery per call.
                CreateTableTipSandbox();
                DoInsertTipSandbox(identification, sandboxGuid);

                msg = string.Format(Resources.ResIDb_ProjectTipSandboxInsertSecond, m_ProjectGuid);
                m_Log.Info(msg, e);

            }
        }

        /// <summary>
        /// Performs the insert itself without catching anything, so InsertTipSandbox sees the raw
        /// failure and can test its message.
        /// </summary>
        private void DoInsertTipSandbox(string identification, Guid sandboxGuid)
        {
            using (DbCommand cmd = m_srDatabaseCommon.Get.CreateCommand())
            {
                long guidA, guidB;

                m_GuidHelper.GuidToInt(out guidA, out guidB, sandboxGuid);

                m_ObjectList.Clear();
                m_ObjectList.Add(new KeyValuePair<string, object>(DatabaseCommonStrings.ParameterNameGuidA, guidA));
                m_ObjectList.Add(new KeyValuePair<string, object>(DatabaseCommonStrings.ParameterNameGuidB, guidB));
                m_ObjectList.Add(new KeyValuePair<string, object>(DatabaseCommonStrings.ParameterNameIdentifier, identification));

                cmd.CommandText = SProjectDatabaseStrings.InsertTipSandboxStatement;

                DatabaseCommon.SetDbCmdParameter(m_ObjectList, cmd);

                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Reached only from SetTipSandbox after HasTipSandbox returned true, which means the tip
        /// table held the identifier moments earlier.
        /// </summary>
        private void UpdateTipSandbox(string identification, Guid sandboxGuid)
        {
            using (DbCommand cmd = m_srDatabaseCommon.Get.CreateCommand())
            {
                long guidA, guidB;

                m_GuidHelper.GuidToInt(out guidA, out guidB, sandboxGuid);

                m_ObjectList.Clear();
                m_ObjectList.Add(new KeyValuePair<string, object>(DatabaseCommonStrings.ParameterNameGuidA, guidA));
                m_ObjectList.Add(new KeyValuePair<string, object>(DatabaseCommonStrings.ParameterNameGuidB, guidB));
                m_ObjectList.Add(new KeyValuePair<string, object>(DatabaseCommonStrings.ParameterNameIdentifier, identification));

                cmd.CommandText = SProjectDatabaseStrings.UpdateTipSandboxStatement;

                DatabaseCommon.SetDbCmdParameter(m_ObjectList, cmd);

                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Reads identifier -&gt; sandbox guid from the tip table, returning an empty map when
        /// CheckTipSandboxTableExists reports no table. A query failure whose message contains
        /// "TipSandbox" is treated as a missing table and logged at info level. The map is then
        /// returned with whatever rows were added before the failure. Any other failure is logged
        /// as an error and rethrown.
        /// </summary>
        private Dictionary<string, Guid> GetAllTipSandboxes()
        {
            Dictionary<string, Guid> retDictionary = new Dictionary<string, Guid>();

            // This check avoids the exception path for databases that never had the table created.
            if (false == m_srDatabaseCommon.Get.CheckTipSandboxTableExists())
            {
                return retDictionary;
            }

            try
            {
                using (DbCommand cmd = m_srDatabaseCommon.Get.CreateCommand())
                {
                    cmd.CommandText = SProjectDatabaseStrings.SelectAllTipSandboxesStatement;

                    using (IDataReader reader = m_srDatabaseCommon.Get.OptionalTransactionExecuteReader(cmd))
                    {
                        while (reader.Read())
                        {
                            string identifier = (string)reader[0];
                            long guidA = (Int64)reader[1];
                            long guidB = (Int64)reader[2];

                            Guid guid = m_GuidHelper.IntToGuid(guidA, guidB);

                            // A duplicate identifier makes Add throw inside the try, so it goes
                            // through the same message test as a query failure.
                            retDictionary.Add(identifier, guid);
                        }
                    }
                }
            }
            // Legacy database problem.
            // If this exception is intercepted, the table is considered not to have been created yet.
            catch (Exception e)
            {
                // Check if the exception is relevant
                if (false == e.Message.Contains("TipSandbox"))
                {
                    // If the error is another error, then we don't know how to handle it.
                    string msg = string.Format(Resources.ResIDb_ProjectTipSandboxQueryOther,m_ProjectGuid);
                    m_Log.Error(msg, e);

                    throw;
                }

                string msgTable = string.Format(Resources.ResIDb_ProjectTipSandboxQueryTableMissing, m_ProjectGuid);
                m_Log.Info(msgTable, e);

                // the table has not been created yet
            }

            return retDictionary;
        }

        // ==========================================
        /*
         * DELETEDINFO ==============================
         */

        public IDictionary<Guid, IDeletedSandboxInfo> GetDeletedSandboxes(IDeletedSandboxInfoFactoryInternal deletedInfoFactory)
        {
            // Each row's info object is built by the factory from the type string in column 2.
            // User and Reason are then set from columns 3 and 4; no other property is set from the
            // row here. A guid listed twice makes Dictionary.Add throw ArgumentException.
            IDictionary<Guid, IDeletedSandboxInfo> retDictionary = new Dictionary<Guid, IDeletedSandboxInfo>();

            using (DbCommand cmd = m_srDatabaseCommon.Get.CreateCommand())
            {
                cmd.CommandText = SProjectDatabaseStrings.SelectAllDeletedSandboxesStatement;
                using (IDataReader reader = m_srDatabaseCommon.Get.OptionalTransactionExecuteReader(cmd))
                {
                    while (reader.Read())
                    {
                        long guidA = (Int64)reader[0];
                        long guidB = (Int64)reader[1];
                        string type = (string)reader[2];

                        // The factory receives only the stored type string, so it decides the
                        // concrete IDeletedSandboxInfo for each row.
                        IDeletedSandboxInfo info = deletedInfoFactory.Create(type);

                        info.User = (string)reader[3];
                        info.Reason = (string)reader[4];
                        Guid guid = m_GuidHelper.IntToGuid(guidA, guidB);

                        retDictionary.Add(guid, info);
                    }
                }
            }

            return retDictionary;
        }

        /// <summary>
        /// Records who deleted a sandbox, when and why, under the sandbox's split guid.
        /// </summary>
        public void MarkSandboxDeleted(Guid sandboxGuid, IDeletedSandboxInfo deleteInfo)
        {
            if (null == deleteInfo)
            {
                // The null check comes before any guid conversion or database work, so a null
                // argument writes nothing.
                throw new ArgumentNullException("deleteInfo");
            }

            long guidA, guidB;
            m_GuidHelper.GuidToInt(out guidA, out guidB, sandboxGuid);

            m_ObjectList.Clear();
            m_ObjectList.Add(new KeyValuePair<string, object>(DatabaseCommonStrings.ParameterNameGuidA, guidA));
            m_ObjectList.Add(new KeyValuePair<string, object>(DatabaseCommonStrings.ParameterNameGuidB, guidB));
            m_ObjectList.Add(new KeyValuePair<string, object>(DatabaseCommonStrings.ParameterNameUser, deleteInfo.User));
            m_ObjectList.Add(new KeyValuePair<string, object>(DatabaseCommonStrings.ParameterNameDate, deleteInfo.Date));
            m_ObjectList.Add(new KeyValuePair<string, object>(DatabaseCommonStrings.ParameterNameReason, deleteInfo.Reason));

            using (DbCommand cmd = m_srDatabaseCommon.Get.CreateCommand())
            {
                cmd.CommandText = SProjectDatabaseStrings.InsertDeleteSandboxStatement;

                DatabaseCommon.SetDbCmdParameter(m_ObjectList, cmd);

                m_srDatabaseCommon.Get.OptionalTransactionExecuteNonQuery(cmd);
            }
        }


        // ==========================================

        /*
        * TABLE_VERSION ==================================
        */

        public int GetProjectDbVersion()
        {
            // Forwards to the shared DatabaseCommon without using m_ProjectGuid or the parameter
            // list.
            return m_srDatabaseCommon.Get.GetProjectDbVersion();
        }


        #endregion

        #endregion ISProjectDatabase Members

        #region Instance Fields

        /// <summary>
        /// Holds Guid.Empty when constructed with bOpenExisting false, until InsertProjectGuid
        /// succeeds. It is used mainly in error and log messages.
        /// </summary>
        Guid m_ProjectGuid;

        /// <summary>
        /// Converts in both directions between a Guid and the (guidA, guidB) pair of 64-bit
        /// columns.
        /// </summary>
        private readonly IGuidHelper m_GuidHelper;

        /// <summary>
        /// The constructor's AddRef is balanced by Release, either in Dispose or in the
        /// constructor's failure path. The field is not readonly because that failure path sets it
        /// to null.
        /// </summary>
        SharedDisposeReference<DatabaseCommon> m_srDatabaseCommon;
        /// <summary>
        /// Guard that makes Dispose(bool) do its work at most once.
        /// </summary>
        bool m_AlreadyDisposed = false;

        private readonly static ILog m_Log = LogManager.GetLogger(typeof(SProjectDatabase));
        /// <summary>
        /// Separate logger, named with a ".Performance" suffix, handed to each ListGuids call.
        /// </summary>
        private readonly static ILog m_LogPerf = LogManager.GetLogger(typeof(SProjectDatabase) + ".Performance");

        /// <summary>
        /// Scratch parameter list reused by every method that binds parameters; each clears and
        /// refills it before creating its command. Two calls running at once on one instance would
        /// therefore overwrite each other's parameters.
        /// </summary>
        List<KeyValuePair<string, object>> m_ObjectList = new List<KeyValuePair<string, object>>();

        #endregion


    }



    #endregion
}
