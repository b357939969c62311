/*
 * Exposes the BellaVia.Storage sandbox behind a provider, named in full so it resolves to exactly
 * that type.
 */
using BellaVia.Storage;

namespace BellaVia.Data.Access.StorageManagement.Internal
{
	public interface ISandboxProviderStorage
	{
		BellaVia.Storage.ISandbox Sandbox { get; }
	}
}
