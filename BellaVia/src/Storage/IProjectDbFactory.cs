using System;

namespace BellaVia.Storage
{
	/// <summary>
	/// Factory to get a SandboxDb using an already open ProjectDb
	/// </summary>
	public interface IProjectDbFactory
	{
		/// <summary>
		/// The sandbox database is opened through a project database that is already open.
		/// </summary>
		ISandboxDb CreateSandboxDb(Guid sandboxGuid);
	}
}
