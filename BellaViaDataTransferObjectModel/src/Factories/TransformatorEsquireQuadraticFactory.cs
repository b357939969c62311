/*
 * Creates TransformatorEsquireQuadratic DTOs for the IDtoFactory contract, either restored from a
 * SerializationInfo through the deserialization constructor or as an empty instance.
 */
using System;
using System.Runtime.Serialization;
using BellaVia.Data.Transfer.ObjectModel;

namespace BellaVia.Data.Transfer.ObjectModel.Factories
{
    /// <summary>
    /// Фабрика для создания классов типа BellaVia.Data.Transfer.ObjectModel.TransformatorEsquireQuadratic.
    /// </summary>
    public class TransformatorEsquireQuadraticFactory : IDtoFactory
    {
        #region IDtoFactory Members

        public DtoBase Create(Guid dtoGuid, SerializationInfo info)
        {
            // A fresh default StreamingContext is handed to the constructor rather than one from
            // the caller.
            return new TransformatorEsquireQuadratic(info, new StreamingContext());
        }

        public DtoBase Create(Guid dtoGuid)
        {
            return new TransformatorEsquireQuadratic();
        }

        #endregion
    }
}
