/*
 * Creates TransformatorEsquire DTOs for the IDtoFactory contract, either restored from a
 * SerializationInfo or empty.
 */
using System;
using System.Runtime.Serialization;
using System.Runtime.InteropServices;
using BellaVia.Data.Transfer.ObjectModel;

namespace BellaVia.Data.Transfer.ObjectModel.Factories
{
    /// <summary>
    /// Фабрика для создания классов типа BellaVia.Data.Transfer.ObjectModel.TransformatorEsquire
    /// </summary>
    public class TransformatorEsquireFactory : IDtoFactory
    {
        #region IDtoFactory Members

        public DtoBase Create(Guid dtoGuid, SerializationInfo info)
        {
            // The constructor passes info to TransformatorSimple first and then reads BeginRawMass
            // and MeasPerMass; absent entries stay at 0.0.
            return new TransformatorEsquire(info, new StreamingContext());
        }

        public DtoBase Create(Guid dtoGuid)
        {
            return new TransformatorEsquire();
        }

        #endregion
    }
}
