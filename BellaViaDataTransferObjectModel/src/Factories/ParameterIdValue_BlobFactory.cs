/*
 * Creates ParameterIdValue_Blob objects for IDtoFactory, either empty (key 0, null bytes) or
 * restored from serialized Key and Value entries; dtoGuid is ignored.
 */
namespace BellaVia.Data.Transfer.ObjectModel.Factories {
    using System;
    using System.Runtime.Serialization;
    using BellaVia.Data.Transfer.ObjectModel;
    
    
    public class ParameterIdValue_BlobFactory : IDtoFactory {
        
        /// <summary>
        /// A null info makes the constructor throw ArgumentNullException; the default
        /// StreamingContext is never read.
        /// </summary>
        public DtoBase Create(System.Guid dtoGuid, System.Runtime.Serialization.SerializationInfo info) {
            return new ParameterIdValue_Blob(info, new System.Runtime.Serialization.StreamingContext());
        }
        
        public DtoBase Create(System.Guid dtoGuid) {
            return new ParameterIdValue_Blob();
        }
    }
}
