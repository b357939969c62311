namespace BellaVia.Storage
{
	/// <summary>
	///		Clones objects and creates new with reference counting value set to 1.
	/// </summary>
	public interface IReferenceCloneable
	{
		/// <summary>
		///		Clones current instance and sets the reference counting value to one.
		/// </summary>
		///	<returns>
		///		Newly created object that has no references. Reference counting is set to one.
		///	</returns>
		object CloneForReferenceCount();
	}
}
