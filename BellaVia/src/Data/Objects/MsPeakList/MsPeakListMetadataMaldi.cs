#region Using Directives

#endregion

namespace BellaVia.Data.Objects.MsPeakList {
	/// <summary>
	/// A plain holder with no checks; nullable members stay null, meaning not set, and Guid members
	/// start as Guid.Empty.
	/// </summary>
	internal class MsPeakListMetadataMaldi : IMsPeakListMetadataMaldi {

		/// <summary>
		/// Initializes a new instance of the <see cref="MsPeakListMetadataMaldi"/> class.
		/// </summary>
		public MsPeakListMetadataMaldi() {}

		#region IMsPeakListMetadataMaldi Members

		//// MALDI

		private uint? m_CountAveragedSpectra;
		/// <summary>
		/// Number of averaged spectra.
		/// </summary>
		public uint? CountOfAveragedSpectra {
			get { return m_CountAveragedSpectra; }
			set { m_CountAveragedSpectra = value; }
		}

		private string m_ProgramName;
		/// <summary>
		/// Name of peak finding program used to create this
		/// peak list.
		/// </summary>
		public string ProgramName {
			get { return m_ProgramName; }
			set { m_ProgramName = value; }
		}

		private string m_ProgramVersion;
		/// <summary>
		/// Version of peak finding program used to create this
		/// peak list.
		/// </summary>
		public string ProgramVersion {
			get { return m_ProgramVersion; }
			set { m_ProgramVersion = value; }
		}

		/// <summary>
		/// Kept as a string as given; no parsing or format check is made here.
		/// </summary>
		private string m_DateTime;
		/// <summary>
		/// Date and time of aquisition of the parent MS.
		/// </summary>
		public string DateTime {
			get { return m_DateTime; }
			set { m_DateTime = value; }
		}

		private string m_MassControlListName;
		/// <summary>
		/// Name of the mass calibration control list (file).
		/// </summary>
		public string MassControlListName {
			get { return m_MassControlListName; }
			set { m_MassControlListName = value; }
		}

		/// <summary>
		/// Null means no charge was assigned, as distinct from any numeric value.
		/// </summary>
		private int? m_ParentCharge;
		/// <summary>
		/// Assigned charge to the parent mass if assigned.
		/// </summary>
		public int? ParentCharge {
			get { return m_ParentCharge; }
			set { m_ParentCharge = value; }
		}

		/// <summary>
		/// This value is separate from ParentSpectrumGuid and is stored on its own.
		/// </summary>
		private System.Guid m_RawSpectrumGuid;
		/// <summary>
		/// GUID of the raw spectrum used to get this peak list.
		/// </summary>
		public System.Guid RawSpectrumGuid {
			get { return m_RawSpectrumGuid; }
			set { m_RawSpectrumGuid = value; }
		}


		#endregion

		#region IMsPeakListMetadata Members

		private double? m_ParentMass;
		/// <summary>
		/// Parent mass.
		/// </summary>
		public double? ParentMass {
			get { return m_ParentMass; }
			set { m_ParentMass = value; }
		}

		private System.Guid m_ParentSpectrumGuid;
		/// <summary>
		/// GUID of the parent mass spectrum.
		/// </summary>
		public System.Guid ParentSpectrumGuid {
			get { return m_ParentSpectrumGuid; }
			set { m_ParentSpectrumGuid = value; }
		}

		#endregion
	}
}
