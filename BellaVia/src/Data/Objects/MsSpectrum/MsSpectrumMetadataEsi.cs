using BellaVia.Data.Transfer;
using BellaVia.Data.Transfer.ObjectModel;

namespace BellaVia.Data.Objects.MsSpectrum
{
	/// <summary>
	/// Implementation of IMsSpectrumMetadata using ObjectModel DTOs.
	/// Spectrum base data available with all spectrum metadata.
	/// Non serializable objects are not allowed to leave Assembly.
	/// </summary>
	internal class MsSpectrumMetadataEsi : IMsSpectrumMetadataEsi
	{
		/// <summary>
		/// Creates an empty ms spectrum metadata.
		/// </summary>
		public MsSpectrumMetadataEsi()
		{

		}
		/// <summary>
		/// Defaults to 0, which cannot be told apart from a real retention time of zero.
		/// </summary>
		private double m_RetentionTime;
		/// <summary>
		/// RetentionTime in minutes.
		/// </summary>
		public double RetentionTime
		{
			get
			{
				return m_RetentionTime;
			}
			set
			{
				m_RetentionTime = value;
			}
		}

		/// <summary>
		/// byte.MaxValue (255) marks "not set"; a value read back as 255 means no one assigned it.
		/// </summary>
		private int m_AcquMode = byte.MaxValue;
		/// <summary>
		/// Acquisition Mode
		/// For enumeration values see constants: MsAcquisitionMode
		/// If units, not by construction, probably not valid.
		/// </summary>
		public int AcquisitionMode
		{
			get
			{
				return m_AcquMode;
			}
			set
			{
				m_AcquMode = value;
			}
		}

		/// <summary>
		/// -1 marks an unset MS level, because valid levels are non-negative.
		/// </summary>
		private int m_MsLevel = -1;
		/// <summary>
		/// MsLevel
		/// For enumeration values see constants: MsLevel
		/// If unit, not by construction, probably not valid.
		/// </summary>
		public int MsLevel
		{
			get
			{
				return m_MsLevel;
			}
			set
			{
				m_MsLevel = value;
			}
		}

		/// <summary>
		/// 255 is the "not set" sentinel, the same as for the acquisition and scan modes.
		/// </summary>
		private int m_Polarity = byte.MaxValue;
		/// <summary>
		/// Polarity
		/// For enumeration values see constants: MsPolarity
		/// If unit, not by construction, probably not valid.
		/// </summary>
		public int Polarity
		{
			get
			{
				return m_Polarity;
			}
			set
			{
				m_Polarity = value;
			}
		}
	
		/// <summary>
		/// The byte.MaxValue sentinel marks "not set"; the setter does no range checking.
		/// </summary>
		private int m_ScanMode = byte.MaxValue;
		/// <summary>
		/// ScanMode.
		/// For enumeration values see constants: MsScanMode
		/// If unit, not by construction, probably not valid.
		/// </summary>
		public int ScanMode
		{
			get
			{
				return m_ScanMode;
			}
			set
			{
				m_ScanMode = value;
			}
		}
	}
}
