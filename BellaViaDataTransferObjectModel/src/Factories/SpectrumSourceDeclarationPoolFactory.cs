using System;
using System.Runtime.Serialization;


namespace BellaVia.Data.Transfer.ObjectModel.Factories { 
	/// <summary>
	/// A factory which creates an instance of a <see cref="SpectrumSourceDeclarationPool"/>.
	/// </summary>
	public class SpectrumSourceDeclarationPoolFactory : IDtoFactory {
		/// <summary>
		/// Creates an instance of type <see cref="BellaVia.Data.Transfer.ObjectModel.SpectrumSourceDeclarationPool"/>.
		/// </summary>
		/// <param name="dtoGuid">the <see cref="Guid"/> of the entity's type.</param>
		/// <param name="info">The <see cref="SerializationInfo"/> that contains the properties of the entity to create.</param>
		/// <returns>The newly created entity</returns>
		public DtoBase Create(Guid dtoGuid, SerializationInfo info) {
			// Does not compare dtoGuid; callers must route only the pool's type Guid here.
			return new SpectrumSourceDeclarationPool(info, new StreamingContext());
		}


		/// <summary>
		/// Creates an instance of type <see cref="BellaVia.Data.Transfer.ObjectModel.SpectrumSourceDeclarationPool"/>
		/// </summary>
		/// <param name="dtoGuid">the <see cref="Guid"/> of the entity's type.</param>
		/// <returns>The newly created entity</returns>
		public DtoBase Create(Guid dtoGuid) {
			// Both arrays start as null rather than empty.
			return new SpectrumSourceDeclarationPool();
		}
	}
} // BellaVia.Data.Transfer.ObjectModel.Factories
