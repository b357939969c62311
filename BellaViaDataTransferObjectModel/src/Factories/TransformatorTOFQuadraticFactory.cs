/*
 * Maps the factory interface onto TransformatorTOFQuadratic: one overload rebuilds an instance
 * from serialized name/value entries, the other returns an empty instance.
 */
namespace BellaVia.Data.Transfer.ObjectModel.Factories
{
    using System;
    using System.Runtime.Serialization;

    public class TransformatorTOFQuadraticFactory : IDtoFactory
    {
        public DtoBase Create( Guid dtoGuid, SerializationInfo info )
        {
            // dtoGuid is not read, and a default StreamingContext is passed.
            return new TransformatorTOFQuadratic( info, default( StreamingContext ) );
        }

        public DtoBase Create( Guid dtoGuid )
        {
            return new TransformatorTOFQuadratic();
        }
    }
}
