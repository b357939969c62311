/*
 * Creates TraceSourceDeclarationPump DTOs for the IDtoFactory contract, either from a
 * SerializationInfo through the deserialization constructor or as an empty instance.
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
    public class TraceSourceDeclarationPumpFactory : IDtoFactory
    {
        #region IDtoFactory Members

        public DtoBase Create(Guid dtoGuid, SerializationInfo info)
        {
            // The StreamingContext given is a new default one, not supplied by the caller.
            return new TraceSourceDeclarationPump(info, new StreamingContext());
        }

        public DtoBase Create(Guid dtoGuid)
        {
            return new TraceSourceDeclarationPump();
        }

        #endregion
    }
}
