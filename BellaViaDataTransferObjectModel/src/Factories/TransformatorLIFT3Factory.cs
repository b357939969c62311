using System;
using System.Runtime.Serialization;
using BellaVia.Data.Transfer;
using BellaVia.Data.Transfer.ObjectModel;

namespace BellaVia.Data.Transfer.ObjectModel.Factories
{
	/// <summary>
	/// Summary description for TransformatorLIFT3Factory.
	/// </summary>
	public class TransformatorLIFT3Factory : IDtoFactory
	{
		#region Implementation of IDtoFactory
		/// <summary>
		/// Creates an instance of a 'TransformatorLIFT3' object
		/// </summary>
		/// <param name="dtoGuid">Type guid of the DTO to instantiate</param>
		/// <param name="info">Serialization info</param>
		/// <returns></returns>
		public DtoBase Create (Guid dtoGuid, SerializationInfo info)
		{
			// The context passed to the constructor is always a fresh, empty StreamingContext, so
			// the constructor must not depend on its state. The type guid is not checked here.
			return new TransformatorLIFT3(info, new StreamingContext());	
		}
		
		/// <summary>
		/// Creates a new instance of a 'TransformatorLIFT3'
		/// </summary>
		/// <param name="dtoGuid">Type guid of the DTO to instantiate</param>
		/// <returns></returns>
		public DtoBase Create (Guid dtoGuid)
		{
			// Returns an empty instance whose fields keep their default values until they are set.
			return new TransformatorLIFT3();
		}
	
		#endregion
	}
}
