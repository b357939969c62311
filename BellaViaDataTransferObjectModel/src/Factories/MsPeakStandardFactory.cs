/*
 * Supplies MsPeakStandard instances to IDtoFactory consumers, either new and empty or rebuilt from
 * a SerializationInfo; neither method uses the dtoGuid parameter.
 */
namespace BellaVia.Data.Transfer.ObjectModel.Factories {
    using System;
    using System.Runtime.Serialization;
    using BellaVia.Data.Transfer.ObjectModel;
    
    
    public class MsPeakStandardFactory : IDtoFactory {
        
        /// <summary>
        /// Supplies a default StreamingContext since this overload receives none.
        /// </summary>
        public DtoBase Create(System.Guid dtoGuid, System.Runtime.Serialization.SerializationInfo info) {
            return new MsPeakStandard(info, new System.Runtime.Serialization.StreamingContext());
        }
        
        public DtoBase Create(System.Guid dtoGuid) {
            return new MsPeakStandard();
        }
    }
}
