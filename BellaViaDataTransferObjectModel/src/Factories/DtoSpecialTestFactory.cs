using System;
using System.Runtime.Serialization;

namespace BellaVia.Data.Transfer.ObjectModel.Factories
{
    /// <summary>
    /// Creates a new instance of DtoSpecialTest
    /// </summary>
    public class DtoSpecialTestFactory : IDtoFactory
    {
        #region IDtoFactory members

        /// <summary>
        /// Constructor that takes serializazition information.
        /// </summary>
        /// <param name="info">Serialization information.</param>
        /// <param name="dtoGuid">The DTO GUID.</param>
        /// <returns>An empty DTO that is being deserialized.</returns>
        public DtoBase Create(Guid dtoGuid, SerializationInfo info)
        {
            // A default StreamingContext is passed because the factory API does not supply one;
            // the constructor ignores it.
            return new DtoSpecialTest(info, new StreamingContext());
        }

        /// <summary>
        /// The standard constructor.
        /// </summary>
        /// <param name="dtoGuid">The DTO GUID.</param>
        /// <returns>Returns a new DtoSpecialTest with no setup.</returns>
        public DtoBase Create(Guid dtoGuid)
        {
            // All fields keep their defaults: 0, null array, null nullables.
            return new DtoSpecialTest();
        }

        #endregion
    }
}
