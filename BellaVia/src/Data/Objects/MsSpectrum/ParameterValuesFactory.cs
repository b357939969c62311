using BellaVia.Data.Transfer;
using BellaVia.Data.Transfer.ObjectModel;

namespace BellaVia.Data.Objects.MsSpectrum
{
	/// <summary>
	/// Create Parameter values objects from parameter values Dto.
	/// </summary>
	public class ParameterValuesFactory : IDtoDeserializer
	{
		#region IDtoDeserializer Members

		/// <summary>
		/// Create Parameter values object from parameter values Dto.
		/// </summary>
		/// <param name="dto">Parameter values Dto.</param>
		/// <returns></returns>
		public object Create(DtoBase dto)
		{
			// A mismatched DTO turns into null, so the ParameterValues constructor raises
			// ArgumentException.
			return new ParameterValues(dto as ParameterIdValuePool);
		}
		#endregion
	}
}
