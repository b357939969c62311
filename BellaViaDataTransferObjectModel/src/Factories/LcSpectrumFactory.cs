/*
 * Creates LcSpectrum objects, either empty or rebuilt from SerializationInfo with a default
 * StreamingContext; neither overload reads dtoGuid.
 */
using System;
using System.Runtime.Serialization;

namespace BellaVia.Data.Transfer.ObjectModel.Factories
{
    public class LcSpectrumFactory : IDtoFactory
    {
        public DtoBase Create(Guid dtoGuid, SerializationInfo info)
        {
            return new LcSpectrum(info, default(StreamingContext));
        }

        public DtoBase Create(Guid dtoGuid)
        {
            return new LcSpectrum();
        }
    }
}
