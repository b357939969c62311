using System;
using System.Runtime.Serialization;


namespace BellaVia.Data.Transfer.ObjectModel.Factories { 
	/// <summary>
	/// A factory which creates an instance of a <see cref="Test31"/>.
	/// </summary>
	public class Test31Factory : IDtoFactory {
		/// <summary>
		/// Creates an instance of type <see cref="BellaVia.Data.Transfer.ObjectModel.Test31"/>.
		/// </summary>
		/// <param name="dtoGuid">the <see cref="Guid"/> of the entity's type.</param>
		/// <param name="info">The <see cref="SerializationInfo"/> that contains the properties of the entity to create.</param>
		/// <returns>The newly created entity</returns>
		public DtoBase Create(Guid dtoGuid, SerializationInfo info) {
			// Does not check dtoGuid; Test31's constructor reads both its own entries and the base
			// Test3 entries.
			return new Test31(info, new StreamingContext());
		}


		/// <summary>
		/// Creates an instance of type <see cref="BellaVia.Data.Transfer.ObjectModel.Test31"/>
		/// </summary>
		/// <param name="dtoGuid">the <see cref="Guid"/> of the entity's type.</param>
		/// <returns>The newly created entity</returns>
		public DtoBase Create(Guid dtoGuid) {
			// Builds the default Test31 through Test3's parameterless constructor.
			return new Test31();
		}
	}
} // BellaVia.Data.Transfer.ObjectModel.Factories
