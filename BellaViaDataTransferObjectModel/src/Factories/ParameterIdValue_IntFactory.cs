/*
 * Builds ParameterIdValue_Int objects for IDtoFactory, through either the parameterless
 * constructor or the SerializationInfo one; the dtoGuid argument is not consulted.
 */
namespace BellaVia.Data.Transfer.ObjectModel.Factories {
    using System;
    using System.Runtime.Serialization;
    using BellaVia.Data.Transfer.ObjectModel;
    
    
    public class ParameterIdValue_IntFactory : IDtoFactory {
        
        /// <summary>
        /// The StreamingContext is a fresh default value because this overload receives none.
        /// </summary>
        public DtoBase Create(System.Guid dtoGuid, System.Runtime.Serialization.SerializationInfo info) {
            return new ParameterIdValue_Int(info, new System.Runtime.Serialization.StreamingContext());
        }
        
        public DtoBase Create(System.Guid dtoGuid) {
            return new ParameterIdValue_Int();
        }
    }
}
