/*
 * Creates ParameterIdValue_String objects for IDtoFactory, either with the parameterless
 * constructor or from a SerializationInfo with a default StreamingContext; dtoGuid goes unused.
 */
namespace BellaVia.Data.Transfer.ObjectModel.Factories
{
	/// <summary>
	/// Summary description for ParameterIdValue_StringFactory.
	/// </summary>
	public class ParameterIdValue_StringFactory : IDtoFactory
	{
		public DtoBase Create(System.Guid dtoGuid, System.Runtime.Serialization.SerializationInfo info)
		{
			return new ParameterIdValue_String(info, default(System.Runtime.Serialization.StreamingContext));
		}

		public DtoBase Create(System.Guid dtoGuid)
		{
			return new ParameterIdValue_String();
		}
	}
}
