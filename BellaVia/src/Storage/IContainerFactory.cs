using System;
using BellaVia.DataManagement.Utilities;

namespace BellaVia.Storage
{
	/// <summary>
	/// Interface to create an instance to handle container data.
	/// </summary>
	public interface IContainerFactory
	{
		/// <summary>
		/// The stream manager and lock handling come in as shared dispose references, so the
		/// container shares them with other users.
		/// </summary>
		IContainer CreateContainer(string path, Guid projectGuid, Guid sandboxGuid, SandboxModeValue mode, long dataSourceId, SharedDisposeReference<IStreamMgr> srStreamMgr, SharedDisposeReference<IProjectLockHandling> srProjectLockHandling);
	}
}
