/*
 * Declares a serializable transfer base whose Guid each subclass supplies, plus contracts that
 * produce one from an object or from a Guid.
 */
using System;
using System.Runtime.Serialization;

namespace BellaVia.Data.Transfer
{
    [Serializable]
    public abstract class DtoBase
    {
        public abstract Guid TypeGuid { get; }
    }

    public interface IDtoSerializable
    {
        DtoBase Serialize();
    }

    public interface IDtoFactory
    {
        DtoBase Create(Guid dtoGuid, SerializationInfo info);
        DtoBase Create(Guid dtoGuid);
    }

}
