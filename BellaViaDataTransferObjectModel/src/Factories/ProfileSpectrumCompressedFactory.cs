/*
 * Creates ProfileSpectrumCompressed objects, either with null intensities, empty Guids and zero
 * points or rebuilt from a SerializationInfo with a default StreamingContext; dtoGuid is ignored.
 */
namespace BellaVia.Data.Transfer.ObjectModel.Factories
{
	/// <summary>
	/// Summary description for ProfileSpectrumCompressedFactory.
	/// </summary>
	public class ProfileSpectrumCompressedFactory : IDtoFactory
	{
		public DtoBase Create(System.Guid dtoGuid, System.Runtime.Serialization.SerializationInfo info)
		{
			return new ProfileSpectrumCompressed(info, default(System.Runtime.Serialization.StreamingContext));
		}

		public DtoBase Create(System.Guid dtoGuid)
		{
			return new ProfileSpectrumCompressed();
		}
	}
}
