namespace BellaVia.Data.Access.StorageManagement
{
	/// <summary>
	/// Type of an audit trail message.
	/// </summary>
	public enum AuditEntryType
	{
		/// <summary>
		/// The values are explicit, so stored numbers stay fixed when members are reordered. None
		/// (0) is distinct from Undefined (1).
		/// </summary>
		None = 0,
		Undefined = 1,
		/// <summary>
		/// Information through Critical run from 2 to 5 in rising numeric order.
		/// </summary>
		Information = 2,
		Warning = 3,
		Error = 4,
		Critical = 5
	}

	/// <summary>
	/// Storage of a single Entry for the AuditTrail.
	/// </summary>
	public interface IAuditEntry
	{
		/// <summary>
		/// Type of Message.
		/// </summary>
		AuditEntryType Type { get; set;}
		/// <summary>
		/// Date/Time.
		/// </summary>
		string Date { get; set;}
		/// <summary>
		/// User.
		/// </summary>
		string User { get; set;}
		/// <summary>
		/// Action taken.
		/// </summary>
		string Action { get; set;}
		/// <summary>
		/// Parameter.
		/// </summary>
		string Parameter { get; set;}
		/// <summary>
		/// Old value.
		/// </summary>
		string OldValue { get; set;}
		/// <summary>
		/// New value.
		/// </summary>
		string NewValue { get; set;}
		/// <summary>
		/// Reason for change.
		/// </summary>
		string Reason { get; set;}
		/// <summary>
		/// Program of origin/calling.
		/// </summary>
		string Program { get; set;}
		/// <summary>
		/// Version of calling program.
		/// </summary>
		string ProgramVersion { get; set;}
	}

	/// <summary>
	/// Factory to create an AuditEntry.
	/// </summary>
	public interface IAuditEntryFactory
	{
		/// <summary>
		/// Returns a new AuditEntry object.
		/// </summary>
		IAuditEntry Create();
	}


	/// <summary>
	/// Creates IAuditEntryFactory objects.
	/// </summary>
	public interface IAuditEntryFactoryFactory
	{
		/// <summary>
		/// Creates an AuditEntryFactory.
		/// </summary>
		IAuditEntryFactory Create();
	}

}
