using System;
using System.Collections.Generic;
using BellaVia.Data;
using BellaVia.DataManagement.Utilities;

namespace BellaVia.Storage
{
    /// <summary>
    /// Interface for database of a sandbox.
    /// </summary>
    public interface ISingleDatabase : IDisposable
    {
        // Transactions
        void StartTransaction();
        /// <summary>
        /// Every write should run between StartTransaction and Commit or Rollback;
        /// HasOpenTransaction guards against nesting.
        /// </summary>
        void CommitTransaction();
        void RollbackTransaction();
        bool HasOpenTransaction();

        // Add an object, but do not check for existing identical blobs.
        void AddObject(Guid sandboxGuid, Guid objectGuid, ObjectResourceType objResType, BlobResourceType blobResType, BlobLocationData location, IMetadata metadata, IEnumerable<GuidRelation> relations);
        /// <summary>
        /// One object with several blobs, each paired with its own location.
        /// </summary>
        void AddObject(Guid sandboxGuid, Guid objectGuid, ObjectResourceType objResType, IEnumerable<KeyValuePair<BlobResourceType, BlobLocationData>> resTypeLocationPairs, IMetadata metadata, IEnumerable<GuidRelation> relations);

        // Add an object by simple reference ( no additional info is saved).
        void AddObjectByReference(Guid sandboxGuid, Guid objectGuid);

        // Copy sandbox members from a parent sandbox.
        void CopyParentSandboxMembers(Guid newSandboxGuid, Guid parentGuid);

        // Remove object.
        bool RemoveObject(Guid sandboxGuid, Guid objectGuid);

        // Delayed removing of an object in comination with its childs.
        void RemoveObjectDelayed(Guid sandboxGuid, IList<Guid> objectGuids, IList<Guid> childGuids);

        // Removes relation to its parents.
        void RemoveRelationsToParentsOf(Guid objectGuid);

        // Removes all delay removing data associated with a sandbox.
        void RemoveDelayRemoveInfo(Guid sandboxGuid);

        // Checks if object is flagged as delay removed
        bool WasObjectDelayRemoved(Guid sandboxGuid, Guid objectGuid);

        // Get all objects flagged as delayed removed
        Dictionary<SandboxGuidObjectGuidPair, bool> GetAllDelayRemovedObjects(Guid SandboxGuid);

        // Get all object guid's marked to be deleted for childs.
        List<Guid> GetAllDelayRemovedChilds();

        // Checks if object is inside a sandbox.
        bool HasObject(Guid guid, Guid sandboxGuid);

        // Checks if object blob is available.
        bool HasObjectBlob(Guid guid, BlobResourceType resType, Guid sandboxGuid);

        // Get all available resource types of all objects.
        List<ObjectResourceType> GetAvailableObjectResourceTypesForSandbox(Guid sandboxGuid);

        // Get all blob resource types available for an object.
        List<BlobResourceType> GetAvailableBlobResourceTypesForObject(Guid objectGuid);

        // Get all available object guids for a specific object resource type.
        List<Guid> GetAvailableObjectGuids(ObjectResourceType objResType, Guid sandboxGuid);

        // Get the numbers of all object guids for a specific object resource type.
        uint GetNumberOfObjects(ObjectResourceType objResType, Guid sandboxGuid);

        // Get metadata of an object.
        IMetadata GetObjectMetadata(Guid objectGuid);

        /// <summary>
        /// Fills listValues in the same order as listGuids; the bool reports success.
        /// </summary>
        bool GetMetadataValueFor(IList<Guid> listGuids, ref IList<int?> listValues, long metadataId);
        bool GetMetadataValueFor(IList<Guid> listGuids, ref IList<string> listValues, long metadataId);
        bool GetMetadataValueFor(IList<Guid> listGuids, ref IList<double?> listValues, long metadataId);
        bool GetMetadataValueFor(IList<Guid> listGuids, ref IList<byte[]> listValues, long metadataId);

        // Get blob.
        BlobLocationData GetBlob(Guid guid, BlobResourceType blobResType);

        // Create object relations index.
        void CreateIndex();

        // Drop Index
        void DropIndex();

        // Checks for object relations index.
        bool HasIndex { get; }

        // Gets the amount of sandboxes for a guid.
        int NumSandboxesForObject(Guid objectGuid);

        // Gets all child objects of an object.
        List<Guid> GetChildObjects(Guid guid);

        // Gets specific child objects of an object.
        List<Guid> GetChildObjects(Guid guid, RelationTypeValue relationType);

        // Gets specific parent objects of an object.
        List<Guid> GetParentObjects(Guid guid, RelationTypeValue relationType);

        // Gets the type of an object
        long GetObjectResourceTypeForGuid(Guid objectGuid, out int numFound);

        // Gets a list of all blob locations in a sandbox
        List<BlobLocationExData> GetBlobLocationsForSandbox(Guid sandboxGuid);

        // Checks if there are BlobLocations being used also outside the sandbox.
        bool AreBlobsUsedByOtherSandboxes(Guid sandboxToCheck);

        // Removes references to a sandbox.
        void RemoveReferenceToSandbox(Guid sandbox);

        /// <summary>
        /// Returns the blob locations of all sandboxes in this database.
        /// </summary>
        List<BlobLocationExData> GetBlobLocations();

        //Calculate bytes of removable Blobs.
        long CalculateSizeRemovableBlobs();

        // Removes index entries of invalid(empty) container ids.
        void RemoveInvalidContainerIndexEntries();

        // Updates blob location for a given object.
        void UpdateBlobLocation(Guid objectGuid, BlobResourceType blobResType, BlobLocationData location);

        // Shrinks database.
        void ShrinkDatabase();

        // Gets Sandbox size by calculating the overall blob bytes, ignoring the duplicates.
        long GetSandboxSize(Guid sandboxGuid);

        int GetSandboxVersion();


    }
}
