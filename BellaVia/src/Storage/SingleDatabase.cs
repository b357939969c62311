using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Data;
using System.Data.Common;
using System.Globalization;
using System.IO;
using BellaVia.Data;
using BellaVia.Storage.Utilities;
using Wintellect.PowerCollections;

namespace BellaVia.Storage
{
    /// <summary>
    /// Implementation of <see cref="ISingleDatabase"/>.
    /// </summary>
    public class SingleDatabase : ISingleDatabase, IDisposable
    {
        /// <summary>
        /// Both loggers are static, so every instance for every stream writes to the same two
        /// channels. The performance channel gets only timing output, and only when its debug level
        /// is enabled.
        /// </summary>
        private static readonly Common.Logging.ILog m_Log = Common.Logging.LogManager.GetLogger("BellaVia.Storage.StreamInfo");
        private static readonly Common.Logging.ILog m_LogPerf =
            Common.Logging.LogManager.GetLogger("BellaVia.Storage.StreamInfo.Performance");

        /// <summary>
        /// The schema version decides whether the delay-remove tables can be queried. Reads against
        /// version 1 skip those tables. Writes upgrade the schema first through
        /// UpdateDatabaseSchema.
        /// </summary>
        private const int c_DatabaseVersion1 = 1;    // sandboxes don't support delayRemove, no tables DelayRemovedObjects and DelayDeletedChilds
        private const int c_DatabaseVersion2 = 2;    // sandboxes always support delayRemove
        
        private readonly uint m_MyStreamId;
        private readonly Guid m_MySandboxGuid;
        /// <summary>
        /// Scratch list of parameter names and values, shared by every query method. Each method
        /// clears it before filling it. Because of that, no method may keep it across a call to
        /// another method that also fills it, and an instance must not be used from two threads at
        /// once.
        /// </summary>
        private readonly List<KeyValuePair<string, object>> m_ObjectList = new List<KeyValuePair<string, object>>();

        private readonly DatabaseCommon m_DatabaseCommon;
        private readonly IGuidHelper m_GuidHelper;
        private readonly IMetadataFactory m_MetadataFactory;
        /// <summary>
        /// Starts at version 1 and is overwritten with the value stored in the file once the
        /// constructor has opened it. It only ever moves up, and only to version 2.
        /// </summary>
        private int m_DatabaseVersion = c_DatabaseVersion1;

        private bool m_AlreadyDisposed;
        private readonly IAlgorithm m_Algorithm;

        /// <summary>
        /// Create a database object.
        /// Normally you use <see cref="SingleDatabase(Guid,string,uint,Guid,IGuidHelper,IMetadataFactory)"/>.
        /// This special constructor must be called only from a special creation function.
        /// </summary>
        /// <param name="expectedProjectGuid">The guid we want to find.</param>
        /// <param name="directory">The directory containing the SingleDatabase.</param>
        /// <param name="streamId">The stream identifier.</param>
        /// <param name="guidHelper">Utility required for converting guids and ints.</param>
        /// <param name="metadataFactory">Instance of data management</param>
        public SingleDatabase(
            Guid expectedProjectGuid,
            string directory,
            uint streamId,
            IGuidHelper guidHelper,
            IMetadataFactory metadataFactory)
            : this(expectedProjectGuid, directory, streamId, Guid.Empty, guidHelper, metadataFactory)
        {}

        /// <summary>
        /// Create a database object.
        /// </summary>
        /// <param name="expectedProjectGuid">The guid we want to find.</param>
        /// <param name="directory">The directory containing the SingleDatabase.</param>
        /// <param name="streamId">The stream identifier.</param>
        /// <param name="sandboxGuid">The sandbox guid.</param>
        /// <param name="guidHelper">Utility required for converting guids and ints.</param>
        /// <param name="metadataFactory">Instance of data management</param>
        public SingleDatabase(
            Guid expectedProjectGuid,
            string directory,
            uint streamId,
            Guid sandboxGuid,
            IGuidHelper guidHelper,
            IMetadataFactory metadataFactory)
        {
            // Any failure after the connection is opened disposes the half-built object and
            // rethrows. A wrong project guid therefore closes the file before the exception leaves
            // the constructor.
            try
            {
                m_Algorithm = new Algorithm();

                m_GuidHelper = guidHelper;
                m_MetadataFactory = metadataFactory;

                m_MyStreamId = streamId;
                m_MySandboxGuid = sandboxGuid;
                // construct file name
                string dbName = NamingConvention.GetStreamIndexName(expectedProjectGuid, streamId);
                string filename = Path.Combine(directory, dbName);
                // Whether the file exists is checked before DatabaseCommon is constructed. The
                // answer therefore reflects the disk as it was before the file was opened for this
                // instance.
                bool createIndex = false;
                {
                    FileInfo fi = new FileInfo(filename);
                    if (!fi.Exists)
                    {
                        createIndex = true;
                    }
                }
                m_DatabaseCommon = new DatabaseCommon(filename, m_GuidHelper, m_MetadataFactory);
                // A new file gets both schema parts and the project guid row. Only the version 1
                // part writes the project guid, so it has to run here as well.
                if (createIndex)
                {
                    CreateTablesV1(expectedProjectGuid);
                    CreateTablesV2();
                }
                // check project guid:
                m_DatabaseVersion = m_DatabaseCommon.GetSingleDbVersion();
                // The version and the project guid are read back from the file even when it was
                // just created. A new file and an old file therefore pass through the same check.
                Guid dbGuid = GetProjectGuid();
                // Opening the index of another project under the same directory is rejected here
                // rather than returning wrong lookups later.
                if (dbGuid != expectedProjectGuid)
                {
                    string errorMsg = string.Format(CultureInfo.CurrentCulture,
                                                    Properties.Resources.ResIDb_FoundUnexpectedProjectGuid,
                                                    dbGuid.ToString(), expectedProjectGuid.ToString(), streamId);
                    m_Log.Error(errorMsg);
                    throw new InvalidOperationException(errorMsg);
                }
            }
            catch
            {
                // Dispose copes with a null m_DatabaseCommon, so this is fine even when the
                // connection was never constructed.
                Dispose();
                throw;
            }
        }

        /// <summary>
        /// The finalizer passes false so that the managed DatabaseCommon, which may already have
        /// been finalized, is not touched. It only marks the instance as disposed.
        /// </summary>
        ~SingleDatabase()
        {
            Dispose(false);
        }

        /// <summary>
        /// The project guid table must hold exactly one row. Zero or several rows mean the file is
        /// not a valid index, and an InvalidOperationException is thrown.
        /// </summary>
        private Guid GetProjectGuid()
        {
            List<KeyValuePair<string, object>> arguments
                = new List<KeyValuePair<string, object>>();
            List<Guid> guids = m_DatabaseCommon.ListGuids(
                DatabaseCommonStrings.SelectProjectGuidStatement,
                arguments,
                m_LogPerf,
                "ProjectGuid");
            if (guids.Count != 1)
            {
                string msg = string.Format(CultureInfo.CurrentCulture, Properties.Resources.ResIDb_ProjectGuidNotUnique, guids.Count);
                m_Log.Error(msg);
                throw new InvalidOperationException(msg);
            }
            return guids[0];
        }

        /// <summary>
        /// The project guid is inserted right after the version 1 tables are created, so that
        /// GetProjectGuid finds exactly one row in a new file.
        /// </summary>
        private void CreateTablesV1(Guid projectGuid)
        {
            using (DbCommand cmd = m_DatabaseCommon.CreateCommand())
            {
                cmd.CommandText = DatabaseStrings.SingleDbCreateStatementsV1();
                cmd.ExecuteNonQuery();
                InsertProjectGuid(projectGuid);
            }
        }

        /// <summary>
        /// Also called by UpdateDatabaseSchema to upgrade an existing version 1 file in place. It
        /// adds the delay-remove tables.
        /// </summary>
        private void CreateTablesV2()
        {
            using (DbCommand cmd = m_DatabaseCommon.CreateCommand())
            {
                cmd.CommandText = DatabaseStrings.SingleDbCreateStatementsV2();
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Guids are stored as two 64-bit columns. GuidToInt splits a guid into the A and B halves
        /// used by every statement in this class.
        /// </summary>
        private void InsertProjectGuid(Guid projectGuid)
        {
            long guidA, guidB;
            m_GuidHelper.GuidToInt(out guidA, out guidB, projectGuid);

            m_ObjectList.Clear();
            m_ObjectList.Add(new KeyValuePair<string, object>(DatabaseCommonStrings.ParameterNameGuidA, guidA));
            m_ObjectList.Add(new KeyValuePair<string, object>(DatabaseCommonStrings.ParameterNameGuidB, guidB));
            using (DbCommand cmd = m_DatabaseCommon.CreateCommand())
            {
                cmd.CommandText = DatabaseCommonStrings.InsertProjectGuidStatement;
                DatabaseCommon.SetDbCmdParameter(m_ObjectList, cmd);
                m_DatabaseCommon.OptionalTransactionExecuteNonQuery(cmd);
            }
        }

        /// <summary>
        /// Every blob must live in this instance's own stream. A location from another stream
        /// throws an ArgumentException before anything is written.
        /// </summary>
        private void AddContainerIndex(long guidA, long guidB,
                                       BlobResourceType blobResType, BlobLocationData location)
        {
            // The check runs before the insert, so a rejected location leaves the container index
            // unchanged for this call.
            if (location.StreamID != m_MyStreamId)
            {
                string msg = string.Format(CultureInfo.CurrentCulture, Properties.Resources.ResIDb_InvalidStreamId, m_MyStreamId,
                                           location.StreamID);
                m_Log.Error(msg);
                throw new ArgumentException(msg);
            }

            m_ObjectList.Clear();
            m_ObjectList.Add(new KeyValuePair<string, object>(DatabaseCommonStrings.ParameterNameGuidA, guidA));
            m_ObjectList.Add(new KeyValuePair<string, object>(DatabaseCommonStrings.ParameterNameGuidB, guidB));
            m_ObjectList.Add(new KeyValuePair<string, object>(DatabaseCommonStrings.ParameterNameBlobResource,
                                                     blobResType.Value));
            m_ObjectList.Add(new KeyValuePair<string, object>(DatabaseCommonStrings.ParameterNameOffset, location.Offset));
            m_ObjectList.Add(new KeyValuePair<string, object>(DatabaseCommonStrings.ParameterNameSize, location.BlobSize));
            m_DatabaseCommon.InsertNewData(DatabaseStrings.InsertContainerIndexStatement, m_ObjectList);
        }

        /// <summary>
        /// Null metadata is allowed and simply adds nothing.
        /// </summary>
        private void AddMetadata(Guid guid, IMetadata metadata)
        {
            if (null != metadata)
            {
                m_DatabaseCommon.AddMetadata(guid, metadata);
            }
        }

        /// <summary>
        /// The relation type is stored as its integer value.
        /// </summary>
        private void AddRelation(long guidA, long guidB, long otherGuidA, long otherGuidB,
                                 RelationTypeValue relationTypeTyped)
        {
            int relationType = (int) relationTypeTyped;

            m_ObjectList.Clear();
            m_ObjectList.Add(new KeyValuePair<string, object>(DatabaseCommonStrings.ParameterNameGuidA, guidA));
            m_ObjectList.Add(new KeyValuePair<string, object>(DatabaseCommonStrings.ParameterNameGuidB, guidB));
            m_ObjectList.Add(new KeyValuePair<string, object>(DatabaseCommonStrings.ParameterNameOtherGuidA, otherGuidA));
            m_ObjectList.Add(new KeyValuePair<string, object>(DatabaseCommonStrings.ParameterNameOtherGuidB, otherGuidB));
            m_ObjectList.Add(new KeyValuePair<string, object>(DatabaseCommonStrings.ParameterNameType, relationType));
            m_DatabaseCommon.InsertNewData(DatabaseStrings.InsertRelationStatement, m_ObjectList);
        }

        /// <summary>
        /// Null relations are allowed. One row is added per relation, in enumeration order, and
        /// duplicates are inserted as given.
        /// </summary>
        private void AddRelations(long guidA, long guidB, IEnumerable<GuidRelation> relations)
        {
            if (null != relations)
            {
                foreach (GuidRelation rel in relations)
                {
                    long otherGuidA, otherGuidB;
                    m_GuidHelper.GuidToInt(out otherGuidA, out otherGuidB, rel.OtherGuid);
                    AddRelation(guidA, guidB, otherGuidA, otherGuidB, rel.RelationType);
                }
            }
        }

        /// <summary>
        /// Common helper function for methods that work on SandboxMember table.
        /// </summary>
        /// <param name="sandboxGuid">The sandbox guid.</param>
        /// <param name="objectGuid">The object guid.</param>
        /// <param name="statement">SQL statement</param>
        /// <returns>Number of rows affected.</returns>
        private int SandboxMemberTableCommon(ref Guid sandboxGuid, ref Guid objectGuid, string statement)
        {
            long guidA, guidB;
            m_GuidHelper.GuidToInt(out guidA, out guidB, sandboxGuid);
            long otherGuidA, otherGuidB;
            m_GuidHelper.GuidToInt(out otherGuidA, out otherGuidB, objectGuid);

            m_ObjectList.Clear();
            m_ObjectList.Add(new KeyValuePair<string, object>(DatabaseCommonStrings.ParameterNameGuidA, guidA));
            m_ObjectList.Add(new KeyValuePair<string, object>(DatabaseCommonStrings.ParameterNameGuidB, guidB));
            m_ObjectList.Add(new KeyValuePair<string, object>(DatabaseCommonStrings.ParameterNameOtherGuidA, otherGuidA));
            m_ObjectList.Add(new KeyValuePair<string, object>(DatabaseCommonStrings.ParameterNameOtherGuidB, otherGuidB));
            // Returns the affected row count reported by InsertNewData. RemoveObject relies on
            // this count for deletes as well.
            return m_DatabaseCommon.InsertNewData(statement, m_ObjectList);
        }

        /// <summary>
        /// Add object to the sandbox member table.
        /// </summary>
        /// <param name="sandboxGuid">The sandbox guid.</param>
        /// <param name="objectGuid">The object guid.</param>
        /// <param name="objResType">Object resource type.</param>
        private void AddObjectToSandbox(Guid sandboxGuid, Guid objectGuid,
                                        ObjectResourceType objResType)
        {
            long guidA, guidB;
            m_GuidHelper.GuidToInt(out guidA, out guidB, sandboxGuid);
            long otherGuidA, otherGuidB;
            m_GuidHelper.GuidToInt(out otherGuidA, out otherGuidB, objectGuid);

            m_ObjectList.Clear();
            m_ObjectList.Add(new KeyValuePair<string, object>(DatabaseCommonStrings.ParameterNameGuidA, guidA));
            m_ObjectList.Add(new KeyValuePair<string, object>(DatabaseCommonStrings.ParameterNameGuidB, guidB));
            m_ObjectList.Add(new KeyValuePair<string, object>(DatabaseCommonStrings.ParameterNameOtherGuidA, otherGuidA));
            m_ObjectList.Add(new KeyValuePair<string, object>(DatabaseCommonStrings.ParameterNameOtherGuidB, otherGuidB));
            m_ObjectList.Add(new KeyValuePair<string, object>(DatabaseCommonStrings.ParameterNameObjectResource,
                                                     objResType.Value));
            m_DatabaseCommon.InsertNewData(DatabaseStrings.InsertSandboxMemberWithObjectTypeStatement, m_ObjectList);
        }

        /// <summary>
        /// Fills listValues by position so that listValues[i] belongs to listGuids[i]. A null
        /// listValues is created with listGuids.Count default entries. Entries for guids without a
        /// value keep whatever they held before. Returns true as soon as one guid got a value. An
        /// empty listGuids skips the query and returns false.
        /// </summary>
        private bool GetMetadataValue<T>(IList<Guid> listGuids, ref IList<T> listValues,
                                         long metadataId, string statement)
        {
            bool foundEntry = false;
            if (null == listValues)
            {
                listValues = new List<T>(listGuids.Count);
                // Default initialize items.
                m_Algorithm.EnlargeNonInitialized(listValues, listGuids.Count);
            }
            // build hash of wanted items
            IList<Guid> tmpGuidList = new List<Guid>(listGuids.Count);
            // The query returns every value for the metadata id, not just the wanted guids. They
            // are gathered into these parallel lists first and then matched through a dictionary.
            IList<T> resultValueList = new List<T>(listGuids.Count);
            if (0 < listGuids.Count)
            {
                GetAllMetadataValues(ref tmpGuidList, ref resultValueList, metadataId, statement);
            }
            if (0 < tmpGuidList.Count)
            {
                Dictionary<Guid, T> guidValuetDictionary = new Dictionary<Guid, T>(tmpGuidList.Count);
                for (int colIndex = 0, colCount = resultValueList.Count; colIndex < colCount; colIndex++)
                {
                    // Dictionary.Add throws if the query returns the same guid twice, so the
                    // statement must yield at most one value per guid.
                    guidValuetDictionary.Add(tmpGuidList[colIndex], resultValueList[colIndex]);
                }
                // Example: listGuids = [g1, g2, g3] and the query returns g3 → 7 and g9 → 4. Only
                // listValues[2] becomes 7, g9 is ignored, and the result is true.
                for (int dataIndex = listGuids.Count, i = 0; i < dataIndex; ++i)
                {
                    Guid guid = listGuids[i];
                    if (guidValuetDictionary.ContainsKey(guid))
                    {
                        foundEntry = true;
                        listValues[i] = guidValuetDictionary[guid];
                    }
                }
            }
            return foundEntry;
        }

        /// <summary>
        /// Appends to the lists passed in rather than replacing them. The columns are read as guid
        /// A, guid B and the value. The value is cast straight to T, so the statement must return a
        /// type that matches T, or DBNull when T allows it.
        /// </summary>
        private void GetAllMetadataValues<T>(ref IList<Guid> listGuids, ref IList<T> listValues,
                                             long metadataId, string statement)
        {
            m_ObjectList.Clear();
            m_ObjectList.Add(new KeyValuePair<string, object>(DatabaseCommonStrings.ParameterNameMetaId, metadataId));
            // The stopwatch exists only while the performance log is at debug level. Every use of
            // it is guarded by the same check.
            Stopwatch loopTimer = null;
            if (m_LogPerf.IsDebugEnabled)
            {
                loopTimer = new Stopwatch();
                loopTimer.Start();
            }
            using (DbCommand dbCmd2 = m_DatabaseCommon.CreateCommand())
            {
                dbCmd2.CommandText = statement;
                DatabaseCommon.SetDbCmdParameter(m_ObjectList, dbCmd2);

                using (IDataReader reader = m_DatabaseCommon.OptionalTransactionExecuteReader(dbCmd2))
                {
                    if (m_LogPerf.IsDebugEnabled)
                    {
                        m_LogPerf.Debug(string.Format(CultureInfo.CurrentCulture,
                                                      Properties.Resources.ResIDb_QueryMetadataPerformance,
                                                      typeof(T).ToString(),
                                                      loopTimer.ElapsedMilliseconds, statement));
                        // The timer is restarted so that the second log line measures only the row
                        // reading, apart from the query execution.
                        loopTimer.Reset();
                        loopTimer.Start();
                    }

                    while (reader.Read())
                    {
                        long guidA = (long)reader[0];
                        long guidB = (long)reader[1];
                        T value = (T)reader[2];
                        Guid currentGuid = m_GuidHelper.IntToGuid(guidA, guidB);
                        listGuids.Add(currentGuid);
                        listValues.Add(value);
                    }
                    if (m_LogPerf.IsDebugEnabled)
                    {
                        m_LogPerf.Debug(
                            string.Format(CultureInfo.CurrentCulture,
                                          Properties.Resources.ResIDb_ReadMetadataPerformance,
                                          loopTimer.ElapsedMilliseconds, statement));
                        loopTimer.Stop();
                    }
                }
            }
        }

        /// <summary>
        /// Search the type for a given guid.
        /// </summary>
        /// <param name="objectGuid">Search this.</param>
        /// <param name="numFound">The number of results you get (should be exactly 1).</param>
        /// <returns>The type.</returns>
        public long GetObjectResourceTypeForGuid(Guid objectGuid, out int numFound)
        {
            long guidA, guidB;
            m_GuidHelper.GuidToInt(out guidA, out guidB, objectGuid);

            m_ObjectList.Clear();
            m_ObjectList.Add(new KeyValuePair<string, object>(DatabaseCommonStrings.ParameterNameGuidA, guidA));
            m_ObjectList.Add(new KeyValuePair<string, object>(DatabaseCommonStrings.ParameterNameGuidB, guidB));
            numFound = 0;
            // note: might find results from other sandboxes
            long objResType = m_DatabaseCommon.GetFirstValueFor(ref numFound,
                                                                DatabaseStrings.SelectObjectResourceFromSandboxMemberStatement,
                                                                m_ObjectList);
            // A count other than one, including zero, is reported through numFound. The caller
            // decides whether that is an error.
            if (1 != numFound)
            {
                objResType = 0;
            }
            return objResType;
        }

        #region Methods for writing data (Insert and Remove).

        /// <summary>
        /// Add an object to the container.
        /// </summary>
        /// <param name="sandboxGuid">The sandbox in which we want to add the object.</param>
        /// <param name="objectGuid">The object's guid.</param>
        /// <param name="objResType">The resource type of the object.</param>
        /// <param name="blobResType">The resource type of the blob.</param>
        /// <param name="location">The location of the blob.</param>
        /// <param name="metadata">The object's metadata (optional, can be null).</param>
        /// <param name="relations">List with object's relations (optional, can be null).</param>
        /// <remarks>
        /// All entries into the index table need to be updated by means of a transaction. If a process is killed, the transaction
        /// shall be rolled back, so the incomplete data file is not referenced by the index anymore.
        /// </remarks>
        public void AddObject(Guid sandboxGuid, Guid objectGuid,
                              ObjectResourceType objResType, BlobResourceType blobResType, BlobLocationData location,
                              IMetadata metadata,
                              IEnumerable<GuidRelation> relations)
        {
            CheckDisposed();

            long guidA, guidB;
            m_GuidHelper.GuidToInt(out guidA, out guidB, objectGuid);
            AddContainerIndex(guidA, guidB, blobResType, location);
            AddMetadata(objectGuid, metadata);
            AddRelations(guidA, guidB, relations);
            // The membership row is written last. The object becomes visible in the sandbox only
            // after its blob, metadata and relations are present.
            AddObjectToSandbox(sandboxGuid, objectGuid, objResType);
        }


        /// <summary>
        /// Add an object to the container.
        /// </summary>
        /// <param name="sandboxGuid">The sandbox in which we want to add the object.</param>
        /// <param name="objectGuid">The object's guid.</param>
        /// <param name="objResType">The resource type of the object.</param>
        /// <param name="blobResTypeLocationPairs">Pairs of location and resource type to add.</param>
        /// <param name="metadata">The object's metadata (optional, can be null).</param>
        /// <param name="relations">List with object's relations (optional, can be null).</param>
        /// <remarks>
        /// All entries into the index table need to be updated by means of a transaction. If a process is killed, the transaction
        /// shall be rolled back, so the incomplete data file is not referenced by the index anymore.
        /// </remarks>
        public void AddObject(Guid sandboxGuid, Guid objectGuid,
                              ObjectResourceType objResType,
                              IEnumerable<KeyValuePair<BlobResourceType, BlobLocationData>> blobResTypeLocationPairs,
                              IMetadata metadata,
                              IEnumerable<GuidRelation> relations)
        {
            CheckDisposed();

            long guidA, guidB;
            m_GuidHelper.GuidToInt(out guidA, out guidB, objectGuid);
            int count = 0;
            foreach (KeyValuePair<BlobResourceType, BlobLocationData> pair in blobResTypeLocationPairs)
            {
                AddContainerIndex(guidA, guidB, pair.Key, pair.Value);
                ++count;
            }
            // The pairs are counted while inserting because an IEnumerable has no cheap length. An
            // empty sequence inserts nothing, and the method throws before metadata or membership
            // is written.
            if (0 == count)
            {
                string msg = Properties.Resources.ResIDb_EmptyCollectionRestypeBlobLocation;
                m_Log.Error(msg);
                throw new ArgumentException(msg);
            }
            AddMetadata(objectGuid, metadata);
            AddRelations(guidA, guidB, relations);
            AddObjectToSandbox(sandboxGuid, objectGuid, objResType);
        }

        /// <summary>
        /// Add an object by reference. This means no (internal or external) blob is required.
        /// For example in a 'library' of formats for e.g. an office application we don't want to
        /// store internal copies of the module. Note that when the module is used for the first time, you
        /// probably are required to add the module by AddObject.
        /// </summary>
        /// <param name="sandboxGuid">The sandbox in which we want to add the object.</param>
        /// <param name="objectGuid">The object's guid.</param>
        /// <remarks>All entries into the index table need to be updated by means of a transaction. If a process is killed, the transaction
        /// shall be rolled back, so the incomplete data file is not referenced by the index anymore.</remarks>
        public void AddObjectByReference(Guid sandboxGuid, Guid objectGuid)
        {
            CheckDisposed();
            int numFound;
            long objResType = GetObjectResourceTypeForGuid(objectGuid, out numFound);
            // Zero means the object was never added with AddObject. More than one means the type
            // cannot be read unambiguously.
            if (1 != numFound)
            {
                string msg = string.Format(CultureInfo.CurrentCulture, Properties.Resources.ResIDb_ObjectResourceTypeNotUnique, numFound);
                m_Log.Error(msg);
                throw new InvalidOperationException(msg);
            }

            long guidA, guidB;
            m_GuidHelper.GuidToInt(out guidA, out guidB, sandboxGuid);
            long otherGuidA, otherGuidB;
            m_GuidHelper.GuidToInt(out otherGuidA, out otherGuidB, objectGuid);

            m_ObjectList.Clear();
            m_ObjectList.Add(new KeyValuePair<string, object>(DatabaseCommonStrings.ParameterNameGuidA, guidA));
            m_ObjectList.Add(new KeyValuePair<string, object>(DatabaseCommonStrings.ParameterNameGuidB, guidB));
            m_ObjectList.Add(new KeyValuePair<string, object>(DatabaseCommonStrings.ParameterNameOtherGuidA, otherGuidA));
            m_ObjectList.Add(new KeyValuePair<string, object>(DatabaseCommonStrings.ParameterNameOtherGuidB, otherGuidB));
            m_ObjectList.Add(new KeyValuePair<string, object>(DatabaseCommonStrings.ParameterNameObjectResource, objResType));
            m_DatabaseCommon.InsertNewData(DatabaseStrings.InsertSandboxMemberWithObjectTypeStatement, m_ObjectList);
        }

        /// <summary>
        /// Remove an object from this index (doesn't touch anything in the container).
        /// </summary>
        /// <param name="sandboxGuid">The sandbox guid.</param>
        /// <param name="objectGuid">The object guid.</param>
        /// <remarks>
        /// All entries into the index table need to be updated by means of a transaction. If a process is killed, the transaction
        /// shall be rolled back, so the incomplete data file is not referenced by the index anymore.
        /// </remarks>
        /// <returns>true, if the last reference for this object was deleted and should be removed physically also.</returns>
        public bool RemoveObject(Guid sandboxGuid, Guid objectGuid)
        {
            CheckDisposed();
            int numAffected =
                SandboxMemberTableCommon(ref sandboxGuid, ref objectGuid, DatabaseStrings.DeleteSandboxMemberStatement);
            return (0 != numAffected);
        }

        /// <summary>
        /// Remove objects which are referenced from other ones.
        /// </summary>
        /// <param name="sandboxGuid">The sandbox guid.</param>
        /// <param name="objectGuids">List with guids which are no longer needed.</param>
        /// <param name="childGuids">List with guids which are childs of the deleted guids.</param>
        public void RemoveObjectDelayed(Guid sandboxGuid, IList<Guid> objectGuids, IList<Guid> childGuids)
        {
            CheckDisposed();
            foreach (Guid guid in objectGuids)
            {
                SandboxGuidObjectGuidPair sandboxGuidObjectGuidPair =
                    new SandboxGuidObjectGuidPair(sandboxGuid, guid);
                // Dictionary.Add throws if the same sandbox/object pair is marked twice before it
                // is stored. Child guids are kept in a list, so duplicates there are accepted.
                m_DelayDeletedObjectsInTransaction.Add(sandboxGuidObjectGuidPair, false);
            }
            m_DelayDeletedChildsInTransaction.AddRange(childGuids);
            if (!HasOpenTransaction())
            {
                StoreDelayedRemoveInformation();
            }
        }

        /// <summary>
        /// Pending delay-remove marks that are not yet in the database. The bool value is unused
        /// and always false. The dictionary serves as a set of pairs.
        /// </summary>
        private readonly Dictionary<SandboxGuidObjectGuidPair, bool> m_DelayDeletedObjectsInTransaction =
            new Dictionary<SandboxGuidObjectGuidPair, bool>();

        private readonly List<Guid> m_DelayDeletedChildsInTransaction = new List<Guid>();

        /// <summary>
        /// Really store the delay removed objects.
        /// </summary>
        private void StoreDelayedRemoveInformation()
        {
            if (m_DelayDeletedObjectsInTransaction.Count > 0
                || m_DelayDeletedChildsInTransaction.Count > 0)
            {
                CheckDisposed();
                // update the database schema if needed.
                UpdateDatabaseSchema();

                // do only start a transaction if it's required.
                bool outstandingTransaction = !HasOpenTransaction();
                if (outstandingTransaction)
                {
                    m_DatabaseCommon.StartTransaction();
                }

                try
                {
                    foreach (SandboxGuidObjectGuidPair sandboxGuidObjectGuid in m_DelayDeletedObjectsInTransaction.Keys)
                    {
                        StoreSingleDelayedObjectRemoveInformation(
                            sandboxGuidObjectGuid.SandboxGuid, sandboxGuidObjectGuid.ObjectGuid);
                    }
                    foreach (Guid childGuid in m_DelayDeletedChildsInTransaction)
                    {
                        StoreSingleDelayedChildRemoveInformation(childGuid);
                    }
                }
                catch (Exception)
                {
                    if (outstandingTransaction)
                    {
                        m_DatabaseCommon.RollbackTransaction();
                        outstandingTransaction = false;
                    }
                    throw;
                }
                finally
                {
                    if (outstandingTransaction)
                    {
                        m_DatabaseCommon.CommitTransaction();
                    }
                }

                // The pending lists are cleared only after a successful store. If an insert
                // throws, the marks stay in memory.
                m_DelayDeletedObjectsInTransaction.Clear();
                m_DelayDeletedChildsInTransaction.Clear();
            }
        }

        private void StoreSingleDelayedObjectRemoveInformation(Guid sandboxGuid, Guid objectGuid)
        {
            long guidA, guidB;
            m_GuidHelper.GuidToInt(out guidA, out guidB, sandboxGuid);
            long otherGuidA, otherGuidB;
            m_GuidHelper.GuidToInt(out otherGuidA, out otherGuidB, objectGuid);

            m_ObjectList.Clear();
            m_ObjectList.Add(new KeyValuePair<string, object>(DatabaseCommonStrings.ParameterNameGuidA, guidA));
            m_ObjectList.Add(new KeyValuePair<string, object>(DatabaseCommonStrings.ParameterNameGuidB, guidB));
            m_ObjectList.Add(new KeyValuePair<string, object>(DatabaseCommonStrings.ParameterNameOtherGuidA, otherGuidA));
            m_ObjectList.Add(new KeyValuePair<string, object>(DatabaseCommonStrings.ParameterNameOtherGuidB, otherGuidB));
            m_DatabaseCommon.InsertNewData(DatabaseStrings.InsertDelayRemoveObjectStatement, m_ObjectList);
        }

        private void StoreSingleDelayedChildRemoveInformation(Guid childGuid)
        {
            long guidA, guidB;
            m_GuidHelper.GuidToInt(out guidA, out guidB, childGuid);

            m_ObjectList.Clear();
            m_ObjectList.Add(new KeyValuePair<string, object>(DatabaseCommonStrings.ParameterNameGuidA, guidA));
            m_ObjectList.Add(new KeyValuePair<string, object>(DatabaseCommonStrings.ParameterNameGuidB, guidB));
            m_DatabaseCommon.InsertNewData(DatabaseStrings.InsertDelayRemoveChildStatement, m_ObjectList);
        }
        #endregion

        /// <summary>
        /// Replace the parameters of a command by the given name/value pairs.
        /// </summary>
        /// <param name="arguments">Parameter names and their values.</param>
        /// <param name="cmd">The command to fill.</param>
        public static void SetDbCmdParameter(List<KeyValuePair<string, object>> arguments, DbCommand cmd)
        {
            cmd.Parameters.Clear();
            foreach (KeyValuePair<string, object> argument in arguments)
            {
                DbParameter parameter = cmd.CreateParameter();
                parameter.Value = argument.Value;
                parameter.ParameterName = argument.Key;
                cmd.Parameters.Add(parameter);
            }
        }

        /// <summary>
        /// Tells, if a guid is contained in this index.
        /// </summary>
        /// <param name="guid">The guid.</param>
        /// <param name="sandboxGuid">The blob's sandbox guid.</param>
        /// <returns>true, if the object/blob is referenced.</returns>
        public bool HasObject(Guid guid, Guid sandboxGuid)
        {
            CheckDisposed();
            long guidA, guidB;
            m_GuidHelper.GuidToInt(out guidA, out guidB, guid);
            long otherGuidA, otherGuidB;
            m_GuidHelper.GuidToInt(out otherGuidA, out otherGuidB, sandboxGuid);

            int numFound = 0;
            m_ObjectList.Clear();
            m_ObjectList.Add(new KeyValuePair<string, object>(DatabaseCommonStrings.ParameterNameGuidA, guidA));
            m_ObjectList.Add(new KeyValuePair<string, object>(DatabaseCommonStrings.ParameterNameGuidB, guidB));
            m_ObjectList.Add(new KeyValuePair<string, object>(DatabaseCommonStrings.ParameterNameOtherGuidA, otherGuidA));
            m_ObjectList.Add(new KeyValuePair<string, object>(DatabaseCommonStrings.ParameterNameOtherGuidB, otherGuidB));

            // The statement returns a count. Any positive count means the object is a member.
            return (0L < m_DatabaseCommon.GetFirstValueFor(ref numFound,
                                          DatabaseStrings.CountSandboxMemberForObjectGuidAndSandboxGuidStatement,
                                          m_ObjectList));
        }

        /// <summary>
        /// Tells, if a guid with a given blob resource type is contained in this index.
        /// </summary>
        /// <param name="guid">The guid.</param>
        /// <param name="blobResType">The blob resource type.</param>
        /// <param name="sandboxGuid">The blob's sandbox guid.</param>
        /// <returns>true, if the object/blob is referenced.</returns>
        public bool HasObjectBlob(Guid guid, BlobResourceType blobResType, Guid sandboxGuid)
        {
            CheckDisposed();
            if (!HasObject(guid, sandboxGuid))
            {
                return false;
            }

            long guidA, guidB;
            m_GuidHelper.GuidToInt(out guidA, out guidB, guid);
            int numFound = 0;
            m_ObjectList.Clear();
            m_ObjectList.Add(new KeyValuePair<string, object>(DatabaseCommonStrings.ParameterNameGuidA, guidA));
            m_ObjectList.Add(new KeyValuePair<string, object>(DatabaseCommonStrings.ParameterNameGuidB, guidB));
            m_ObjectList.Add(new KeyValuePair<string, object>(DatabaseCommonStrings.ParameterNameBlobResource,
                                                     blobResType.Value));
            bool found = 1L == m_DatabaseCommon.GetFirstValueFor(ref numFound, DatabaseStrings.CountBlobsForBlobResourceAndObjectGuidStatement, m_ObjectList);
            return found;
        }

        /// <summary>
        /// Retrieve all different object resource types that are used in the database for a given sandbox.
        /// </summary>
        /// <param name="sandboxGuid">Guid of the sandbox.</param>
        /// <returns>Object resource types.</returns>
        public List<ObjectResourceType> GetAvailableObjectResourceTypesForSandbox(
            Guid sandboxGuid)
        {
            CheckDisposed();

            long guidA, guidB;
            m_GuidHelper.GuidToInt(out guidA, out guidB, sandboxGuid);

            m_ObjectList.Clear();
            m_ObjectList.Add(new KeyValuePair<string, object>(DatabaseCommonStrings.ParameterNameGuidA, guidA));
            m_ObjectList.Add(new KeyValuePair<string, object>(DatabaseCommonStrings.ParameterNameGuidB, guidB));
            return m_DatabaseCommon.ListTableColumn(
                DatabaseStrings.ListObjectResourceTypeStatement, m_ObjectList,
                delegate (object value)
                {
                    long intValue = (long) value;
                    return (new ObjectResourceType((ResourceTypeValue) (ushort) (intValue)));
                });
        }

        /// <summary>
        /// Retrieve all different object resource types that are used in the database for a given sandbox.
        /// </summary>
        /// <param name="objectGuid">Guid of the sandbox.</param>
        /// <returns>Object resource types.</returns>
        public List<BlobResourceType> GetAvailableBlobResourceTypesForObject(Guid objectGuid)
        {
            CheckDisposed();

            long guidA, guidB;
            m_GuidHelper.GuidToInt(out guidA, out guidB, objectGuid);

            m_ObjectList.Clear();
            m_ObjectList.Add(new KeyValuePair<string, object>(DatabaseCommonStrings.ParameterNameGuidA, guidA));
            m_ObjectList.Add(new KeyValuePair<string, object>(DatabaseCommonStrings.ParameterNameGuidB, guidB));
            return m_DatabaseCommon.ListTableColumn(
                DatabaseStrings.ListBlobResourceTypeForGuidStatement, m_ObjectList,
                delegate (object value)
                {
                    long intValue = (long)value;
                    return (new BlobResourceType((ResourceTypeValue)(ushort)(intValue)));
                });
        }

        /// <summary>
        /// Get all the objects in this container by their type (and output them by guid).
        /// </summary>
        /// <param name="resType">The restype we're looking for.</param>
        /// <param name="sandboxGuid">The blob's sandbox guid.</param>
        /// <returns>The guids.</returns>
        public List<Guid> GetAvailableObjectGuids(ObjectResourceType resType,
                                                  Guid sandboxGuid)
        {
            CheckDisposed();
            long guidA, guidB;
            m_GuidHelper.GuidToInt(out guidA, out guidB, sandboxGuid);

            m_ObjectList.Clear();
            m_ObjectList.Add(new KeyValuePair<string, object>(DatabaseCommonStrings.ParameterNameObjectResource,
                                                     resType.Value));
            m_ObjectList.Add(new KeyValuePair<string, object>(DatabaseCommonStrings.ParameterNameGuidA, guidA));
            m_ObjectList.Add(new KeyValuePair<string, object>(DatabaseCommonStrings.ParameterNameGuidB, guidB));
            List<Guid> guids = m_DatabaseCommon.ListGuids(
                DatabaseStrings.ListObjectGuidsForObjectResourceTypeAndSandboxGuidStatement,
                m_ObjectList,
                m_LogPerf,
                "GetAvailableObjects");
            return guids;
        }


        /// <summary>
        /// Get the number of objects in this container for a given restype
        /// </summary>
        /// <param name="objResType">The ressource type to search for.</param>
        /// <param name="sandboxGuid">The blob's sandbox guid.</param>
        /// <returns>The number of objects.</returns>
        public uint GetNumberOfObjects(ObjectResourceType objResType,
                                       Guid sandboxGuid)
        {
            CheckDisposed();
            long guidA, guidB;
            m_GuidHelper.GuidToInt(out guidA, out guidB, sandboxGuid);

            m_ObjectList.Clear();
            m_ObjectList.Add(new KeyValuePair<string, object>(DatabaseCommonStrings.ParameterNameObjectResource,
                                                     objResType.Value));
            m_ObjectList.Add(new KeyValuePair<string, object>(DatabaseCommonStrings.ParameterNameGuidA, guidA));
            m_ObjectList.Add(new KeyValuePair<string, object>(DatabaseCommonStrings.ParameterNameGuidB, guidB));
            int numFound = 0;
            // The count is cast to uint without a range check.
            return (uint) m_DatabaseCommon.GetFirstValueFor(ref numFound,
                                                                   DatabaseStrings.CountObjectsForObjectTypeAndSandboxStatement,
                                                                   m_ObjectList);
        }

        /// <summary>
        /// Get the metadata object of an object.
        /// </summary>
        /// <param name="objectGuid">Object's Guid. The object needs to be referenced in the index.</param>
        /// <returns>The metadata object describing the blob.</returns>
        public IMetadata GetObjectMetadata(Guid objectGuid)
        {
            CheckDisposed();
            return m_DatabaseCommon.GetMetadata(objectGuid);
        }

        /// <summary>
        /// Search for a given blob.
        /// </summary>
        /// <param name="guid">The guid of the object.</param>
        /// <param name="blobResType">The resource type of the object.</param>
        /// <returns>The location of the blob.</returns>
        public BlobLocationData GetBlob(Guid guid, BlobResourceType blobResType)
        {
            CheckDisposed();
            long guidA, guidB;
            m_GuidHelper.GuidToInt(out guidA, out guidB, guid);
            m_ObjectList.Clear();
            m_ObjectList.Add(new KeyValuePair<string, object>(DatabaseCommonStrings.ParameterNameGuidA, guidA));
            m_ObjectList.Add(new KeyValuePair<string, object>(DatabaseCommonStrings.ParameterNameGuidB, guidB));
            m_ObjectList.Add(new KeyValuePair<string, object>(DatabaseCommonStrings.ParameterNameBlobResource,
                                                     blobResType.Value));
            long offset, size;
            using (DbCommand dbCmd2 = m_DatabaseCommon.CreateCommand())
            {
                dbCmd2.CommandText = DatabaseStrings.SelectBlobLocationStatement;
                DatabaseCommon.SetDbCmdParameter(m_ObjectList, dbCmd2);
                using (IDataReader reader = m_DatabaseCommon.OptionalTransactionExecuteReader(dbCmd2))
                {
                    if (reader.Read())
                    {
                        offset = reader.GetInt64(0);
                        size = reader.GetInt64(1);
                        // A second row is read only to detect duplicates. The values of the first
                        // row are already taken.
                        if (reader.Read())
                        {
                            string msg = string.Format(CultureInfo.CurrentCulture, Properties.Resources.ResIDb_BlobNotUnique, guid,
                                                       blobResType);
                            m_Log.Error(msg);
                            throw new InvalidOperationException(msg);
                        }
                    }
                    else
                    {
                        string msg = string.Format(CultureInfo.CurrentCulture, Properties.Resources.ResIDb_BlobNotFound, guid,
                                                   blobResType);
                        m_Log.Error(msg);
                        throw new InvalidOperationException(msg);
                    }
                }
            }
            // Only the stream id, offset and size are stored in the index. The fourth argument is
            // therefore always null here.
            BlobLocationData location = new BlobLocationData(m_MyStreamId, offset, size, null);
            return location;
        }

        /// <summary>
        /// Create a parent link for the parent guid for the new sandbox.
        /// This is a representation for a sandbox at a certain state, so it shouldn't be used for
        /// sandboxes on which you want to work. Parameters are two guids (sandboxGuid and objectGuid).
        /// For a parent link there is a special entry where the sandbox guid is the new sandbox guid,
        /// the object guid is 0 and the sandboxGuid is the parent guid. In the referenced objects, the
        /// parent guid is the value in the object guid entry.
        /// </summary>
        /// <param name="newSandboxGuid">The guid of the new sandbox.</param>
        /// <param name="parentGuid">The guid of the parent sandbox.</param>
        public void CopyParentSandboxMembers(Guid newSandboxGuid, Guid parentGuid)
        {
            CheckDisposed();
            long guidA, guidB;
            m_GuidHelper.GuidToInt(out guidA, out guidB, newSandboxGuid);
            long otherGuidA, otherGuidB;
            m_GuidHelper.GuidToInt(out otherGuidA, out otherGuidB, parentGuid);

            m_ObjectList.Clear();
            m_ObjectList.Add(new KeyValuePair<string, object>(DatabaseCommonStrings.ParameterNameGuidA, guidA));
            m_ObjectList.Add(new KeyValuePair<string, object>(DatabaseCommonStrings.ParameterNameGuidB, guidB));
            // Rows copied for a parent link get this object resource type.
            // RemoveReferenceToSandbox deletes by the same value, so the two must stay equal.
            m_ObjectList.Add(new KeyValuePair<string, object>(DatabaseCommonStrings.ParameterNameObjectResource, (ResourceTypeValue) 1536));
            m_ObjectList.Add(new KeyValuePair<string, object>(DatabaseCommonStrings.ParameterNameOtherGuidA, otherGuidA));
            m_ObjectList.Add(new KeyValuePair<string, object>(DatabaseCommonStrings.ParameterNameOtherGuidB, otherGuidB));
            using (DbCommand dbCmd = m_DatabaseCommon.CreateCommand())
            {
                dbCmd.CommandText = DatabaseStrings.CopySandboxMemberStatement;
                DatabaseCommon.SetDbCmdParameter(m_ObjectList, dbCmd);
                m_DatabaseCommon.StartTransaction();
                m_DatabaseCommon.OptionalTransactionExecuteNonQuery(dbCmd);
                m_DatabaseCommon.CommitTransaction();
            }
        }

        /// <summary>
        /// Recreate the index for the container index.
        /// </summary>
        public void CreateIndex()
        {
            CheckDisposed();
            using (DbCommand dbCmd = m_DatabaseCommon.CreateCommand())
            {
                dbCmd.CommandText = DatabaseStrings.CreateIndexStatement;
                m_DatabaseCommon.OptionalTransactionExecuteNonQuery(dbCmd);
            }
        }

        /// <summary>
        /// Drop the index for the container index.
        /// </summary>
        public void DropIndex()
        {
            CheckDisposed();
            using (DbCommand dbCmd = m_DatabaseCommon.CreateCommand())
            {
                dbCmd.CommandText = DatabaseStrings.DropIndexStatement;
                m_DatabaseCommon.OptionalTransactionExecuteNonQuery(dbCmd);
            }
        }

        /// <summary>
        /// Tells if there is currently an index applied to this database.
        /// </summary>
        public bool HasIndex
        {
            get
            {
                CheckDisposed();
                int numFound = 0;
                m_ObjectList.Clear();
                long numIndices = m_DatabaseCommon.GetFirstValueFor(ref numFound, DatabaseStrings.CountIndicesStatement, m_ObjectList);
                return numIndices > 0;
            }
        }

        /// <summary>
        /// Returns if there are objects with the sandbox guid on this database.
        /// </summary>
        /// <param name="sandboxToCheck">The sandbox to check.</param>
        public bool AreBlobsUsedByOtherSandboxes(Guid sandboxToCheck)
        {
            CheckDisposed();
            long guidA, guidB;
            m_GuidHelper.GuidToInt(out guidA, out guidB, sandboxToCheck);
            long otherGuidA, otherGuidB;
            // The header/footer session guid is passed alongside the sandbox guid to the counting
            // statement. Any non-zero count returns true.
            m_GuidHelper.GuidToInt(out otherGuidA, out otherGuidB, SpecialGuids.HeaderFooterSessionGuid);

            m_ObjectList.Clear();
            m_ObjectList.Add(new KeyValuePair<string, object>(DatabaseCommonStrings.ParameterNameGuidA, guidA));
            m_ObjectList.Add(new KeyValuePair<string, object>(DatabaseCommonStrings.ParameterNameGuidB, guidB));
            m_ObjectList.Add(new KeyValuePair<string, object>(DatabaseCommonStrings.ParameterNameOtherGuidA, otherGuidA));
            m_ObjectList.Add(new KeyValuePair<string, object>(DatabaseCommonStrings.ParameterNameOtherGuidB, otherGuidB));
            int numFound = 0;
            return (0L != m_DatabaseCommon.GetFirstValueFor(ref numFound,
                                          DatabaseStrings.CountBlobsUsedByOtherSandboxesStatement,
                                          m_ObjectList));
        }

        /// <summary>
        /// Remove all references to a sandbox.
        /// These are entries to objects across sandboxes. The objects have a special object resource type.
        /// (1536 which is 512 | 1024)
        /// </summary>
        /// <param name="sandbox">The guid in question.</param>
        public void RemoveReferenceToSandbox(Guid sandbox)
        {
            CheckDisposed();
            long guidA, guidB;
            m_GuidHelper.GuidToInt(out guidA, out guidB, sandbox);

            m_ObjectList.Clear();
            m_ObjectList.Add(new KeyValuePair<string, object>(DatabaseCommonStrings.ParameterNameGuidA, guidA));
            m_ObjectList.Add(new KeyValuePair<string, object>(DatabaseCommonStrings.ParameterNameGuidB, guidB));
            m_ObjectList.Add(new KeyValuePair<string, object>(DatabaseCommonStrings.ParameterNameObjectResource, (ResourceTypeValue)1536));
            using (DbCommand dbCmd = m_DatabaseCommon.CreateCommand())
            {
                dbCmd.CommandText = DatabaseStrings.DeleteReferencesToSandboxStatement;
                DatabaseCommon.SetDbCmdParameter(m_ObjectList, dbCmd);
                m_DatabaseCommon.OptionalTransactionExecuteNonQuery(dbCmd);
            }
        }

        private void CheckDisposed()
        {
            if (m_AlreadyDisposed)
            {
                string msg = string.Format(CultureInfo.CurrentCulture, Properties.Resources.ResIDb_AlreadyDisposed, m_MyStreamId);
                m_Log.Error(msg);
                throw new InvalidOperationException(msg);
            }
        }

        /// <summary>
        /// Close this container.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Safe to call more than once. Only the first call disposes the connection, and only when
        /// called from Dispose rather than from the finalizer.
        /// </summary>
        protected virtual void Dispose(bool isDisposing)
        {
            if(m_AlreadyDisposed)
            {
                return;
            }
            if (isDisposing)
            {
                if (m_DatabaseCommon != null)
                {
                    m_DatabaseCommon.Dispose();
                }
            }

            // Set even on the finalizer path, so CheckDisposed rejects later calls either way.
            m_AlreadyDisposed = true;
        }

        #region Metadata routines (supported types)

        /// <summary>
        /// Retrieve the metadata value for a given list of guids, the metadatatypes should correspond to the
        /// list of guids.
        /// </summary>
        /// <param name="listGuids">In: The list of guids for which the value should be looked up.
        /// Out: The list of guids that have this metadata type, the list contains entries for guids
        /// that aren't in the databse for this search parameter set. It can be that information has to be removed from the list.</param>
        /// <param name="listValues">Empty list/null when nothing was found (guids don't belong to the data source or no metadata of that type
        /// exists at all).
        /// Existing list - the metadata values belonging to the list. The list is enlarged that it fits list guids. All entries that are
        /// not set in the list are set to default.</param>
        /// <param name="metadataId">Search for the metadata with this id.</param>
        /// <returns>true when any value has been found for at least one guid.</returns>
        public bool GetMetadataValueFor(
            IList<Guid> listGuids, ref IList<int?> listValues,
            long metadataId)
        {
            // The four overloads differ only in the statement, which reads the column matching the
            // value type.
            CheckDisposed();
            return GetMetadataValue(listGuids, ref listValues, metadataId, DatabaseStrings.SelectMetadataIntForSandboxStatement);
        }

        /// <summary>
        /// Retrieve the metadata value for a given list of guids, the metadatatypes should correspond to the
        /// list of guids.
        /// </summary>
        /// <param name="listGuids">In: The list of guids for which the value should be looked up.
        /// Out: The list of guids that have this metadata type, the list contains entries for guids
        /// that aren't in the databse for this search parameter set. It can be that information has to be removed from the list.</param>
        /// <param name="listValues">Empty list/null when nothing was found (guids don't belong to the data source or no metadata of that type
        /// exists at all).
        /// Existing list - the metadata values belonging to the list. The list is enlarged that it fits list guids. All entries that are
        /// not set in the list are set to default.</param>
        /// <param name="metadataId">Search for the metadata with this id.</param>
        /// <returns>true when any value has been found for at least one guid.</returns>
        public bool GetMetadataValueFor(
            IList<Guid> listGuids, ref IList<double?> listValues,
            long metadataId)
        {
            CheckDisposed();
            return GetMetadataValue(listGuids, ref listValues, metadataId, DatabaseStrings.SelectMetadataDoubleForSandboxStatement);
        }
        
        /// <summary>
        /// Retrieve the metadata value for a given list of guids, the metadatatypes should correspond to the
        /// list of guids.
        /// </summary>
        /// <param name="listGuids">In: The list of guids for which the value should be looked up.
        /// Out: The list of guids that have this metadata type, the list contains entries for guids
        /// that aren't in the databse for this search parameter set. It can be that information has to be removed from the list.</param>
        /// <param name="listValues">Empty list/null when nothing was found (guids don't belong to the data source or no metadata of that type
        /// exists at all).
        /// Existing list - the metadata values belonging to the list. The list is enlarged that it fits list guids. All entries that are
        /// not set in the list are set to default.</param>
        /// <param name="metadataId">Search for the metadata with this id.</param>
        /// <returns>true when any value has been found for at least one guid.</returns>
        public bool GetMetadataValueFor(
            IList<Guid> listGuids, ref IList<string> listValues,
            long metadataId)
        {
            CheckDisposed();
            return GetMetadataValue(listGuids, ref listValues, metadataId, DatabaseStrings.SelectMetadataStringForSandboxStatement);
        }

        /// <summary>
        /// Retrieve the metadata value for a given list of guids, the metadatatypes should correspond to the
        /// list of guids.
        /// </summary>
        /// <param name="listGuids">In: The list of guids for which the value should be looked up.
        /// Out: The list of guids that have this metadata type, the list contains entries for guids
        /// that aren't in the databse for this search parameter set. It can be that information has to be removed from the list.</param>
        /// <param name="listValues">Empty list/null when nothing was found (guids don't belong to the data source or no metadata of that type
        /// exists at all).
        /// Existing list - the metadata values belonging to the list. The list is enlarged that it fits list guids. All entries that are
        /// not set in the list are set to default.</param>
        /// <param name="metadataId">Search for the metadata with this id.</param>
        /// <returns>true when any value has been found for at least one guid.</returns>
        public bool GetMetadataValueFor(
            IList<Guid> listGuids, ref IList<byte[]> listValues,
            long metadataId)
        {
            CheckDisposed();
            return GetMetadataValue(listGuids, ref listValues, metadataId, DatabaseStrings.SelectMetadataBlobForSandboxStatement);
        }

        #endregion

        /// <summary>
        /// Returns the number of sandboxes the given object is referenced in.
        /// </summary>
        /// <param name="objectGuid">The object to search.</param>
        /// <returns>The number of sandbox references for the object.</returns>
        public int NumSandboxesForObject(Guid objectGuid)
        {
            CheckDisposed();

            long guidA, guidB;
            m_GuidHelper.GuidToInt(out guidA, out guidB, objectGuid);

            int numFound = 0;
            m_ObjectList.Clear();
            m_ObjectList.Add(new KeyValuePair<string, object>(DatabaseCommonStrings.ParameterNameGuidA, guidA));
            m_ObjectList.Add(new KeyValuePair<string, object>(DatabaseCommonStrings.ParameterNameGuidB, guidB));
            long numSandboxes = m_DatabaseCommon.GetFirstValueFor(
                        ref numFound, DatabaseStrings.CountSandboxesForObjectStatement, m_ObjectList);
            // A count query must return exactly one row. Anything else throws, even though the
            // count inside that row may be zero.
            if (1 != numFound)
            {
                string msg = string.Format(CultureInfo.CurrentCulture, Properties.Resources.ResIDb_CountNotUnique, numFound);
                m_Log.Error(msg);
                throw new InvalidOperationException(msg);
            }

            return (int) numSandboxes;
        }

        /// <summary>
        /// Start a transaction.
        /// </summary>
        public void StartTransaction()
        {
            // A new transaction must not begin while pending object marks exist, because they
            // would otherwise be committed with an unrelated transaction. Pending child marks are
            // not checked here.
            if (m_DelayDeletedObjectsInTransaction.Count > 0)
            {
                string msg = string.Format(CultureInfo.CurrentCulture, Properties.Resources.ResIDb_DelayedRemoveListNotEmpty,
                                           m_DelayDeletedObjectsInTransaction.Count);
                m_Log.Error(msg);
                throw new InvalidOperationException(msg);
            }
            m_DatabaseCommon.StartTransaction();
        }

        /// <summary>
        /// Commit the current transaction.
        /// </summary>
        public void CommitTransaction()
        {
            // The pending marks are written first, inside the still-open transaction, so they
            // commit or fail together with the caller's changes.
            StoreDelayedRemoveInformation();
            m_DatabaseCommon.CommitTransaction();
        }

        /// <summary>
        /// Roll back the current transaction.
        /// </summary>
        public void RollbackTransaction()
        {
            // The pending marks are dropped because they were only valid for the rolled-back work.
            m_DelayDeletedObjectsInTransaction.Clear();
            m_DelayDeletedChildsInTransaction.Clear();
            m_DatabaseCommon.RollbackTransaction();
        }

        /// <summary>
        /// Attempts to determine whether the underlying connection is considered 'in transaction'.
        /// </summary>
        /// <returns>If 'true', the connection is considered 'in transaction'.
        /// If 'false', the connection is considered 'not in a transaction'.</returns>
        public bool HasOpenTransaction()
        {
            return m_DatabaseCommon.HasOpenTransaction();
        }

        /// <summary>
        /// Remove all relations for a given guid.
        /// </summary>
        /// <param name="objectGuid">The guid to prune.</param>
        public void RemoveRelationsToParentsOf(Guid objectGuid)
        {
            CheckDisposed();
            long guidA, guidB;
            m_GuidHelper.GuidToInt(out guidA, out guidB, objectGuid);
            m_ObjectList.Clear();
            m_ObjectList.Add(new KeyValuePair<string, object>(DatabaseCommonStrings.ParameterNameGuidA, guidA));
            m_ObjectList.Add(new KeyValuePair<string, object>(DatabaseCommonStrings.ParameterNameGuidB, guidB));
            using (DbCommand dbCmd = m_DatabaseCommon.CreateCommand())
            {
                dbCmd.CommandText = DatabaseStrings.RemoveRelationsToParentsOfStatement;
                DatabaseCommon.SetDbCmdParameter(m_ObjectList, dbCmd);
                m_DatabaseCommon.OptionalTransactionExecuteNonQuery(dbCmd);
            }
        }

        /// <summary>
        /// Find all guids that specified 'guid' as parent guid.
        /// </summary>
        /// <param name="guid">The guid to search for as parent.</param>
        /// <returns>The child guids.</returns>
        public List<Guid> GetChildObjects(Guid guid)
        {
            CheckDisposed();
            long guidA, guidB;
            m_GuidHelper.GuidToInt(out guidA, out guidB, guid);
            m_ObjectList.Clear();
            m_ObjectList.Add(new KeyValuePair<string, object>(DatabaseCommonStrings.ParameterNameGuidA, guidA));
            m_ObjectList.Add(new KeyValuePair<string, object>(DatabaseCommonStrings.ParameterNameGuidB, guidB));
            List<Guid> guids = m_DatabaseCommon.ListGuids(DatabaseStrings.SelectChildRelationGuidsStatement,
                                                 m_ObjectList,
                                                 m_LogPerf,
                                                 "GetChildObjects");
            return guids;
        }

        /// <summary>
        /// Find all guids that specified 'guid' as parent guid.
        /// </summary>
        /// <param name="guid">The guid to search for as parent.</param>
        /// <param name="relationType">The relation-type.</param>
        /// <returns>The child guids.</returns>
        public List<Guid> GetChildObjects(Guid guid, RelationTypeValue relationType)
        {
            CheckDisposed();
            long guidA, guidB;
            m_GuidHelper.GuidToInt(out guidA, out guidB, guid);
            m_ObjectList.Clear();
            m_ObjectList.Add(new KeyValuePair<string, object>(DatabaseCommonStrings.ParameterNameGuidA, guidA));
            m_ObjectList.Add(new KeyValuePair<string, object>(DatabaseCommonStrings.ParameterNameGuidB, guidB));
            m_ObjectList.Add(new KeyValuePair<string, object>(DatabaseCommonStrings.ParameterNameType, relationType));
            List<Guid> guids = m_DatabaseCommon.ListGuids(DatabaseStrings.SelectChildRelationGuidsWithTypeStatement,
                                                 m_ObjectList,
                                                 m_LogPerf,
                                                 "GetChildObjects");
            return guids;
        }

        /// <summary>
        /// Find all guids for which the given guid is a child guid.
        /// </summary>
        /// <param name="guid">The guid to search for as child guid.</param>
        /// <param name="relationType">The relation-type.</param>
        /// <returns>The parent guids.</returns>
        public List<Guid> GetParentObjects(Guid guid, RelationTypeValue relationType)
        {
            CheckDisposed();
            long guidA, guidB;
            m_GuidHelper.GuidToInt(out guidA, out guidB, guid);
            m_ObjectList.Clear();
            m_ObjectList.Add(new KeyValuePair<string, object>(DatabaseCommonStrings.ParameterNameGuidA, guidA));
            m_ObjectList.Add(new KeyValuePair<string, object>(DatabaseCommonStrings.ParameterNameGuidB, guidB));
            m_ObjectList.Add(new KeyValuePair<string, object>(DatabaseCommonStrings.ParameterNameType, relationType));
            List<Guid> guids = m_DatabaseCommon.ListGuids(DatabaseStrings.SelectParentRelationGuidsWithTypeStatement,
                                                 m_ObjectList,
                                                 m_LogPerf,
                                                 "GetChildObjects");
            return guids;
        }

        /// <summary>
        /// Retrieve a list with all blobs in this storage - for each blob a pair with a guid and a BlobLocationData.
        /// </summary>
        /// <returns>A list with blob locations. The BlobResourceType is not used.</returns>
        public List<BlobLocationExData> GetBlobLocations()
        {
            CheckDisposed();
            List<BlobLocationExData> resultList = new List<BlobLocationExData>();
            m_ObjectList.Clear();
            using (DbCommand dbCmd = m_DatabaseCommon.CreateCommand())
            {
                dbCmd.CommandText = DatabaseStrings.SelectAllBlobLocationStatement;
                DatabaseCommon.SetDbCmdParameter(m_ObjectList, dbCmd);
                using (IDataReader reader = m_DatabaseCommon.OptionalTransactionExecuteReader(dbCmd))
                {
                    while (reader.Read())
                    {
                        long guidA = reader.GetInt64(0);
                        long guidB = reader.GetInt64(1);
                        Guid currentGuid = m_GuidHelper.IntToGuid(guidA, guidB);
                        long offset = reader.GetInt64(2);
                        long size = reader.GetInt64(3);
                        long streamId = reader.GetInt64(4);
                        BlobLocationExData blobLoc = new BlobLocationExData(currentGuid, offset, size, streamId);
                        resultList.Add(blobLoc);
                    }
                }
            }
            return resultList;
        }

        /// <summary>
        /// Splits all blob locations into used and unused by whether their guid is a member of any
        /// sandbox. Blobs of the header/footer session guid always count as used.
        /// </summary>
        private void GetLocationsUsedAndUnused(out List<BlobLocationExData> usedLocations, out List<BlobLocationExData> unusedLocations)
        {
            List<BlobLocationExData> blobLocations = GetBlobLocations();
            List<Guid> allGuidsInUse = GetObjectsInUse();
            allGuidsInUse.Add(SpecialGuids.HeaderFooterSessionGuid);
            // BinarySearch requires a sorted list. Without the sort the lookup could miss guids
            // that are in use.
            allGuidsInUse.Sort(); // sort list to do a fast binary search
            // Partition moves the matching blobs to the front and returns how many matched.
            // Example: with 5 blobs of which 3 are in use, used = 3, and the split is ranges [0,3)
            // and [3,5).
            int used = Algorithms.Partition(blobLocations, delegate(BlobLocationExData blob)
                                                               {
                                                                   int res = allGuidsInUse.BinarySearch(blob.Guid);
                                                                   return res >= 0;
                                                               });
            List<BlobLocationExData> resUsed = blobLocations.GetRange(0, used);
            List<BlobLocationExData> resUnused = new List<BlobLocationExData>();
            // When every blob is used, the unused list stays empty rather than calling GetRange
            // with a zero count.
            if (used < blobLocations.Count)
            {
                resUnused = blobLocations.GetRange(used, blobLocations.Count-used);
            }
            usedLocations = resUsed;
            unusedLocations = resUnused;
        }

        /// <summary>
        /// Calculate the number of bytes that can be removed from this container.
        /// </summary>
        /// <returns>Number of removable bytes.</returns>
        public long CalculateSizeRemovableBlobs()
        {
            CheckDisposed();
            List<BlobLocationExData> usedLocations;
            List<BlobLocationExData> unusedLocations;
            GetLocationsUsedAndUnused(out usedLocations, out unusedLocations);
            // Example: unused blobs of 100 and 250 bytes give 350. The result is the sum of
            // BlobSize only. The index rows themselves are not counted.
            int numEntries = unusedLocations.Count;
            long size = 0L;
            for (int i = 0; i < numEntries; i++)
            {
                size += unusedLocations[i].BlobSize;
            }
            return size;
        }


        /// <summary>
        /// Remove all entries in the container index which are not used in any sandbox.
        /// Entries in the container index which are used are not touched.
        /// </summary>
        public void RemoveInvalidContainerIndexEntries()
        {
            CheckDisposed();
            List<BlobLocationExData> usedLocations;
            List<BlobLocationExData> unusedLocations;
            GetLocationsUsedAndUnused(out usedLocations, out unusedLocations);

            // The statement deletes by guid, so a guid with several unused blobs is deleted once
            // per entry. The later calls affect no rows.
            foreach (BlobLocationExData blobLocation in unusedLocations)
            {
                Guid blobGuid = blobLocation.Guid;
                long guidA, guidB;
                m_GuidHelper.GuidToInt(out guidA, out guidB, blobGuid);
                m_ObjectList.Clear();
                m_ObjectList.Add(new KeyValuePair<string, object>(DatabaseCommonStrings.ParameterNameGuidA, guidA));
                m_ObjectList.Add(new KeyValuePair<string, object>(DatabaseCommonStrings.ParameterNameGuidB, guidB));
                using (DbCommand dbCmd = m_DatabaseCommon.CreateCommand())
                {
                    dbCmd.CommandText = DatabaseStrings.DeleteContainerIndexForGuidStatement;
                    DatabaseCommon.SetDbCmdParameter(m_ObjectList, dbCmd);
                    m_DatabaseCommon.OptionalTransactionExecuteNonQuery(dbCmd);
                }
            }
        }

        /// <summary>
        /// Moves an existing blob to a new offset. The size must stay the same, and the blob must
        /// exist exactly once, because GetBlob throws otherwise.
        /// </summary>
        public void UpdateBlobLocation(Guid objectGuid, BlobResourceType blobResType, BlobLocationData location)
        {
            CheckDisposed();
            long guidA, guidB;
            m_GuidHelper.GuidToInt(out guidA, out guidB, objectGuid);

            // get the old blob to retrieve the size of the blob
            BlobLocationData oldBlob = GetBlob(objectGuid, blobResType);

            // The size check happens before any write, so a rejected update leaves the index
            // unchanged.
            if (oldBlob.BlobSize != location.BlobSize)
            {
                // We could allow it by deleting the index entry and this entry.
                // but then the object could be removed from the container and we don't
                // reindex the sandboxes in the container.
                string msg = string.Format(CultureInfo.CurrentCulture, Properties.Resources.ResIDb_BlobSizeChanged,
                                           oldBlob.BlobSize, location.BlobSize);
                m_Log.Error(msg);
                throw new InvalidOperationException(msg);
            }

            m_ObjectList.Clear();
            m_ObjectList.Add(new KeyValuePair<string, object>(DatabaseCommonStrings.ParameterNameGuidA, guidA));
            m_ObjectList.Add(new KeyValuePair<string, object>(DatabaseCommonStrings.ParameterNameGuidB, guidB));
            m_ObjectList.Add(new KeyValuePair<string, object>(DatabaseCommonStrings.ParameterNameOffset, location.Offset));
            m_ObjectList.Add(new KeyValuePair<string, object>(DatabaseCommonStrings.ParameterNameBlobResource,
                                                     blobResType.Value));

            using (DbCommand dbCmd = m_DatabaseCommon.CreateCommand())
            {
                dbCmd.CommandText = DatabaseStrings.UpdateContainerIndexForGuidStatement;
                DatabaseCommon.SetDbCmdParameter(m_ObjectList, dbCmd);
                m_DatabaseCommon.OptionalTransactionExecuteNonQuery(dbCmd);
            }
        }

        /// <summary>
        /// Find all guids which are in use by at least one sandbox.
        /// </summary>
        /// <returns>An enumerable containing unique guids.</returns>
        private List<Guid> GetObjectsInUse()
        {
            List<Guid> resultList = new List<Guid>();
            m_ObjectList.Clear();
            using (DbCommand dbCmd = m_DatabaseCommon.CreateCommand())
            {
                dbCmd.CommandText = DatabaseStrings.AllObjectGuidsInUseStatement;
                DatabaseCommon.SetDbCmdParameter(m_ObjectList, dbCmd);
                using (IDataReader reader = m_DatabaseCommon.OptionalTransactionExecuteReader(dbCmd))
                {
                    while (reader.Read())
                    {
                        long guidA = reader.GetInt64(0);
                        long guidB = reader.GetInt64(1);
                        Guid currentGuid = m_GuidHelper.IntToGuid(guidA, guidB);
                        resultList.Add(currentGuid);
                    }
                }
            }
            return resultList;
        }


        /// <summary>
        /// Calls VACUUM for the database.
        /// 
        /// This function has no effect if there is a transaction in progress.
        /// </summary>
        public void ShrinkDatabase()
        {
            CheckDisposed();
            m_DatabaseCommon.ShrinkDatabase();
        }

        /// <summary>
        /// Calculate the size of a given sandbox in this container.
        /// </summary>
        /// <param name="sandboxGuid">The sandbox to query.</param>
        /// <returns>The size in bytes.</returns>
        public long GetSandboxSize(Guid sandboxGuid)
        {
            long guidA, guidB;
            m_GuidHelper.GuidToInt(out guidA, out guidB, sandboxGuid);
            m_ObjectList.Clear();
            m_ObjectList.Add(new KeyValuePair<string, object>(DatabaseCommonStrings.ParameterNameGuidA, guidA));
            m_ObjectList.Add(new KeyValuePair<string, object>(DatabaseCommonStrings.ParameterNameGuidB, guidB));

            int numFound = 0;
            long sizeInBytes = m_DatabaseCommon.GetFirstValueFor(
                ref numFound, DatabaseStrings.CountBytesOfSandboxStatement, m_ObjectList);
            // A sum query returns one row even when nothing matches. Any other row count is
            // reported as -1 rather than as a size.
            if (1 != numFound)
            {
                // summation should return only one entry - even if there is nothing to sum.
                // -> should always be one entry.
                sizeInBytes = -1;
            }
            return sizeInBytes;
        }

        /// <summary>
        /// Retrieve a list with all blobs in this storage - for each blob a pair with a guid and a BlobLocationData.
        /// This version returns all blobs referenced in sandbox.
        /// </summary>
        /// <returns>A list with blob locations. The BlobResourceType is not used.</returns>
        public List<BlobLocationExData> GetBlobLocationsForSandbox(Guid sandboxGuid)
        {
            // All blobs are loaded and then filtered in memory by the sandbox's object guids. The
            // result keeps the order of GetBlobLocations, and a guid with several blobs
            // contributes each of them.
            List<BlobLocationExData> resultList = GetBlobLocations();
            
            // search each guid available in sandbox in allGuidsInUse - but remember more than one appearance per guid.
            List<ObjectResourceType> objTypes = GetAvailableObjectResourceTypesForSandbox(sandboxGuid);
            List<Guid> myGuids = new List<Guid>();
            foreach (ObjectResourceType objRes in objTypes)
            {
                myGuids.AddRange(GetAvailableObjectGuids(objRes, sandboxGuid));
            }

            // now find associated blob locations
            {
                List<BlobLocationExData> finalResultList = new List<BlobLocationExData>(myGuids.Count);
                {
                    Dictionary<Guid, int> mapGuid = new Dictionary<Guid, int>(myGuids.Count);
                    foreach (Guid guid in myGuids)
                    {
                        // Dictionary.Add throws if a guid is listed under two object resource
                        // types of the sandbox.
                        mapGuid.Add(guid, 0);
                    }

                    foreach (BlobLocationExData blob in resultList)
                    {
                        if (mapGuid.ContainsKey(blob.Guid))
                        {
                            finalResultList.Add(blob);
                        }
                    }
                    return finalResultList;
                }
            }
        }

        /// <summary>
        /// Returns true, if the given guid/guid pair is marked as delay removed object.
        /// Note: Calling this method can have a high performance impact.
        /// </summary>
        /// <param name="sandboxGuid">Guid of the sandbox for which to check the information.</param>
        /// <param name="objectGuid">Guid of the object to check.</param>
        /// <returns>If 'true', the object guid is delay removed.
        /// If 'false', the object guid is not delay removed.</returns>
        public bool WasObjectDelayRemoved(Guid sandboxGuid, Guid objectGuid)
        {
            Dictionary<SandboxGuidObjectGuidPair, bool> delayRemovedObjects = GetAllDelayRemovedObjects(sandboxGuid);
            return delayRemovedObjects.ContainsKey(new SandboxGuidObjectGuidPair(sandboxGuid, objectGuid));
        }

        /// <summary>
        /// Get a list of all guids which are marked as delay removed object in the database.
        /// The result does not contain entries which belong to guids that are marked as parent.
        /// </summary>
        /// <param name="sandboxGuid">Guid of the sandbox.</param>
        /// <returns>A list with all delay removed guids and delay removed guid/guid pairs.</returns>
        private List<Guid> GetDelayRemovedObjects(Guid sandboxGuid)
        {
            CheckDisposed();
            long guidA, guidB;
            m_GuidHelper.GuidToInt(out guidA, out guidB, sandboxGuid);
            m_ObjectList.Clear();
            m_ObjectList.Add(new KeyValuePair<string, object>(DatabaseCommonStrings.ParameterNameGuidA, guidA));
            m_ObjectList.Add(new KeyValuePair<string, object>(DatabaseCommonStrings.ParameterNameGuidB, guidB));
            List<Guid> guids = m_DatabaseCommon.ListGuids(DatabaseStrings.AllDelayRemovedObjectsForSandboxStatement,
                                                          m_ObjectList,
                                                          m_LogPerf,
                                                          "GetDelayRemovedObjects");
            return guids;
        }

        /// <summary>
        /// Get a list of all guids which are marked as delay removed child in the database.
        /// </summary>
        /// <returns>A list with all delay removed guids.</returns>
        private List<Guid> GetDelayRemovedChilds()
        {
            CheckDisposed();
            m_ObjectList.Clear();
            List<Guid> guids = m_DatabaseCommon.ListGuids(DatabaseStrings.AllDelayRemovedChildsStatement,
                                                          m_ObjectList, m_LogPerf,
                                                          "GetDelayRemovedObjects");
            return guids;
        }

        /// <summary>
        /// Get a list of all objects which are marked as delay removed in the database.
        /// </summary>
        /// <returns>A list with all delay removed guids and delay removed guid/guid pairs.</returns>
        public List<Guid> GetAllDelayRemovedChilds()
        {
            List<Guid> resultList = new List<Guid>(m_DelayDeletedChildsInTransaction);
            if (m_DatabaseVersion > c_DatabaseVersion1)
            {
                resultList.AddRange(GetDelayRemovedChilds());
            }
            return resultList;
        }

        /// <summary>
        /// Get a dictionary of all objects which are marked as delay removed in the database.
        /// This method does not return duplicate entries.
        /// </summary>
        /// <returns>A dictionary with all delay removed guids and delay removed guid/guid pairs.</returns>
        public Dictionary<SandboxGuidObjectGuidPair, bool> GetAllDelayRemovedObjects(Guid sandboxGuid)
        {
            Dictionary<SandboxGuidObjectGuidPair, bool> resultList =
                new Dictionary<SandboxGuidObjectGuidPair, bool>(m_DelayDeletedObjectsInTransaction.Count);
            
            foreach (SandboxGuidObjectGuidPair sandboxGuidObjectGuid in m_DelayDeletedObjectsInTransaction.Keys)
            {
                if (sandboxGuidObjectGuid.SandboxGuid == sandboxGuid)
                {
                    resultList.Add(sandboxGuidObjectGuid, false);
                }
            }

            if (m_DatabaseVersion > c_DatabaseVersion1)
            {
                List<Guid> delayRemovedObjects = GetDelayRemovedObjects(sandboxGuid);
                foreach (Guid guid in delayRemovedObjects)
                {
                    SandboxGuidObjectGuidPair sandboxGuidObjectGuid = 
                        new SandboxGuidObjectGuidPair(sandboxGuid, guid);
                    if (!resultList.ContainsKey(sandboxGuidObjectGuid) &&
                        sandboxGuidObjectGuid.SandboxGuid == sandboxGuid)
                    {
                        resultList.Add(sandboxGuidObjectGuid, false);
                    }
                }
            }
            return resultList;
        }

        /// <summary>
        /// Upgrades only from version 1 to version 2. It runs just before the first delay-remove
        /// data is written, so read-only use never changes the schema.
        /// </summary>
        private void UpdateDatabaseSchema()
        {
            if (c_DatabaseVersion1 == m_DatabaseVersion)
            {
                CreateTablesV2();
                m_DatabaseVersion = c_DatabaseVersion2;
            }
        }

        /// <summary>
        /// Returns the current version of the sandbox.
        /// </summary>
        /// <returns>The version number.</returns>
        public int GetSandboxVersion()
        {
            return m_DatabaseVersion;
        }

        /// <summary>
        /// Remove all delay remove information for a sandbox.
        /// </summary>
        /// <param name="sandboxGuid">The sandbox to remove from the file.</param>
        public void RemoveDelayRemoveInfo(Guid sandboxGuid)
        {
            long guidA, guidB;
            m_GuidHelper.GuidToInt(out guidA, out guidB, sandboxGuid);
            m_ObjectList.Clear();
            m_ObjectList.Add(new KeyValuePair<string, object>(DatabaseCommonStrings.ParameterNameGuidA, guidA));
            m_ObjectList.Add(new KeyValuePair<string, object>(DatabaseCommonStrings.ParameterNameGuidB, guidB));
            using (DbCommand dbCmd = m_DatabaseCommon.CreateCommand())
            {
                dbCmd.CommandText = DatabaseStrings.DeleteDelayRemovedObjectForSandboxStatement;
                DatabaseCommon.SetDbCmdParameter(m_ObjectList, dbCmd);
                m_DatabaseCommon.OptionalTransactionExecuteNonQuery(dbCmd);
            }

            // always remove delayed childs - the sandbox guid is not in the database
            using (DbCommand dbCmd = m_DatabaseCommon.CreateCommand())
            {
                dbCmd.CommandText = DatabaseStrings.DeleteDelayRemovedChildStatement;
                m_DatabaseCommon.OptionalTransactionExecuteNonQuery(dbCmd);
            }
        }
    }
}
