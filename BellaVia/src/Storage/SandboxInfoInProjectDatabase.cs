/*
 * Reads and updates the per-sandbox records of one project through a shared, reference-counted
 * database wrapper. Each query splits the sandbox Guid into two long parts and loads them as the
 * GuidA and GuidB parameters into one reused list. It then runs a stored statement text to list
 * parent or child sandbox Guids, set the checkpoint, or read the single row that holds a sandbox's
 * type and checkpoint flag. Metadata calls pass straight through to the wrapper. The constructor
 * takes a reference on the wrapper and Dispose gives it back.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using Common.Logging;
using BellaVia.Data;
using BellaVia.Storage.Properties;
using BellaVia.Storage.Utilities;
using BellaVia.DataManagement.Utilities;

namespace BellaVia.Storage
{
    public class SandboxInfoInProjectDatabase : ISandboxInfoInProjectDatabase, IDisposable
    {
        /// <summary>
        /// Takes its own reference on the shared wrapper so the wrapper stays alive while this
        /// object uses it; the matching Release happens in Dispose(bool).
        /// </summary>
        public SandboxInfoInProjectDatabase(Guid projectGuid, IGuidHelper guidHelper
                                          , SharedDisposeReference<DatabaseCommon> srDatabaseCommon)
        {
            m_ProjectGuid = projectGuid;
            m_GuidHelper = guidHelper;
            m_srDatabaseCommon = srDatabaseCommon;
            m_srDatabaseCommon.AddRef();
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Runs at most once, since the flag makes any later call return at once. The reference is
        /// released only on an explicit Dispose (isDisposing true) and only when the wrapper still
        /// holds a value, but the flag is set either way.
        /// </summary>
        protected virtual void Dispose(bool isDisposing)
        {
            if (m_AlreadyDisposed)
            { return; }
            if (isDisposing && (m_srDatabaseCommon.Get != null))
            { m_srDatabaseCommon.Release(); }
            m_AlreadyDisposed = true;
        }

        public IMetadata GetSandboxMetadata(Guid sandboxGuid)
        {
            return m_srDatabaseCommon.Get.GetMetadata(sandboxGuid);
        }

        public void AppendMetadata(Guid sandboxGuid, IMetadata metadata)
        {
            m_srDatabaseCommon.Get.AddMetadata(sandboxGuid, metadata);
        }

        /// <summary>
        /// GetSandboxType and SandboxHasCheckpoint both run the full row lookup and keep one of its
        /// two outputs, so each throws the same errors as GetSandboxInfo.
        /// </summary>
        public SandboxTypeValue GetSandboxType(Guid sandboxGuid)
        {
            SandboxTypeValue sandboxType;
            bool hasCheckpoint;
            GetSandboxInfo(sandboxGuid, out sandboxType, out hasCheckpoint);
            return sandboxType;
        }

        public bool SandboxHasCheckpoint(Guid sandboxGuid)
        {
            SandboxTypeValue sandboxType;
            bool hasCheckpoint;
            GetSandboxInfo(sandboxGuid, out sandboxType, out hasCheckpoint);
            return hasCheckpoint;
        }

        /// <summary>
        /// The parent and child lists differ only in the statement text they run; ListGuids also
        /// receives the performance logger and the method name as a label.
        /// </summary>
        public List<Guid> GetParentSandboxes(Guid sandboxGuid)
        {
            long uniqueIDAPart;
            long uniqueIDBPart;
            m_GuidHelper.GuidToInt(out uniqueIDAPart, out uniqueIDBPart, sandboxGuid);

            // The parameter list is a field shared by every query method, so it is cleared before
            // refilling; otherwise the previous call's parameters would be sent as well.
            m_ObjectList.Clear();
            m_ObjectList.Add(new KeyValuePair<string, Object>(DatabaseCommonStrings.ParameterNameGuidA, uniqueIDAPart));
            m_ObjectList.Add(new KeyValuePair<string, Object>(DatabaseCommonStrings.ParameterNameGuidB, uniqueIDBPart));
            return m_srDatabaseCommon.Get.ListGuids(SProjectDatabaseStrings.SelectParentsForSandboxStatement, m_ObjectList
                                     , m_LogPerf, "GetParentSandboxes");
        }

        public List<Guid> GetChildSandboxes(Guid sandboxGuid)
        {
            long uniqueIDAPart;
            long uniqueIDBPart;
            m_GuidHelper.GuidToInt(out uniqueIDAPart, out uniqueIDBPart, sandboxGuid);

            m_ObjectList.Clear();
            m_ObjectList.Add(new KeyValuePair<string, Object>(DatabaseCommonStrings.ParameterNameGuidA, uniqueIDAPart));
            m_ObjectList.Add(new KeyValuePair<string, Object>(DatabaseCommonStrings.ParameterNameGuidB, uniqueIDBPart));
            return m_srDatabaseCommon.Get.ListGuids(SProjectDatabaseStrings.SelectChildrenStatement, m_ObjectList, m_LogPerf
                                                                                , "GetChildSandboxes");
        }

        public void UpdateCheckpointSandbox(Guid sandboxGuid)
        {
            long uniqueIDAPart;
            long uniqueIDBPart;
            m_GuidHelper.GuidToInt(out uniqueIDAPart, out uniqueIDBPart, sandboxGuid);

            m_ObjectList.Clear();
            m_ObjectList.Add(new KeyValuePair<string, Object>(DatabaseCommonStrings.ParameterNameGuidA, uniqueIDAPart));
            m_ObjectList.Add(new KeyValuePair<string, Object>(DatabaseCommonStrings.ParameterNameGuidB, uniqueIDBPart));

            // The command is disposed when the block ends, and it runs through the wrapper's
            // OptionalTransactionExecuteNonQuery rather than being executed on cmd directly.
            using (DbCommand cmd = m_srDatabaseCommon.Get.CreateCommand())
            {
                cmd.CommandText = SProjectDatabaseStrings.UpdateCheckpointStatement;
                DatabaseCommon.SetDbCmdParameter(m_ObjectList, cmd);
                m_srDatabaseCommon.Get.OptionalTransactionExecuteNonQuery(cmd);
            }
        }

        /// <summary>
        /// Expects exactly one row for the sandbox. Zero rows or a second row each log an error and
        /// throw InvalidOperationException naming the project and sandbox Guids, so callers only
        /// see the out values when the lookup succeeds.
        /// </summary>
        private void GetSandboxInfo(Guid sandboxGuid, out SandboxTypeValue sandboxType, out bool hasCheckpoint)
        {
            long uniqueIDAPart;
            long uniqueIDBPart;
            m_GuidHelper.GuidToInt(out uniqueIDAPart, out uniqueIDBPart, sandboxGuid);

            m_ObjectList.Clear();
            m_ObjectList.Add(new KeyValuePair<string, Object>(DatabaseCommonStrings.ParameterNameGuidA, uniqueIDAPart));
            m_ObjectList.Add(new KeyValuePair<string, Object>(DatabaseCommonStrings.ParameterNameGuidB, uniqueIDBPart));

            using (DbCommand cmd = m_srDatabaseCommon.Get.CreateCommand())
            {
                cmd.CommandText = SProjectDatabaseStrings.SelectSandboxInfoStatement;
                DatabaseCommon.SetDbCmdParameter(m_ObjectList, cmd);
                using (IDataReader reader = cmd.ExecuteReader())
                {
                    if (reader.Read())
                    {
                        // Column 0 is unboxed as a long and narrowed to int before the enum cast,
                        // so a stored 3 becomes (SandboxTypeValue)3. Column 1 must come back as a
                        // bool, or the unboxing cast throws.
                        var type = (long)reader[0];
                        var checkpoint = (bool)reader[1];
                        sandboxType = (SandboxTypeValue)(int)type;
                        hasCheckpoint = checkpoint;

                        // If a second Read returns true, the Guid pair matched more than one row.
                        if (reader.Read())
                        {
                            string msg = string.Format(Resources.ResIDb_SandboxGuidNotUnique, m_ProjectGuid.ToString()
                                                                                            , sandboxGuid.ToString());
                            m_Log.Error(msg);
                            throw new InvalidOperationException(msg);
                        }
                    }
                    else
                    {
                        string msg = string.Format(Resources.ResIDb_NoSandboxForGuid, m_ProjectGuid.ToString()
                                                                                    , sandboxGuid.ToString());
                        m_Log.Error(msg);
                        throw new InvalidOperationException(msg);
                    }
                }
            }
        }

        /// <summary>
        /// Holds the two Guid-part parameters for whichever query is running; every method clears
        /// it at the start of each use.
        /// </summary>
        private readonly List<KeyValuePair<string, Object>> m_ObjectList
                                                                    = new List<KeyValuePair<string, Object>>();
        private readonly Guid m_ProjectGuid;
        private readonly IGuidHelper m_GuidHelper;
        private bool m_AlreadyDisposed;
        private readonly SharedDisposeReference<DatabaseCommon> m_srDatabaseCommon;

        private static readonly ILog m_Log
                                    = LogManager.GetLogger(typeof(SandboxInfoInProjectDatabase));
        /// <summary>
        /// A separate logger named after the class's full type name plus ".Performance", handed to
        /// ListGuids for the parent and child queries.
        /// </summary>
        private static readonly ILog m_LogPerf
                                    = LogManager.GetLogger(typeof(SandboxInfoInProjectDatabase).ToString()
                                                                + ".Performance");
    }
}
