/*
 * Builds MsPeakPropertyPool instances for IDtoFactory callers, either empty or filled from
 * serialized name-value entries; neither overload reads the dtoGuid argument.
 */
namespace BellaVia.Data.Transfer.ObjectModel.Factories {
    using System;
    using System.Runtime.Serialization;
    using BellaVia.Data.Transfer.ObjectModel;
    
    
    public class MsPeakPropertyPoolFactory : IDtoFactory {
        
        /// <summary>
        /// Passes a default StreamingContext, which the MsPeakPropertyPool constructor never reads.
        /// </summary>
        public DtoBase Create(System.Guid dtoGuid, System.Runtime.Serialization.SerializationInfo info) {
            return new MsPeakPropertyPool(info, new System.Runtime.Serialization.StreamingContext());
        }
        
        public DtoBase Create(System.Guid dtoGuid) {
            return new MsPeakPropertyPool();
        }
    }
}
