/*
 * Builds TransformatorFTMS04 objects for IDtoFactory callers, either rebuilt from
 * SerializationInfo with a default StreamingContext or empty; dtoGuid is ignored.
 */
using System;
using System.Runtime.Serialization;

namespace BellaVia.Data.Transfer.ObjectModel.Factories
{
    public class TransformatorFTMS04Factory : IDtoFactory
    {
        public DtoBase Create(Guid dtoGuid, SerializationInfo info)
        {
            return new TransformatorFTMS04(info, new StreamingContext());
        }

        public DtoBase Create(Guid dtoGuid)
        {
            return new TransformatorFTMS04();
        }
    }
}
