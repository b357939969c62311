using BellaVia.Data.Transfer;
using BellaVia.Data.Transfer.ObjectModel;

namespace BellaVia.Data.Objects.MsSpectrum
{
	/// <summary>
	/// Create Parameter Definition List objects from parameter definition list Dto.
	/// </summary>
	public class ParameterDefinitionListFactory : IDtoDeserializer
	{
		#region IDtoDeserializer Members

		/// <summary>
		/// Create Parameter Definition List object from parameter definition list Dto.
		/// </summary>
		/// <param name="dto">Parameter definition list Dto.</param>
		/// <returns></returns>
		public object Create(DtoBase dto)
		{
			// A DTO of the wrong type becomes null here, and the constructor then rejects it.
			return new ParameterDefinitionList(dto as VariableDeclarationPool);
		}
		#endregion
	}
}
