/*
 * Single factory method returning a new metadata object, which callers can pass to the storage
 * unit factory's create methods.
 */
namespace BellaVia.Data.Access.StorageManagement
{
    public interface IStorageUnitMetadataFactory
    {
        IStorageUnitMetadata Create();
    }
}
