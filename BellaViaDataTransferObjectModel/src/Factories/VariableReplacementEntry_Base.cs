/*
 * Two factories implementing IDtoFactory build either an empty DTO or one restored from
 * SerializationInfo; neither reads dtoGuid, so each factory always yields its own fixed type.
 */
namespace BellaVia.Data.Transfer.ObjectModel.Factories
{
    #region usings

    using System;
    using System.Runtime.Serialization;

    #endregion

    public class VariableReplacementEntry_IntFactory : IDtoFactory
    {
        #region Implementation of IDtoFactory

        public DtoBase Create(Guid dtoGuid, SerializationInfo info)
        {
            // A default StreamingContext is supplied because the serialization constructor takes
            // one, but this method receives no context to pass along.
            return new VariableReplacementEntry_Int(info, new StreamingContext());
        }

        public DtoBase Create(Guid dtoGuid)
        {
            return new VariableReplacementEntry_Int();
        }

        #endregion
    }

    public class VariableReplacementEntryBaseFactory : IDtoFactory
    {
        #region Implementation of IDtoFactory

        public DtoBase Create(Guid dtoGuid, SerializationInfo info)
        {
            return new VariableReplacementEntryBase(info, new StreamingContext());
        }

        public DtoBase Create(Guid dtoGuid)
        {
            return new VariableReplacementEntryBase();
        }

        #endregion
    }
}
