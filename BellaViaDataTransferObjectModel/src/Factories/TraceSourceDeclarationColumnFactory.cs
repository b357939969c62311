/*
 * Creates TraceSourceDeclarationColumn DTOs for the IDtoFactory contract, either restored from a
 * SerializationInfo or empty.
 */
using System;
using System.Runtime.Serialization;
using BellaVia.Data.Transfer;
using BellaVia.Data.Transfer.ObjectModel;

namespace BellaVia.Data.Transfer.ObjectModel.Factories
{
    /// <summary>
    /// Фабрика создания типа
    /// </summary>
    public class TraceSourceDeclarationColumnFactory : IDtoFactory
    {
        #region IDtoFactory Members

        public DtoBase Create(Guid dtoGuid, SerializationInfo info)
        {
            // The deserialization constructor receives a fresh default StreamingContext, not one
            // from the caller.
            return new TraceSourceDeclarationColumn(info, new StreamingContext());
        }

        public DtoBase Create(Guid dtoGuid)
        {
            return new TraceSourceDeclarationColumn();
        }

        #endregion
    }
}
