namespace BellaVia.Data.Access.StorageManagement
{
	/// <summary>
	/// Defines the basic schema properties for sandboxes.
	/// </summary>
	public interface ISchemaBase
	{
		/// <summary>
		/// Is guaranteed to be unique per schema.
		/// </summary>
		System.Guid SchemaGuid { get; }

		/// <summary>
		/// Short description (exchange format, etc.).
		/// </summary>
		string Description { get; }
	}
}
