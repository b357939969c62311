using BellaVia.Data.Access.StorageManagement;

namespace BellaVia.Data.Schema
{
	/// <summary>
	/// Represents the metadata schema of blob result data.
	/// </summary>
	public interface IMetadataSchemaBlobResult : ISchemaBase
	{
	}
}
