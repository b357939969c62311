namespace BellaVia.Storage
{
	/// <summary>
	/// Wraps projects in a <see cref="ReferenceCountedProject"/>, whose sandboxes are reference
	/// counted as well.
	/// </summary>
	public class CountedSProjectFactory : ICountedSProjectFactory
	{
		public ISProject Create(ISProject project)
		{
			return new ReferenceCountedProject(project, new CountedSandboxFactory());
		}
	}
}
