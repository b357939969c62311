using System.Runtime.InteropServices;

namespace BellaVia.Data.Objects.MsPeakList
{
	/// <summary>
	/// This interface defines mass peak list metadata factory to create different types of
	/// actual, fully initialized metadata objects.
	/// </summary>
	[ComVisible(true)]
	public interface IMsPeakListMetadataFactory
	{
#region Interface methods
		/// <summary>
		/// Creates the metadata held by mass peak lists of ESI type.
		/// </summary>
		/// <returns>
		/// Metadata containter.
		/// </returns>
		IMsPeakListMetadataEsi CreateEsi();

		/// <summary>
		/// Creates the metadata held by mass peak lists of MALDI type.
		/// </summary>
		/// <returns>
		/// Metadata containter.
		/// </returns>
		IMsPeakListMetadataMaldi CreateMaldi();
#endregion
	}
}
