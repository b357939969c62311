/*
 * Builds TransformatorHPC objects for IDtoFactory callers, either from SerializationInfo with a
 * default StreamingContext or empty; both overloads ignore dtoGuid.
 */
using System;
using System.Runtime.Serialization;

namespace BellaVia.Data.Transfer.ObjectModel.Factories
{
    public class TransformatorHPCFactory : IDtoFactory
    {
        public DtoBase Create(Guid dtoGuid, SerializationInfo info)
        {
            return new TransformatorHPC(info, new StreamingContext());
        }

        public DtoBase Create(Guid dtoGuid)
        {
            return new TransformatorHPC();
        }
    }
}
