using System;
using System.Runtime.Serialization;
using BellaVia.Data.Transfer;
using BellaVia.Data.Transfer.ObjectModel;

namespace BellaVia.Data.Transfer.ObjectModel.Factories
{
	/// <summary>
	/// Summary description for TransformatorLIFTBaseFactory.
	/// </summary>
	public class TransformatorLIFTBaseFactory : IDtoFactory
	{
		#region Implementation of IDtoFactory
		/// <summary>
		/// Creates an instance of a 'TransformatorLIFTBase' object
		/// </summary>
		/// <param name="dtoGuid">Type guid of the DTO to instantiate</param>
		/// <param name="info">Serialization info</param>
		/// <returns></returns>
		public DtoBase Create (Guid dtoGuid, SerializationInfo info)
		{
			// The context is always a fresh, empty StreamingContext. The type guid is ignored, so
			// this factory builds a TransformatorLIFTBase whatever guid is passed.
			return new TransformatorLIFTBase(info, new StreamingContext());	
		}
		
		/// <summary>
		/// Creates a new instance of a 'TransformatorLIFTBase'
		/// </summary>
		/// <param name="dtoGuid">Type guid of the DTO to instantiate</param>
		/// <returns></returns>
		public DtoBase Create (Guid dtoGuid)
		{
			// Returns an empty instance whose fields keep their default values until they are
			// assigned.
			return new TransformatorLIFTBase();
		}
	
		#endregion
	}
}
