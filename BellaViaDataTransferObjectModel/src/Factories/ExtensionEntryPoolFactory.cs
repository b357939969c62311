using System;
using System.Runtime.Serialization;

namespace BellaVia.Data.Transfer.ObjectModel.Factories
{
    /// <summary>
    /// Creates a new instance of ExtensionEntryPool
    /// </summary>
    public class ExtensionEntryPoolFactory : IDtoFactory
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
            // A default StreamingContext is supplied; the dtoGuid argument is not used.
            return new ExtensionEntryPool(info, new StreamingContext());
        }

        /// <summary>
        /// The standard constructor.
        /// </summary>
        /// <param name="dtoGuid">The DTO GUID.</param>
        /// <returns>Returns a new ExtensionEntryPool with no setup.</returns>
        public DtoBase Create(Guid dtoGuid)
        {
            // Returns the pool built by its parameterless constructor; the GUID argument is
            // ignored.
            return new ExtensionEntryPool();
        }

        #endregion
    }
}
