/*
 * Creates TraceSourceDeclarationPool DTOs for the IDtoFactory contract, either restored from a
 * SerializationInfo or new with both arrays null.
 */
using System;
using System.Runtime.Serialization;
using BellaVia.Data.Transfer.ObjectModel;

namespace BellaVia.Data.Transfer.ObjectModel.Factories
{
    public class TraceSourceDeclarationPoolFactory : IDtoFactory
    {
        #region IDtoFactory Members

        public DtoBase Create(Guid dtoGuid, SerializationInfo info)
        {
            // The constructor skips any entries in info other than TraceIds and Declarations.
            return new TraceSourceDeclarationPool(info, new StreamingContext());
        }

        public DtoBase Create(Guid dtoGuid)
        {
            return new TraceSourceDeclarationPool();
        }

        #endregion
    }
}
