using System;
using System.Runtime.Serialization;

namespace BellaVia.Data.Transfer.ObjectModel.Factories
{
    /// <summary>
    /// Creates a new instance of ExtensionEntry
    /// </summary>
    public class ExtensionEntryFactory : IDtoFactory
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
            // A default StreamingContext is passed because the factory API has no context to
            // forward.
            return new ExtensionEntry(info, new StreamingContext());
        }

        /// <summary>
        /// The standard constructor.
        /// </summary>
        /// <param name="dtoGuid">The DTO GUID.</param>
        /// <returns>Returns a new ExtensionEntry with no setup.</returns>
        public DtoBase Create(Guid dtoGuid)
        {
            // The result has Guid.Empty as its key and null extension data.
            return new ExtensionEntry();
        }

        #endregion
    }
}
