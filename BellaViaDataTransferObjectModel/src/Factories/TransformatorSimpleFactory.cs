using System;
using System.Runtime.Serialization;
using BellaVia.Data.Transfer;
using BellaVia.Data.Transfer.ObjectModel;

namespace BellaVia.Data.Transfer.ObjectModel.Factories
{
	/// <summary>
	/// Factory for creating instances of 'TransformatorSimple'
	/// </summary>
	public class TransformatorSimpleFactory : IDtoFactory
	{
		#region Implementation of IDtoFactory
		/// <summary>
		/// Creates an instance of a 'TransformatorSimple' object
		/// </summary>
		/// <param name="dtoGuid">Type guid of the DTO to instantiate</param>
		/// <param name="info">Serialization info</param>
		/// <returns></returns>
		public DtoBase Create (Guid dtoGuid, SerializationInfo info)
		{			
			// The context is always a fresh, empty StreamingContext. The guid argument is ignored,
			// so a subclass guid routed here still yields a plain TransformatorSimple.
			return new TransformatorSimple(info, new StreamingContext());
		}
		
		/// <summary>
		/// Creates a new instance of a 'TransformatorSimple'
		/// </summary>
		/// <param name="dtoGuid">Type guid of the DTO to instantiate</param>
		/// <returns></returns>
		public DtoBase Create (Guid dtoGuid)
		{
			// Returns an empty instance with default field values.
			return new TransformatorSimple();
		}
	
		#endregion
	}
}
