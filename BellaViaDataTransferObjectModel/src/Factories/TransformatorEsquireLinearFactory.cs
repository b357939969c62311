/*
 * Creates TransformatorEsquireLinear DTOs for the IDtoFactory contract, either restored from a
 * SerializationInfo or empty.
 */
using System;
using System.Runtime.Serialization;
using System.Runtime.InteropServices;
using BellaVia.Data.Transfer.ObjectModel;

namespace BellaVia.Data.Transfer.ObjectModel.Factories
{
    /// <summary>
    /// Фабрика для создания классов типа BellaVia.Data.Transfer.ObjectModel.TransformatorEsquireLinear
    /// </summary>
    public class TransformatorEsquireLinearFactory : IDtoFactory
    {
        #region IDtoFactory Members

        public DtoBase Create(Guid dtoGuid, SerializationInfo info)
        {
            // Each level of the class chain, TransformatorSimple, then TransformatorEsquire, then
            // TransformatorEsquireLinear, scans the same info for its own entry names.
            return new TransformatorEsquireLinear(info, new StreamingContext());
        }

        public DtoBase Create(Guid dtoGuid)
        {
            return new TransformatorEsquireLinear();
        }

        #endregion
    }
}
