namespace BellaVia.Data.Access.StorageManagement
{
	/// <summary>
	/// Creates a new schema of the type specified.
	/// </summary>
	public interface ISchemaFactory
	{
		/// <summary>
		/// Create methods registers new schemas if needed (first call).
		/// </summary>
		/// <param name="idProvider">Metadata id provider of the storage unit.</param>
		/// <param name="schemaGuid">GUID of the schema to be retrieved/registered.</param>
		/// <param name="mode">Indicates the registration mode (read, register, etc.).</param>
		ISchemaBase Create(IMetadataIdProvider idProvider, System.Guid schemaGuid, RegistrationMode mode);

		/// <summary>
		/// Permanent name under which the schema GUID is stored.
		/// </summary>
		string PermanentNameSchemaGuid { get; }

		/// <summary>
		/// Display name under which the schema GUID is stored.
		/// </summary>
		string DisplayNameSchemaGuid { get; }
	}
}
