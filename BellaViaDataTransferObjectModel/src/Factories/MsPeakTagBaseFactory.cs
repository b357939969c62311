/*
 * Produces MsPeakTagBase objects for the IDtoFactory contract: one overload calls the
 * parameterless constructor, the other calls the SerializationInfo constructor, and both ignore
 * dtoGuid.
 */
namespace BellaVia.Data.Transfer.ObjectModel.Factories {
    using System;
    using System.Runtime.Serialization;
    using BellaVia.Data.Transfer.ObjectModel;
    
    
    public class MsPeakTagBaseFactory : IDtoFactory {
        
        /// <summary>
        /// The context is a default StreamingContext because none is passed in.
        /// </summary>
        public DtoBase Create(System.Guid dtoGuid, System.Runtime.Serialization.SerializationInfo info) {
            return new MsPeakTagBase(info, new System.Runtime.Serialization.StreamingContext());
        }
        
        public DtoBase Create(System.Guid dtoGuid) {
            return new MsPeakTagBase();
        }
    }
}
