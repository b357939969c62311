using System.Linq;
using BellaVia.Data.Transfer;
using BellaVia.Data.Transfer.ObjectModel;

namespace BellaVia.Data.Objects.MsSpectrum
{
	/// <summary>
	/// Create Parameter Definition objects from parameter definition Dto.
	/// </summary>
	public class ParameterDefinitionFactory : IDtoDeserializer
	{
		#region IDtoDeserializer Members

		/// <summary>
		/// Create Parameter Definition object from parameter definition Dto.
		/// </summary>
		/// <param name="dto">Parameter definition Dto.</param>
		/// <returns></returns>
		public object Create(DtoBase dto)
		{
			// A DTO of the wrong type becomes null here, and the constructor then throws
			// ArgumentException.
			return new ParameterDefinition(dto as VariableDeclaration);
		}
		#endregion
	}
}
