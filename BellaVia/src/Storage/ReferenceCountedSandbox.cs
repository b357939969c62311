/*
 * Gives each user of one ISandbox its own object to dispose, while all of them forward to the same
 * sandbox held in a SharedDisposeReference. Every member reads the shared sandbox through
 * m_srSandbox.Get at call time and passes arguments, out and ref parameters and results through
 * unchanged. The first constructor wraps a raw sandbox; the second constructor and
 * CloneForReferenceCount attach to an existing shared reference and call AddRef. Dispose calls
 * Release once per wrapper and throws if called again, so each wrapper must be disposed exactly
 * once for the counts to balance.
 */
using System;
using System.Collections.Generic;
using BellaVia.Data;
using BellaVia.DataManagement.Utilities;

namespace BellaVia.Storage
{
    /// <summary>
    /// This wrapper guards single access of a <see cref="ISandbox"/> instance.
    /// Every requested instance will be a distinct instance of a Sandbox, that wraps one shared Sandbox class <see cref="ISandbox"/>.
    /// Every new wrapper class will increase the reference count of the shared reference object (<see cref="SharedDisposeReference{T}"/>) class.
    /// </summary>
    public class ReferenceCountedSandbox : ISandbox, IReferenceCloneable
    {
        /// <summary>
        /// Shared with every clone; this wrapper owns exactly one count on it.
        /// </summary>
        private readonly SharedDisposeReference<ISandbox> m_srSandbox;
        /// <summary>
        /// Becomes true after the first Dispose; any later Dispose throws.
        /// </summary>
        private bool m_AlreadyDisposed;
        /// <summary>
        /// Simple constructor, set a <see cref="ISandbox"/> instance in this memory and create a common shared reference object.
        /// </summary>
        /// <param name="sandbox">Reference, on the only place, where both <see cref="ISandbox"/> instance and the reference count are managed.</param>
        public ReferenceCountedSandbox(ISandbox sandbox)
        {
            // No AddRef here; this wrapper's one Release in Dispose is the only release it makes
            // on the newly created shared reference.
            m_srSandbox = new SharedDisposeReference<ISandbox>(sandbox);
        }
        /// <summary>
        /// Simple constructor, attach a common binding shared reference object and increase its reference count.
        /// </summary>
        /// <param name="sandbox">Reference, on the only place, where both <see cref="ISandbox"/> instance and the reference count are managed.</param>
        public ReferenceCountedSandbox(SharedDisposeReference<ISandbox> sandbox)
        {
            m_srSandbox = sandbox;
            // AddRef runs before any use so the count covers this wrapper; for example, wrapper A
            // with clones B and C means A, B and C each call Release once.
            m_srSandbox.AddRef();
        }
        /// <see cref="http://msdn.microsoft.com/en-us/library/fs2xkftw(v=vs.71).aspx"/>
        ~ReferenceCountedSandbox()
        {
            // Passing false skips the Release, so the shared count only drops through an explicit
            // Dispose.
            Dispose(false);
        }
        #region --- methods ---------------------------------------

        /// <see cref="ISandbox.AddObject(Guid, ObjectResourceType, IEnumerable{KeyValuePair{BlobResourceType, IObjectWriter}})"/>
        public Guid AddObject(Guid objectGuid, ObjectResourceType resType, IEnumerable<KeyValuePair<BlobResourceType, IObjectWriter>> blobResTypeBlobPairs, IMetadata metadata, IEnumerable<GuidRelation> relations)
        {
            // The overloads that take objectGuid pass the caller's guid through, and the guid
            // returned is whatever the shared sandbox returns.
            return m_srSandbox.Get.AddObject(objectGuid, resType, blobResTypeBlobPairs, metadata, relations);
        }
        /// <see cref="ISandbox.AddObject(Guid, ObjectResourceType, IObjectWriter)"/>
        public Guid AddObject(Guid objectGuid, ObjectResourceType resType, IObjectWriter writer, IMetadata metadata, IEnumerable<GuidRelation> relations)
        {
            return m_srSandbox.Get.AddObject(objectGuid, resType, writer, metadata, relations);
        }

        /// <see cref="ISandbox.AddObject(ObjectResourceType, IEnumerable{KeyValuePair{BlobResourceType, IObjectWriter}})"/>
        public Guid AddObject(ObjectResourceType resType, IEnumerable<KeyValuePair<BlobResourceType, IObjectWriter>> blobResTypeBlobPairs, IMetadata metadata, IEnumerable<GuidRelation> relations)
        {
            // The overloads without a guid leave choosing it to the shared sandbox; the caller
            // learns it only from the return value.
            return m_srSandbox.Get.AddObject( resType, blobResTypeBlobPairs, metadata, relations);
        }
        /// <see cref="ISandbox.AddObject(ObjectResourceType, IObjectWriter)"/>
        public Guid AddObject(ObjectResourceType resType, IObjectWriter writer, IMetadata metadata,
                              IEnumerable<GuidRelation> relations)
        {
            return m_srSandbox.Get.AddObject( resType, writer, metadata, relations);
        }

        /// <see cref="ISandbox.AppendMetadata"/>
        public void AppendMetadata(IMetadata metadata)
        {
            // Metadata is appended to the shared sandbox, so every clone sees it.
            m_srSandbox.Get.AppendMetadata(metadata);
        }

        /// <see cref="ISandbox.CheckpointSandbox"/>
        public void CheckpointSandbox()
        {
            // Checkpointing acts on the shared instance; HasCheckpoint through any clone reflects
            // it afterwards.
            m_srSandbox.Get.CheckpointSandbox();
        }

        /// <see cref="ISandbox.CommitTransaction"/>
        public void CommitTransaction()
        {
            // Transaction state lives in the shared sandbox, so HasTransaction through one clone
            // also reflects a StartTransaction made through another.
            m_srSandbox.Get.CommitTransaction();
        }

        /// <see cref="ISandbox.DataSource"/>
        public IDataSource DataSource
        {
            // Read from the shared sandbox on each access; nothing is cached here.
            get { return m_srSandbox.Get.DataSource; }
        }

        /// <see cref="ISandbox.GetAvailableBlobResourceTypesForObject"/>
        public IList<BlobResourceType> GetAvailableBlobResourceTypesForObject(Guid guid)
        {
            return m_srSandbox.Get.GetAvailableBlobResourceTypesForObject(guid);
        }

        /// <see cref="ISandbox.GetAvailableObjectGuids"/>
        public IList<Guid> GetAvailableObjectGuids(ObjectResourceType objResType)
        {
            return m_srSandbox.Get.GetAvailableObjectGuids(objResType);
        }

        /// <see cref="ISandbox.GetAvailableObjectGuidsAndSortedMetadata(out IList{Guid},out IList{string},long,ObjectResourceType)"/>
        public void GetAvailableObjectGuidsAndSortedMetadata(out IList<Guid> listGuids, out IList<string> listValues, long metadataId, ObjectResourceType resType)
        {
            // The out lists are assigned by the shared sandbox; the three overloads differ only in
            // the element type of the value list (string, double, int), and the compiler picks the
            // matching underlying overload.
            m_srSandbox.Get.GetAvailableObjectGuidsAndSortedMetadata(out listGuids, out listValues, metadataId, resType);
        }
        /// <see cref="ISandbox.GetAvailableObjectGuidsAndSortedMetadata(out IList{Guid},out IList{double},long,ObjectResourceType)"/>
        public void GetAvailableObjectGuidsAndSortedMetadata(out IList<Guid> listGuids, out IList<double> listValues, long metadataId, ObjectResourceType resType)
        {
            m_srSandbox.Get.GetAvailableObjectGuidsAndSortedMetadata(out listGuids, out listValues, metadataId, resType);
        }

        /// <see cref="ISandbox.GetAvailableObjectGuidsAndSortedMetadata(out IList{Guid},out IList{int},long,ObjectResourceType)"/>
        public void GetAvailableObjectGuidsAndSortedMetadata(out IList<Guid> listGuids, out IList<int> listValues, long metadataId, ObjectResourceType resType)
        {
            m_srSandbox.Get.GetAvailableObjectGuidsAndSortedMetadata(out listGuids, out listValues, metadataId, resType);
        }

        /// <see cref="ISandbox.GetAvailableObjectResourceTypes"/>
        public IList<ObjectResourceType> GetAvailableObjectResourceTypes()
        {
            return m_srSandbox.Get.GetAvailableObjectResourceTypes();
        }

        /// <see cref="ISandbox.GetBlob(IObjectReader,Guid,BlobResourceType)"/>
        public void GetBlob(IObjectReader objReader, Guid guid, BlobResourceType blobResType)
        {
            // Blob content goes straight into the caller's reader; this wrapper keeps nothing.
            m_srSandbox.Get.GetBlob(objReader, guid, blobResType);
        }
        /// <see cref="ISandbox.GetBlob(IObjectReader,Guid)"/>
        public void GetBlob(IObjectReader objReader, Guid guid)
        {
            m_srSandbox.Get.GetBlob(objReader, guid);
        }

        /// <see cref="ISandbox.GetChildObjects"/>
        public IList<Guid> GetChildObjects(Guid guid, RelationTypeValue relationType, ObjectResourceType objectType)
        {
            return m_srSandbox.Get.GetChildObjects(guid, relationType, objectType);
        }
        /// <see cref="ISandbox.GetChildObjects"/>
        public IList<Guid> GetChildObjects(Guid guid, RelationTypeValue relationType)
        {
            return m_srSandbox.Get.GetChildObjects(guid, relationType);
        }

        /// <see cref="ISandbox.GetChildSandboxes"/>
        public IList<Guid> GetChildSandboxes()
        {
            return m_srSandbox.Get.GetChildSandboxes();
        }

        /// <see cref="ISandbox.GetMetadataValueFor"/>
        public bool GetMetadataValueFor(IList<Guid> listGuids, ref IList<double?> listValues, long metadataId)
        {
            // The ref list goes through, so the shared sandbox may fill or replace the caller's
            // list; the bool result is returned unchanged. The three overloads after this one
            // differ only in element type.
            return
                m_srSandbox.Get.GetMetadataValueFor(listGuids, ref listValues, metadataId);
        }
        /// <see cref="ISandbox.GetMetadataValueFor"/>
        public bool GetMetadataValueFor(IList<Guid> listGuids, ref IList<byte[]> listValues, long metadataId)
        {
            return
                m_srSandbox.Get.GetMetadataValueFor(listGuids, ref listValues, metadataId);
        }
        /// <see cref="ISandbox.GetMetadataValueFor"/>
        public bool GetMetadataValueFor(IList<Guid> listGuids, ref IList<string> listValues, long metadataId)
        {
            return
                m_srSandbox.Get.GetMetadataValueFor(listGuids, ref listValues, metadataId);
        }
        /// <see cref="ISandbox.GetMetadataValueFor"/>
        public bool GetMetadataValueFor(IList<Guid> listGuids, ref IList<int?> listValues, long metadataId)
        {
            return
                m_srSandbox.Get.GetMetadataValueFor(listGuids, ref listValues, metadataId);
        }

        

        /// <see cref="ISandbox.GetNumberOfObjects"/>
        public uint GetNumberOfObjects(ObjectResourceType objResType)
        {
            // The count is computed by the shared sandbox, so objects added through any clone are
            // included.
            return m_srSandbox.Get.GetNumberOfObjects(objResType);
        }
        /// <see cref="ISandbox.GetObjectMetadata"/>
        public IMetadata GetObjectMetadata(Guid guid)
        {
            return m_srSandbox.Get.GetObjectMetadata(guid);
        }

        /// <see cref="ISandbox.GetParentObjects"/>
        public IList<Guid> GetParentObjects(Guid guid, RelationTypeValue relationType, ObjectResourceType objectType)
        {
            return m_srSandbox.Get.GetParentObjects(guid, relationType, objectType);
        }
        /// <see cref="ISandbox.GetParentObjects"/>
        public IList<Guid> GetParentObjects(Guid guid, RelationTypeValue relationType)
        {
            return m_srSandbox.Get.GetParentObjects(guid, relationType);
        }

        /// <see cref="ISandbox.GetParentSandboxes"/>
        public IList<Guid> GetParentSandboxes()
        {
            return m_srSandbox.Get.GetParentSandboxes();
        }

        /// <see cref="ISandbox.GetSandboxMetadata"/>
        public IMetadata GetSandboxMetadata()
        {
            return m_srSandbox.Get.GetSandboxMetadata();
        }

        /// <summary>
        /// Forwarded like the documented members; the size comes from the shared sandbox.
        /// </summary>
        public long GetSandboxShrinkableSize()
        {
            return m_srSandbox.Get.GetSandboxShrinkableSize();
        }

        /// <see cref="ISandbox.GetSandboxSize"/>
        public long GetSandboxSize()
        {
            return m_srSandbox.Get.GetSandboxSize();
        }

        /// <see cref="ISandbox.HasCheckpoint"/>
        public bool HasCheckpoint
        {
            // Every clone reports the same value, because the property is read from the shared
            // sandbox.
            get { return m_srSandbox.Get.HasCheckpoint; }
        }

        /// <see cref="ISandbox.HasChildObjects"/>
        public bool HasChildObjects(Guid guid, RelationTypeValue relationType)
        {
            return m_srSandbox.Get.HasChildObjects(guid, relationType);
        }

        /// <see cref="ISandbox.HasObject"/>
        public bool HasObject(Guid guid)
        {
            return m_srSandbox.Get.HasObject(guid);
        }

        /// <see cref="ISandbox.HasObjectBlob"/>
        public bool HasObjectBlob(Guid guid, BlobResourceType blobResType)
        {
            return m_srSandbox.Get.HasObjectBlob(guid, blobResType);
        }
        /// <see cref="ISandbox.HasParentObjects"/>
        public bool HasParentObjects(Guid guid, RelationTypeValue relationType)
        {
            return m_srSandbox.Get.HasParentObjects(guid, relationType);
        }

        /// <see cref="ISandbox.HasTransaction"/>
        public bool HasTransaction
        {
            get { return m_srSandbox.Get.HasTransaction; }
        }

        /// <see cref="ISandbox.Mode"/>
        public SandboxModeValue Mode
        {
            // All clones report the same mode because it comes from the shared sandbox.
            get { return m_srSandbox.Get.Mode; }
        }
        /// <see cref="ISandbox.ProjectGuid"/>
        public Guid ProjectGuid
        {
            get { return m_srSandbox.Get.ProjectGuid; }
        }
        /// <see cref="ISandbox.RemoveObject"/>
        public void RemoveObject(Guid guid)
        {
            // Removals act on the shared sandbox, so the objects disappear for every clone.
            m_srSandbox.Get.RemoveObject(guid);
        }
        public void RemoveObjectAndChildObjects(Guid guid)
        {
            m_srSandbox.Get.RemoveObjectAndChildObjects(guid);
        }
        public void RemoveObjects(IList<Guid> guids)
        {
            m_srSandbox.Get.RemoveObjects(guids);
        }
        public void RemoveObjectsNoSecurityChecks(IList<Guid> guids)
        {
            m_srSandbox.Get.RemoveObjectsNoSecurityChecks(guids);
        }

        public void RemoveObjectsNoSecurityChecksDelayed(IList<Guid> guids)
        {
            m_srSandbox.Get.RemoveObjectsNoSecurityChecksDelayed(guids);
        }

        /// <see cref="ISandbox.RollbackTransaction"/>
        public void RollbackTransaction()
        {
            m_srSandbox.Get.RollbackTransaction();
        }

        /// <see cref="ISandbox.SandboxGuid"/>
        public Guid SandboxGuid
        {
            get { return m_srSandbox.Get.SandboxGuid; }
        }

        /// <see cref="ISandbox.SandboxType"/>
        public SandboxTypeValue SandboxType
        {
            get { return m_srSandbox.Get.SandboxType; }
        }

        /// <see cref="ISandbox.Shrink"/>
        public void Shrink()
        {
            // Shrinking acts on the shared sandbox and so affects every clone.
            m_srSandbox.Get.Shrink();
        }

        /// <see cref="ISandbox.StartTransaction"/>
        public void StartTransaction()
        {
            m_srSandbox.Get.StartTransaction();
        }

        /// <see cref="ISandbox.OptimizeForRead"/>
        public void OptimizeForRead()
        {
            // Optimizing for read or write changes the shared sandbox, so the setting holds for
            // all clones, not just this one.
            m_srSandbox.Get.OptimizeForRead();
        }

         /// <see cref="ISandbox.OptimizeForWrite"/>
        public void OptimizeForWrite()
        {
            m_srSandbox.Get.OptimizeForWrite();
        }
        #endregion --- methods ------------------------------------

        #region --- IDisposable Members ---------------------------
        /// <see cref="IDisposable.Dispose()"/>
        public void Dispose()
        {
            Dispose(true);
            // Stops the finalizer from running Dispose(false) later, which would throw because the
            // flag is already set.
            GC.SuppressFinalize(this);
        }
        /// <param name="isDisposing">
        /// true when called from Dispose(), false when called from the finalizer.
        /// Throws when the object is already disposed.
        /// </param>
        protected virtual void Dispose(bool isDisposing)
        {
            if (m_AlreadyDisposed)
            {
                // A second Dispose on the same wrapper throws instead of releasing the shared
                // count twice.
                throw new InvalidOperationException("RefCountedSandbox already disposed");
            }
            if (isDisposing)
            {
                // Extract managed resources
                // ** decrease reference count of shared sandbox **
                if (m_srSandbox != null)
                {
                    // Gives up only this wrapper's count; the sandbox itself is handled by
                    // SharedDisposeReference.
                    m_srSandbox.Release();
                }
            }
            // Set on the finalizer path too, although nothing is released there.
            m_AlreadyDisposed = true;
        }
        #endregion --- IDisposable Members ------------------------

        #region IReferenceCloneable Members

        public object CloneForReferenceCount()
        {
            // Unlike ReferenceCountedProject, no factory is involved; the clone attaches to the
            // same shared reference, and the caller must dispose it once.
            return new ReferenceCountedSandbox(m_srSandbox);
        }

        #endregion
    }
}
