/*
 * Builds a sandbox from a filesystem path, its guid, a writable flag, a checkpoint flag and a
 * SandboxType.
 */
using System;

namespace BellaVia.Data.Access.StorageManagement.Internal
{
	public interface IFilesystemSandboxFactory
	{
		ISandbox Create(string path, Guid sandboxGuid, bool writable, bool hasCheckpoint, SandboxType type);
	}
}
