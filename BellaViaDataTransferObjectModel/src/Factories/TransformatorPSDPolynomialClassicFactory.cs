using System;
using System.Runtime.Serialization;
using BellaVia.Data.Transfer;
using BellaVia.Data.Transfer.ObjectModel;

namespace BellaVia.Data.Transfer.ObjectModel.Factories
{
	/// <summary>
	/// Summary description for TransformatorPSDPolynomialClassicFactory.
	/// </summary>
	public class TransformatorPSDPolynomialClassicFactory : IDtoFactory
	{
		#region Implementation of IDtoFactory
		/// <summary>
		/// Creates an instance of a 'TransformatorPSDPolynomialClassic' object
		/// </summary>
		/// <param name="dtoGuid">Type guid of the DTO to instantiate</param>
		/// <param name="info">Serialization info</param>
		/// <returns></returns>
		public DtoBase Create (Guid dtoGuid, SerializationInfo info)
		{
			// The context is always a fresh, empty StreamingContext. The guid argument is ignored,
			// so this factory always produces a TransformatorPSDPolynomialClassic.
			return new TransformatorPSDPolynomialClassic(info, new StreamingContext());	
		}
		
		/// <summary>
		/// Creates a new instance of a 'TransformatorPSDPolynomialClassic'
		/// </summary>
		/// <param name="dtoGuid">Type guid of the DTO to instantiate</param>
		/// <returns></returns>
		public DtoBase Create (Guid dtoGuid)
		{
			// Returns an empty instance with default field values.
			return new TransformatorPSDPolynomialClassic();
		}
	
		#endregion
	}
}
