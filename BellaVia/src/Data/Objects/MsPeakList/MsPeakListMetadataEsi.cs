/*
 * Holds ESI peak list metadata as plain settable values: a retention time plus the parent mass and
 * parent spectrum GUID from the general metadata interface, with no checks.
 */
namespace BellaVia.Data.Objects.MsPeakList {
	internal class MsPeakListMetadataEsi : IMsPeakListMetadataEsi {
		private double m_RetentionTime;
		/// <summary>
		/// Nullable, so an unset parent mass reads as null rather than zero.
		/// </summary>
		private double? m_ParentMass;
		/// <summary>
		/// Reads as Guid.Empty until assigned.
		/// </summary>
		private System.Guid m_ParentSpectrumGuid;

		public MsPeakListMetadataEsi() { }

		#region IMsPeakListMetadataEsi Members

		public double RetentionTime {
			get { return m_RetentionTime; }
			set { m_RetentionTime = value; }
		}

		#endregion

		#region IMsPeakListMetadata Members

		public double? ParentMass {
			get { return m_ParentMass; }
			set { m_ParentMass = value; }
		}

		public System.Guid ParentSpectrumGuid {
			get { return m_ParentSpectrumGuid; }
			set { m_ParentSpectrumGuid = value; }
		}

		#endregion
	}
}
