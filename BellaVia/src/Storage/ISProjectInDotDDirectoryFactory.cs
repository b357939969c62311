/*
 * Gives path-based project access: open, create and check whether a path can be opened.
 * IsExclusivelyLocked reports the lock holder through out parameters.
 */
namespace BellaVia.Storage
{
	public interface ISProjectInDotDDirectoryFactory
	{
		ISProject OpenProject(string path);
		ISProject CreateProject(string path);

		bool CheckCanOpen(string path);

		bool IsExclusivelyLocked(string path, out string user, out string pc, out string domain, out string application);
	}
}
