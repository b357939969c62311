/*
 * Creates TraceSourceDeclaration DTOs for the IDtoFactory contract, either restored from a
 * SerializationInfo or empty with all fields at their defaults.
 */
using System;
using System.Runtime.Serialization;
using BellaVia.Data.Transfer;
using BellaVia.Data.Transfer.ObjectModel;

namespace BellaVia.Data.Transfer.ObjectModel.Factories
{
    public class TraceSourceDeclarationFactory : IDtoFactory
    {
        #region IDtoFactory Members

        public DtoBase Create(Guid dtoGuid, SerializationInfo info)
        {
            // A null info makes this constructor throw ArgumentNullException.
            return new TraceSourceDeclaration(info, new StreamingContext());
        }

        public DtoBase Create(Guid dtoGuid)
        {
            return new TraceSourceDeclaration();
        }

        #endregion
    }
}
