using System.Collections.Generic;

namespace BellaVia.Data.Access.StorageManagement
{
	/// <summary>
	/// Represents a module in a method.
	/// </summary>
	public interface IModule
	{
		/// <summary>
		/// Identification.
		/// </summary>
		IModuleInformation Info { get; set; }

		/// <summary>
		/// Returns a list of all parts currently in the module.
		/// </summary>
		IList<string> GetAllParts();

		/// <summary>
		/// Adds a new part to the module.
		/// </summary>
		void AddPart(string name, IEnumerable<byte> bytes);

		/// <summary>
		/// Reads a part from the module.
		/// </summary>
		IEnumerable<byte> GetPart(string name);
	}
}
