using System;
using System.Collections.Generic;

namespace BellaVia.Data.Access.StorageManagement
{
	/// <summary>
	/// Methods are addressed by the GUID carried in IMethodInformation.MethodGuid. OpenForRead and
	/// OpenForWrite choose the access mode per call.
	/// </summary>
	public interface IMethodHandling
	{
		/// <summary>
		/// Returns a list of all methods currently registered together with their GUIDs.
		/// </summary>
		IList<IMethodInformation> GetAllMethods();
		/// <summary>
		/// Registering a new method.
		/// </summary>
		IMethod RegisterNewMethod(IMethodInformation methodInformation);
		/// <summary>
		/// Opens a read-only method.
		/// </summary>
		IMethod OpenForRead(Guid guid);
		/// <summary>
		/// Opens a method for writing/modifying.
		/// </summary>
		IMethod OpenForWrite(Guid guid);

		/// <summary>
		/// Checks if Method with GUID is present.
		/// </summary>
		bool HasMethod(Guid guid);
	}
}
