/*
 * Produces TransformatorFTMS36 objects for IDtoFactory callers, deserialized from
 * SerializationInfo with a default StreamingContext or empty; dtoGuid is ignored.
 */
using System;
using System.Runtime.Serialization;

namespace BellaVia.Data.Transfer.ObjectModel.Factories
{
    public class TransformatorFTMS36Factory : IDtoFactory
    {
        public DtoBase Create(Guid dtoGuid, SerializationInfo info)
        {
            return new TransformatorFTMS36(info, new StreamingContext());
        }

        public DtoBase Create(Guid dtoGuid)
        {
            return new TransformatorFTMS36();
        }
    }
}
