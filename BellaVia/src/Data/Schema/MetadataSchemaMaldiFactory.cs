using BellaVia.Data.Access.StorageManagement;


namespace BellaVia.Data.Schema
{
    /// <summary>
    /// Factory class that creates a metadata schema instance.
    /// </summary>
    /// <remarks>The factory is called in the process instantiator of the SchemaManager.
    /// The SchemaManager is the root object and engaged in the RootSchema.</remarks>
    internal class MetadataSchemaMaldiFactory : IMetadataSchemaFactory
    {
        /// <summary>
        /// Creates a metadata schema instance.
        /// </summary>
        /// <param name="idProvider">The id provider that can lookup ids belonging to
        /// string entries in the database.</param>
        /// <param name="regMode">The mode how the schema shall be established.</param>
        /// <returns>The metadata schema instance.</returns>
        public ISchemaBase Create(IMetadataIdProvider idProvider, RegistrationMode regMode)
        {
            // A new schema instance is created on every call. The registration mode decides
            // whether its strings are written to the database or only looked up.
            return (new MetadataSchemaMaldi(idProvider, regMode));
        }
    }
}
