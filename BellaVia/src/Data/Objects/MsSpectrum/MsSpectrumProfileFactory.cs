using BellaVia.Data.Transfer;

namespace BellaVia.Data.Objects.MsSpectrum
{
	/// <summary>
	/// Creates Ms Spectrum Profile objects from Dto.
	/// </summary>
	public class MsSpectrumProfileFactory : IDtoDeserializer
	{
		#region IDtoDeserializer Members

		/// <summary>
		/// Creates Ms Spectrum Profile object from a Ms Spectrum Profile Dto.
		/// </summary>
		/// <param name="dto">Ms Spectrum Profile Dto has to be passed.</param>
		/// <returns></returns>
		public object Create(DtoBase dto)
		{
			// Profile does have to be transformed at dto level
			// so do not try transformation here.
			return new MsSpectrumProfile(dto);
		}

		#endregion
	}
}
