using System;
using System.Runtime.Serialization;

namespace BellaVia.Data.Transfer.ObjectModel.Factories
{
    /// <summary>
    /// Creates a new instance of HardwareSetup
    /// </summary>
    public class HardwareSetupFactory : IDtoFactory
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
            // A default StreamingContext is supplied because the factory API has no context to
            // pass on.
            return new HardwareSetup(info, new StreamingContext());
        }

        /// <summary>
        /// The standard constructor.
        /// </summary>
        /// <param name="dtoGuid">The DTO GUID.</param>
        /// <returns>Returns a new HardwareSetup with no setup.</returns>
        public DtoBase Create(Guid dtoGuid)
        {
            // The dtoGuid argument is not used; DtoFactory has already routed the call by GUID.
            return new HardwareSetup();
        }

        #endregion
    }
}
