/*
 * Creates ProfileSpectrumDouble objects for IDtoFactory, either through the parameterless
 * constructor or from a SerializationInfo with a default StreamingContext; dtoGuid is not read.
 */
namespace BellaVia.Data.Transfer.ObjectModel.Factories
{
	/// <summary>
	/// Summary description for ProfileSpectrumDoubleFactory.
	/// </summary>
	public class ProfileSpectrumDoubleFactory : IDtoFactory
	{
		public DtoBase Create(System.Guid dtoGuid, System.Runtime.Serialization.SerializationInfo info)
		{
			return new ProfileSpectrumDouble(info, default(System.Runtime.Serialization.StreamingContext));
		}

		public DtoBase Create(System.Guid dtoGuid)
		{
			return new ProfileSpectrumDouble();
		}
	}
}
