/*
 * Presents one sandbox's objects as a single store spread over several per-stream databases that
 * come from a shared stream manager. Lookups scan every database in m_SingleDatabases, usually
 * after asking the stream manager to refresh its list. The key of the last database that answered
 * is cached, so later single-object calls try that database first. Objects flagged as
 * delay-removed are hidden from presence checks, guid listings and child listings until
 * DoDeleteDelayedRemove deletes them. Removal methods check parent/child rules before deleting,
 * and drop an object's parent relations once no sandbox in that database still holds it.
 */
namespace BellaVia.Storage
{
    using System;
    using System.Collections.Generic;
    using Data;
    using DataManagement.Utilities;
    using Properties;
    using Utilities;

    public class SandboxDb : ISandboxDb
    {
        #region Instance Variables

        /// <summary>
        /// Never assigned, so it keeps the uint default of zero. m_LastSuccessfulSingleDatabase
        /// starts at the same default, which the lookups read as "no database cached yet".
        /// </summary>
        private readonly uint c_NotFoundStreamId; 

        /// <summary>
        /// Used only to collapse the merged resource-type list in GetAvailableObjectResourceTypes.
        /// </summary>
        private readonly IAlgorithm m_Algorithm;
        private Guid m_ThisSandboxGuid;
        /// <summary>
        /// Key of the database that last answered a presence query for this sandbox. HasObject,
        /// HasObjectBlob and FindSingleDatabaseFor try it before scanning all databases, and update
        /// it on a hit.
        /// </summary>
        private uint m_LastSuccessfulSingleDatabase;

        /// <summary>
        /// Shared, reference-counted handle to the stream manager. This instance adds one reference
        /// in the constructor and hands it back in Dispose.
        /// </summary>
        private readonly SharedDisposeReference<IStreamMgr> m_srStreamMgr;
        /// <summary>
        /// Reference taken once from the stream manager in the constructor. Every later
        /// RefreshListOfSingleDbs call is followed by iteration over this same reference, which is
        /// keyed by stream id.
        /// </summary>
        private readonly IDictionary<uint, ISingleDatabase> m_SingleDatabases;

        /// <summary>
        /// Stream id of this sandbox's own database. Only this database receives delayed-removal
        /// records, supplies the sandbox version and is processed by DoDeleteDelayedRemove.
        /// </summary>
        private readonly uint m_MyStreamId;
        private readonly uint m_MyStreamIdInvalid;
        /// <summary>
        /// Read-only mode turns DoDeleteDelayedRemove into a no-op.
        /// </summary>
        private readonly SandboxModeValue m_SandboxMode;

        #endregion Instance Variables

        #region Constructors

        // uses valid streamId
        public SandboxDb(Guid sandboxGuid, SharedDisposeReference<IStreamMgr> srStreamMgr, uint myStreamId, uint myStreamIdInvalid, SandboxModeValue mode)
        {
            m_ThisSandboxGuid = sandboxGuid;
            m_Algorithm = new Algorithm();
            m_srStreamMgr = srStreamMgr;
            // Takes the reference that Dispose(bool) gives back with Release, so each SandboxDb
            // adds and releases exactly one.
            m_srStreamMgr.AddRef();
            m_SingleDatabases = m_srStreamMgr.Get.ListOfSingleDbs;
            m_MyStreamId = myStreamId;
            m_MyStreamIdInvalid = myStreamIdInvalid;
            m_SandboxMode = mode;
        }

        #endregion Constructors

        #region Destructor/Dispose

        public void Dispose()
        {
            Dispose(true);
            // The shared reference has already been released by the call above, so finalization
            // for this object is suppressed.
            GC.SuppressFinalize(this);
        }

        private bool m_AlreadyDisposed;
        /// <summary>
        /// The flag makes repeated Dispose calls harmless: the stream manager reference is released
        /// at most once, and only on the explicit path where isDisposing is true.
        /// </summary>
        protected virtual void Dispose(bool isDisposing)
        {
            if (m_AlreadyDisposed)
                return;
            if (isDisposing)
            {
                if (null != m_srStreamMgr)
                    m_srStreamMgr.Release();
            }
            m_AlreadyDisposed = true;
        }

        #endregion Destructor/Dispose

        #region ISandboxDb Members

        public bool HasObject(Guid guid)
        {
            // The public lookup always lets the stream manager refresh its database list when the
            // cached database misses.
            return HasObjectOptionalRefresh(guid, true);
        }

        /// <summary>
        /// Checks the cached database first. On a miss it optionally refreshes, then scans every
        /// database and caches the first one that holds the guid for this sandbox. A found object
        /// still reports false when any database marks it delay-removed for this sandbox. Callers
        /// that have just refreshed pass false to avoid a second refresh.
        /// </summary>
        private bool HasObjectOptionalRefresh(Guid guid, bool refreshIfNeeded)
        {
            bool hasObject = false;
            if (m_LastSuccessfulSingleDatabase != c_NotFoundStreamId)
            {
                hasObject = m_SingleDatabases[m_LastSuccessfulSingleDatabase].HasObject(guid, m_ThisSandboxGuid);
            }
            if (!hasObject)
            {
                if (refreshIfNeeded)
                {
                    m_srStreamMgr.Get.RefreshListOfSingleDbs();
                }
                foreach (KeyValuePair<uint, ISingleDatabase> kvp in m_SingleDatabases)
                {
                    if (kvp.Value.HasObject(guid, m_ThisSandboxGuid))
                    {
                        m_LastSuccessfulSingleDatabase = kvp.Key;
                        hasObject = true;
                        break;
                    }
                }
            }
            if (hasObject)
            {
                // Delay removal hides an object before it is physically deleted, so presence is
                // reported as false even though a database still holds it.
                if (WasObjectDelayRemoved(guid))
                {
                    return false;
                }
            }
            return hasObject;
        }

        /// <summary>
        /// Same cached-then-scan search as HasObjectOptionalRefresh, but for a blob of the given
        /// type, and it always refreshes on a miss. The delay-removed check applies to the object
        /// guid as a whole, not to the single blob.
        /// </summary>
        public bool HasObjectBlob(Guid guid, BlobResourceType blobResType)
        {
            bool hasObject = false;
            if (m_LastSuccessfulSingleDatabase != c_NotFoundStreamId)
            {
                hasObject = m_SingleDatabases[m_LastSuccessfulSingleDatabase].HasObjectBlob(guid, blobResType, m_ThisSandboxGuid);
            }
            if (!hasObject)
            {
                m_srStreamMgr.Get.RefreshListOfSingleDbs();
                foreach (KeyValuePair<uint, ISingleDatabase> kvp in m_SingleDatabases)
                {
                    if (kvp.Value.HasObjectBlob(guid, blobResType, m_ThisSandboxGuid))
                    {
                        m_LastSuccessfulSingleDatabase = kvp.Key;
                        hasObject = true;
                        break;
                    }
                }
            }
            if (hasObject)
            {
                if (WasObjectDelayRemoved(guid))
                {
                    return false;
                }
            }
            return hasObject;
        }

        /// <summary>
        /// Each database contributes the types it holds for this sandbox. A type present in two
        /// databases therefore appears twice in the merged list before Sort and Unique run over it.
        /// </summary>
        public IList<ObjectResourceType> GetAvailableObjectResourceTypes()
        {
            List<ObjectResourceType> lst = new List<ObjectResourceType>();

            m_srStreamMgr.Get.RefreshListOfSingleDbs();
            foreach (KeyValuePair<uint, ISingleDatabase> kvp in m_SingleDatabases)
            {
                List<ObjectResourceType> addTolst = kvp.Value.GetAvailableObjectResourceTypesForSandbox(m_ThisSandboxGuid);
                lst.AddRange(addTolst);
            }
            lst.Sort();
            m_Algorithm.Unique(lst);
            return lst;
        }

        /// <summary>
        /// Routes the call to the database that holds the object. FindSingleDatabaseFor throws
        /// InvalidOperationException when no database does.
        /// </summary>
        public IList<BlobResourceType> GetAvailableBlobResourceTypesForObject(Guid objectGuid)
        {
            return FindSingleDatabaseFor(objectGuid).GetAvailableBlobResourceTypesForObject(objectGuid);
        }

        /// <summary>
        /// Merges guids from every database after a refresh, then drops those whose (this sandbox,
        /// guid) pair is in the combined delay-removed set. The dictionary lookup depends on
        /// SandboxGuidObjectGuidPair comparing both guids by value.
        /// </summary>
        public IList<Guid> GetAvailableObjectGuids(ObjectResourceType resType)
        {
            List<Guid> lst = new List<Guid>();
            m_srStreamMgr.Get.RefreshListOfSingleDbs();

            foreach (KeyValuePair<uint, ISingleDatabase> kvp in m_SingleDatabases)
            {
                List<Guid> lst2 = kvp.Value.GetAvailableObjectGuids(resType, m_ThisSandboxGuid);
                lst.AddRange(lst2);
            }
            Dictionary<SandboxGuidObjectGuidPair, bool> allDelayRemoved = GetAllDelayRemovedObjects();
            lst.RemoveAll(delegate(Guid toCheck) {
                return (allDelayRemoved.ContainsKey(new SandboxGuidObjectGuidPair(m_ThisSandboxGuid, toCheck)));
            });
            return lst;
        }

        /// <summary>
        /// Sums the per-database counts without refreshing the list and without excluding
        /// delay-removed objects.
        /// </summary>
        public uint GetNumberOfObjects(ObjectResourceType objResType)
        {
            uint nr;
            nr = 0;
            foreach (KeyValuePair<uint, ISingleDatabase> kvp in m_SingleDatabases)
            {
                nr += kvp.Value.GetNumberOfObjects(objResType, m_ThisSandboxGuid);
            }
            return nr;
        }


        public IMetadata GetObjectMetadata(Guid objectGuid)
        {
            return FindSingleDatabaseFor(objectGuid).GetObjectMetadata(objectGuid);
        }

        /// <summary>
        /// Only the first guid is checked for membership in this sandbox, with a refresh. If it
        /// passes, every database fills the caller's list through the same ref, and the result is
        /// true if any database found a value. Otherwise listValues is replaced by a new empty list
        /// whose capacity is the guid count. Example: three guids whose first is unknown give an
        /// empty list and false. An empty listGuids also takes that branch.
        /// </summary>
        public bool GetMetadataValueFor(IList<Guid> listGuids, ref IList<int?> listValues, long metadataId)
        {
            bool found = false;
            if (listGuids.Count > 0 && HasObject(listGuids[0])) {
                foreach (KeyValuePair<uint, ISingleDatabase> kvp in m_SingleDatabases)
                {
                    found |= kvp.Value.GetMetadataValueFor(listGuids, ref listValues, metadataId);
                }
            }
            else {
                listValues = new List<int?>(listGuids.Count);
            }
            return found;
        }
        /// <summary>
        /// Same flow as the int? overload, for string values.
        /// </summary>
        public bool GetMetadataValueFor(IList<Guid> listGuids, ref IList<string> listValues, long metadataId)
        {
            bool found = false;
            if (listGuids.Count > 0 && HasObject(listGuids[0])) {
                foreach (KeyValuePair<uint, ISingleDatabase> kvp in m_SingleDatabases)
                {
                    found |= kvp.Value.GetMetadataValueFor(listGuids, ref listValues, metadataId);
                }
            }
            else {
                listValues = new List<string>(listGuids.Count);
            }
            return found;
        }
        /// <summary>
        /// Same flow as the int? overload, for double? values.
        /// </summary>
        public bool GetMetadataValueFor(IList<Guid> listGuids, ref IList<double?> listValues, long metadataId)
        {
            bool found = false;
            if (listGuids.Count > 0 && HasObject(listGuids[0])) {
                foreach (KeyValuePair<uint, ISingleDatabase> kvp in m_SingleDatabases)
                {
                    found |= kvp.Value.GetMetadataValueFor(listGuids, ref listValues, metadataId);
                }
            }
            else {
                listValues = new List<double?>(listGuids.Count);
            }
            return found;
        }
        /// <summary>
        /// Same flow as the int? overload, for byte[] values.
        /// </summary>
        public bool GetMetadataValueFor(IList<Guid> listGuids, ref IList<byte[]> listValues, long metadataId)
        {
            bool found = false;
            if (listGuids.Count > 0 && HasObject(listGuids[0])) {
                foreach (KeyValuePair<uint, ISingleDatabase> kvp in m_SingleDatabases)
                {
                    found |= kvp.Value.GetMetadataValueFor(listGuids, ref listValues, metadataId);
                }
            }
            else {
                listValues = new List<byte[]>(listGuids.Count);
            }
            return found;
        }




        /// <summary>
        /// Refreshes once, then uses the no-refresh helpers so every check sees the same database
        /// list. An object with children may be removed only when it also belongs to another
        /// sandbox and none of its children is in this sandbox. Example: an object held by two
        /// sandboxes whose only child lives in the other sandbox passes both checks.
        /// </summary>
        public void RemoveObject(Guid objectGuid)
        {
            m_srStreamMgr.Get.RefreshListOfSingleDbs();
            if (!HasObjectOptionalRefresh(objectGuid, false))
            {
                throw new InvalidOperationException(
                    string.Format(Resources.ResIDb_ObjectNotFoundInSandbox, objectGuid, m_ThisSandboxGuid));
            }
            // Children are gathered across all databases and all relation types.
            List<Guid> lstChilds = GetChildObjectsNoRefresh(objectGuid);
            if (lstChilds.Count > 0)
            {
                // The holder count is summed across databases, so 1 means this sandbox is the
                // object's only holder.
                if (1 == NumSandboxesForObjectNoRefresh(objectGuid))
                {
                    throw new InvalidOperationException(
                        string.Format(Resources.ResIDb_ObjectHasChildren1, objectGuid));
                }
                foreach (Guid child in lstChilds)
                {
                    if (HasObjectOptionalRefresh(child, false))
                    {
                        throw new InvalidOperationException(
                            string.Format(Resources.ResIDb_ObjectHasChildren2, objectGuid));
                    }
                }
            }
            ISingleDatabase db = FindSingleDatabaseFor(objectGuid);
            db.RemoveObject(m_ThisSandboxGuid, objectGuid);
            // Parent relations are dropped only once no sandbox in that database still holds the
            // object. While another sandbox holds it, the relations stay.
            if (!ObjectIsInAnySandbox(objectGuid, db))
            {
                db.RemoveRelationsToParentsOf(objectGuid);
            }
        }
        public void RemoveObjects(IList<Guid> guids, bool suppressSecurityChecks)
        {
            DoRemoveObjects(guids, suppressSecurityChecks);
        }
        /// <summary>
        /// With checks enabled, every guid is validated the way RemoveObject does it before
        /// anything is deleted, so a failing guid aborts the batch with nothing removed.
        /// alreadyRemoved records, per guid, whether some database has deleted it, so each guid is
        /// removed from at most one database.
        /// </summary>
        private void DoRemoveObjects(IList<Guid> guids, bool suppressSecurityChecks)
        {
            m_srStreamMgr.Get.RefreshListOfSingleDbs();
            if (!suppressSecurityChecks)
            {
                foreach (Guid objectGuid in guids)
                {
                    if (!HasObjectOptionalRefresh(objectGuid, false))
                    {
                        throw new InvalidOperationException(string.Format(Resources.ResIDb_ObjectNotFoundInSandbox, objectGuid, m_ThisSandboxGuid));
                    }
                    List<Guid> lstChilds = GetChildObjectsNoRefresh(objectGuid);
                    if (lstChilds.Count > 0)
                    {
                        if (1 == NumSandboxesForObjectNoRefresh(objectGuid))
                        {
                            throw new InvalidOperationException(
                                string.Format(Resources.ResIDb_ObjectHasChildren1, objectGuid));
                        }
                        foreach (Guid child in lstChilds)
                        {
                            if (HasObjectOptionalRefresh(child, false))
                            {
                                throw new InvalidOperationException(string.Format(Resources.ResIDb_ObjectHasChildren2, objectGuid));
                            }
                        }
                    }
                } //foreach 
            }
            int count = guids.Count;
            // One flag per input guid, matched to guids by index.
            List<bool> alreadyRemoved = new List<bool>(count);
            for (int ii = 0; ii < count; ii++) {
                alreadyRemoved.Add(false);
            }
            if (suppressSecurityChecks)
            {
                // Each database is used at most once; it is taken off this list as soon as it is
                // chosen.
                List<ISingleDatabase> streamsTodo = new List<ISingleDatabase>(m_SingleDatabases.Count);
                foreach (KeyValuePair<uint, ISingleDatabase> kvp in m_SingleDatabases)
                {
                    streamsTodo.Add(kvp.Value);
                }
                double timeSearch = 0;
                double timeRemove = 0;
                System.Diagnostics.Stopwatch watch = new System.Diagnostics.Stopwatch();
                while (streamsTodo.Count > 0)
                {
                    // The first guid not yet removed picks the next database: whichever remaining
                    // database holds it. Example: guids A, B, C, with A and C in stream 1 and B in
                    // stream 2. Pass one finds A in stream 1 and removes what stream 1 deletes
                    // there; B's flag stays false. Pass two starts at B and picks stream 2. Pass
                    // three finds no false flag and returns.
                    int indexGuid = alreadyRemoved.FindIndex(delegate(bool alreadyRemoved_) { return !alreadyRemoved_; });
                    if (-1 == indexGuid) { // all deleted
                        return;
                    }
                    ISingleDatabase db = null;
                    for (int iStream = 0; iStream < streamsTodo.Count; iStream++)
                    {
                        if (streamsTodo[iStream].HasObject(guids[indexGuid], m_ThisSandboxGuid))
                        {
                            db = streamsTodo[iStream];
                            streamsTodo.RemoveAt(iStream);
                            break;
                        }
                    }
                    // The guid's database either does not hold it or was consumed by an earlier
                    // pass, so the batch stops here. Earlier passes that opened their own
                    // transaction have already committed.
                    if (null == db) {
                        throw new InvalidOperationException(string.Format(Resources.ResIDb_StreamNotFound, guids[indexGuid]));
                    }

                    // A transaction is opened only when none is open, and only that one is
                    // committed here, leaving any outer transaction to whoever opened it.
                    bool hasCheckpoint = false;
                    if (!db.HasOpenTransaction()) {
                        db.StartTransaction();
                        hasCheckpoint = true;
                    }
                    // An index is created for this batch only when the database has none, and is
                    // dropped again afterwards; an existing index is left in place.
                    bool alreadyHassIndex = db.HasIndex;
                    if (!alreadyHassIndex) {
                        db.CreateIndex();
                    }
                    // The loop starts at indexGuid because every earlier flag is already true.
                    for (int ii = indexGuid; ii < count; ii++)
                    {
                        if (!alreadyRemoved[ii]) {
                            Guid guid = guids[ii];
                            // The stopwatch adds the time of the RemoveObject call to timeSearch
                            // and the time of the relation clean-up to timeRemove, in whole
                            // milliseconds.
                            watch.Start();
                            // The returned flag records whether this database deleted the guid. A
                            // false flag leaves the guid for a later pass with another database.
                            alreadyRemoved[ii] = db.RemoveObject(m_ThisSandboxGuid, guid);
                            timeSearch += watch.ElapsedMilliseconds;
                            watch.Reset();
                            watch.Start();
                            if (alreadyRemoved[ii]) {
                                if (!ObjectIsInAnySandbox(guid, db))
                                {
                                    db.RemoveRelationsToParentsOf(guid);
                                }
                            }
                            timeRemove += watch.ElapsedMilliseconds;
                            watch.Reset();
                        }
                    }
                    if (!alreadyHassIndex)
                    {
                        db.DropIndex();
                    }
                    if (hasCheckpoint)
                        db.CommitTransaction();
                } //while
                return;
            }

            // Checked path: every database is visited, and each still-pending guid it holds for
            // this sandbox is removed there. This runs inside a transaction that is opened here
            // only when none was open.
            foreach (KeyValuePair<uint, ISingleDatabase> kvp in m_SingleDatabases)
            {
                ISingleDatabase db = kvp.Value;

                bool hasCheckpoint = false;
                if (!db.HasOpenTransaction())
                {
                    db.StartTransaction();
                    hasCheckpoint = true;
                }

                for (int ii = 0; ii < count; ii++)
                {
                    if (!alreadyRemoved[ii])
                    {
                        Guid guid = guids[ii];
                        if (db.HasObject(guid, m_ThisSandboxGuid))
                        {
                            db.RemoveObject(m_ThisSandboxGuid, guid);
                            alreadyRemoved[ii] = true;
                            if (!ObjectIsInAnySandbox(guid, db))
                            {
                                db.RemoveRelationsToParentsOf(guid);
                            }
                        }
                    }
                }
                if (hasCheckpoint)
                    db.CommitTransaction();
            }
        }
                
        /// <summary>
        /// Records the removal only in this sandbox's own database; the second list names the guids
        /// held by exactly one sandbox. FindSingleDatabaseFor throws if any guid is not in this
        /// sandbox, and that happens before anything is recorded.
        /// </summary>
        public void RemoveObjectsDelayed(IList<Guid> objectGuids)
        {
            // check on delay remove
            // if only in my sandbox, set it is delay removable
            List<Guid> lstOnlyInMySandbox = new List<Guid>(objectGuids.Count);
            foreach (Guid guid in objectGuids)
            {
                if (ObjectIsInOneSandbox(guid))
                    lstOnlyInMySandbox.Add(guid);
            }
            ISingleDatabase db = m_SingleDatabases[m_MyStreamId];
            db.RemoveObjectDelayed(m_ThisSandboxGuid, objectGuids, lstOnlyInMySandbox);
        }

        /// <summary>
        /// After the membership check, a transaction is opened on every database. The recursive
        /// removal then commits everywhere or, on any exception, rolls back everywhere.
        /// </summary>
        public void RemoveObjectAndChildObjects(Guid objectGuid)
        {
            m_srStreamMgr.Get.RefreshListOfSingleDbs();
            if (!HasObjectOptionalRefresh(objectGuid, false))
                throw new InvalidOperationException(
                   string.Format(Resources.ResIDb_ObjectNotFoundInSandbox, objectGuid, m_ThisSandboxGuid));
            m_srStreamMgr.Get.RefreshListOfSingleDbs();
            foreach (KeyValuePair<uint, ISingleDatabase> kvp in m_SingleDatabases)
            {
                kvp.Value.StartTransaction();
            }
            // bCommit is set only after the recursion returns, so an exception leaves it false and
            // the finally block rolls back.
            bool bCommit = false;
            try
            {
                DoRemoveObjectAndChildObjects(objectGuid, objectGuid);

                bCommit = true;
            }
            finally
            {
                foreach (KeyValuePair<uint, ISingleDatabase> kvp in m_SingleDatabases)
                {
                    if (bCommit)
                    {
                        kvp.Value.CommitTransaction();
                    }
                    else
                    {
                        kvp.Value.RollbackTransaction();
                    }
                }
            }
        }

        /// <summary>
        /// Depth-first: children held by this sandbox are removed before their parent. A child
        /// outside this sandbox is an error when the parent has exactly one holder or a
        /// non-positive count, and is left alone when the parent is shared. The holder count is
        /// read before removal, so a count of 1 means parent relations go with the last holder.
        /// </summary>
        private void DoRemoveObjectAndChildObjects(Guid topLevelObjectToDelete, Guid objectToDelete)
        {
            int nrSandboxes = NumSandboxesForObjectNoRefresh(objectToDelete);
            List<Guid> lstChilds = GetChildObjectsNoRefresh(objectToDelete);
            foreach(Guid childGuid in lstChilds)
            {
                if (HasObjectOptionalRefresh(childGuid, false))
                    DoRemoveObjectAndChildObjects(topLevelObjectToDelete, childGuid);
                else {
                    if (1 == nrSandboxes) {
                        // Child not in sandbox
                        string msg = String.Format(Resources.ResIDb_ChildNotInSandbox, topLevelObjectToDelete, childGuid, m_ThisSandboxGuid, objectToDelete);
                        m_Log.Error(msg);
                        throw new InvalidOperationException(msg);
                    }
                    else if (0 >= nrSandboxes) {
                        // Child not in sandbox
                        string msg = String.Format(Resources.ResIDb_UnexpectedSituation, topLevelObjectToDelete, childGuid, m_ThisSandboxGuid, objectToDelete, nrSandboxes);
                        m_Log.Error(msg);
                        throw new InvalidOperationException(msg);
                    }
                }
 
            } // foreach
            ISingleDatabase db = FindSingleDatabaseFor(objectToDelete);
            db.RemoveObject(m_ThisSandboxGuid, objectToDelete);
            if (1 == nrSandboxes) 
                db.RemoveRelationsToParentsOf(objectToDelete);
        }

        // hires from parent to new sandbox
        public void CopyParentSandboxMembers(Guid parentSandbox)
        {
            m_srStreamMgr.Get.RefreshListOfSingleDbs();
            foreach (KeyValuePair<uint, ISingleDatabase> kvp in m_SingleDatabases)
            {
                if (kvp.Value.GetAvailableObjectResourceTypesForSandbox(parentSandbox).Count > 0)
                {
                    kvp.Value.CopyParentSandboxMembers(m_ThisSandboxGuid, parentSandbox);
                }
            }
        }

        #endregion ISandboxDb Members

        #region Private Methods
        /// <summary>
        /// Tries the cached database first, then refreshes and scans the rest, skipping the cached
        /// key because it has already failed. The hit becomes the new cache. Throws
        /// InvalidOperationException when no database holds the guid for this sandbox. Unlike
        /// HasObject, it ignores delayed removal.
        /// </summary>
        private ISingleDatabase FindSingleDatabaseFor(Guid objectGuid)
        {
            if (m_LastSuccessfulSingleDatabase != c_NotFoundStreamId && m_SingleDatabases[m_LastSuccessfulSingleDatabase].HasObject(objectGuid, m_ThisSandboxGuid))
            {
                return m_SingleDatabases[m_LastSuccessfulSingleDatabase];
            }
            m_srStreamMgr.Get.RefreshListOfSingleDbs();
            foreach (KeyValuePair<uint, ISingleDatabase> kvp in m_SingleDatabases)
            {
                if (kvp.Key != m_LastSuccessfulSingleDatabase && kvp.Value.HasObject(objectGuid, m_ThisSandboxGuid))
                {
                    m_LastSuccessfulSingleDatabase = kvp.Key;
                    return kvp.Value;
                }
            }

            throw new InvalidOperationException(string.Format(Resources.ResIDb_ObjectNotFoundInSandbox, objectGuid, m_ThisSandboxGuid));
        }
        #endregion Private Methods

        #region Relations

        /// <summary>
        /// GetChildObjects throws ArgumentException when the guid is not in this sandbox.
        /// </summary>
        public bool HasChildObjects(Guid guid, RelationTypeValue relationType)
        {
            return GetChildObjects(guid, relationType).Count > 0;
        }

        public bool HasParentObjects(Guid guid, RelationTypeValue relationType)
        {
            return GetParentObjects(guid, relationType).Count > 0;
        }

        /// <summary>
        /// Refreshes, checks membership, then merges children of the given relation type from every
        /// database. It drops any guid that appears on the delay-removed child list of any
        /// database.
        /// </summary>
        public List<Guid> GetChildObjects(Guid guid, RelationTypeValue relationType)
        {
            m_srStreamMgr.Get.RefreshListOfSingleDbs();
            CheckForGuidInSandboxNoRefreshOfStreams(guid);
            List<Guid> lst = new List<Guid>();
            foreach (KeyValuePair<uint, ISingleDatabase> kvp in m_SingleDatabases)
            {
                List<Guid> lst2 = kvp.Value.GetChildObjects(guid, relationType);
                lst.AddRange(lst2);
            }
            List<Guid> delayRemovedChilds = GetAllDelayRemovedChilds();
            lst.RemoveAll(delegate(Guid toCheck) {
                return delayRemovedChilds.Contains(toCheck); ;
            });
            return lst;
        }

        /// <summary>
        /// Not filtered by relation type or delayed removal, and runs without a refresh. The
        /// removal checks use it after their own refresh.
        /// </summary>
        private List<Guid> GetChildObjectsNoRefresh(Guid guid)
        {
            List<Guid> lst = new List<Guid>();
            foreach (KeyValuePair<uint, ISingleDatabase> kvp in m_SingleDatabases)
            {
                List<Guid> lst2 = kvp.Value.GetChildObjects(guid);
                lst.AddRange(lst2);
            }
            return lst;
        }

        /// <summary>
        /// Unlike GetChildObjects, the parents returned here are not filtered for delayed removal.
        /// </summary>
        public List<Guid> GetParentObjects(Guid guid, RelationTypeValue relationType)
        {
            List<Guid> lst = new List<Guid>();
            m_srStreamMgr.Get.RefreshListOfSingleDbs();
            CheckForGuidInSandboxNoRefreshOfStreams(guid);
            foreach (KeyValuePair<uint, ISingleDatabase> kvp in m_SingleDatabases)
            {
                List<Guid> lst2 = kvp.Value.GetParentObjects(guid, relationType);
                lst.AddRange(lst2);
            }
            return lst;
        }

        /// <summary>
        /// Does not refresh; it checks against the database list as it currently stands.
        /// </summary>
        private void CheckForGuidInSandboxNoRefreshOfStreams(Guid guid)
        {
            if (!HasObjectOptionalRefresh(guid, false))
            {
                string msg = String.Format(Resources.ResIDb_ObjectNotFoundInSandbox,
                                                guid.ToString(), m_ThisSandboxGuid.ToString());
                m_Log.Error(msg);
                throw new ArgumentException(msg);
            }
        }

        /// <summary>
        /// A parent is kept when some database reports its resource type as objectType with
        /// countGuids of 1. The break stops at the first such database, so each parent is added at
        /// most once.
        /// </summary>
        public List<Guid> GetParentObjects(Guid guid, RelationTypeValue relationType, ObjectResourceType objectType)
        {
            CheckForGuidInSandboxNoRefreshOfStreams(guid);
            List<Guid> parentGuidLst =  GetParentObjects(guid, relationType);
            List<Guid> returnLst = new List<Guid>();
            foreach (Guid parentGuid in parentGuidLst)
            {
                foreach (KeyValuePair<uint, ISingleDatabase> kvp in m_SingleDatabases)
                {
                    int countGuids;
                    long resType = kvp.Value.GetObjectResourceTypeForGuid(parentGuid, out countGuids);
                    if ((long)objectType.Value == resType && 1 == countGuids)
                    {
                        returnLst.Add(parentGuid);
                        break;
                    }
                }
            }
            return returnLst;
        }

        /// <summary>
        /// Same type filter as the parent variant, applied to the delay-filtered child list.
        /// </summary>
        public List<Guid> GetChildObjects(Guid guid, RelationTypeValue relationType, ObjectResourceType objectType)
        {
            List<Guid> childGuidLst = GetChildObjects(guid, relationType);
            List<Guid> returnLst = new List<Guid>();
            foreach (Guid childGuid in childGuidLst)
            {
                foreach (KeyValuePair<uint, ISingleDatabase> kvp in m_SingleDatabases)
                {
                    int countGuids;
                    long resType = kvp.Value.GetObjectResourceTypeForGuid(childGuid, out countGuids);
                    if ((long)objectType.Value == resType && 1 == countGuids)
                    {
                        returnLst.Add(childGuid);
                        break;
                    }
                }
            }
            return returnLst;
        }

        #endregion
        
        /// <summary>
        /// Looks only at the given database's count; holders recorded in other databases are not
        /// counted.
        /// </summary>
        private bool ObjectIsInAnySandbox(Guid objectGuid, ISingleDatabase dbToCheck)
        {
            return (!(0 == dbToCheck.NumSandboxesForObject(objectGuid)));
        }


        /// <summary>
        /// Throws through FindSingleDatabaseFor when this sandbox does not hold the object.
        /// </summary>
        private bool ObjectIsInOneSandbox(Guid objectGuid)
        {
            ISingleDatabase db = FindSingleDatabaseFor(objectGuid);
            return (1 == db.NumSandboxesForObject(objectGuid));
        }

        /// <summary>
        /// Sums the holder counts over every database, without a refresh.
        /// </summary>
        private int NumSandboxesForObjectNoRefresh(Guid objectGuid)
        {
            int nr = 0;
            foreach (KeyValuePair<uint, ISingleDatabase> kvp in m_SingleDatabases)
            {
                nr += kvp.Value.NumSandboxesForObject(objectGuid);
            }
            return nr;
        }

        /// <summary>
        /// Sums over all databases for whichever sandbox guid is passed in, which need not be this
        /// one.
        /// </summary>
        public long GetSandboxSize(Guid sandboxGuid)
        {
            long size = 0;
            foreach (KeyValuePair<uint, ISingleDatabase> kvp in m_SingleDatabases)
            {
                size += kvp.Value.GetSandboxSize(sandboxGuid);
            }
            return size;
        }

        /// <summary>
        /// Only streams that the stream manager lists for this sandbox contribute. Each listed key
        /// is looked up in m_SingleDatabases.
        /// </summary>
        public long CalculateSizeRemovableBlobs()
        {
            Dictionary<uint, StreamState> lstStreams = m_srStreamMgr.Get.GetStreamStatesForSandbox(m_ThisSandboxGuid);
            long size = 0;
            foreach (KeyValuePair<uint, StreamState> kvp in lstStreams)
            {
                size += m_SingleDatabases[kvp.Key].CalculateSizeRemovableBlobs();
            }
            return size;
        }

        /// <summary>
        /// Returns the keys of a dictionary fetched from the stream manager on each read.
        /// </summary>
        public System.Collections.Generic.ICollection<uint> StreamsOfSandbox
        {
            get
            {
                Dictionary<uint, StreamState> lstStreams = m_srStreamMgr.Get.GetStreamStatesForSandbox(m_ThisSandboxGuid);
                return lstStreams.Keys;
            }
        }

        /// <summary>
        /// Returns true as soon as any database marks the guid delay-removed for this sandbox.
        /// </summary>
        private bool WasObjectDelayRemoved(Guid guid)
        {
            bool wasRemoved = false;
            foreach (KeyValuePair<uint, ISingleDatabase> kvp in m_SingleDatabases)
            {
                if (kvp.Value.WasObjectDelayRemoved(m_ThisSandboxGuid, guid)) {
                    wasRemoved = true;
                    break;
                }
            }
            return wasRemoved;
        }

        /// <summary>
        /// Union of every database's delay-removed pairs for this sandbox. All values are false;
        /// callers only look up keys.
        /// </summary>
        private Dictionary<SandboxGuidObjectGuidPair, bool> GetAllDelayRemovedObjects()
        {
            Dictionary<SandboxGuidObjectGuidPair, bool> lst = new Dictionary<SandboxGuidObjectGuidPair, bool>();
            foreach (KeyValuePair<uint, ISingleDatabase> kvp in m_SingleDatabases)
            {
                Dictionary<SandboxGuidObjectGuidPair, bool> lstOneSandbox = kvp.Value.GetAllDelayRemovedObjects(m_ThisSandboxGuid);
                foreach (SandboxGuidObjectGuidPair pair in lstOneSandbox.Keys)
                {
                    if (!lst.ContainsKey(pair)) {
                        lst.Add(pair, false);
                    }
                }
            }
            return lst;
        }

        /// <summary>
        /// May contain duplicates when several databases list the same child; callers only test
        /// membership.
        /// </summary>
        private List<Guid> GetAllDelayRemovedChilds()
        {
            List<Guid> lst = new List<Guid>();
            foreach (KeyValuePair<uint, ISingleDatabase> kvp in m_SingleDatabases)
            {
                lst.AddRange(kvp.Value.GetAllDelayRemovedChilds());

            }
            return lst;
        }

        public int GetSandboxVersion()
        {
            return m_SingleDatabases[m_MyStreamId].GetSandboxVersion();
        }
        /// <summary>
        /// Turns the delay-removed records in this sandbox's own database into real deletions. Any
        /// open transaction there is committed first. DoRemoveObjects then runs with checks
        /// suppressed and opens and commits its own transaction when none is open, and finally the
        /// records are cleared. Read-only mode and an empty record list return without changes.
        /// </summary>
        public void DoDeleteDelayedRemove(bool hasCheckpoint)
        {
            if (SandboxModeValue.ReadOnly != m_SandboxMode)
            {
                Dictionary<SandboxGuidObjectGuidPair, bool> lstDelayDelete = m_SingleDatabases[m_MyStreamId].GetAllDelayRemovedObjects(m_ThisSandboxGuid);
                if (0 == lstDelayDelete.Count) 
                    return;
                if (m_Log.IsDebugEnabled) {
                    string msg = string.Format(Resources.ResIDb_DoDelayRemove, m_ThisSandboxGuid.ToString(), m_MyStreamId);
                    m_Log.Debug(msg);
                    m_Log.Debug(string.Format(" deleting {0} objects", lstDelayDelete.Count));
                }

                List<Guid> lstToDelete = new List<Guid>(lstDelayDelete.Count);
                foreach (SandboxGuidObjectGuidPair pair in lstDelayDelete.Keys) {
                    lstToDelete.Add(pair.ObjectGuid);
                }
                if (m_SingleDatabases[m_MyStreamId].HasOpenTransaction())
                {
                    m_SingleDatabases[m_MyStreamId].CommitTransaction();
                }
                DoRemoveObjects(lstToDelete, true);
                m_SingleDatabases[m_MyStreamId].RemoveDelayRemoveInfo(m_ThisSandboxGuid);
            }
        }

        #region Private Fields
        /// <summary>
        /// Shared by all instances; carries the error messages from the membership and removal
        /// checks and the debug output of delayed removal.
        /// </summary>
        private static readonly Common.Logging.ILog m_Log =
             Common.Logging.LogManager.GetLogger("BellaVia.Storage.Sandbox");
        #endregion // Private Fields
    }
}
