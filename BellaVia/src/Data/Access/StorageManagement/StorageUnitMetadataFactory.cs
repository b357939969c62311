/*
 * Each Create call returns a new StorageUnitMetadata with every field empty.
 */
namespace BellaVia.Data.Access.StorageManagement {
  public class StorageUnitMetadataFactory : IStorageUnitMetadataFactory {
    public IStorageUnitMetadata Create() {
      return new StorageUnitMetadata();
    }
  }
}
