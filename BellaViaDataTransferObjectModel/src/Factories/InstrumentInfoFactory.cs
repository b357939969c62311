/*
 * Creates InstrumentInfo objects, either empty or rebuilt from SerializationInfo with a default
 * StreamingContext; neither Create overload reads dtoGuid.
 */
using System;
using System.Runtime.Serialization;

namespace BellaVia.Data.Transfer.ObjectModel.Factories
{
    public class InstrumentInfoFactory : IDtoFactory
    {
        public DtoBase Create(Guid dtoGuid, SerializationInfo info)
        {
            return new InstrumentInfo(info, default(StreamingContext));
        }

        public DtoBase Create(Guid dtoGuid)
        {
            return new InstrumentInfo();
        }
    }
}
