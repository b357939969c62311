/*
 * Maps the factory interface onto TransformatorTOF2Quadratic: one overload rebuilds an instance
 * from serialized name/value entries, the other returns an empty instance.
 */
namespace BellaVia.Data.Transfer.ObjectModel.Factories
{
    using System;
    using System.Runtime.Serialization;

    public class TransformatorTOF2QuadraticFactory : IDtoFactory
    {
        public DtoBase Create( Guid dtoGuid, SerializationInfo info )
        {
            // dtoGuid is not read, and a default StreamingContext is passed.
            return new TransformatorTOF2Quadratic( info, default( StreamingContext ) );
        }

        public DtoBase Create( Guid dtoGuid )
        {
            return new TransformatorTOF2Quadratic();
        }
    }
}
