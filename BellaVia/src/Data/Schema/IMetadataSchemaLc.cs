/*
 * LC metadata schema with trace, source and retention time ids, each a long paired with a Has flag
 * to test first.
 */
using BellaVia.Data.Access.StorageManagement;

namespace BellaVia.Data.Schema
{
	/// <summary>
	/// Represents LC meatadata schema.
	/// </summary>
	public interface IMetadataSchemaLc : ISchemaBase
	{
        long TraceId { get;}
        bool HasTraceId { get;}

        long SourceId { get;}
        bool HasSourceId { get;}

        long RetentionTime { get;}
        bool HasRetentionTime { get;}
    }
}
