/*
 * Contract for a disposable container that stores objects as typed blobs with their metadata and
 * guid relations, reads a blob back into an object reader, can be shrunk, and groups changes in
 * transactions.
 */
using System;
using System.Collections.Generic;
using BellaVia.Data;
using BellaVia.DataManagement.Utilities;

namespace BellaVia.Storage
{
	/// <summary>
	/// Main interface to handle container data.
	/// </summary>
	public interface IContainer : IDisposable
	{
		void GetBlob(IObjectReader objReader, Guid guid, BlobResourceType blobResType);
		void AddObject(Guid objectGuid, ObjectResourceType objResType, BlobResourceType blobResType, IObjectWriter writer, IMetadata metadata, IEnumerable<GuidRelation> relations);
		/// <summary>
		/// Stores several blob types under one object guid in a single call, instead of one blob
		/// type per call.
		/// </summary>
		void AddObject(Guid objectGuid, ObjectResourceType objResType, IEnumerable<KeyValuePair<BlobResourceType, IObjectWriter>> resTypeBlobPairs, IMetadata metadata, IEnumerable<GuidRelation> relations);
		void Shrink();

		void StartTransaction();

		void CommitTransaction();

		void RollbackTransaction();

		/// <summary>
		/// Reports whether a transaction is currently open.
		/// </summary>
		bool HasTransaction
		{
			get;
		}

		uint MyStreamIdInvalid { get; }
		uint MyStreamId { get; }
	}
}
