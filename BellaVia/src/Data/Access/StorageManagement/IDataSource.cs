namespace BellaVia.Data.Access.StorageManagement
{
	/// <summary>
	/// Contains all information stored to a Sandbox about the data origin.
	/// </summary>
	public interface IDataSource
	{
		/// <summary>
		/// Gets/Sets the register program of this sandbox.
		/// </summary>
		string ProgramName { get; set; }
		/// <summary>
		/// Gets/Sets the program version of the register program of this sandbox.
		/// </summary>
		string ProgramVersion { get; set; }
		/// <summary>
		/// Gets/Sets the registered user of this sandbox.
		/// </summary>
		string RegisteredUser { get; set; }
		/// <summary>
		/// Gets/Sets the registered organization of this sandbox.
		/// </summary>
		string RegisteredOrganization { get; set; }
		/// <summary>
		/// Gets/Sets the serial number of this sandbox.
		/// </summary>
		string SerialNumber { get; set; }
		/// <summary>
		/// Gets/Sets the license number of this sandbox.
		/// </summary>
		string LicenseNumber { get; set; }
	}


	/// <summary>
	/// Creates IDataSource objects.
	/// </summary>
	public interface IDataSourceFactory
	{
		/// <summary>
		/// Creates an IDataSource object.
		/// </summary>
		IDataSource Create();
	}
}
