/*
 * Creates TransformatorFTMSSpaceChargeInformation objects for IDtoFactory, either deserialized
 * from SerializationInfo using a default StreamingContext or built empty by the parameterless
 * constructor; dtoGuid is never read.
 */
using System;
using System.Runtime.Serialization;

namespace BellaVia.Data.Transfer.ObjectModel.Factories
{
    public class TransformatorFTMSSpaceChargeInformationFactory : IDtoFactory
    {
        public DtoBase Create(Guid dtoGuid, SerializationInfo info)
        {
            return new TransformatorFTMSSpaceChargeInformation(info, new StreamingContext());
        }

        public DtoBase Create(Guid dtoGuid)
        {
            return new TransformatorFTMSSpaceChargeInformation();
        }
    }
}
