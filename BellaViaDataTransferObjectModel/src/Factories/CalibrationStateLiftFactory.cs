/*
 * Creates CalibrationStateLift instances, empty or rebuilt from a SerializationInfo with a default
 * StreamingContext; dtoGuid is ignored.
 */
using System;
using System.Runtime.Serialization;

namespace BellaVia.Data.Transfer.ObjectModel.Factories
{
    public class CalibrationStateLiftFactory
    : IDtoFactory
    {
        public DtoBase Create(System.Guid dtoGuid, System.Runtime.Serialization.SerializationInfo info)
        {
            return new CalibrationStateLift(info, default(StreamingContext));
        }
        public DtoBase Create(System.Guid dtoGuid)
        {
            return new CalibrationStateLift();
        }
    }
}
