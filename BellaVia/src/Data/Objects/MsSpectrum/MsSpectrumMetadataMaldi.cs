using System;
using BellaVia.Data.Transfer;
using BellaVia.Data.Transfer.ObjectModel;

namespace BellaVia.Data.Objects.MsSpectrum
{
	/// <summary>
	/// Implementation of IMsSpectrumMetadataMaldi using ObjectModel DTOs.
	/// Spectrum base data available with all spectrum metadata.
	/// </summary>
	internal class MsSpectrumMetadataMaldi : IMsSpectrumMetadataMaldi
	{
		/// <summary>
		/// Creates an empty ms spectrum metadata.
		/// </summary>
		public MsSpectrumMetadataMaldi()
		{
			
		}
		/// <summary>
		/// This class only holds values; no setter validates or parses its input.
		/// </summary>
		private string m_AbsSampleCarrierPosition;
		/// <summary>
		/// AbsSampleCarrierPosition.
		/// null, if no value set.
		/// </summary>
		public string AbsSampleCarrierPosition
		{
			get
			{
				return m_AbsSampleCarrierPosition;
			}
			set
			{
				m_AbsSampleCarrierPosition = value;
			}
		}

		/// <summary>
		/// Kept as free text, so both the "date time" and "time" forms pass through unparsed.
		/// </summary>
		private string m_CalibDateTime;
		/// <summary>
		/// Calibration time stamp
		/// text may be 'date time' or 'time'
		/// null, if no value set.
		/// </summary>
		public string CalibDateTime
		{
			get
			{
				return m_CalibDateTime;
			}
			set
			{
				m_CalibDateTime = value;
			}
		}

		private string m_ChipNumber;
		/// <summary>
		/// Number of chip (if MALDI chip source).
		/// null, if no value set.
		/// </summary>
		public string ChipNumber
		{
			get
			{
				return m_ChipNumber;
			}
			set
			{
				m_ChipNumber = value;
			}
		}

		/// <summary>
		/// Stored unparsed; null until it is assigned, like the other string fields.
		/// </summary>
		private string m_DateTime;
		/// <summary>
		/// Time stamp of spectrum.
		/// </summary>
		public string DateTime
		{
			get
			{
				return m_DateTime;
			}
			set
			{
				m_DateTime = value;
			}
		}
	
		/// <summary>
		/// Nullable, so "not set" stays distinct from experiment number 0.
		/// </summary>
		private System.Nullable<int> m_ExpNo;
		/// <summary>
		/// Experiment number in Matrix sample list.
		/// null, if no value set.
		/// </summary>
		public System.Nullable<int> ExpNo
		{
			get
			{
				return m_ExpNo;
			}
			set
			{
				m_ExpNo = value;
			}
		}

		/// <summary>
		/// Tri-state: null means unknown, which is different from false.
		/// </summary>
		private System.Nullable<bool> m_IsCalibrant;
		/// <summary>
		/// Is calibrant spectrum.
		/// null, if no value set.
		/// </summary>
		public System.Nullable<bool> IsCalibrant
		{
			get
			{
				return m_IsCalibrant;
			}
			set
			{
				m_IsCalibrant = value;
			}
		}

		/// <summary>
		/// Nullable double; null means no value was recorded, not zero attenuation.
		/// </summary>
		private System.Nullable<double> m_LaserAtten;
		/// <summary>
		/// Laser attenuation.
		/// null, if no value set.
		/// </summary>
		public System.Nullable<double> LaserAtten
		{
			get
			{
				return m_LaserAtten;
			}
			set
			{
				m_LaserAtten = value;
			}
		}

		private System.Nullable<int> m_LaserFocus;
		/// <summary>
		/// Laser focus.
		/// null, if no value set.
		/// </summary>
		public System.Nullable<int> LaserFocus
		{
			get
			{
				return m_LaserFocus;
			}
			set
			{
				m_LaserFocus = value;
			}
		}

		private System.Nullable<double> m_LaserRepRate;
		/// <summary>
		/// Laser repetition rate.
		/// null, if no value set.
		/// </summary>
		public System.Nullable<double> LaserRepRate
		{
			get
			{
				return m_LaserRepRate;
			}
			set
			{
				m_LaserRepRate = value;
			}
		}

		private System.Nullable<double> m_ParentMass;
		/// <summary>
		/// Parent mass.
		/// null, if no value set.
		/// </summary>
		public System.Nullable<double> ParentMass
		{
			get
			{
				return m_ParentMass;
			}
			set
			{
				m_ParentMass = value;
			}
		}

		/// <summary>
		/// Unlike the ESI variant, this is nullable, so a missing time is not reported as 0.
		/// </summary>
		private System.Nullable<double> m_RetentionTime;
		/// <summary>
		/// Retention time.
		/// null, if no value set.
		/// </summary>
		public System.Nullable<double> RetentionTime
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

		private string m_RunId;
		/// <summary>
		/// flexcontrol project_id./flexcontrol/base_ms_file/method_id./flexcontrol/base_ms_file/data_id
		/// null, if no value set.
		/// </summary>
		public string RunId
		{
			get
			{
				return m_RunId;
			}
			set
			{
				m_RunId = value;
			}
		}

		/// <summary>
		/// null means the shot count is unknown; a stored 0 means zero shots.
		/// </summary>
		private System.Nullable<int> m_ShotCount;
		/// <summary>
		/// Shot count.
		/// null, if no value set.
		/// </summary>
		public System.Nullable<int> ShotCount
		{
			get
			{
				return m_ShotCount;
			}
			set
			{
				m_ShotCount = value;
			}
		}

		private string m_SpectrumType;
		/// <summary>
		/// Description of spectrum type.
		/// null, if no value set.
		/// </summary>
		public string SpectrumType
		{
			get
			{
				return m_SpectrumType;
			}
			set
			{
				m_SpectrumType = value;
			}
		}

		private string m_SpotNumber;
		/// <summary>
		/// The (Garvodor) expand spot number.
		/// null, if no value set.
		/// </summary>
		public string SpotNumber
		{
			get
			{
				return m_SpotNumber;
			}
			set
			{
				m_SpotNumber = value;
			}
		}

		private string m_TargetId;
		/// <summary>
		/// Target id.
		/// other name might be 'spot label'.
		/// null, if no value set.
		/// </summary>
		public string TargetId
		{
			get
			{
				return m_TargetId;
			}
			set
			{
				m_TargetId = value;
			}
		}

		private string m_UserComment1;
		/// <summary>
		/// User comment 1.
		/// Also called "experiment name" in Garvodor.
		/// null, if no value set.
		/// </summary>
		public string UserComment1
		{
			get
			{
				return m_UserComment1;
			}
			set
			{
				m_UserComment1 = value;
			}
		}

		private string m_UserComment2;
		/// <summary>
		/// User comment 2.
		/// Also called "experiment name" in Garvodor.
		/// null, if no value set.
		/// </summary>
		public string UserComment2
		{
			get
			{
				return m_UserComment2;
			}
			set
			{
				m_UserComment2 = value;
			}
		}

		/// <summary>
		/// 255 (byte.MaxValue) is the unset sentinel shared with the ESI metadata.
		/// </summary>
		private int m_AcquMode = byte.MaxValue;
		/// <summary>
		/// Acquisition Mode
		/// For enumeration values see constants: MsAcquisitionMode
		/// If unit, not by construction, probably not valid.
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
		/// -1 marks an unset level, as in the ESI metadata.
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
		/// byte.MaxValue means unset; any int is accepted without checking.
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
		/// The scan mode starts at the 255 sentinel until a value is assigned.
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
