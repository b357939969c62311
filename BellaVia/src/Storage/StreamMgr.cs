/*
 * Tracks which streams a project has, which sandbox owns each one and whether it is locked. It
 * does this by running the statements of SProjectDatabaseStrings against the project database,
 * held through a shared, reference-counted DatabaseCommon. Stream ids are stored as bigint and
 * exposed as UInt32, and sandbox GUIDs are split into two long halves by the GUID helper before
 * binding. All queries reuse one parameter-list field, clearing and refilling it before each
 * command, so calls on one instance must not overlap. A cache of per-stream SingleDatabase objects
 * is filled by RefreshListOfSingleDbs and disposed together with the manager.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.IO;
using BellaVia.Data;
using BellaVia.DataManagement.Utilities;
using BellaVia.Storage.Properties;
using BellaVia.Storage.Utilities;
using Common.Logging;

namespace BellaVia.Storage
{
    /// <summary>
    /// The shared database field is released through its reference count in Dispose rather than
    /// disposed, which this attribute states to code analysis.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2213:DisposableFieldsShouldBeDisposed", MessageId = "srDatabaseCommon")]
    public class StreamMgr : IStreamMgr, IDisposable
    {
        private static readonly ILog m_Log = LogManager.GetLogger(typeof(StreamMgr));

        #region Fields

        /// <summary>
        /// Scratch parameter list shared by every query method; GetStreamState also clears it, so
        /// DoLockUnlock fills it again after calling that method.
        /// </summary>
        private readonly List<KeyValuePair<string, object>> m_ObjectList = new List<KeyValuePair<string, object>>();
        private readonly Guid m_ProjectGuid;
        private readonly string m_ProjectDir;
        /// <summary>
        /// Reference-counted handle: the constructor adds a reference and Dispose releases it, so
        /// this instance holds one reference for its lifetime.
        /// </summary>
        private readonly SharedDisposeReference<DatabaseCommon> m_srDatabaseCommon;
        private readonly IGuidHelper m_GuidHelper;
        private readonly IMetadataFactory m_MetadataFactory;
        /// <summary>
        /// Cache of per-stream databases keyed by stream id; RefreshListOfSingleDbs adds the
        /// entries and Dispose disposes them.
        /// </summary>
        private readonly Dictionary<UInt32, ISingleDatabase> m_SingleDatabases = new Dictionary<UInt32, ISingleDatabase>();
        private bool m_AlreadyDisposed = false;

        #endregion

        /// <summary>
        /// Class to handle and check the information about streams in the project database.
        /// </summary>
        /// <param name="projectGuid">GUID of project</param>
        /// <param name="projectDir">Directory of project</param>
        /// <param name="guidHelper">Shared GUID helper object</param>
        /// <param name="metadataFactory">Shared metadata factory</param>
        /// <param name="srDatabaseCommon">Shared ref to database common</param>
        public StreamMgr(Guid projectGuid, string projectDir, IGuidHelper guidHelper, IMetadataFactory metadataFactory, SharedDisposeReference<DatabaseCommon> srDatabaseCommon)
        {
            m_ProjectGuid = projectGuid;
            m_ProjectDir = projectDir;
            m_srDatabaseCommon = srDatabaseCommon;
            // Balances the Release in Dispose, so releasing there never drops a reference this
            // instance did not take.
            m_srDatabaseCommon.AddRef();
            m_GuidHelper = guidHelper;
            m_MetadataFactory = metadataFactory;
        }

        ~StreamMgr()
        {
            // On the finalizer path only the flag is set; the shared reference and cached
            // databases are left untouched.
            Dispose(false);
        }

        #region IDisposable Members

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion

        protected virtual void Dispose(bool isDisposing)
        {
            // A second call returns at once, so the reference is released and the cached databases
            // disposed at most once.
            if (m_AlreadyDisposed) return;

            if (isDisposing)
            {
                if (m_srDatabaseCommon.Get != null)
                {
                    m_srDatabaseCommon.Release();
                }

                // Disposes each database still in the cache before clearing it; entries taken out
                // earlier through RemoveSingleDb are not reached here.
                foreach (KeyValuePair<UInt32, ISingleDatabase> keyValuePair in m_SingleDatabases)
                {
                    keyValuePair.Value.Dispose();
                }
                m_SingleDatabases.Clear();
            }

            m_AlreadyDisposed = true;
        }

        #region IStreamMgr Members

        public string StreamBaseDirectory
        {
            get
            {
                return m_ProjectDir;
            }
        }

        /// <summary>
        /// Opens a transaction on the shared database; while it is open, DoLockUnlock neither
        /// commits nor rolls back and leaves that to the caller.
        /// </summary>
        public void StartProjectDbTransaction()
        {
            m_srDatabaseCommon.Get.StartTransaction();
        }

        public void CommitProjectDbTransaction()
        {
            m_srDatabaseCommon.Get.CommitTransaction();
        }

        public void RollbackProjectDbTransaction()
        {
            m_srDatabaseCommon.Get.RollbackTransaction();
        }

        public bool HasProjectDbTransaction
        {
            get
            {
                return m_srDatabaseCommon.Get.HasOpenTransaction();
            }
        }

        /// <summary>
        /// Get the number of streams in this project
        /// </summary>
        /// <returns>number of streams in project</returns>
        public long NumberOfStreams()
        {
            return CommonCountStream(SProjectDatabaseStrings.CountStreamStatement);
        }

        /// <summary>
        /// Get the number of locked streams in this project
        /// </summary>
        /// <returns>number of locked streams in project</returns>
        public long NumberOfLockedStreams()
        {
            return CommonCountStream(SProjectDatabaseStrings.CountLockedStreamStatement);
        }

        public long GetMaxUsedStreamID()
        {
            // The count check keeps the max query off an empty table, where max() yields a NULL
            // row; with no streams the result is 0.
            if (NumberOfStreams() > 0)
            {
                m_ObjectList.Clear();
                int numValuesFetched = 0;
                // GetFirstValueFor reports through numValuesFetched how many values it read; the
                // list passed is empty because the max query binds nothing.
                long ret = m_srDatabaseCommon.Get.GetFirstValueFor(ref numValuesFetched, SProjectDatabaseStrings.MaxStreamIdStatement, m_ObjectList);
                if (numValuesFetched == 0)
                {
                    // Actually there is no stream using any ID. So no stream ID seems to be used. This seems very wrong. :-)
                    return 0;
                }

                return ret;
            }
            else
            {
                return 0;
            }
        }

        public void LockStream(UInt32 streamID)
        {
            // If DoLockUnlock throws, the exception leaves before the Info line, so only
            // successful changes are logged.
            DoLockUnlock(streamID, true);
            m_Log.Info(string.Format(Resources.ResIDb_LockStream, streamID));
        }

        public void UnlockStream(UInt32 streamID)
        {
            DoLockUnlock(streamID, false);
            m_Log.Info(string.Format(Resources.ResIDb_UnlockStream, streamID));
        }

        public StreamState GetStreamState(UInt32 streamID)
        {
            bool lockState = true;          // The state doesn't matter since we check the length of the entries.
            m_ObjectList.Clear();
            m_ObjectList.Add(new KeyValuePair<string, object>(DatabaseCommonStrings.ParameterNameStream, streamID));
            using (DbCommand command = m_srDatabaseCommon.Get.CreateCommand())
            {
                command.CommandText = SProjectDatabaseStrings.SelectStreamLockStatement;
                DatabaseCommon.SetDbCmdParameter(m_ObjectList, command);
                using (IDataReader reader = m_srDatabaseCommon.Get.OptionalTransactionExecuteReader(command))
                {
                    // No row means the id was never registered, which is reported as DoesNotExist
                    // rather than thrown.
                    if (reader.Read())
                    {
                        lockState = (bool)reader[0];
                        // A second row would mean the UNIQUE rule on Stream was broken; this is
                        // logged as fatal and thrown.
                        if (reader.Read())
                        {
                            string message = string.Format(Resources.ResIDb_ProjectStreamNotUnique, m_ProjectGuid.ToString(), streamID);
                            m_Log.Fatal(message);
                            throw new InvalidOperationException(message);
                        }
                    }
                    else
                    {
                        return StreamState.DoesNotExist;
                    }
                }
            }
            return lockState ? StreamState.IsLocked : StreamState.IsNotLocked;
        }

        /// <summary>
        /// Get the lock states of the streams that belong to the sandbox.
        /// </summary>
        /// <param name="sandboxGuid">The guid of the sandbox to query</param>
        /// <returns>The stream ids of the given sandbox with their lock states</returns>
        public Dictionary<UInt32, StreamState> GetStreamStatesForSandbox(System.Guid sandboxGuid)
        {
            Dictionary<UInt32, StreamState> listOfStreams = new Dictionary<uint, StreamState>();
            long guidA, guidB;
            m_GuidHelper.GuidToInt(out guidA, out guidB, sandboxGuid);
            m_ObjectList.Clear();
            m_ObjectList.Add(new KeyValuePair<string, object>(DatabaseCommonStrings.ParameterNameGuidA, guidA));
            m_ObjectList.Add(new KeyValuePair<string, object>(DatabaseCommonStrings.ParameterNameGuidB, guidB));
            using (DbCommand command = m_srDatabaseCommon.Get.CreateCommand())
            {
                command.CommandText = SProjectDatabaseStrings.SelectStreamStatesForSandboxStatement;
                DatabaseCommon.SetDbCmdParameter(m_ObjectList, command);
                using (IDataReader reader = m_srDatabaseCommon.Get.OptionalTransactionExecuteReader(command))
                {
                    while (reader.Read())
                    {
                        // The bigint column comes back as long and is narrowed to UInt32;
                        // Dictionary.Add would throw on a repeated id, which the UNIQUE Stream
                        // column keeps from occurring.
                        UInt32 streamID = (UInt32)((long)reader[0]);
                        bool lockstate = (bool)reader[1];
                        listOfStreams.Add(streamID, lockstate ? StreamState.IsLocked : StreamState.IsNotLocked);
                    }
                }
            }
            return listOfStreams;
        }

        /// <summary>
        /// Get the locked streams that belong to the sandbox.
        /// </summary>
        /// <param name="sandboxGuid">The guid of the sandbox to query</param>
        /// <returns>A list of the locked stream ids of the given sandbox</returns>
        public List<UInt32> GetLockedStreamsOfSandbox(System.Guid sandboxGuid)
        {
            List<UInt32> listOfStreams = new List<UInt32>();
            long guidA, guidB;
            m_GuidHelper.GuidToInt(out guidA, out guidB, sandboxGuid);
            m_ObjectList.Clear();
            m_ObjectList.Add(new KeyValuePair<string, object>(DatabaseCommonStrings.ParameterNameGuidA, guidA));
            m_ObjectList.Add(new KeyValuePair<string, object>(DatabaseCommonStrings.ParameterNameGuidB, guidB));
            using (DbCommand command = m_srDatabaseCommon.Get.CreateCommand())
            {
                command.CommandText = SProjectDatabaseStrings.SelectLockedStreamsForSandboxStatement;
                DatabaseCommon.SetDbCmdParameter(m_ObjectList, command);
                using (IDataReader reader = m_srDatabaseCommon.Get.OptionalTransactionExecuteReader(command))
                {
                    while (reader.Read())
                    {
                        UInt32 streamID = (UInt32)((long)reader[0]);
                        listOfStreams.Add(streamID);
                    }
                }
            }
            return listOfStreams;
        }

        /// <summary>
        /// Returns the numbers of streamIDs which contain a stream.
        /// </summary>
        /// <param name="listOfStreams">Streams to check, single stream may exist multiple times in list.</param>
        /// <returns>number of streams in list</returns>
        public int GetNumberOfActiveStreams(List<UInt32> listOfStreams)
        {
            int numStreams = 0;
            // Every occurrence in the list is checked on its own, so an id listed twice can add
            // two to the total.
            foreach (UInt32 streamID in listOfStreams)
            {
                // The file name is derived from the project GUID and stream id, then resolved
                // under the project directory.
                string fileName = NamingConvention.GetStreamContainerName(m_ProjectGuid, streamID);
                fileName = Path.Combine(m_ProjectDir, fileName);
                FileStream streamTry;
                if (!UnmanagedFileLoader.GetFileStreamNoThrow(out streamTry, fileName, FileMode.Open, FileAccess.Read, FileShare.Read))
                {
                    ++numStreams;
                }
                else
                {
                    // When the file could be opened, the probe stream is disposed at once so no
                    // handle stays open.
                    streamTry.Dispose();
                }
            }
            return numStreams;
        }

        /// <summary>
        /// Register a new StreamID and make it known to the sandbox
        /// </summary>
        /// <param name="sandboxGuid">The sandbox to which this stream belongs to.</param>
        /// <param name="streamId">The streamID to register.</param>
        /// <param name="locked">State of the lock.</param>
        public void RegisterNewStreamIdForSandbox(Guid sandboxGuid, UInt32 streamId, bool locked)
        {
            // Guids
            long lowGuid;
            long highGuid;
            // Splits the sandbox GUID into the two halves stored in SandboxGuidA and SandboxGuidB.
            m_GuidHelper.GuidToInt(out lowGuid, out highGuid, sandboxGuid);
            m_ObjectList.Clear();
            m_ObjectList.Add(new KeyValuePair<string, object>(DatabaseCommonStrings.ParameterNameStream, streamId));
            m_ObjectList.Add(new KeyValuePair<string, object>(DatabaseCommonStrings.ParameterNameLock, locked));
            m_ObjectList.Add(new KeyValuePair<string, object>(DatabaseCommonStrings.ParameterNameGuidA, lowGuid));
            m_ObjectList.Add(new KeyValuePair<string, object>(DatabaseCommonStrings.ParameterNameGuidB, highGuid));
            using (DbCommand command = m_srDatabaseCommon.Get.CreateCommand())
            {
                command.CommandText = SProjectDatabaseStrings.InsertStreamStatement;
                DatabaseCommon.SetDbCmdParameter(m_ObjectList, command);
                // A stream id already in ListStreams fails the UNIQUE constraint here, before the
                // cache refresh runs.
                m_srDatabaseCommon.Get.OptionalTransactionExecuteNonQuery(command);
            }

            // Re-reads every stream so the new id gets its SingleDatabase entry; entries that
            // already exist are kept.
            RefreshListOfSingleDbs();

            m_Log.Info(string.Format(Resources.ResIDb_CreateNewStream, sandboxGuid, streamId));
        }

        public bool RefreshListOfSingleDbs()
        {
            bool foundNewDb = false;
            // Walks every stream in the project, not only new ones, and leaves a cached id
            // unchanged even if its owning sandbox changed in the table; e.g. cached {1, 2} with
            // table {1, 2, 5} adds only 5 and returns true.
            foreach (KeyValuePair<UInt32, Guid> keyValuePair in GetStreamsAndSandbox())
            {
                if (!m_SingleDatabases.ContainsKey(keyValuePair.Key))
                {
                    m_SingleDatabases.Add(keyValuePair.Key, new SingleDatabase(m_ProjectGuid, m_ProjectDir, keyValuePair.Key, keyValuePair.Value, m_GuidHelper, m_MetadataFactory));
                    foundNewDb = true;
                }
            }
            return foundNewDb;
        }

        /// <summary>
        /// Get a list of opened single databases
        /// </summary>
        public IDictionary<UInt32, ISingleDatabase> ListOfSingleDbs
        {
            get
            {
                // Returns the live dictionary itself, so callers see later refreshes and can
                // change the cache directly.
                return m_SingleDatabases;
            }
        }

        public void RemoveSingleDb(UInt32 streamID)
        {
            // Removes the entry without disposing it; an id that is not cached is simply ignored
            // by Dictionary.Remove.
            m_SingleDatabases.Remove(streamID);
        }

        #endregion

        private void DoLockUnlock(UInt32 streamID, bool toLock)
        {
            bool lockTaken = false;
            // Remembers whether the caller already holds a transaction; only a transaction opened
            // here is committed or rolled back in the finally block.
            bool hasProjectTransaction = m_srDatabaseCommon.Get.HasOpenTransaction();
            try
            {
                if (!hasProjectTransaction)
                {
                    m_srDatabaseCommon.Get.StartTransaction();
                }

                // The state is read inside the transaction, so the check and the update below
                // belong to the same transaction.
                StreamState state = GetStreamState(streamID);
                // Asking for the state the stream already has is an error; e.g. locking a locked
                // stream throws ArgumentException and, with no outer transaction, rolls back.
                if (state == (toLock ? StreamState.IsLocked : StreamState.IsNotLocked))
                {
                    string message = string.Format(Resources.ResIDb_StreamAlreadyInDesiredState, (m_ProjectGuid).ToString(), streamID, toLock);
                    m_Log.Error(message);
                    throw new ArgumentException(message);
                }
                if (state == StreamState.DoesNotExist)
                {
                    string message = string.Format(Resources.ResIDb_StreamDoesNotExist, (m_ProjectGuid).ToString(), streamID);
                    m_Log.Error(message);
                    throw new ArgumentException(message);
                }
                if (state != StreamState.DoesNotExist)
                {
                    m_ObjectList.Clear();
                    m_ObjectList.Add(new KeyValuePair<string, object>(DatabaseCommonStrings.ParameterNameLock, toLock));
                    m_ObjectList.Add(new KeyValuePair<string, object>(DatabaseCommonStrings.ParameterNameStream, streamID));
                    using (DbCommand command = m_srDatabaseCommon.Get.CreateCommand())
                    {
                        command.CommandText = SProjectDatabaseStrings.UpdateStreamStatement;
                        DatabaseCommon.SetDbCmdParameter(m_ObjectList, command);
                        m_srDatabaseCommon.Get.OptionalTransactionExecuteNonQuery(command);
                    }
                    // Set only after the update has run, so every exception above reaches the
                    // rollback branch.
                    lockTaken = true;
                }
            }
            finally
            {
                if (lockTaken)
                {
                    if (!hasProjectTransaction)
                    {
                        m_srDatabaseCommon.Get.CommitTransaction();
                    }
                }
                else
                {
                    if (!hasProjectTransaction)
                    {
                        m_srDatabaseCommon.Get.RollbackTransaction();
                    }
                }
            }
        }

        /// <summary>
        /// Returns every stream id with its lock flag, narrowing the long id to UInt32.
        /// </summary>
        private IDictionary<UInt32, bool> GetStreams()
        {
            IDictionary<UInt32, bool> listOfStreams = new Dictionary<UInt32, bool>();
            using (DbCommand command = m_srDatabaseCommon.Get.CreateCommand())
            {
                command.CommandText = SProjectDatabaseStrings.SelectStreamsStatement;
                using (IDataReader reader = m_srDatabaseCommon.Get.OptionalTransactionExecuteReader(command))
                {
                    while (reader.Read())
                    {
                        long tempValue = (long)reader[0];
                        bool lockValue = (bool)reader[1];
                        listOfStreams.Add(new KeyValuePair<UInt32, bool>((UInt32)tempValue, lockValue));
                    }
                }
            }
            return listOfStreams;
        }

        private IDictionary<UInt32, Guid> GetStreamsAndSandbox()
        {
            IDictionary<UInt32, Guid> listOfStreams = new Dictionary<UInt32, Guid>();
            using (DbCommand command = m_srDatabaseCommon.Get.CreateCommand())
            {
                command.CommandText = SProjectDatabaseStrings.SelectStreamsAndSandboxGuidStatement;
                using (IDataReader reader = m_srDatabaseCommon.Get.OptionalTransactionExecuteReader(command))
                {
                    while (reader.Read())
                    {
                        long streamTemp = (long)reader[0];
                        long guidA = (long)reader[1];
                        long guidB = (long)reader[2];
                        // Rebuilds the owning sandbox GUID from the two stored halves, the inverse
                        // of the GuidToInt split used when registering.
                        Guid sandboxGuid = m_GuidHelper.IntToGuid(guidA, guidB);
                        listOfStreams.Add(new KeyValuePair<uint, Guid>((uint)streamTemp, sandboxGuid));
                    }
                }
            }
            return listOfStreams;
        }

        private long CommonCountStream(string statement)
        {
            // The count statements bind nothing, so the shared list is cleared and passed empty.
            m_ObjectList.Clear();
            int nFetch = 0;
            long value = m_srDatabaseCommon.Get.GetFirstValueFor(ref nFetch, statement, m_ObjectList);
            // A count query returns exactly one value; any other number of fetched values is
            // logged as fatal and thrown.
            if (nFetch != 1)
            {
                string message = string.Format(Resources.ResIDb_CountUnexpectedResult, m_ProjectGuid.ToString(), nFetch);
                m_Log.Fatal(message);
                throw new InvalidOperationException(message);
            }
            return value;
        }
    }
}
