using System;
using System.Collections.Generic;

namespace BellaVia.Data.Access.StorageManagement
{
	/// <summary>
	/// Storage Unit meta information.
	/// </summary>
	public interface IStorageUnit : IDisposable
	{
		/// <summary>
		/// Returns the Metadata (meta-data) of the storage unit.
		/// </summary>
		IMetadata StorageUnitMetadata { get; }
		/// <summary>
		/// Provides access to the method definitions.
		/// </summary>
		IMethodHandling MethodHandling { get; set; }
		/// <summary>
		/// Returns the storage unit GUID.
		/// </summary>
		System.Guid StorageUnitGuid { get; }
		/// <summary>
		/// Returns the storage unit id.
		/// </summary>
		string StorageUnitString { get; }
		/// <summary>
		/// Returns true if the storage unit is writable.
		/// </summary>
		bool IsWritable { get; }
		/// <summary>
		/// Retrieves one list instance with the number and meta-data of all sandboxes in this project.
		/// </summary>
		IList<ISandboxInfo> ListSandboxes();
		/// <summary>
		/// Opens (access type writable or readonly) a specified sandboxx.
		/// </summary>
		ISandbox OpenSandbox(System.Guid sandboxGuid, bool writable);
		/// <summary>
		/// Creates a read/write and writable sandbox.
		/// </summary>
		/// <param name="parent">Parent guid.</param>
		/// <param name="schema">Schema guid.</param>
		/// <param name="dataSource">Data source.</param>
		ISandbox CreateSandboxByRef(Guid parent, Guid schema, IDataSource dataSource);
		/// <summary>
		/// Creates a read/write and writable sandbox.
		/// </summary>
		/// <param name="parents">List of parents.</param>
		/// <param name="schema">Schema guid.</param>
		/// <param name="dataSource">Data source.</param>
		/// <param name="type">Sandbox type.</param>
		ISandbox CreateSandbox(IList<Guid> parents, Guid schema, IDataSource dataSource, SandboxType type);

		/// <summary>
		/// Sets the sandbox with the specified GUID as tip sandbox for the specified identification (MALDI ImageSource or Analysis file name).
		/// </summary>
		/// <param name="identification">MALDI ImageSource or Analysis file name.</param>
		/// <param name="sandboxGuid">Sandbox GUID of the sandbox to be set as tip sandbox.</param>
		void SetTipSandbox(string identification, Guid sandboxGuid);

		/// <summary>
		/// Checks if a TipSandbox is registered for the given ID (MALDI imaging).
		/// </summary>
		bool HasTipSandbox(string identification);

		/// <summary>
		/// Returns the tip sandbox registered for the given ID (MALDI imaging).
		/// </summary>
		Guid GetTipSandbox(string identification);

		/// <summary>
		/// Gets all tip sandboxes from storage unit (used by Analysis Data Explorer/Image Data Explorer).
		/// </summary>
		/// <returns>Dictionary of all availabe tip sandboxes (with as IDs the identification).</returns>
		IDictionary<string, Guid> RetrieveAllTipSandboxes();
    }
}
