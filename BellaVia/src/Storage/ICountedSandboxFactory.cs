namespace BellaVia.Storage
{
	/// <summary>
	/// Used to create ISandbox with reference counting.
	/// </summary>
	public interface ICountedSandboxFactory
	{
		/// <summary>
		///		Open existing sandbox with specified reference counting value.
		/// </summary>
		///	<param name="sandbox">
		///		Object used to create sandbox with reference counting.
		///	</param>
		///	<returns>
		///		Sandbox with reference counting.
		///	</returns>
		ISandbox Create( ISandbox sandbox );
	}
}
