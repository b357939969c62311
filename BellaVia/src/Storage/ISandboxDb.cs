/*
 * Queries and changes the objects of one sandbox: presence checks, resource types, object guids
 * and counts, metadata values, parent and child relations, removal in several forms, and size
 * figures.
 */
using System;
using System.Collections.Generic;
using BellaVia.Data;

namespace BellaVia.Storage
{
    public interface ISandboxDb : IDisposable
    {
        bool HasObject(Guid guid);
        bool HasObjectBlob(Guid guid, BlobResourceType resType);
        IList<ObjectResourceType> GetAvailableObjectResourceTypes();
        IList<BlobResourceType> GetAvailableBlobResourceTypesForObject(Guid guid);
        IList<Guid> GetAvailableObjectGuids(ObjectResourceType resType);
        uint GetNumberOfObjects(ObjectResourceType objResType);
        IMetadata GetObjectMetadata(Guid objectGuid);

        /// <summary>
        /// The four overloads differ only in the element type read; listValues is passed by ref, so
        /// the implementation may replace the caller's list.
        /// </summary>
        bool GetMetadataValueFor(IList<Guid> listGuids, ref IList<int?> listValues, long metadataId);
        bool GetMetadataValueFor(IList<Guid> listGuids, ref IList<string> listValues, long metadataId);
        bool GetMetadataValueFor(IList<Guid> listGuids, ref IList<double?> listValues, long metadataId);
        bool GetMetadataValueFor(IList<Guid> listGuids, ref IList<byte[]> listValues, long metadataId);

        void RemoveObject(Guid guid);
        /// <summary>
        /// Besides one-by-one removal, objects can be removed as a batch, marked for delayed
        /// removal, or removed together with their child objects.
        /// </summary>
        void RemoveObjects(IList<Guid> guids, bool suppressSecurityChecks);
        void RemoveObjectsDelayed(IList<Guid> guids);
        void RemoveObjectAndChildObjects(Guid guid);
        void CopyParentSandboxMembers(Guid parentSandbox);
        bool HasChildObjects(Guid guid, RelationTypeValue relationType);
        bool HasParentObjects(Guid guid, RelationTypeValue relationType);
        /// <summary>
        /// Relation lookups filter by relation type; the overloads taking an ObjectResourceType
        /// narrow the result further to that object type.
        /// </summary>
        List<Guid> GetChildObjects(Guid guid, RelationTypeValue relationType);
        List<Guid> GetChildObjects(Guid guid, RelationTypeValue relationType, ObjectResourceType objectType);
        List<Guid> GetParentObjects(Guid guid, RelationTypeValue relationType);
        List<Guid> GetParentObjects(Guid guid, RelationTypeValue relationType, ObjectResourceType objectType);
        long CalculateSizeRemovableBlobs();
        long GetSandboxSize(Guid sandboxGuid);
        /// <summary>
        /// Same member as ISandboxInternal.StreamsOfSandbox.
        /// </summary>
        ICollection<uint> StreamsOfSandbox { get; }
        int GetSandboxVersion();
        /// <summary>
        /// Carries out removals previously marked by RemoveObjectsDelayed; the flag passes whether
        /// a checkpoint exists.
        /// </summary>
        void DoDeleteDelayedRemove(bool hasCheckpoint);
    }
}
