namespace BellaVia.Data.Access.StorageManagement
{
    /// <summary>
    /// Creates the storage unit factory.
    /// </summary>
    public interface IStorageUnitFactoryFactory
    {
        IStorageUnitFactory Create();
    }
}
