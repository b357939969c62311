using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Xml.XPath;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace BellaVia.Storage
{
	/// <summary>
	/// Interface to manage any project repository.
	/// </summary>
	public interface IRepositoryManagement 
	{
		/// <summary>
		/// Lists all mounted machine repositories. This property return a cached value, 
		/// while this cache gets updated whenever a repository is mounted or unmounted.
		/// </summary>
		List<IRepositoryEntry> MountedMachineRepositories
		{
			// Callers get the cached list, and a mount or unmount refreshes it.
			get;
		}

		/// <summary>
		/// Lists all mounted user repositories. This propery returns a cached value,
		/// while this cache gets updated whenever a repository is mounted or unmounted.
		/// </summary>
		List<IRepositoryEntry> MountedUserRepositories
		{
			get;
		}

		/// <summary>
		/// Unmounts a machine repository with the given Guid
		/// </summary>
		void UnmountMachineRepository(Guid repositoryGuid);

		/// <summary>
		/// Unmounts the user repository which has the given Guid.
		/// </summary>
		void UnmountUserRepository(Guid repositoryGuid);

		/// <summary>
		/// Mounts the given machine repository
		/// </summary>
		void MountMachineRepository(IRepositoryEntry entry);

		/// <summary>
		/// Mounts the given user repository
		/// </summary>
		void MountUserRepository(IRepositoryEntry entry);

		/// <summary>
		/// Returns a repository entry for the repository which has the given guid, or null if it does not exist yet.
		/// </summary>
		IRepositoryEntry GetRepositoryEntry(Guid guid);

		/// <summary>
		/// Writes the list of mounted machine repositories (as e.g. found in "MountedMachineRepositories") to disk.
		/// The repositories are then automatically mounted when hosting applications are started.
		/// </summary>
		void SaveMountedMachineRepositories();

		/// <summary>
		/// Writes the list of mounted user repositories (as e.g. found in "MountedUserRepositories") to disk.
		/// The repositories are then automatically mounted when hosting applications are started.
		/// </summary>
		void SaveMountedUserRepositories();

        ///<summary>
        /// Creates a new ProjectRepository at the given path. The destination
        /// directory must exist and may not already contain a repository.
        ///</summary>
		IRepositoryEntry CreateNewRepositoryUnsafe(string directory, string repositoryName, string description);

        /// <summary>
        /// Determines the repository entry for a given path. That is, the path must be
        /// below the "root" path of the entry. This call is case-insensitive. If no repository is found null is returned.
        /// </summary>
        IRepositoryEntry GetRepositoryEntryForPath(string path);
    }
}
