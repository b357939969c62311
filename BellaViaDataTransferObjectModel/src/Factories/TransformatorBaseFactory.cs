/*
 * Creates TransformatorBase DTOs for the IDtoFactory contract, either restored from a
 * SerializationInfo through the deserialization constructor or as an empty instance.
 */
using System;
using System.Runtime.Serialization;
using BellaVia.Data.Transfer.ObjectModel;

namespace BellaVia.Data.Transfer.ObjectModel.Factories
{
    public class TransformatorBaseFactory : IDtoFactory
    {
        #region IDtoFactory Members

        public DtoBase Create(Guid dtoGuid, SerializationInfo info)
        {
            // A new default StreamingContext is passed in place of one from the caller.
            return new TransformatorBase(info, new StreamingContext());
        }

        public DtoBase Create(Guid dtoGuid)
        {
            return new TransformatorBase();
        }

        #endregion

    } // TransformatorBaseFactory

} // BellaVia.Data.Transfer.ObjectModel.Factories
