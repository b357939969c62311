using System;
using System.Runtime.Serialization;


namespace BellaVia.Data.Transfer.ObjectModel.Factories { 
	/// <summary>
	/// A factory which creates an instance of a <see cref="TestO22"/>.
	/// </summary>
	public class TestO22Factory : IDtoFactory {
		/// <summary>
		/// Creates an instance of type <see cref="BellaVia.Data.Transfer.ObjectModel.TestO22"/>.
		/// </summary>
		/// <param name="dtoGuid">the <see cref="Guid"/> of the entity's type.</param>
		/// <param name="info">The <see cref="SerializationInfo"/> that contains the properties of the entity to create.</param>
		/// <returns>The newly created entity</returns>
		public DtoBase Create(Guid dtoGuid, SerializationInfo info) {
			// Does not check dtoGuid before building a TestO22.
			return new TestO22(info, new StreamingContext());
		}


		/// <summary>
		/// Creates an instance of type <see cref="BellaVia.Data.Transfer.ObjectModel.TestO22"/>
		/// </summary>
		/// <param name="dtoGuid">the <see cref="Guid"/> of the entity's type.</param>
		/// <returns>The newly created entity</returns>
		public DtoBase Create(Guid dtoGuid) {
			// Both values start at 0.
			return new TestO22();
		}
	}
} // BellaVia.Data.Transfer.ObjectModel.Factories
