using System;
using System.Runtime.Serialization;
using BellaVia.Data.Transfer;
using BellaVia.Data.Transfer.ObjectModel;

namespace BellaVia.Data.Transfer.ObjectModel.Factories
{
	/// <summary>
	/// Summary description for TransformatorPolynomialFactory.
	/// </summary>
	public class TransformatorPolynomialFactory : IDtoFactory
	{
		#region Implementation of IDtoFactory
		/// <summary>
		/// Creates an instance of a 'TransformatorPolynomial' object
		/// </summary>
		/// <param name="dtoGuid">Type guid of the DTO to instantiate</param>
		/// <param name="info">Serialization info</param>
		/// <returns></returns>
		public DtoBase Create (Guid dtoGuid, SerializationInfo info)
		{
			// The context is always a fresh, empty StreamingContext, and the guid argument is
			// ignored.
			return new TransformatorPolynomial(info, new StreamingContext());	
		}
		
		/// <summary>
		/// Creates a new instance of a 'TransformatorPolynomial'
		/// </summary>
		/// <param name="dtoGuid">Type guid of the DTO to instantiate</param>
		/// <returns></returns>
		public DtoBase Create (Guid dtoGuid)
		{
			// Returns an empty instance whose Coeffs is null and whose numeric fields are 0.
			return new TransformatorPolynomial();
		}
	
		#endregion
	}
}
