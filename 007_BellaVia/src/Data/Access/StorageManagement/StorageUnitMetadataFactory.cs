namespace BellaVia.Data.Access.StorageManagement {
  class StorageUnitMetadataFactory : IStorageUnitMetadataFactory {
    /// <summary>
    /// Returns a fresh instance with all fields empty.
    /// </summary>
    public IStorageUnitMetadata Create() {
      return new StorageUnitMetadata();
    }
  }
}
