using System.Runtime.InteropServices;

namespace BellaVia.Data.Objects.MsSpectrum
{
	/// <summary>
	/// This interface defines mass spectrum metadata factory to create different types of
	/// actual, fully initialized metadata objects.
	/// </summary>
	[ComVisible(true)]
	public interface IMsSpectrumMetadataFactory
	{
#region Interface methods
		/// <summary>
		/// Creates the metadata held by mass spectra of ESI type.
		/// </summary>
		/// <returns>
		/// Metadata containter.
		/// </returns>
		IMsSpectrumMetadataEsi CreateEsi();

		/// <summary>
		/// Creates the metadata held by mass spectra of MALDI type.
		/// </summary>
		/// <returns>
		/// Metadata containter.
		/// </returns>
		IMsSpectrumMetadataMaldi CreateMaldi();
#endregion
	}
}
