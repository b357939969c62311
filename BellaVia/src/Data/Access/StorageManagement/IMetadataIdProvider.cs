namespace BellaVia.Data.Access.StorageManagement
{
	/// <summary>
	/// Returns a unique Metadata id for any given string value.
	/// </summary>
	public interface IMetadataIdProvider
	{
		/// <summary>
		/// Returns the unique Metadata Id for the given value.
		/// </summary>
		/// <remarks>The function will automatically create an ID if not present.</remarks>
		long RegisterString(string permanentName, string displayName);
		/// <summary>
		/// Returns the unique Metadata Id for the given value.
		/// </summary>
		long GetMetadataStringId(string permanentName);

		/// <summary>
		/// Returns true if a Metadata Id is present for the given value.
		/// </summary>
		bool HasMetadataStringId(string permanentName);

		/// <summary>
		/// Starts a transaction.
		/// </summary>
		void StartTransaction();

		/// <summary>
		/// Commits a transaction.
		/// </summary>
		void CommitTransaction();
	}
}
