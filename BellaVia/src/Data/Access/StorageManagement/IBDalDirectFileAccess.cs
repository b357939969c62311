namespace BellaVia.Data.Access.StorageManagement
{
	/// <summary>
	/// Access the native files in a storage unit directly.
	/// </summary>
	public interface IBDalDirectFileAccess
	{
		/// <summary>
		/// Directory in which to find the native files.
		/// </summary>
		string BellaViaDirectory { get; set; }
	}
}
