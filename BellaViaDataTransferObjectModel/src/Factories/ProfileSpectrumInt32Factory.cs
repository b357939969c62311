/*
 * Creates ProfileSpectrumInt32 objects for IDtoFactory, either through the parameterless
 * constructor or from a SerializationInfo with a default StreamingContext; dtoGuid is ignored.
 */
namespace BellaVia.Data.Transfer.ObjectModel.Factories
{
	/// <summary>
	/// Summary description for ProfileSpectrumInt32Factory.
	/// </summary>
	public class ProfileSpectrumInt32Factory : IDtoFactory
	{
		public DtoBase Create(System.Guid dtoGuid, System.Runtime.Serialization.SerializationInfo info)
		{
			return new ProfileSpectrumInt32(info, default(System.Runtime.Serialization.StreamingContext));
		}

		public DtoBase Create(System.Guid dtoGuid)
		{
			return new ProfileSpectrumInt32();
		}
	}
}
