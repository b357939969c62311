namespace BellaVia.Storage
{
    /// <summary>
    /// Mode of database. ReadOnly vs ReadWrite.
    /// </summary>
    public enum SingleDatabaseMode : int
    {
        /// <summary>
        /// The integer values may be stored, so keep them as they are.
        /// </summary>
        ReadOnly = 0,
        ReadWrite = 1
    }
}
