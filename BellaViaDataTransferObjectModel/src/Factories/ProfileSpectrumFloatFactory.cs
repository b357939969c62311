/*
 * Creates ProfileSpectrumFloat objects for IDtoFactory, either with the parameterless constructor
 * or from a SerializationInfo with a default StreamingContext; dtoGuid goes unused.
 */
namespace BellaVia.Data.Transfer.ObjectModel.Factories
{
	/// <summary>
	/// Summary description for ProfileSpectrumFloatFactory.
	/// </summary>
	public class ProfileSpectrumFloatFactory : IDtoFactory
	{
		public DtoBase Create(System.Guid dtoGuid, System.Runtime.Serialization.SerializationInfo info)
		{
			return new ProfileSpectrumFloat(info, default(System.Runtime.Serialization.StreamingContext));
		}

		public DtoBase Create(System.Guid dtoGuid)
		{
			return new ProfileSpectrumFloat();
		}
	}
}
