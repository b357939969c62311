/*
 * Builds CalibrationStateCommonBase objects, either empty or rebuilt from serialized data with a
 * default StreamingContext; neither method reads dtoGuid.
 */
using System;
using System.Runtime.Serialization;

namespace BellaVia.Data.Transfer.ObjectModel.Factories
{
    public class CalibrationStateCommonBaseFactory
    : IDtoFactory
    {
        public DtoBase Create(System.Guid dtoGuid, System.Runtime.Serialization.SerializationInfo info)
        {
            return new CalibrationStateCommonBase(info, default(StreamingContext));
        }
        public DtoBase Create(System.Guid dtoGuid)
        {
            return new CalibrationStateCommonBase();
        }
    }
}
