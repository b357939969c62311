using BellaVia.Data.Access.StorageManagement;

namespace BellaVia.Data.Schema
{
    /// <summary>
    /// The registration mode decides whether ids missing from the project get registered or are
    /// left absent.
    /// </summary>
    public interface IMetadataSchemaFactory
    {
        /// <summary>
        /// Creates the specified ID provider.
        /// </summary>
        /// <param name="idProvider">The ID provider.</param>
        /// <param name="regMode">The registration mode.</param>
        /// <returns></returns>
        ISchemaBase Create(IMetadataIdProvider idProvider, RegistrationMode regMode);
    }
}
