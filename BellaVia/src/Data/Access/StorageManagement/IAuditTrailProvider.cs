using System.Collections.Generic;

namespace BellaVia.Data.Access.StorageManagement
{
	/// <summary>
	/// Provides access to the AuditTrail in storage units.
	/// </summary>
	public interface IAuditTrailProvider
	{
		/// <summary>
		/// Returns all AuditEntries.
		/// </summary>
		IList<IAuditEntry> GetAuditTrailEntries();
		/// <summary>
		/// Add a single AuditEntry to the AuditTrail.
		/// </summary>
		void AddAuditTrailEntries(IAuditEntry entry);
		/// <summary>
		/// Saves the AuditTrail to the storage unit.
		/// </summary>
		void Save();
		/// <summary>
		/// Returns True if file is writable.
		/// </summary>
		bool CanSave { get; }
	}
}
