using System;
using System.Runtime.Serialization;
using BellaVia.Data.Transfer;
using BellaVia.Data.Transfer.ObjectModel;

namespace BellaVia.Data.Transfer.ObjectModel.Factories
{
	/// <summary>
	/// Summary description for TransformatorTempCorrTOF2Factory.
	/// </summary>
	public class TransformatorTempCorrTOF2Factory : IDtoFactory
	{
		#region Implementation of IDtoFactory
		/// <summary>
		/// Creates an instance of a 'TransformatorTempCorrTOF2' object
		/// </summary>
		/// <param name="dtoGuid">Type guid of the DTO to instantiate</param>
		/// <param name="info">Serialization info</param>
		/// <returns></returns>
		public DtoBase Create (Guid dtoGuid, SerializationInfo info)
		{
			// The context is always a fresh, empty StreamingContext, and the guid argument is
			// ignored.
			return new TransformatorTempCorrTOF2(info, new StreamingContext());	
		}
		
		/// <summary>
		/// Creates a new instance of a 'TransformatorTempCorrTOF2'
		/// </summary>
		/// <param name="dtoGuid">Type guid of the DTO to instantiate</param>
		/// <returns></returns>
		public DtoBase Create (Guid dtoGuid)
		{
			// Returns an empty instance with a null array and a null nested object.
			return new TransformatorTempCorrTOF2();
		}
	
		#endregion
	}
}
