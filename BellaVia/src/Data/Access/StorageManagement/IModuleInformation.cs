namespace BellaVia.Data.Access.StorageManagement
{
	/// <summary>
	/// Identifies (and describes) a Module.
	/// </summary>
	public interface IModuleInformation
	{
		/// <summary>
		/// Program of the Module.
		/// </summary>
		string Program { get; set; }
		/// <summary>
		/// Name of the Module.
		/// </summary>
		string Name { get; set; }
	}


	/// <summary>
	/// Creates a IModuleInformation object.
	/// </summary>
	public interface IModuleInformationFactory
	{
		/// <summary>
		/// Creates a IModuleInformation object.
		/// </summary>
		IModuleInformation Create();
	}

	/// <summary>
	/// Factory to create IModuleInformation object factories.
	/// </summary>
	public interface IModuleInformationFactoryFactory
	{
		/// <summary>
		/// Creates a IModuleInformation object factory.
		/// </summary>
		IModuleInformationFactory Create();
	}
}
