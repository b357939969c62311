using System;
using BellaVia.Data.Transfer;
using BellaVia.Data.Transfer.ObjectModel;

namespace BellaVia.Data.Objects.MsPeakList
{
	/// <summary>
	/// Implementation of IMsPeak using ObjectModel DTOs.
	/// Peaks created by peak detection.
	/// Non serializable objects are not allowed to leave Assembly.
	/// </summary>
	internal class MsPeakSnap : IMsPeakSnap, IDtoSerializable
	{
		/// <summary>
		/// Wrapped DTO; never null after construction, because the DTO constructor throws instead
		/// of leaving it unset.
		/// </summary>
		private BellaVia.Data.Transfer.ObjectModel.MsPeakSnap m_dtoPeak;

		/// <summary>
		/// Creates an empty mspeak.
		/// </summary>
		public MsPeakSnap()
		{
			// A fresh DTO leaves every nullable property null and Intensity and Mass at their
			// default value.
			m_dtoPeak = new BellaVia.Data.Transfer.ObjectModel.MsPeakSnap();
		}

		/// <summary>
		/// Creates a mspeak based on a dto.
		/// Dto needs to be a MsPeakSnap dto.
		/// </summary>
		/// <param name="dto"></param>
		public MsPeakSnap(DtoBase dto)
		{
			// The "as" cast yields null for both a null argument and a DTO of another type, so one
			// check covers both cases.
			m_dtoPeak = dto as BellaVia.Data.Transfer.ObjectModel.MsPeakSnap;
			if (null == m_dtoPeak)
			{
				throw new ArgumentException(Resource.Pl_Obj_Not_PeakSnap);
			}
		}

		/// <summary>
		/// Baseline height;
		/// Sometime not filled.
		/// </summary>
		public double? BaselineHeight
		{
			get { return m_dtoPeak.BaselineHeight; }
		}

		/// <summary>
		/// Chi Square;
		/// Sometime not filled.
		/// </summary>
		public double? ChiSquare
		{
			get { return m_dtoPeak.ChiSquare; }
		}

		/// <summary>
		/// Ending mass;
		/// Sometime not filled.
		/// </summary>
		public double? EndMass
		{
			get { return m_dtoPeak.EndMass; }
		}

		/// <summary>
		/// Goodness;
		/// Sometime not filled.
		/// </summary>
		public double? Goodness
		{
			get { return m_dtoPeak.Goodness; }
		}

		/// <summary>
		/// EmgFit Mass;
		/// Sometime not filled.
		/// </summary>
		public double? MassEmg
		{
			get { return m_dtoPeak.MassEmg; }
		}

		/// <summary>
		/// Gauss Fit Mass;
		/// Sometime not filled.
		/// </summary>
		public double? MassGaussian
		{
			get { return m_dtoPeak.MassGaussian; }
		}

		/// <summary>
		/// Peak Area;
		/// Sometime not filled.
		/// </summary>
		public double? PeakArea
		{
			get { return m_dtoPeak.PeakArea; }
		}

		/// <summary>
		/// Peak Type;
		/// Sometime not filled.
		/// </summary>
		public int? PeakType
		{
			get { return m_dtoPeak.PeakType; }
		}

		/// <summary>
		/// Peak width;
		/// Sometime not filled.
		/// </summary>
		public double? PeakWidth
		{
			get { return m_dtoPeak.PeakWidth; }
		}

		/// <summary>
		/// Resolution;
		/// Sometime not filled.
		/// </summary>
		public double? Resolution
		{
			get { return m_dtoPeak.Resolution; }
		}

		/// <summary>
		/// Emg Fit Sigma;
		/// Sometime not filled.
		/// </summary>
		public double? SigmaEmg
		{
			get { return m_dtoPeak.SigmaEmg; }
		}

		/// <summary>
		/// Signal to noise;
		/// Sometime not filled.
		/// </summary>
		public double? SignalToNoise
		{
			get { return m_dtoPeak.SignalToNoise; }
		}

		/// <summary>
		/// Starting mass;
		/// Sometime not filled.
		/// </summary>
		public double? StartMass
		{
			get { return m_dtoPeak.StartMass; }
		}

		/// <summary>
		/// EmgFit Tau.
		/// Sometime not filled.
		/// </summary>
		public double? TauEmg
		{
			get { return m_dtoPeak.TauEmg; }
		}

		/// <summary>
		/// Peak Intensity.
		/// </summary>
		public double Intensity
		{
			get { return m_dtoPeak.Intensity; }
		}

		/// <summary>
		/// Peak mass.
		/// </summary>
		public double Mass
		{
			get { return m_dtoPeak.Mass; }
		}
		#region IDtoSerializable Members

		public DtoBase Serialize()
		{
			// Returns the wrapped DTO itself rather than a copy, so the caller shares it with this
			// peak.
			return m_dtoPeak;
		}

		#endregion
	}
}
