using System;
using System.Runtime.Serialization;


namespace BellaVia.Data.Transfer.ObjectModel.Factories { 
	/// <summary>
	/// A factory which creates an instance of a <see cref="SpectrumSourceDeclaration"/>.
	/// </summary>
	public class SpectrumSourceDeclarationFactory : IDtoFactory {
		/// <summary>
		/// Creates an instance of type <see cref="BellaVia.Data.Transfer.ObjectModel.SpectrumSourceDeclaration"/>.
		/// </summary>
		/// <param name="dtoGuid">the <see cref="Guid"/> of the entity's type.</param>
		/// <param name="info">The <see cref="SerializationInfo"/> that contains the properties of the entity to create.</param>
		/// <returns>The newly created entity</returns>
		public DtoBase Create(Guid dtoGuid, SerializationInfo info) {
			// The type Guid is not checked here; the caller is expected to pick this factory only
			// for the SpectrumSourceDeclaration type Guid. A default StreamingContext is passed
			// because no context is available at this point.
			return new SpectrumSourceDeclaration(info, new StreamingContext());
		}


		/// <summary>
		/// Creates an instance of type <see cref="BellaVia.Data.Transfer.ObjectModel.SpectrumSourceDeclaration"/>
		/// </summary>
		/// <param name="dtoGuid">the <see cref="Guid"/> of the entity's type.</param>
		/// <returns>The newly created entity</returns>
		public DtoBase Create(Guid dtoGuid) {
			// Returns an empty entity with every field at its default, ready to be filled through
			// its properties.
			return new SpectrumSourceDeclaration();
		}
	}
} // BellaVia.Data.Transfer.ObjectModel.Factories
