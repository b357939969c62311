namespace BellaVia.Data.Access.StorageManagement.Internal
{
	public interface ISandboxFactory
	{
		/// <summary>
		/// Wraps an opened sandbox of the project as a storage-unit sandbox with the given schema.
		/// </summary>
		ISandbox Create(BellaVia.Storage.ISProject project, BellaVia.Storage.ISandbox sandbox, ISchemaBase schema);
	}
}
