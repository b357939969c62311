/*
 * Creates ProfileSpectrumUInt32 objects for IDtoFactory, either through the parameterless
 * constructor or from a SerializationInfo with a default StreamingContext; dtoGuid is not used.
 */
namespace BellaVia.Data.Transfer.ObjectModel.Factories
{
	/// <summary>
	/// Summary description for ProfileSpectrumUInt32Factory.
	/// </summary>
	public class ProfileSpectrumUInt32Factory : IDtoFactory
	{
		public DtoBase Create(System.Guid dtoGuid, System.Runtime.Serialization.SerializationInfo info)
		{
			return new ProfileSpectrumUInt32(info, default(System.Runtime.Serialization.StreamingContext));
		}

		public DtoBase Create(System.Guid dtoGuid)
		{
			return new ProfileSpectrumUInt32();
		}
	}
}
