namespace BellaVia.Data.Access.StorageManagement
{
	/// <summary>
	/// Retrieves a IMethod object. 
	/// </summary>
	public interface IMethodOfObject
	{
		/// <summary>
		/// Gets/Sets the current method of this object.
		/// </summary>
		IMethod Method { get; set; }
	}
}
