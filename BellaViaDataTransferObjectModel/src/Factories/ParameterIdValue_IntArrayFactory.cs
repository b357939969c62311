/*
 * Supplies ParameterIdValue_IntArray objects to IDtoFactory, either empty with key 0 and a null
 * array or rebuilt from serialized Key and Value entries; dtoGuid is ignored.
 */
namespace BellaVia.Data.Transfer.ObjectModel.Factories {
    using System;
    using System.Runtime.Serialization;
    using BellaVia.Data.Transfer.ObjectModel;
    
    
    public class ParameterIdValue_IntArrayFactory : IDtoFactory {
        
        /// <summary>
        /// A null info surfaces as ArgumentNullException from the constructor, and the default
        /// StreamingContext is never read.
        /// </summary>
        public DtoBase Create(System.Guid dtoGuid, System.Runtime.Serialization.SerializationInfo info) {
            return new ParameterIdValue_IntArray(info, new System.Runtime.Serialization.StreamingContext());
        }
        
        public DtoBase Create(System.Guid dtoGuid) {
            return new ParameterIdValue_IntArray();
        }
    }
}
