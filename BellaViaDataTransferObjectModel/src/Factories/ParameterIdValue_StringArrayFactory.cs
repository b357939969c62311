/*
 * Creates ParameterIdValue_StringArray objects, either empty with a zero key and null array or
 * rebuilt from a SerializationInfo with a default StreamingContext; dtoGuid is ignored.
 */
namespace BellaVia.Data.Transfer.ObjectModel.Factories
{
	/// <summary>
	/// Summary description for ParameterIdValue_StringArrayFactory.
	/// </summary>
	public class ParameterIdValue_StringArrayFactory : IDtoFactory
	{
		public DtoBase Create(System.Guid dtoGuid, System.Runtime.Serialization.SerializationInfo info)
		{
			return new ParameterIdValue_StringArray(info, default(System.Runtime.Serialization.StreamingContext));
		}

		public DtoBase Create(System.Guid dtoGuid)
		{
			return new ParameterIdValue_StringArray();
		}
	}
}
