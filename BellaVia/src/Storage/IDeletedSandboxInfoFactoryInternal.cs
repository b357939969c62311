namespace BellaVia.Storage
{
	/// <summary>
	/// Interface for to gather meta-data about an user delted sandbox.
	/// </summary>
	public interface IDeletedSandboxInfoFactoryInternal
	{
		/// <summary>
		/// The deletion time is passed as a string.
		/// </summary>
		IDeletedSandboxInfo Create(string dateTime);
	}
}
