/*
 * Creates DtoAllSupportedTypesTest instances, either empty or rebuilt from a SerializationInfo
 * with a default StreamingContext; neither overload reads dtoGuid.
 */
using System;
using System.Runtime.Serialization;

namespace BellaVia.Data.Transfer.ObjectModel.Factories
{
    public class DtoAllSupportedTypesTestFactory : IDtoFactory
    {
        public DtoBase Create(Guid dtoGuid, SerializationInfo info)
        {
            return new DtoAllSupportedTypesTest(info, new StreamingContext());
        }

        public DtoBase Create(Guid dtoGuid)
        {
            return new DtoAllSupportedTypesTest();
        }
    }
}
