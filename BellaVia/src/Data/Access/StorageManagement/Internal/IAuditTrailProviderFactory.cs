/*
 * Builds an audit trail provider from the sandbox passed in.
 */
namespace BellaVia.Data.Access.StorageManagement.Internal
{
	public interface IAuditTrailProviderFactory
	{
		IAuditTrailProvider Create(ISandbox sandbox);
	}
}
