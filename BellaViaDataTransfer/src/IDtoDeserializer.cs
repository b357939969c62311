/*
 * Defines one contract that rebuilds an untyped object from a DtoBase.
 */
namespace BellaVia.Data.Transfer
{
    public interface IDtoDeserializer
    {
        object Create(DtoBase dto);
    }
}
