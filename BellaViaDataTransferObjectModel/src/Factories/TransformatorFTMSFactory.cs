/*
 * Creates TransformatorFTMS DTOs for the IDtoFactory contract, either restored from a
 * SerializationInfo or empty.
 */
using System;
using System.Runtime.Serialization;
using System.Runtime.InteropServices;
using BellaVia.Data.Transfer.ObjectModel;

namespace BellaVia.Data.Transfer.ObjectModel.Factories
{
    /// <summary>
    /// Фабрика для создания классов типа BellaVia.Data.Transfer.ObjectModel.TransformatorFTMS
    /// </summary>
    public class TransformatorFTMSFactory : IDtoFactory
    {
        #region IDtoFactory Members

        public DtoBase Create(Guid dtoGuid, SerializationInfo info)
        {
            // The constructor reads six lowerCamel entries, such as ftmsRawMode, after
            // TransformatorSimple has read its own entries from the same info.
            return new TransformatorFTMS(info, new StreamingContext());
        }

        public DtoBase Create(Guid dtoGuid)
        {
            return new TransformatorFTMS();
        }

        #endregion
    }
}
