namespace BellaVia.Data.Schema
{
    /// <summary>
    /// Each call to Create returns a new validator.
    /// </summary>
    public interface ISchemaValidatorFactory
    {
        /// <summary>
        /// Creates ISchemaValidator object.
        /// </summary>
        /// <returns>Created object.</returns>
        ISchemaValidator Create();
    }
}
