namespace BellaVia.Storage
{
    /// <summary>
    /// Factory class for creating instances of <see cref="IDeletedSandboxInfo"/>.
    /// </summary>
    public class DeletedSandboxInfoFactoryInternal : IDeletedSandboxInfoFactoryInternal
    {
        /// <see cref="IDeletedSandboxInfoFactoryInternal.Create"/>
        public IDeletedSandboxInfo Create(string dateTime)
        {
            // The date and time string is passed through unchanged; no parsing or validation
            // happens here.
            return new DeletedSandboxInfo(dateTime);
        }
    }
}
