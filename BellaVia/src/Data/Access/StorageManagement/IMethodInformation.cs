using System;

namespace BellaVia.Data.Access.StorageManagement
{
	/// <summary>
	/// Identifies (and describes) a Method.
	/// </summary>
	public interface IMethodInformation
	{
		/// <summary>
		/// Name of Method.
		/// </summary>
		string Name { get; set; }
		/// <summary>
		/// Commentary (optional).
		/// </summary>
		string Comment { get; set; }
		/// <summary>
		/// GUID.
		/// </summary>
		Guid MethodGuid { get; set; }
	}


	/// <summary>
	/// Creates a IMethodInformation object.
	/// </summary>
	public interface IMethodInformationFactory
	{
		/// <summary>
		/// Creates a IMethodInformation object.
		/// </summary>
		IMethodInformation Create();
	}

	/// <summary>
	/// Factory to create IMethodInformation object factories.
	/// </summary>
	public interface IMethodInformationFactoryFactory
	{
		/// <summary>
		/// Creates a IMethodInformation object factory.
		/// </summary>
		IMethodInformationFactory Create();
	}
}
