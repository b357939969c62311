/*
 * Creates MsPeakProperty_Int objects, either empty or rebuilt from SerializationInfo with a
 * default StreamingContext; neither Create overload reads dtoGuid.
 */
using System;
using System.Runtime.Serialization;

namespace BellaVia.Data.Transfer.ObjectModel.Factories
{
    public class MsPeakProperty_IntFactory : IDtoFactory
    {
        public DtoBase Create(Guid dtoGuid, SerializationInfo info)
        {
            return new MsPeakProperty_Int(info, default(StreamingContext));
        }

        public DtoBase Create(Guid dtoGuid)
        {
            return new MsPeakProperty_Int();
        }
    }
}
