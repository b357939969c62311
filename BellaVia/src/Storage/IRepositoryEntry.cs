using System;

namespace BellaVia.Storage
{
	/// <summary>
	/// Interface for a repository entry
	/// </summary>
	public interface IRepositoryEntry : System.IEquatable<IRepositoryEntry>
	{
		/// <summary>
		/// Human readable name of repository.
		/// </summary>
		string DisplayName
		{
			get;
		}

		/// <summary>
		/// Unique guid of the repository.
		/// </summary>
		Guid RepositoryGuid
		{
			// The repository is found and compared through this guid.
			get;
		}

		/// <summary>
		/// Path to the directory containing the systen and user files.
		/// Machnie repositories contains all the repository users in the user subdirectory.
		/// </summary>
		string RepositoryPath
		{
			get;
		}

		/// <summary>
		/// Path to the subdirectory containing the system data.
		/// Path must not be empty. 
		/// </summary>
		string RepositoryDataPath
		{
			get;
		}

		/// <summary>
		/// Path to the subdirectory containing the user data.
		/// If path is empty no user subdirectory is available.
		/// </summary>
		string RepositoryUserPath
		{
			// An empty user path means the repository has no user subdirectory.
			get;
		}

		/// <summary>
		/// Human readable description of repository.
		/// </summary>
		string Description
		{
			get;
		}
	}
}
