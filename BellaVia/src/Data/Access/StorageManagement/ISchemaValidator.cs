using System.Collections.Generic;

namespace BellaVia.Data.Access.StorageManagement
{
	/// <summary>
	/// Validator for Metadata (Gets called in IParameterDefinition.RegisterParameter()).
	/// </summary>
	public interface ISchemaValidator
	{
		/// <summary>
		/// Checks if the specified parameter is a valid parameter of the type int.
		/// </summary>
		void ValidateParameterInts(ICollection<long> ids);
		/// <summary>
		/// Checks if the specified parameter is a valid parameter of the type double.
		/// </summary>
		void ValidateParameterDoubles(ICollection<long> ids);
		/// <summary>
		/// Checks if the specified parameter is a valid parameter of the type string.
		/// </summary>
		void ValidateParameterStrings(ICollection<long> ids);
		/// <summary>
		/// Checks if the specified parameter is a valid parameter of the type Blob.
		/// </summary>
		void ValidateParameterBlobs(ICollection<long> ids);
	}

	/// <summary>
	/// Factory to create a ISchemaValidator.
	/// </summary>
	public interface ISchemaValidatorFactory
	{
		/// <summary>
		/// Creates the validator.
		/// </summary>
		ISchemaValidator Create();
	}
}
