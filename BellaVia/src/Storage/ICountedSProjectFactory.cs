/*
 * Takes an existing project and returns an ISProject, as ICountedSandboxFactory does for
 * sandboxes.
 */
namespace BellaVia.Storage
{
	public interface ICountedSProjectFactory
	{
		ISProject Create(ISProject project);
	}
}
