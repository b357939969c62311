/*
 * Disposable lock over one project; it can lock and unlock the project, with a variant that
 * returns a bool instead of throwing.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;

namespace BellaVia.Storage
{
	public interface IProjectLockHandling : IDisposable
	{
		Guid ProjectGuid { get; }
		bool IsReadOnly();
		void LockProject();
		bool LockProjectNoThrow();
		void UnlockProject();
		bool IsExclusiveLocked(out string user, out string pc, out string domain, out string application);
	}
}
