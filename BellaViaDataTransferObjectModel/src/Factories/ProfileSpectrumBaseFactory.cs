/*
 * Creates ProfileSpectrumBase objects for IDtoFactory, either through the parameterless
 * constructor or from a SerializationInfo with a default StreamingContext; neither method reads
 * dtoGuid.
 */
namespace BellaVia.Data.Transfer.ObjectModel.Factories
{
	/// <summary>
	/// Summary description for ProfileSpectrumBaseFactory.
	/// </summary>
	public class ProfileSpectrumBaseFactory : IDtoFactory
	{
		public DtoBase Create(System.Guid dtoGuid, System.Runtime.Serialization.SerializationInfo info)
		{
			return new ProfileSpectrumBase(info, default(System.Runtime.Serialization.StreamingContext));
		}

		public DtoBase Create(System.Guid dtoGuid)
		{
			return new ProfileSpectrumBase();
		}
	}
}
