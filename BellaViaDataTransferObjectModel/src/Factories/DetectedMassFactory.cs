/*
 * Produces DetectedMass objects, either empty or filled from a SerializationInfo with a default
 * StreamingContext; dtoGuid is unused.
 */
using System;
using System.Runtime.Serialization;

namespace BellaVia.Data.Transfer.ObjectModel.Factories
{
    public class DetectedMassFactory
    : IDtoFactory
    {
        public DtoBase Create(System.Guid dtoGuid, System.Runtime.Serialization.SerializationInfo info)
        {
            return new DetectedMass(info, default(StreamingContext));
        }
        public DtoBase Create(System.Guid dtoGuid)
        {
            return new DetectedMass();
        }
    }
}
