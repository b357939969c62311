/*
 * Returns TransformatorLIFT1 instances for IDtoFactory, rebuilt from SerializationInfo with a
 * default StreamingContext or empty; dtoGuid is not used.
 */
using System;
using System.Runtime.Serialization;

namespace BellaVia.Data.Transfer.ObjectModel.Factories
{
    public class TransformatorLIFT1Factory : IDtoFactory
    {
        public DtoBase Create(Guid dtoGuid, SerializationInfo info)
        {
            return new TransformatorLIFT1(info, new StreamingContext());
        }

        public DtoBase Create(Guid dtoGuid)
        {
            return new TransformatorLIFT1();
        }
    }
}
