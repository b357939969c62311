using BellaVia.Data.Transfer;
using BellaVia.Data.Transfer.ObjectModel;

namespace BellaVia.Data.Objects.MsSpectrum
{
	/// <summary>
	/// Factory for creation of Ms Spectrum Metadata objects.
	/// </summary>
	public class MsSpectrumMetadataFactory : IMsSpectrumMetadataFactory
	{
		#region IMsSpectrumMetadataFactory Members

		/// <summary>
		/// Creates an Esi Metadata object.
		/// </summary>
		/// <returns></returns>
		public IMsSpectrumMetadataEsi CreateEsi()
		{
			// Returns metadata in its unset state: MsLevel is -1 and the enumerated fields hold
			// byte.MaxValue.
			return new MsSpectrumMetadataEsi();
		}

		/// <summary>
		/// Creates a Maldi Metadata object.
		/// </summary>
		/// <returns></returns>
		public IMsSpectrumMetadataMaldi CreateMaldi()
		{
			// Returns metadata whose nullable fields are all null.
			return new MsSpectrumMetadataMaldi();
		}

		#endregion
	}
}
