using System.Collections.Generic;

namespace BellaVia.Data.Access.StorageManagement
{
	/// <summary>
	/// Current method.
	/// </summary>
	public interface IMethod
	{
		/// <summary>
		/// Identification.
		/// </summary>
		IMethodInformation Info { get; set; }
		
		/// <summary>
		/// Returns a list of all modules in the method.
		/// </summary>
		IList<IModuleInformation> GetAllModules();

		/// <summary>
		/// Returns true if a particular module is present.
		/// </summary>
		bool HasModule(string program);

		/// <summary>
		/// Open a particulr module.
		/// </summary>
		IModule OpenModule(string program);

		/// <summary>
		/// Add a particular module.
		/// </summary>
		IModule AddModule(IModuleInformation moduleInformation);
	}
}
