using BellaVia.Data.Access.StorageManagement;
using BellaVia.Storage;

namespace BellaVia.Data.Access.MsSpectrum 
{
    /// <summary>
    /// Provided the Id of metadata, which used by BellaViaSchemata MetadataSchemata.
    /// </summary>
    class MetadataIdProvider : IMetadataIdProvider
    {
        /// <summary>
        /// Not owned: this provider never disposes the project, and it must outlive the schema
        /// built from it.
        /// </summary>
        ISProject m_Storage = null;

        /// <summary>
        /// Initializes a new instance of the <see cref="MetadataIdProvider"/> class.
        /// </summary>
        /// <param name="storage">storage. Used for retrieving metadata information.</param>
        public MetadataIdProvider(ISProject storage)
        {
            m_Storage = storage;
        }

        /// <summary>
        /// Gets the metadata string id.
        /// </summary>
        /// <param name="permanentName">Name of the permanent.</param>
        /// <returns></returns>
        public long GetMetadataStringId(string permanentName)
        {
            return m_Storage.GetMetadataStringId(permanentName);
        }

        /// <summary>
        /// Determines whether [has metadata string id] [the specified permanent name].
        /// </summary>
        /// <param name="permanentName">Name of the permanent.</param>
        /// <returns>
        /// 	<c>true</c> if [has metadata string id] [the specified permanent name]; otherwise, <c>false</c>.
        /// </returns>
        public bool HasMetadataStringId(string permanentName)
        {
            return m_Storage.HasMetadataString(permanentName);
        }

        /// <summary>
        /// Registers the string.
        /// </summary>
        /// <param name="permanentName">Name of the permanent.</param>
        /// <param name="displayName">Name of the display.</param>
        /// <returns></returns>
        public long RegisterString(string permanentName, string displayName)
        {
            return m_Storage.RegisterMetadataStrings(permanentName, displayName);
        }

        /// <summary>
        /// Starts the transaction.
        /// </summary>
        public void StartTransaction()
        {
            m_Storage.StartTransaction();
        }

        /// <summary>
        /// Commits the transaction.
        /// </summary>
        public void CommitTransaction()
        {
            m_Storage.CommitTransaction();
        }
    }
}
