namespace BellaVia.Storage
{
	/// <summary>
	/// Wraps sandboxes in a <see cref="ReferenceCountedSandbox"/>.
	/// </summary>
	public class CountedSandboxFactory : ICountedSandboxFactory
	{
		public ISandbox Create(ISandbox sandbox)
		{
			return new ReferenceCountedSandbox(sandbox);
		}
	}
}
