/*
 * Creates TraceSourceDeclarationPumpSolvent DTOs for the IDtoFactory contract, either restored
 * from a SerializationInfo or empty.
 */
using System;
using System.Runtime.Serialization;
using BellaVia.Data.Transfer;
using BellaVia.Data.Transfer.ObjectModel;

namespace BellaVia.Data.Transfer.ObjectModel.Factories
{
    /// <summary>
    /// factory for creating TraceSourceDeclarationPumpSolvent
    /// </summary>
    public class TraceSourceDeclarationPumpSolventFactory : IDtoFactory
    {
        #region IDtoFactory Members

        public DtoBase Create(Guid dtoGuid, SerializationInfo info)
        {
            // The constructor first lets TraceSourceDeclarationPump read its entries from info and
            // then takes Solvent; a missing Solvent entry leaves it at 0.
            return new TraceSourceDeclarationPumpSolvent(info, new StreamingContext());
        }

        public DtoBase Create(Guid dtoGuid)
        {
            return new TraceSourceDeclarationPumpSolvent();
        }
        #endregion
    }
}
