using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using BellaVia.Data.Transfer;
using BellaVia.DataManagement.Utilities;
using BellaVia.Utilities;
using Common.Logging;

namespace BellaVia.Storage
{
    /// <summary>
    /// Represents a Sandbox inside a <see cref="BellaVia.Storage.Project">Project</see>.
    /// </summary>
    public class Sandbox : ISandbox, IDisposable, ISandboxInternal
    {
        #region Private members

        [NonSerialized]
        private static readonly ILog m_Log = LogManager.GetLogger(typeof (Sandbox));
        /// <summary>
        /// The key and its two values are attached to the exceptions thrown by AppendMetadata so
        /// callers can branch on the cause without parsing the message.
        /// </summary>
        private const string c_ReasonKey = "Reason";
        private const string c_ReasonCheckpoint = "Checkpoint";
        private const string c_ReasonReadonly = "ReadOnly";

        private readonly Guid m_RepositoryGuid;
        private readonly string m_RepositoryPath;
        private readonly Guid m_ProjectGuid;
        private readonly string m_ProjectSubdir;
        private readonly Guid m_SandboxGuid;
        private readonly SandboxModeValue m_SandboxMode;

        private readonly IDataSource m_DataSource;

        private readonly SharedDisposeReference<IStreamMgr> m_srStreamMgr;

        private readonly SharedDisposeReference<ISandboxInfoInProjectDatabase> m_srSandboxProjectDb;
        private readonly ISandboxDb m_SandboxDb;
        private readonly IContainer m_Container;

        private bool m_HasCheckpoint;
        private bool m_AlreadyDisposed;

        #endregion

        #region Constructor/destructor etc.

        /// <summary>
        /// To be called from a <see cref="BellaVia.Storage.Project">Project</see>/<see cref="BellaVia.Storage.Repository">Repository</see> to get a Sandbox.
        /// </summary>
        /// <param name="repositoryGuid"></param>
        /// <param name="repositoryPath"></param>
        /// <param name="projectGuid"></param>
        /// <param name="projectSubdir"></param>
        /// <param name="sandboxGuid"></param>
        /// <param name="mode"></param>
        /// <param name="dataSourceId"></param>
        /// <param name="dataSource"></param>
        /// <param name="srStreamMgr"></param>
        /// <param name="srProjectLockHandling"></param>
        /// <param name="srSandboxProjectDb"></param>
        public Sandbox(Guid repositoryGuid, string repositoryPath, Guid projectGuid, string projectSubdir,
                       Guid sandboxGuid,SandboxModeValue mode, long dataSourceId, IDataSource dataSource,
                       SharedDisposeReference<IStreamMgr> srStreamMgr,
                       SharedDisposeReference<IProjectLockHandling> srProjectLockHandling,
                       SharedDisposeReference<ISandboxInfoInProjectDatabase> srSandboxProjectDb)
        {
            m_RepositoryGuid = repositoryGuid;
            m_RepositoryPath = repositoryPath;
            m_ProjectGuid = projectGuid;
            m_ProjectSubdir = projectSubdir;
            m_SandboxGuid = sandboxGuid;
            m_SandboxMode = mode;
            m_DataSource = dataSource;

            m_Log.Debug(string.Format(Properties.Resources.ResPrj_SandboxCreated, repositoryPath, projectSubdir, mode.ToString(), sandboxGuid.ToString() ,m_RepositoryGuid));

            // Determine if startTransaction/commitTransaction should be added
            bool addTransaction = SandboxModeValue.ReadWrite == m_SandboxMode;
            // Stays false unless StartProjectDbTransaction returned normally, so a failure inside
            // that call causes no rollback.
            bool transactionAdded = false;

            try
            {
                m_srStreamMgr = srStreamMgr;
                // The reference is counted here and handed back through Release in Dispose(bool);
                // each AddRef must be paired with exactly one Release.
                m_srStreamMgr.AddRef();

                m_srSandboxProjectDb = srSandboxProjectDb;
                m_srSandboxProjectDb.AddRef();

                // A project database transaction is opened here only for a read-write sandbox and
                // only if none is open yet. A transaction the caller already holds is then never
                // committed or rolled back by this constructor.
                addTransaction = addTransaction && !m_srStreamMgr.Get.HasProjectDbTransaction;
                if (addTransaction)
                {
                    m_srStreamMgr.Get.StartProjectDbTransaction();
                    // Records that this constructor owns the transaction, so that only a
                    // transaction started here is committed below or rolled back in the catch.
                    transactionAdded = true;
                }

                // The container path is the project subdirectory under the repository path; the
                // same stream manager and lock handling are shared with it.
                IContainerFactory containerFactory = new ContainerFactory();
                m_Container =
                    containerFactory.CreateContainer(Path.Combine(m_RepositoryPath, m_ProjectSubdir),
                                                     m_ProjectGuid,
                                                     m_SandboxGuid,
                                                     m_SandboxMode,
                                                     dataSourceId,
                                                     m_srStreamMgr,
                                                     srProjectLockHandling);

                // The sandbox database needs the container's stream ids, so it is created only
                // after the container exists.
                m_SandboxDb = new SandboxDb(m_SandboxGuid, m_srStreamMgr, m_Container.MyStreamId, m_Container.MyStreamIdInvalid, m_SandboxMode);

                // Cached once at construction and updated only by CheckpointSandbox.
                // CheckModeAndCheckpoint and the delayed delete in Dispose use this cached value,
                // not the project database.
                m_HasCheckpoint = m_srSandboxProjectDb.Get.SandboxHasCheckpoint(m_SandboxGuid);

                // Commits only after the container, the sandbox database and the checkpoint flag
                // were all set up. A failure in any of them reaches the rollback instead.
                if (transactionAdded)
                {
                    m_srStreamMgr.Get.CommitProjectDbTransaction();
                }
            }
            catch (Exception ex)
            {
                // Rolls back only what this constructor opened; an outer transaction is left for
                // its owner.
                if (transactionAdded)
                {
                    m_srStreamMgr.Get.RollbackProjectDbTransaction();
                }

                string msg = string.Format(Properties.Resources.ResPrj_ExceptionInConstructor, sandboxGuid);
                m_Log.Error(msg, ex);
                Trace.TraceError(ex.Message);
                // Releases what was acquired before the failure. Fields not yet assigned are still
                // null, which is why Dispose(bool) checks each one. GC.SuppressFinalize is not
                // called, so the finalizer still runs later, but it returns at once because
                // m_AlreadyDisposed is set.
                Dispose(true);
                // A bare throw rethrows the original exception with its stack trace after cleanup
                // and logging.
                throw;
            }
        }

        /// <summary>
        /// Destructor, called from the garbage collector.
        /// </summary>
        ~Sandbox()
        {
            // With false, no managed member is touched, because those objects may already have
            // been finalized by the time this runs.
            Dispose(false);
        }

        /// <summary>
        /// To be called from consumer
        /// </summary>
        public void Dispose()
        {
            // Objects passed to RemoveObjectsNoSecurityChecksDelayed are deleted here, before the
            // sandbox database is disposed below. Any error is logged and swallowed, so the shared
            // references and the container are still released.
            try
            {
                // Remove delayed removed in sandbox
                m_SandboxDb.DoDeleteDelayedRemove(m_HasCheckpoint);
            }
            catch (Exception ex)
            {
                string msg = string.Format(Properties.Resources.ResPrj_ProblemDuringDelayDelete, ex.Message);
                m_Log.Error(msg);
            }

            Dispose(true);
            // Finalization is suppressed only on this explicit path; the finalizer itself calls
            // Dispose(false).
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// To be called from Dispose() or Destructor. Dispose() is called from consumer, while destructor is called from garbage collector.
        /// </summary>
        /// <param name="isDisposing">True if Dispose() calls, otherwise destructor calls.</param>
        protected virtual void Dispose(bool isDisposing)
        {
            // Makes a second call a no-op, whether it comes from Dispose(), the finalizer or the
            // failing constructor.
            if (m_AlreadyDisposed)
            {
                return;
            }

            if (isDisposing)
            {
                // The shared references are released first; the sandbox database and the container
                // that were built on the stream manager are disposed after them.
                if (m_srStreamMgr != null)
                {
                    m_srStreamMgr.Release();
                }
                if (m_srSandboxProjectDb != null)
                {
                    m_srSandboxProjectDb.Release();
                }
                if (m_SandboxDb != null)
                {
                    m_SandboxDb.Dispose();
                }
                if (m_Container != null)
                {
                    m_Container.Dispose();
                }
            }

            // Set on both paths, so a finalizer running after an explicit Dispose does nothing.
            m_AlreadyDisposed = true;
        }

        #endregion

        #region ISandbox & ISandboxInternal implementation

        #region General information about sandbox

        /// <summary>
        /// Get the access mode of this sandbox. Normally either <see cref="BellaVia.Storage.SandboxModeValue.ReadOnly">Readonly</see> or <see cref="BellaVia.Storage.SandboxModeValue.ReadWrite">ReadWrite</see>.
        /// </summary>
        public SandboxModeValue Mode
        {
            get { return m_SandboxMode; }
        }

        /// <summary>
        /// Get the descriptive metadata of this sandbox.
        /// </summary>
        /// <returns>The metadata</returns>
        public BellaVia.Data.IMetadata GetSandboxMetadata()
        {
            return m_srSandboxProjectDb.Get.GetSandboxMetadata(m_SandboxGuid);
        }

        /// <summary>
        /// Get the <see cref="BellaVia.Data.IDataSource">data source</see> this sandbox is connected to.
        /// </summary>
        /// <returns></returns>
        public IDataSource DataSource
        {
            get
            {
                return m_DataSource;
            }
        }

        #endregion

        #region Querying objects and blobs in the sandbox

        /// <summary>
        /// Determines if a Sandbox contains an object with a specific guid.
        /// </summary>
        /// <param name="objectGuid">The guid to find.</param>
        /// <returns>True if exists, otherwise false.</returns>
        public bool HasObject(Guid objectGuid)
        {
            return m_SandboxDb.HasObject(objectGuid);
        }

        public bool HasObjectBlob(Guid objectGuid, BlobResourceType blobResType)
        {
            return m_SandboxDb.HasObjectBlob(objectGuid, blobResType);
        }

        /// <summary>
        /// Get the resource types currently stored within the sandbox.
        /// </summary>
        /// <returns>A list of <see cref="BellaVia.Storage.ObjectResourceType">ObjectResourceTypes</see>.</returns>
        public IList<ObjectResourceType> GetAvailableObjectResourceTypes()
        {
            return m_SandboxDb.GetAvailableObjectResourceTypes();
        }

        /// <summary>
        /// Get the blob resource types for a specific object
        /// </summary>
        /// <param name="objectGuid">The guid of the object</param>
        /// <returns>A list of <see cref="BellaVia.Storage.BlobResourceType">BlobResourceTypes</see>.</returns>
        public IList<BlobResourceType> GetAvailableBlobResourceTypesForObject(Guid objectGuid)
        {
            return m_SandboxDb.GetAvailableBlobResourceTypesForObject(objectGuid);
        }

        /// <summary>
        /// Get the guids of all the objects of a specific resource type stored within the sandbox.
        /// </summary>
        /// <param name="resType">The type of resource</param>
        /// <returns>A list of guids</returns>
        public IList<Guid> GetAvailableObjectGuids(ObjectResourceType resType)
        {
            return m_SandboxDb.GetAvailableObjectGuids(resType);
        }

        /// <summary>
        /// Get speficic number of objects
        /// </summary>
        /// <param name="objResType">The type of resource to count</param>
        /// <returns>The number of resources</returns>
        public uint GetNumberOfObjects(ObjectResourceType objResType)
        {
            return m_SandboxDb.GetNumberOfObjects(objResType);
        }

        #endregion

        #region Getting Metadata

        /// <summary>
        /// Append key-value pairs of metadata to a sandbox. This also appends to all children
        /// </summary>
        /// <param name="metadata">The metadata to append</param>
        public void AppendMetadata(BellaVia.Data.IMetadata metadata)
        {
            // This check asks the project database, not the cached flag. It runs before the
            // read-only check, so a checkpointed read-only sandbox reports the checkpoint reason.
            if (m_srSandboxProjectDb.Get.SandboxHasCheckpoint(m_SandboxGuid))
            {
                string msg = string.Format(Properties.Resources.ResPrj_SandboxCheckpointed, m_SandboxGuid);
                m_Log.Error(msg);
                Exception ex = new InvalidOperationException(msg);
                // Callers can tell the two refusals apart by the "Reason" entry in the exception's
                // Data: "Checkpoint" here, "ReadOnly" below.
                ex.Data.Add(c_ReasonKey, c_ReasonCheckpoint);
                throw ex;
            }

            if (SandboxModeValue.ReadOnly == m_SandboxMode)
            {
                string msg = string.Format(Properties.Resources.ResPrj_SandboxReadonly, m_SandboxGuid);
                m_Log.Error(msg);
                Exception ex = new InvalidOperationException(msg);
                ex.Data.Add(c_ReasonKey, c_ReasonReadonly);
                throw ex;
            }

            m_srSandboxProjectDb.Get.AppendMetadata(m_SandboxGuid, metadata);
        }

        /// <summary>
        /// Get the metadata associated with an object.
        /// </summary>
        /// <param name="objectGuid">The guid for the object</param>
        /// <returns>The metadata</returns>
        public BellaVia.Data.IMetadata GetObjectMetadata(Guid objectGuid)
        {
            return m_SandboxDb.GetObjectMetadata(objectGuid);
        }

        /// <summary>
        /// Get all the values of metadata for many objects using a method that should be efficient for
        /// large collections.
        /// </summary>
        /// <param name="listGuids">The guids of the objects</param>
        /// <param name="listValues">The values of a metadata .</param>
        /// <param name="metadataId">The metadata</param>
        /// <returns>true if the metadata is the same for all keys. Otherwise false</returns>
        public bool GetMetadataValueFor(IList<Guid> listGuids, ref IList<int?> listValues, long metadataId)
        {
            return m_SandboxDb.GetMetadataValueFor(listGuids, ref listValues, metadataId);
        }

        /// <summary>
        /// Get all the values of metadata for many objects using a method that should be efficient for
        /// large collections.
        /// </summary>
        /// <param name="listGuids">The guids of the objects</param>
        /// <param name="listValues">The values of a metadata .</param>
        /// <param name="metadataId">The metadata</param>
        /// <returns>true if the metadata is the same for all keys. Otherwise false</returns>
        public bool GetMetadataValueFor(IList<Guid> listGuids, ref IList<string> listValues, long metadataId)
        {
            return m_SandboxDb.GetMetadataValueFor(listGuids, ref listValues, metadataId);
        }

        /// <summary>
        /// Get all the values of metadata for many objects using a method that should be efficient for
        /// large collections.
        /// </summary>
        /// <param name="listGuids">The guids of the objects</param>
        /// <param name="listValues">The values of a metadata .</param>
        /// <param name="metadataId">The metadata</param>
        /// <returns>true if the metadata is the same for all keys. Otherwise false</returns>
        public bool GetMetadataValueFor(IList<Guid> listGuids, ref IList<byte[]> listValues, long metadataId)
        {
            return m_SandboxDb.GetMetadataValueFor(listGuids, ref listValues, metadataId);
        }

        /// <summary>
        /// Get all the values of metadata for many objects using a method that should be efficient for
        /// large collections.
        /// </summary>
        /// <param name="listGuids">The guids of the objects</param>
        /// <param name="listValues">The values of a metadata .</param>
        /// <param name="metadataId">The metadata</param>
        /// <returns>true if the metadata is the same for all keys. Otherwise false</returns>
        public bool GetMetadataValueFor(IList<Guid> listGuids, ref IList<double?> listValues, long metadataId)
        {
            return m_SandboxDb.GetMetadataValueFor(listGuids, ref listValues, metadataId);
        }

        #endregion

        #region Reading object blobs

        /// <summary>
        /// Read an object from a sandbox using an <see cref="IObjectReader">object reader</see> to get the blob stream.
        /// </summary>
        /// <param name="objReader">The object reader passed along to the readers.</param>
        /// <param name="objectGuid">The guid of the object</param>
        public void GetBlob(IObjectReader objReader, Guid objectGuid)
        {
            // Without an explicit type, the Data blob is read, which is the type the single-writer
            // AddObject always stores.
            GetBlob(objReader, objectGuid, new BlobResourceType(ResourceTypeValue.Default));
        }

        public void GetBlob(IObjectReader objReader, Guid objectGuid, BlobResourceType blobResType)
        {
            m_Container.GetBlob(objReader, objectGuid, blobResType);
        }
        #endregion

        #region Adding/removing objects
        /// <summary>
        /// Add an object to a Sandbox using a stream to get the content.
        /// </summary>
        /// <param name="objectGuid">Use this guid for the new object</param>
        /// <param name="objResType">The type of data the object contains.</param>
        /// <param name="writer">The writer object which will write out representation</param>
        /// <param name="metadata">The metadata for the object</param>
        /// <param name="relations">All relations</param>
        /// <returns>The guid of the stored object</returns>
        public Guid AddObject(Guid objectGuid,
                              ObjectResourceType objResType,
                              IObjectWriter writer,
                              BellaVia.Data.IMetadata metadata,
                              IEnumerable<BellaVia.Storage.GuidRelation> relations)
        {
            CheckModeAndCheckpoint();

            // Always store in Data blob type for now (to prevent complexity and avoid empty stream in local file in the middle of nowhere).
            m_Container.AddObject(objectGuid, objResType, new BlobResourceType(ResourceTypeValue.Default), writer, metadata, relations);

            m_Log.Debug(string.Format(Properties.Resources.ResPrj_ObjectAddedToSandbox, m_SandboxGuid, objectGuid));

            return objectGuid;
        }

        /// <summary>
        /// Add an object to a Sandbox using a stream to get the content.
        /// </summary>
        /// <param name="objResType">The type of data the object contains.</param>
        /// <param name="writer">The writer object which will write out representation</param>
        /// <param name="metadata">The metadata for the object</param>
        /// <param name="relations">All relations</param>
        /// <returns>The guid of the stored object</returns>
        public Guid AddObject(ObjectResourceType objResType,
                              IObjectWriter writer,
                              BellaVia.Data.IMetadata metadata,
                              IEnumerable<GuidRelation> relations)
        {
            // A fresh guid is generated per call, and the returned value is the only way the
            // caller learns it.
            return AddObject(Guid.NewGuid(), objResType, writer, metadata, relations);
        }

        /// <summary>
        /// Add an object to a Sandbox with an explicit guid using a stream to get the content.
        /// </summary>
        /// <param name="objectGuid">Use this guid for the new object</param>
        /// <param name="objResType">The type of data the object contains.</param>
        /// <param name="blobResTypeBlobPairs">Pairs of blob resource types and blob objects.</param>
        /// <param name="metadata">The metadata for the object</param>
        /// <returns>The guid of the stored object</returns>
        public Guid AddObject(Guid objectGuid,
                              ObjectResourceType objResType,
                              IEnumerable<KeyValuePair<BlobResourceType, IObjectWriter>> blobResTypeBlobPairs,
                              BellaVia.Data.IMetadata metadata,
                              IEnumerable<GuidRelation> relations)
        {
            // Unlike the single-writer overload, each pair keeps its own blob resource type.
            CheckModeAndCheckpoint();

            m_Container.AddObject(objectGuid, objResType, blobResTypeBlobPairs, metadata, relations);

            m_Log.Debug(string.Format(Properties.Resources.ResPrj_ObjectAddedToSandbox, m_SandboxGuid, objectGuid));

            return objectGuid;
        }

        public Guid AddObject(ObjectResourceType objResType,
                              IEnumerable<KeyValuePair<BlobResourceType, IObjectWriter>> blobResTypeBlobPairs,
                              BellaVia.Data.IMetadata metadata,
                              IEnumerable<GuidRelation> relations)
        {
            // A fresh guid is generated per call, and the returned value is the only way the
            // caller learns it.
            return AddObject(Guid.NewGuid(), objResType, blobResTypeBlobPairs, metadata, relations);
        }

        public void RemoveObject(Guid objectGuid)
        {
            // The message is logged before the guard, so a refused removal still appears in the
            // debug log.
            m_Log.Debug(string.Format(Properties.Resources.ResPrj_ObjectRemovedFromSandbox, objectGuid, m_SandboxGuid));
            CheckModeAndCheckpoint();

            m_SandboxDb.RemoveObject(objectGuid);
        }

        public void RemoveObjects(IList<Guid> guids)
        {
            // A null list fails at guids.Count, before the mode check runs.
            m_Log.Debug(string.Format(Properties.Resources.ResPrj_ObjectsRemovedFromSandbox, guids.Count, m_SandboxGuid));
            CheckModeAndCheckpoint();

            m_SandboxDb.RemoveObjects(guids, false);
        }

        public void RemoveObjectsNoSecurityChecks(IList<Guid> guids)
        {
            m_Log.Debug(string.Format(Properties.Resources.ResPrj_ObjectsRemovedFromSandboxNoSecurityChecks, guids.Count, m_SandboxGuid));
            CheckModeAndCheckpoint();

            m_SandboxDb.RemoveObjects(guids, true);
        }

        public void RemoveObjectsNoSecurityChecksDelayed(IList<Guid> guids)
        {
            // The per-guid lines are built only when debug logging is on, so large lists cost
            // nothing otherwise.
            if (m_Log.IsDebugEnabled)
            {
                m_Log.Debug(string.Format(Properties.Resources.ResPrj_ObjectsRemovedFromSandboxNoSecurityChecksDelayed, guids.Count, m_SandboxGuid));
                foreach (Guid guid in guids)
                {
                    m_Log.Debug(" DelayRemovedGuid: " + guid.ToString());
                }
            }
            CheckModeAndCheckpoint();

            // Only recorded here; the actual deletion happens in Dispose() through
            // DoDeleteDelayedRemove.
            m_SandboxDb.RemoveObjectsDelayed(guids);
        }

        public void RemoveObjectAndChildObjects(Guid guid)
        {
            m_Log.Debug(string.Format(Properties.Resources.ResPrj_ObjectRemovedFromSandboxRecursive, guid, m_SandboxGuid));
            CheckModeAndCheckpoint();

            m_SandboxDb.RemoveObjectAndChildObjects(guid);
        }

        #endregion

        public void Shrink()
        {
            m_Container.Shrink();
        }

        #region Sandbox state functions

        /// <summary>
        /// Get the guid of the <see cref="BellaVia.Storage.Project">Project</see> this Sandbox lives in.
        /// </summary>
        /// <returns>The guid of a Project</returns>
        public Guid ProjectGuid
        {
            get { return m_ProjectGuid; }
        }

        /// <summary>
        /// Get the guid of this Sandbox.
        /// </summary>
        /// <returns>The guid of a Sandbox</returns>
        public Guid SandboxGuid
        {
            get { return m_SandboxGuid; }
        }

        /// <summary>
        /// Get the type of sandbox
        /// </summary>
        /// <returns>The sandbox type</returns>
        public SandboxTypeValue SandboxType
        {
            get
            {
                return m_srSandboxProjectDb.Get.GetSandboxType(m_SandboxGuid);
            }
        }

        /// <summary>
        /// Get how many times this Sandbox has existed. The first Sandbox in a <see cref="BellaVia.Storage.Project">Project</see> will always have Version==1.
        /// </summary>
        /// <returns></returns>
        public int GetSandboxVersion()
        {
            return m_SandboxDb.GetSandboxVersion();
        }

        /// <summary>
        /// Check if a sandbox is checkpointed. This means that no objects can be added or removed.
        /// </summary>
        public bool HasCheckpoint
        {
            get
            {
                // This queries the project database each time; it can differ from the cached flag
                // that guards writes if another instance checkpointed the sandbox.
                return m_srSandboxProjectDb.Get.SandboxHasCheckpoint(m_SandboxGuid);
            }
        }

        /// <summary>
        /// Checkpoint a sandbox.
        /// </summary>
        /// <exception cref="InvalidOperationException">If Sandbox is already checkpointed. Or there is not exactly one lock.</exception>
        public void CheckpointSandbox()
        {
            CheckModeAndCheckpoint();

            // The project database is queried directly here, so a checkpoint set by another
            // instance since construction is also detected.
            if (m_srSandboxProjectDb.Get.SandboxHasCheckpoint(m_SandboxGuid))
            {
                string msg = string.Format(Properties.Resources.ResPrj_SandboxAlreadyCheckpoint, m_ProjectGuid.ToString(), m_SandboxGuid);
                m_Log.Error(msg);
                throw new InvalidOperationException(msg);
            }

            // Get the streams owned by this sandbox (all should be at the same write version now)
            List<uint> rwStreams = m_srStreamMgr.Get.GetLockedStreamsOfSandbox(m_SandboxGuid);
            
            // Exactly one locked stream is the expected case. With more, the checkpoint can still
            // proceed when only one of them is active, and the others are only logged.
            if (1 != rwStreams.Count)
            {
                if (1 == m_srStreamMgr.Get.GetNumberOfActiveStreams(rwStreams))
                {
                    // The count of inactive locks is the total minus the one active stream. For
                    // example, 3 locked streams with 1 active are logged as 2 inactive.
                    string msg = string.Format(Properties.Resources.ResPrj_SandboxInactiveLocks, m_ProjectGuid, m_SandboxGuid, rwStreams.Count - 1);
                    m_Log.Info(msg);                    
                }
                else
                {
                    // Any other number of active streams, none or more than one, stops the
                    // checkpoint before the project database is marked.
                    string msg = string.Format(Properties.Resources.ResPrj_SandboxCheckpointTooManyLocks, m_ProjectGuid, m_SandboxGuid, rwStreams.Count);
                    m_Log.Error(msg);
                    throw new InvalidOperationException(msg);
                }
            }

            // Append info to db to indicate that this sandbox has been checkpointed.
            m_srSandboxProjectDb.Get.UpdateCheckpointSandbox(m_SandboxGuid);

            // Create indices (as operations to the sandbox is finished).
            Dictionary<uint, StreamState> streamStatesForSandbox = m_srStreamMgr.Get.GetStreamStatesForSandbox(m_SandboxGuid);

            // The list of single databases is refreshed before use so that every stream returned
            // above has a connection to look up.
            m_srStreamMgr.Get.RefreshListOfSingleDbs();
            IDictionary<uint, ISingleDatabase> dbConns = m_srStreamMgr.Get.ListOfSingleDbs;
            foreach (KeyValuePair<uint, StreamState> kvp in streamStatesForSandbox)
            {
                // Ok, so creating indices for a sandbox updates the streams data version number.
                dbConns[kvp.Key].CreateIndex();
            }

            m_Log.Debug(string.Format(Properties.Resources.ResPrj_SandboxCheckpoint, m_SandboxGuid));
            
            // The cached flag is set only after the indices are built. From here on every guarded
            // write method throws for this instance.
            m_HasCheckpoint = true;
        }

        #region Relation functions

        /// <summary>
        /// Get the <see cref="BellaVia.Storage.Sandbox">Sandbox</see> parents of this sandbox. 
        /// </summary>
        /// <remarks>A <see cref="BellaVia.Storage.Sandbox">Sandbox</see> can only have parents directly
        /// after it has been created.</remarks>
        /// <returns>A list of guids</returns>
        public IList<Guid> GetParentSandboxes()
        {
            return m_srSandboxProjectDb.Get.GetParentSandboxes(m_SandboxGuid);
        }

        /// <summary>
        /// Get the <see cref="BellaVia.Storage.Sandbox">Sandbox</see> children of this sandbox.
        /// </summary>
        /// <remarks>A Sandbox that is not the last Sandbox in a <see cref="BellaVia.Storage.Project">Project</see> will always have a child.</remarks>
        /// <returns>A list of guids</returns>
        public IList<Guid> GetChildSandboxes()
        {
            return m_srSandboxProjectDb.Get.GetChildSandboxes(m_SandboxGuid);
        }

        /// <summary>
        /// Get a list of object guids for all children of a specific <see cref="BellaVia.Data.Transfer.RelationTypeValue">RelationType</see>.
        /// </summary>
        /// <param name="guid">The guid of the parent from which to get children.</param>
        /// <param name="relationType">The relation type</param>
        /// <returns>A list of guids, may be empty</returns>
        public IList<Guid> GetChildObjects(Guid guid, RelationTypeValue relationType)
        {
            return m_SandboxDb.GetChildObjects(guid, relationType);
        }

        /// <summary>
        /// Get a list of object guids for all children of a specific
        /// <see cref="BellaVia.Data.Transfer.RelationTypeValue">RelationType</see>
        /// and <see cref="BellaVia.Storage.ObjectResourceType">ObjectResourceType</see>.
        /// </summary>
        /// <param name="guid">The guid of the parent from which to get children.</param>
        /// <param name="relationType">The relation type</param>
        /// <param name="objectType">The resource type</param>
        /// <returns>A list of guids, may be empty</returns>
        public IList<Guid> GetChildObjects(Guid guid, RelationTypeValue relationType, ObjectResourceType objectType)
        {
            return m_SandboxDb.GetChildObjects(guid, relationType, objectType);
        }

        /// <summary>
        /// Get a list of object guids for all parents of a specific
        /// <see cref="BellaVia.Data.Transfer.RelationTypeValue">RelationType</see>.
        /// </summary>
        /// <param name="guid">The guid of the child from which to get parents.</param>
        /// <param name="relationType">The relation type</param>
        /// <returns>A list of guids, may be empty</returns>
        public IList<Guid> GetParentObjects(Guid guid, RelationTypeValue relationType)
        {
            return m_SandboxDb.GetParentObjects(guid, relationType);
        }

        /// <summary>
        /// Get a list of object guids for all parents of a specific
        /// <see cref="BellaVia.Data.Transfer.RelationTypeValue">RelationType</see>
        /// and <see cref="BellaVia.Storage.ObjectResourceType">ObjectResourceType</see>.
        /// </summary>
        /// <param name="guid">The guid of the child from which to get parents.</param>
        /// <param name="relationType">The relation type</param>
        /// <param name="objectType">The resource type</param>
        /// <returns>A list of guids, may be empty</returns>
        public IList<Guid> GetParentObjects(Guid guid, RelationTypeValue relationType, ObjectResourceType objectType)
        {
            return m_SandboxDb.GetParentObjects(guid, relationType, objectType);
        }

        /// <summary>
        /// Checks if an object has children of a specific <see cref="BellaVia.Data.Transfer.RelationTypeValue">RelationType</see>.
        /// </summary>
        /// <param name="guid">The guid of the parent possibly with children.</param>
        /// <param name="relationType">The relation type</param>
        /// <returns>True if any child exists, otherwise false</returns>
        public bool HasChildObjects(Guid guid, RelationTypeValue relationType)
        {
            return m_SandboxDb.HasChildObjects(guid, relationType);
        }

        /// <summary>
        /// Checks if an object has parents of a specific <see cref="BellaVia.Data.Transfer.RelationTypeValue">RelationType</see>.
        /// </summary>
        /// <param name="guid">The guid of the child possibly with parents.</param>
        /// <param name="relationType">The relation type</param>
        /// <returns>True if any parent exists, otherwise false</returns>
        public bool HasParentObjects(Guid guid, RelationTypeValue relationType)
        {
            return m_SandboxDb.HasParentObjects(guid, relationType);
        }

        #endregion

        #endregion

        #region Sandbox transaction funtions

        /// <summary>
        /// Start a transaction within a sandbox. This means that it is possible to protect a writing session.
        /// </summary>
        /// <exception cref="InvalidOperationException">If Sandbox is already checkpointed</exception>
        public void StartTransaction()
        {
            CheckModeAndCheckpoint();

            // Starting a transaction might fail while another object is busy, so allow for retry.
            for (int i = 0; i < 100; ++i)
            {
                try
                {
                    m_Container.StartTransaction();
                }
                catch (Exception ex)
                {
                    Debug.WriteLine("StartTransaction retry: " + ex.Message);
                    if (i >= 99)
                    {
                        throw;
                    }
                    // Wait for other possibly writing thread to finish
                    System.Threading.Thread.Sleep(10 + (i * 20));
                    continue;
                }
                // Reached only when the container call returned without throwing; a failure skips
                // it through the continue above.
                break;
            }
        }

        /// <summary>
        /// Commit (end) a transaction within a sandbox. All changes are written to media.
        /// </summary>
        /// <exception cref="InvalidOperationException">If Sandbox is already checkpointed</exception>
        public void CommitTransaction()
        {
            CheckModeAndCheckpoint();
            m_Container.CommitTransaction();
        }

        /// <summary>
        /// Rollback a transaction.
        /// </summary>
        public void RollbackTransaction()
        {
            // The guard also applies to rollback, so a read-only or checkpointed sandbox cannot
            // roll back through this method.
            CheckModeAndCheckpoint();
            // Rollback internal streams
            m_Container.RollbackTransaction();
        }

        /// <summary>
        /// Is it possible to rollback a started transaction?
        /// </summary>
        public bool HasTransaction
        {
            get
            {
                return m_Container.HasTransaction;
            }
        }
        #endregion

        /// <summary>
        /// Internal method to ensure that no forbidden change is attempted.
        /// </summary>
        /// <exception cref="InvalidOperationException">If it is readonly or checkpointed</exception>
        private void CheckModeAndCheckpoint()
        {
            // Read-only is checked before the checkpoint, so a sandbox that is both reports
            // read-only. Unlike AppendMetadata, these exceptions carry no "Reason" entry.
            if (SandboxModeValue.ReadOnly == m_SandboxMode)
            {
                string msg = string.Format(Properties.Resources.ResPrj_SandboxReadonly, m_SandboxGuid);
                m_Log.Error(msg);
                throw new InvalidOperationException(msg);
            }

            // This uses the flag cached at construction or set by CheckpointSandbox; it does not
            // query the project database.
            if (m_HasCheckpoint)
            {
                string msg = string.Format(Properties.Resources.ResPrj_SandboxCheckpointCannotWrite, m_SandboxGuid);
                m_Log.Error(msg);
                throw new InvalidOperationException(msg);
            }
        }

        /// <summary>
        /// Copy all members from parent sandbox to this sandbox, including metadata list and metadata (but not relations since relations are not stored in a sandbox).
        /// </summary>
        /// <param name="parentSandbox">The guid of the parent sandbox</param>
        public void CopyParentSandboxMembers(Guid parentSandbox)
        {
            m_Log.Debug(string.Format(Properties.Resources.ResPrj_CopyMembers, parentSandbox, m_SandboxGuid));
            m_SandboxDb.CopyParentSandboxMembers(parentSandbox);
        }

        #region Various metadata related functions

        /// <summary>
        /// Get all object guids for which a specific <see cref="BellaVia.Storage.ObjectResourceType">ResourceType</see> is defined. (Specialization where all provided metadata is not null.)
        /// The result is sorted based on the value of the metadata values, i.e. metadataValues[i] is the metadata value for listGuids[i]
        /// So you can show values in increasing order by doing something like:<br/>
        /// foreach metadataValue in listValues
        ///     ShowValue(metadataValue)
        /// <br/>
        /// (Note: Since this is only intended for string, it is hardcoded to string)
        /// </summary>
        /// <param name="listGuids">A list of guids of objects with the requested resource type. The values are ordered according to the metadata values.</param>
        /// <param name="listValues">The metadata values. The values are ordered such that the first element has the lowest value. The values are not null!</param>
        /// <param name="metadataId">The particular metadata value requested.</param>
        /// <param name="resType">The resource type must also be same</param>
        public void GetAvailableObjectGuidsAndSortedMetadata(out IList<Guid> listGuids, out IList<string> listValues, long metadataId, ObjectResourceType resType)
        {
            IList<Guid> guids = this.GetAvailableObjectGuids(resType);

            // Passed as null by ref; the sandbox database supplies the list, and it must hold one
            // entry per guid for the pairing below to hold.
            IList<string> metadataValues = null;
            this.GetMetadataValueFor(guids, ref metadataValues, metadataId);
            // A single object without this metadata fails the whole call before anything is
            // sorted.
            foreach (string s in metadataValues)
            {
                if (null == s)
                {
                    string msg = Properties.Resources.ResPrj_NoMetadata;
                    m_Log.Error(msg);
                    throw new InvalidOperationException(msg);
                }
            }

            // The permutation is computed once from the values and then applied to both lists, so
            // listGuids[i] stays paired with listValues[i]. With ascending order, values
            // ["b","a","c"] and guids [G1,G2,G3] become ["a","b","c"] and [G2,G1,G3].
            IndirectSorter sorter = new IndirectSorter();
            sorter.CreateSortInfo(metadataValues);

            sorter.SortSameOrder(metadataValues);
            sorter.SortSameOrder(guids);

            listGuids = guids;
            listValues = metadataValues;
        }

        /// <summary>
        /// Helper function to convert list with Nullables with list with object + ensure that all values are not null
        /// </summary>
        /// <param name="metadataNullable"></param>
        /// <param name="guids"></param>
        private IList<T> ConvertNullableMetadataAndSort<T>(IList<T?> metadataNullable, IList<Guid> guids) where T : struct
        {
            // Convert to non-nullable
            List<T> metadataValues = new List<T>(metadataNullable.Count);
            // Any null value throws before sorting starts. The caller's guid list is then left in
            // its original order.
            foreach (T? t in metadataNullable)
            {
                if (null == t)
                {
                    string msg = Properties.Resources.ResPrj_NoMetadata;
                    m_Log.Error(msg);
                    throw new InvalidOperationException(msg);
                }

                metadataValues.Add(t.Value);
            }

            // Create sorter object which... sorts
            IndirectSorter sorter = new IndirectSorter();
            // The sort key is the unwrapped values. The same order is then applied to the guid
            // list, which is sorted in the list the caller passed in.
            sorter.CreateSortInfo(metadataValues);

            sorter.SortSameOrder(metadataValues);
            sorter.SortSameOrder(guids);

            return metadataValues;
        }

        /// <summary>
        /// Same as other GetAvailableObjectGuidsAndSortedMetadata, but for other specialization (double + ensure that metadata is not null)
        /// </summary>
        public void GetAvailableObjectGuidsAndSortedMetadata(out IList<Guid> listGuids, out IList<double> listValues, long metadataId, ObjectResourceType resType)
        {
            IList<Guid> guids = this.GetAvailableObjectGuids(resType);

            IList<double?> metadataNullable = null;
            this.GetMetadataValueFor(guids, ref metadataNullable, metadataId);

            // The guid list is handed out before it is sorted. It ends up sorted anyway because
            // ConvertNullableMetadataAndSort reorders that same list object.
            listGuids = guids;
            listValues = this.ConvertNullableMetadataAndSort(metadataNullable, guids);
        }

        /// <summary>
        /// Same as other GetAvailableObjectGuidsAndSortedMetadata, but for other specialization (int + ensure that metadata is not null)
        /// </summary>
        public void GetAvailableObjectGuidsAndSortedMetadata(out IList<Guid> listGuids, out IList<int> listValues, long metadataId, ObjectResourceType resType)
        {
            IList<Guid> guids = this.GetAvailableObjectGuids(resType);

            IList<int?> metadataNullable = null;
            this.GetMetadataValueFor(guids, ref metadataNullable, metadataId);

            // The guid list is handed out before it is sorted. It still ends up in value order
            // because the same list object is reordered in place.
            listGuids = guids;
            listValues = this.ConvertNullableMetadataAndSort(metadataNullable, guids);
        }
        #endregion

        #region Some internal stuff

        /// <summary>
        /// Calculate the size of all blobs in streams that are not checkpointed, i.e. the amount 
        /// of data that might be possible to free by removing it
        /// </summary>
        /// <returns>The amount of data in bytes</returns>
        public long GetSandboxShrinkableSize()
        {
            return m_SandboxDb.CalculateSizeRemovableBlobs();
        }

        public long GetSandboxSize()
        {
            return m_SandboxDb.GetSandboxSize(m_SandboxGuid);
        }

        /// <summary>
        /// Get the list of streams with data for this sandbox
        /// </summary>
        public ICollection<uint> StreamsOfSandbox
        {
            get { return m_SandboxDb.StreamsOfSandbox; }
        }
        #endregion

        #region Optimization functions

        /// <summary>
        /// Tells an <see cref="BellaVia.Storage.ISandbox">ISandbox</see> to create indices
        /// in the data sources to make queries. This should mainly be called after all
        /// modifications to a sandbox are done
        /// </summary>
        public void OptimizeForRead()
        {
            // Only streams that hold state for this sandbox are indexed. A stream id with no entry
            // in the refreshed list makes the lookup below fail.
            Dictionary<uint, StreamState> streamStatesForSandbox = m_srStreamMgr.Get.GetStreamStatesForSandbox(m_SandboxGuid);

            // The list of single databases is refreshed first so that connections for streams
            // created since the last refresh can be found.
            m_srStreamMgr.Get.RefreshListOfSingleDbs();
            IDictionary<uint, ISingleDatabase> dbConns = m_srStreamMgr.Get.ListOfSingleDbs;
            foreach (KeyValuePair<uint, StreamState> kvp in streamStatesForSandbox)
            {
                dbConns[kvp.Key].CreateIndex();
            }

            m_Log.Debug(string.Format(Properties.Resources.ResPrj_SandboxCreateIndex, m_SandboxGuid));
        }

        /// <summary>
        /// Tells an <see cref="BellaVia.Storage.ISandbox">ISandbox</see> to drop possible indices
        /// in the data sources. This shall speed up insert since building indices is expensive
        /// when doing many changes.
        /// </summary>
        public void OptimizeForWrite()
        {
            // Only streams that hold state for this sandbox have their indices dropped. Queries
            // are slower until OptimizeForRead or a checkpoint rebuilds them.
            Dictionary<uint, StreamState> streamStatesForSandbox = m_srStreamMgr.Get.GetStreamStatesForSandbox(m_SandboxGuid);

            m_srStreamMgr.Get.RefreshListOfSingleDbs();
            IDictionary<uint, ISingleDatabase> dbConns = m_srStreamMgr.Get.ListOfSingleDbs;
            foreach (KeyValuePair<uint, StreamState> kvp in streamStatesForSandbox)
            {
                dbConns[kvp.Key].DropIndex();
            }

            m_Log.Debug(string.Format(Properties.Resources.ResPrj_SandboxDropIndex, m_SandboxGuid));
        }
        #endregion

        #endregion
    }
}
