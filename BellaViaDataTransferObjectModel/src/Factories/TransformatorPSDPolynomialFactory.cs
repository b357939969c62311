using System;
using System.Runtime.Serialization;
using BellaVia.Data.Transfer;
using BellaVia.Data.Transfer.ObjectModel;

namespace BellaVia.Data.Transfer.ObjectModel.Factories
{
	/// <summary>
	/// Summary description for TransformatorPSDPolynomialFactory.
	/// </summary>
	public class TransformatorPSDPolynomialFactory : IDtoFactory
	{
		#region Implementation of IDtoFactory
		/// <summary>
		/// Creates an instance of a 'TransformatorPSDPolynomial' object
		/// </summary>
		/// <param name="dtoGuid">Type guid of the DTO to instantiate</param>
		/// <param name="info">Serialization info</param>
		/// <returns></returns>
		public DtoBase Create (Guid dtoGuid, SerializationInfo info)
		{
			// The context is always a fresh, empty StreamingContext, and the guid argument is not
			// used.
			return new TransformatorPSDPolynomial(info, new StreamingContext());	
		}
		
		/// <summary>
		/// Creates a new instance of a 'TransformatorPSDPolynomial'
		/// </summary>
		/// <param name="dtoGuid">Type guid of the DTO to instantiate</param>
		/// <returns></returns>
		public DtoBase Create (Guid dtoGuid)
		{
			// Returns an instance whose five numeric fields are all 0.
			return new TransformatorPSDPolynomial();
		}
	
		#endregion
	}
}
