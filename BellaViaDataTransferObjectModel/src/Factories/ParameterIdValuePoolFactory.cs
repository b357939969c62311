/*
 * Creates ParameterIdValuePool objects for IDtoFactory, either empty or rebuilt from a
 * SerializationInfo with a default StreamingContext; the dtoGuid argument is not used by either
 * method.
 */
namespace BellaVia.Data.Transfer.ObjectModel.Factories
{
	/// <summary>
	/// Summary description for ParameterIdValuePoolFactory.
	/// </summary>
	public class ParameterIdValuePoolFactory : IDtoFactory
	{
		public DtoBase Create(System.Guid dtoGuid, System.Runtime.Serialization.SerializationInfo info)
		{
			return new ParameterIdValuePool(info, default(System.Runtime.Serialization.StreamingContext));
		}

		public DtoBase Create(System.Guid dtoGuid)
		{
			return new ParameterIdValuePool();
		}
	}
}
