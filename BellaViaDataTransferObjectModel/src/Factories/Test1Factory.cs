using System;
using System.Runtime.Serialization;


namespace BellaVia.Data.Transfer.ObjectModel.Factories { 
	/// <summary>
	/// A factory which creates an instance of a <see cref="Test1"/>.
	/// </summary>
	public class Test1Factory : IDtoFactory {
		/// <summary>
		/// Creates an instance of type <see cref="BellaVia.Data.Transfer.ObjectModel.Test1"/>.
		/// </summary>
		/// <param name="dtoGuid">the <see cref="Guid"/> of the entity's type.</param>
		/// <param name="info">The <see cref="SerializationInfo"/> that contains the properties of the entity to create.</param>
		/// <returns>The newly created entity</returns>
		public DtoBase Create(Guid dtoGuid, SerializationInfo info) {
			// Does not check dtoGuid before building a Test1 from the serialized entries.
			return new Test1(info, new StreamingContext());
		}


		/// <summary>
		/// Creates an instance of type <see cref="BellaVia.Data.Transfer.ObjectModel.Test1"/>
		/// </summary>
		/// <param name="dtoGuid">the <see cref="Guid"/> of the entity's type.</param>
		/// <returns>The newly created entity</returns>
		public DtoBase Create(Guid dtoGuid) {
			// All fields start at their defaults.
			return new Test1();
		}
	}
} // BellaVia.Data.Transfer.ObjectModel.Factories
