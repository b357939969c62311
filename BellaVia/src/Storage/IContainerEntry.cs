namespace BellaVia.Storage
{
	/// <summary>
	/// Interface for all container entries (session entry, object descriptors, blobs).
	/// </summary>
	public interface IContainerEntry
	{
		/// <summary>
		/// BinarySize is the number of bytes Serialize writes for this entry.
		/// </summary>
		int BinarySize { get; }
		void Serialize(HashableBinaryWriter writer);
	}
}
