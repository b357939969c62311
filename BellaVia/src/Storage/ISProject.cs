using System;
using System.Collections.Generic;
using BellaVia.Data;

namespace BellaVia.Storage
{
	/// <summary>
	///		Represents experiment data container.
	///	</summary>
	///	<remarks>
	///		Every experiment can be iteratively divided by sample(s), measurement(s), spectrum(s)...
	///		forming an complete hierarchy of experimental data.  Project consist of data objects and
	///		metadata and is distributed in a form of sandbox.
	///	</remarks>
	public interface ISProject : IDisposable
	{
		/// <summary>
		/// A project is identified by the pair of repository guid and project guid.
		/// </summary>
		Guid RepositoryGuid { get; }
		Guid ProjectGuid { get; }

		void AppendMetadata(IMetadata metadata);

		/// <summary>
		/// The parentGuids argument can hold several guids, which lets a sandbox merge several
		/// parents. Without any parents, the sandbox is a root.
		/// </summary>
		ISandbox CreateSandbox(IMetadata metadata, IEnumerable<Guid> parentGuids, IDataSource dataSource, SandboxTypeValue sandboxType);
		ISandbox CreateSandbox(IMetadata metadata, IEnumerable<Guid> parentGuids, IDataSource dataSource);
		ISandbox CreateSandboxCopyOf(Guid parentGuid, IMetadata metadata, IDataSource dataSource);

		/// <summary>
		///		Opens exising sandbox that is not deleted.
		/// </summary>
		///	<param name="sandboxGuid">
		///		Unique sandbox identificator used to identitfy sandbox in file system. This
		///		identificator is also stored on disk as part of sandbox name.
		///	</param>
		///	<returns>
		///		Opened sandbox.
		///	</returns>
		///	<exception cref="System.IO.FileNotFoundException">
		///		File containing physical representation of sandbox is missing.
		///	</exception>
		ISandbox OpenSandbox(Guid sandboxGuid, SandboxModeValue mode);

		/// <summary>
		/// Returns the sandboxes that have no parent.
		/// </summary>
		IList<Guid> GetRootSandboxes();

		/// <summary>
		/// Returns only the sandboxes whose metadata entry with the given name has the given value.
		/// </summary>
		IList<Guid> GetSandboxes(string metaInfoName, string metaInfoValue);
		IList<Guid> GetSandboxes();
		Dictionary<Guid, IMetadata> GetSandboxMetaInfo();

		IMetadata GetSandboxMetadata(Guid sandboxGuid);

		SandboxTypeValue GetSandboxType( Guid sandboxGuid );

		Dictionary<Guid, IList<Guid>> GetSandboxesWithParents();

		void DeleteSandbox(Guid sandboxGuid);
		/// <summary>
		/// Returns false instead of throwing when the sandbox is locked.
		/// </summary>
		bool DeleteSandboxNoThrowOnLock(Guid sandboxGuid);

		/// <summary>
		/// Call CanDeleteSandboxWithCheckpoint first; the deleteInfo argument records who deleted
		/// the sandbox and why.
		/// </summary>
		void DeleteSandboxWithCheckpoint(Guid sandboxGuid, IDeletedSandboxInfo deleteInfo);
		bool CanDeleteSandboxWithCheckpoint( Guid sandboxGuid );

		IDictionary<Guid, IDeletedSandboxInfo> GetDeletedSandboxes();

		IMetadata GetProjectMetadata();

		/// <summary>
		/// Returns the id that the schema interfaces expose as long properties.
		/// </summary>
		long RegisterMetadataStrings(string permanentName, string displayName);

		/// <summary>
		/// Check HasMetadataString before calling GetMetadataStringId for a name.
		/// </summary>
		bool HasMetadataString(string permanentName);
		long GetMetadataStringId(string permanentName);

		Dictionary<long, KeyValuePair<string, string>> GetAllMetadataStrings();

		bool IsReadOnly();

		bool SandboxHasCheckpoint(Guid sandboxGuid);

		/// <summary>
		/// Each StartTransaction must be ended by exactly one CommitTransaction or
		/// RollbackTransaction.
		/// </summary>
		void StartTransaction();
		void CommitTransaction();
		void RollbackTransaction();

		/// <summary>
		/// Space is reclaimed here, after deletions, and not at the time of each delete.
		/// </summary>
		void Shrink();

		/// <summary>
		///		Every sanbox is by default soft-deleted. That means that sandbox is
		///		only marked as soft-deleted and its removal is postponed.
		/// </summary>
		void DoDelayedDeletion();

		/// <summary>
		/// Tip sandboxes are keyed by an identification string, so setting the same string again
		/// points it at the new sandbox.
		/// </summary>
		void SetTipSandbox(string identification, Guid sandboxGuid);
		bool HasTipSandbox(string identification);
		Guid GetTipSandbox(string identification);
		IDictionary<string, Guid> RetrieveAllTipSandboxes();
	}
}
