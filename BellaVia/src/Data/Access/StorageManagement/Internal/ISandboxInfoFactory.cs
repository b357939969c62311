using System;
using System.Collections.Generic;

namespace BellaVia.Data.Access.StorageManagement.Internal
{
	/// <summary>
	/// Defines a factory for ISandboxInfo objects.
	/// </summary>
	public interface ISandboxInfoFactory
	{
		/// <summary>
		/// Creates a new SandboxInfo object of a given metadata, schema and datasource.
		/// </summary>
		/// <param name="sandboxGuid">Sandbox guid.</param>
		/// <param name="parents">List of parent sandboxes. Can be empty if the sandbox is topmost.</param>
		/// <param name="hasCheckpoint">true if sandbox has checkpoint, false otherwise.</param>
		/// <param name="metadata">Sandbox metadata.</param>
		/// <param name="schema">Object schema.</param>
		/// <param name="dataSource">Datasource.</param>
		/// <param name="type">Sandbox type.</param>
		/// <returns>SandboxInfo object for specified arguments.</returns>
		ISandboxInfo Create(Guid sandboxGuid, IList<Guid> parents, bool hasCheckpoint, IMetadata metadata, ISchemaBase schema, IDataSource dataSource, SandboxType type);
	}
}
