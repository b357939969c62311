using System;
using System.Collections.Generic;

namespace BellaVia.Data.Access.StorageManagement
{
    /// <summary>
    /// A sandbox of a storage unit.
    /// </summary>
    public interface ISandbox: IDisposable
	{
		/// <summary>
		/// Returns true if the sandbox can be modified.
		/// </summary>
		bool IsWritable { get; }

		/// <summary>
		/// Meta-data of the sandbox.
		/// </summary>
		ISandboxInfo Info { get; }
	}

	/// <summary>
	/// General information of a sandbox.
	/// </summary>
	public interface ISandboxInfo
	{
		/// <summary>
		/// Returns the sandbox guid.
		/// </summary>
		Guid SandboxGuid { get; }
		/// <summary>
		/// Returns the guid(s) of the parent sandbox(es).
		/// </summary>
		IList<Guid> Parents { get; }
		/// <summary>
		/// Returns true if a checkpoint was created for this sandbox.
		/// </summary>
		bool HasCheckpoint { get; }
		
		/// <summary>
		/// Returns the metadata meta-data (i.e. contents from permanent metadata table).
		/// </summary>
		IMetadata Metadata{ get; }
		/// <summary>
		/// Returns the sandbox schmea.
		/// </summary>
		ISchemaBase Schema { get; }
		/// <summary>
		/// Returns the sandbox register/data source of the sandbox.
		/// </summary>
		IDataSource DataSource { get; }

		/// <summary>
		/// Returns the sandbox type.
		/// </summary>
		SandboxType Type { get; }
	}
}
