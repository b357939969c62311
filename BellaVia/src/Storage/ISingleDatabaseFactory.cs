using BellaVia.DataManagement.Utilities;

namespace BellaVia.Storage
{
    /// <summary>
    /// Factory to create a SingleDatabase
    /// </summary>
    public interface ISingleDatabaseFactory
    {
        /// <summary>
        /// Creates a SingleDatabase for a given stream
        /// </summary>
        ISingleDatabase CreateSingleDatabase(uint streamID);
    }
}
