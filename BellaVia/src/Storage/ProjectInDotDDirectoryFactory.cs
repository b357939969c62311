/*
 * Opens, creates and checks projects whose files lie in one given folder. Each project is built as
 * an SProject with Guid.Empty as its repository guid and an empty string where SProjectFactory
 * passes the project guid text. The project guid is read from the folder through
 * ProjectInDotDUtilities when opening, and is new when creating. One MetadataFactory and one
 * GuidHelper per factory are passed to every project it builds.
 */
using System;
using System.IO;
using BellaVia.Data;
using BellaVia.Storage.Properties;
using BellaVia.Storage.Utilities;

namespace BellaVia.Storage
{
	/// <summary>
	/// Projects that fill a folder of their own (a ".d" folder): the project index file, the
	/// lock files and the containers lie directly in it. Such a project has no repository.
	/// </summary>
	public class ProjectInDotDDirectoryFactory : ISProjectInDotDDirectoryFactory
	{
		private readonly IMetadataFactory m_MetadataFactory = new MetadataFactory();
		private readonly IGuidHelper m_GuidHelper = new GuidHelper();

		public ISProject OpenProject(string path)
		{
			// The folder is checked before the project files, so a missing folder gives
			// DirectoryNotFoundException and a folder without a project gives
			// FileNotFoundException.
			if (!Directory.Exists(path))
			{
				throw new DirectoryNotFoundException(Resources.ResMF_DirectoryDoesNotExist);
			}
			if (!ProjectInDotDUtilities.CheckExists(path))
			{
				throw new FileNotFoundException(Resources.ResMF_ProjectDoesNotExist);
			}
			Guid projectGuid = ProjectInDotDUtilities.GetGuid(path, m_GuidHelper, m_MetadataFactory);
			return new SProject(Guid.Empty, path, projectGuid, string.Empty, m_MetadataFactory, m_GuidHelper);
		}

		public ISProject CreateProject(string path)
		{
			// Only an existing project is refused; the folder itself is not checked here.
			if (ProjectInDotDUtilities.CheckExists(path))
			{
				throw new InvalidOperationException(string.Format(Resources.ResCore_ProjectAlreadyExists, path));
			}
			return new SProject(Guid.Empty, path, Guid.NewGuid(), string.Empty, false, m_MetadataFactory, m_GuidHelper);
		}

		public bool CheckCanOpen(string path)
		{
			// Short-circuits, so the guid is read only when the folder and the project exist; a
			// guid read as Guid.Empty counts as not openable.
			return Directory.Exists(path) && ProjectInDotDUtilities.CheckExists(path)
				&& Guid.Empty != ProjectInDotDUtilities.GetGuid(path, m_GuidHelper, m_MetadataFactory);
		}

		public bool IsExclusivelyLocked(string path, out string user, out string pc, out string domain, out string application)
		{
			// The lock handling lives only for this query and is disposed before returning.
			using (ProjectLockHandling lockHandling = new ProjectLockHandling(Guid.Empty, path))
			{
				return lockHandling.IsExclusiveLocked(out user, out pc, out domain, out application);
			}
		}
	}
}
