namespace BellaVia.Data.Access.StorageManagement
{
	/// <summary>
	/// A sandbox with this interface can create a checkpoints to improve data visibility.
	/// </summary>
	public interface ICheckpointProvider
	{
		/// <summary>
		/// Creates a checkpoint.
		/// </summary>
		void Checkpoint();

		/// <summary>
		/// Returns true if a checkpoint was creataed.
		/// </summary>
		bool HasCheckpoint { get; }

		/// <summary>
		/// Returns true if supported.
		/// </summary>
		bool CanCheckpoint { get; }
	}
}
