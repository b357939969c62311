/*
 * Creates ProfileSpectrumInt64 objects for IDtoFactory, either with the parameterless constructor
 * or from a SerializationInfo with a default StreamingContext; neither method reads dtoGuid.
 */
namespace BellaVia.Data.Transfer.ObjectModel.Factories
{
	/// <summary>
	/// Summary description for ProfileSpectrumInt64Factory.
	/// </summary>
	public class ProfileSpectrumInt64Factory : IDtoFactory
	{
		public DtoBase Create(System.Guid dtoGuid, System.Runtime.Serialization.SerializationInfo info)
		{
			return new ProfileSpectrumInt64(info, default(System.Runtime.Serialization.StreamingContext));
		}

		public DtoBase Create(System.Guid dtoGuid)
		{
			return new ProfileSpectrumInt64();
		}
	}
}
