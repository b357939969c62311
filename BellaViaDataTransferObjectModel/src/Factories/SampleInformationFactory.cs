/*
 * Creates SampleInformation objects for IDtoFactory, either with the parameterless constructor or
 * from a SerializationInfo with a default StreamingContext; dtoGuid is ignored.
 */
namespace BellaVia.Data.Transfer.ObjectModel.Factories
{
	/// <summary>
	/// Summary description for SampleInformationFactory.
	/// </summary>
	public class SampleInformationFactory : IDtoFactory
	{
		public DtoBase Create(System.Guid dtoGuid, System.Runtime.Serialization.SerializationInfo info)
		{
			return new SampleInformation(info, default(System.Runtime.Serialization.StreamingContext));
		}

		public DtoBase Create(System.Guid dtoGuid)
		{
			return new SampleInformation();
		}
	}
}
