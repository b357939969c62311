using System.Runtime.InteropServices;

namespace BellaVia.Data.Objects.MsSpectrum
{
	/// <summary>
	/// Metadata of esi spectrum contains informations about spectrum captured by esi
	/// (electro spray ionization) chromatography.
	/// </summary>
	[ComVisible(true)]
	public interface IMsSpectrumMetadataEsi : IMsSpectrumMetadata
	{
		/// <summary>
		/// Here the retention time is required. The MALDI variant makes it nullable.
		/// </summary>
		double RetentionTime { get; set; }
	}
}
