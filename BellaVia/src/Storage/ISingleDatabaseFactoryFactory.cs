using System;

namespace BellaVia.Storage
{
    /// <summary>
    /// Factory to create a SingleDatabaseFactory.
    /// </summary>
    public interface ISingleDatabaseFactoryFactory
    {
        /// <summary>
        /// Creates an ISingleDatabaseFactory
        /// </summary>
        ISingleDatabaseFactory CreateSingleDatabaseFactory(string path, Guid projectGuid);
    }
}
