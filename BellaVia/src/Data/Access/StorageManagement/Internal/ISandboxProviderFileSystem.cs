/*
 * Exposes, read only, the filesystem path that backs a sandbox provider.
 */
namespace BellaVia.Data.Access.StorageManagement.Internal
{
	public interface ISandboxProviderFileSystem
	{
		string Path { get; }
	}
}
