using System;
using System.Collections.Generic;
using BellaVia.Data;

namespace BellaVia.Storage
{
	/// <summary>
	///		Represents one project in specified point in time.
	///	</summary>
	///	<remarks>
	///		The difference between project and sandbox is that project represents whole history that
	///		is making your project, containing all iterations made by all researchers, interpretations
	///		made by all researchers and etc, while sandbox is a project in specified iteration or point
	///		in time. Sandbox can have link to parent sandbox or it can have more parents, depending if
	///		it was created by some modification of parent sandbox, or by merging two or more different
	///		sandboxes.
	///	</remarks>
	public interface ISandbox : System.IDisposable
	{
		/// <summary>
		/// ProjectGuid names the project that this sandbox belongs to.
		/// </summary>
		Guid ProjectGuid { get; }
		Guid SandboxGuid { get; }
		/// <summary>
		/// Mode is the value passed to ISProject.OpenSandbox and limits which operations are
		/// allowed.
		/// </summary>
		SandboxModeValue Mode { get; }

		SandboxTypeValue SandboxType { get; }

		IDataSource DataSource { get; }

		/// <summary>
		/// HasTransaction is true between a StartTransaction and its matching commit or rollback.
		/// </summary>
		bool HasTransaction { get; }

		void AppendMetadata(IMetadata metadata);

		/// <summary>
		/// HasObject answers only for the object guid. HasObjectBlob also checks the blob type.
		/// </summary>
		bool HasObject(Guid guid);
		bool HasObjectBlob(Guid guid, BlobResourceType blobResType);
		/// <summary>
		///		Gets all the object types present in storage unit that can be located in this sandbox.
		/// </summary>
		///	<returns>
		///		Object types present in storage unit.
		///	</returns>
		IList<ObjectResourceType> GetAvailableObjectResourceTypes();
		/// <summary>
		///		Gets all the blob types available for given object.
		/// </summary>
		///	<param name="guid">
		///		Object for which blobs are observed.
		///	</param>
		///	<returns>
		///		Blobs that are available for given object.
		///	</returns>
		IList<BlobResourceType> GetAvailableBlobResourceTypesForObject(Guid guid);
		/// <summary>
		///		Gets all the available object guids that are inside this sandbox. It
		///		should only list objects that are added to this sandbox.
		/// </summary>
		///	<returns>
		///		Available guids inside this sandbox.
		///	</returns>
		IList<Guid> GetAvailableObjectGuids(ObjectResourceType objResType);

		/// <summary>
		/// GetNumberOfObjects counts only objects of the given type.
		/// </summary>
		uint GetNumberOfObjects(ObjectResourceType objResType);

		IMetadata GetSandboxMetadata();

		IMetadata GetObjectMetadata(Guid guid);

		/// <summary>
		/// The lists listGuids and listValues are parallel. A null entry marks an object without
		/// the entry. The method returns false when the values could not be read.
		/// </summary>
		bool GetMetadataValueFor(IList<Guid> listGuids, ref IList<int?> listValues, long metadataId);
		bool GetMetadataValueFor(IList<Guid> listGuids, ref IList<string> listValues, long metadataId);
		bool GetMetadataValueFor(IList<Guid> listGuids, ref IList<byte[]> listValues, long metadataId);
		bool GetMetadataValueFor(IList<Guid> listGuids, ref IList<double?> listValues, long metadataId);

		/// <summary>
		/// The values come back sorted, and listGuids is reordered to match, so index i pairs a
		/// guid with its value.
		/// </summary>
		void GetAvailableObjectGuidsAndSortedMetadata(out IList<Guid> listGuids, out IList<int       > listValues, long metadataId, ObjectResourceType resType);
		void GetAvailableObjectGuidsAndSortedMetadata(out IList<Guid> listGuids, out IList<double    > listValues, long metadataId, ObjectResourceType resType);
		void GetAvailableObjectGuidsAndSortedMetadata(out IList<Guid> listGuids, out IList<string    > listValues, long metadataId, ObjectResourceType resType);

		/// <summary>
		///		Retrieves object.
		/// </summary>
		///	<param name="objReader">
		///		Object used for object deserialization.
		///	</param>
		///	<param name="guid">
		///		Guid of the object to be retrieved.
		///	</param>
		void GetBlob(IObjectReader objReader, Guid guid);

		/// <summary>
		///		Retrieves blob.
		/// </summary>
		///	<param name="objReader">
		///		Object used for object deserialization.
		///	</param>
		///	<param name="guid">
		///		Guid of the object to be retrieved.
		///	</param>
		///	<param name="blobResType">
		///		Type of blob.
		///	</param>
		void GetBlob(IObjectReader objReader, Guid guid, BlobResourceType blobResType);

		/// <summary>
		///		Adds an object to sanbox.
		/// </summary>
		///	<param name="resType">
		///		Type of an object to be added.
		///	</param>
		///	<param name="writer">
		///		Object used for object serialization.
		///	</param>
		///	<param name="metadata">
		///		
		///	</param>
		///	<param name="relations">
		///		Relations between objects.
		///	</param>
		///	<returns>
		///		Guid of the added object.
		///	</returns>
		Guid AddObject(ObjectResourceType resType, IObjectWriter writer, IMetadata metadata, IEnumerable<GuidRelation> relations);

		/// <summary>
		///		Adds an object to sanbox.
		/// </summary>
		///	<param name="resType">
		///		Type of an object to be added.
		///	</param>
		///	<param name="blobResTypeBlobPairs">
		///		Collection of keys and sources or destinations of blob.
		///	</param>
		///	<param name="metadata">
		///		Metadata to be appended.
		///	</param>
		///	<param name="relations">
		///		Relations between objects.
		///	</param>
		///	<returns>
		///		Guid of the added object.
		///	</returns>
		Guid AddObject(ObjectResourceType resType, IEnumerable<KeyValuePair<BlobResourceType, IObjectWriter>> blobResTypeBlobPairs, IMetadata metadata, IEnumerable<GuidRelation> relations);

		/// <summary>
		///		Adds an object to sanbox.
		/// </summary>
		///	<param name="objectGuid">
		///		Guid that object should have when added to storage.
		///	</param>
		///	<param name="resType">
		///		Type of an object to be added.
		///	</param>
		///	<param name="writer">
		///		Object used for object serialization.
		///	</param>
		///	<param name="metadata">
		///		
		///	</param>
		///	<param name="relations">
		///		Relations between objects.
		///	</param>
		///	<returns>
		///		Guid of the added object.
		///	</returns>
		Guid AddObject(Guid objectGuid, ObjectResourceType resType, IObjectWriter writer, IMetadata metadata, IEnumerable<GuidRelation> relations);

		/// <summary>
		///		Adds an object to sanbox.
		/// </summary>
		///	<param name="objectGuid">
		///		Guid that object should have when added to storage.
		///	</param>
		///	<param name="resType">
		///		Type of an object to be added.
		///	</param>
		///	<param name="blobResTypeBlobPairs">
		///		Collection of keys and sources or destinations of blob.
		///	</param>
		///	<param name="metadata">
		///		
		///	</param>
		///	<param name="relations">
		///		Relations between objects.
		///	</param>
		///	<returns>
		///		Guid of the added object.
		///	</returns>
		Guid AddObject(Guid objectGuid, ObjectResourceType resType, IEnumerable<KeyValuePair<BlobResourceType, IObjectWriter>> blobResTypeBlobPairs, IMetadata metadata, IEnumerable<GuidRelation> relations);

		/// <summary>
		/// A transaction on the sandbox groups several AddObject and RemoveObject calls so they are
		/// committed or rolled back together.
		/// </summary>
		void StartTransaction();
		void CommitTransaction();
		void RollbackTransaction();

		/// <summary>
		/// Read HasCheckpoint to know whether ISProject.DeleteSandboxWithCheckpoint applies to this
		/// sandbox.
		/// </summary>
		bool HasCheckpoint { get; }
		void CheckpointSandbox();

		/// <summary>
		/// A merged sandbox returns more than one parent; a root sandbox returns an empty list.
		/// </summary>
		IList<Guid> GetParentSandboxes();
		IList<Guid> GetChildSandboxes();

		/// <summary>
		/// The relationType argument selects which kind of link is followed; see RelationTypeValue.
		/// </summary>
		bool HasParentObjects(Guid guid, RelationTypeValue relationType);
		IList<Guid> GetParentObjects(Guid guid, RelationTypeValue relationType);
		IList<Guid> GetParentObjects(Guid guid, RelationTypeValue relationType, ObjectResourceType objectType);

		bool HasChildObjects(Guid guid, RelationTypeValue relationType);
		IList<Guid> GetChildObjects(Guid guid, RelationTypeValue relationType);
		IList<Guid> GetChildObjects(Guid guid, RelationTypeValue relationType, ObjectResourceType objectType);

		/// <summary>
		///		Adds removal pair of given object only to this sandbox.
		/// </summary>
		///	<param name="guid">
		///		Guid of the object to be removed.
		///	</param>
		void RemoveObject(Guid guid);

		void RemoveObjects(IList<Guid> guids);
		void RemoveObjectsNoSecurityChecks(IList<Guid> guids);
		void RemoveObjectsNoSecurityChecksDelayed(IList<Guid> guids);

		/// <summary>
		///		Adds removal pair of given object and all the child objects only to this sandbox.
		/// </summary>
		///	<param name="guid">
		///		Guid of the object to be removed.
		///	</param>
		void RemoveObjectAndChildObjects(Guid guid);

		/// <summary>
		///		Free used space inside this sandbox.
		/// </summary>
		///	<remarks>
		///		This method allows storage usage reduction.
		///	</remarks>
		void Shrink();

		/// <summary>
		/// Shrink can free at most the amount reported by GetSandboxShrinkableSize.
		/// </summary>
		long GetSandboxSize();
		long GetSandboxShrinkableSize();

		/// <summary>
		/// OptimizeForRead and OptimizeForWrite tune the storage for a read-heavy or a write-heavy
		/// phase.
		/// </summary>
		void OptimizeForRead();

		void OptimizeForWrite();
	}
}
