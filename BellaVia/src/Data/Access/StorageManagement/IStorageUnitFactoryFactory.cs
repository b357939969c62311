namespace BellaVia.Data.Access.StorageManagement
{
    /// <summary>
    /// The Create method returns the same factory-factory type, not an IStorageUnitFactory.
    /// </summary>
    public interface IStorageUnitFactoryFactory
    {
        IStorageUnitFactoryFactory Create();
    }
}
