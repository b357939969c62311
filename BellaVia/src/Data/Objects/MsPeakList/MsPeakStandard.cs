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
	internal class MsPeakStandard : IMsPeakStandard, IDtoSerializable
	{
		/// <summary>
		/// Wrapped DTO; never null after construction, because the DTO constructor throws instead
		/// of leaving it unset.
		/// </summary>
		private BellaVia.Data.Transfer.ObjectModel.MsPeakStandard m_dtoPeak;

		/// <summary>
		/// Creates an empty mspeak.
		/// </summary>
		public MsPeakStandard()
		{
			m_dtoPeak = new BellaVia.Data.Transfer.ObjectModel.MsPeakStandard();
		}

		/// <summary>
		/// Creates a mspeak based on a dto.
		/// Dto needs to be a MsPeakStandard dto.
		/// </summary>
		/// <param name="dto"></param>
		public MsPeakStandard(DtoBase dto)
		{
			// A null argument and a DTO of the wrong type both fail here with the same
			// ArgumentException.
			m_dtoPeak = dto as BellaVia.Data.Transfer.ObjectModel.MsPeakStandard;
			if (null == m_dtoPeak)
			{
				throw new ArgumentException(Resource.Pl_Obj_Not_PeakStandard);
			}
		}

		/// <summary>
		/// Baseline height;
		/// NOTE: Sometime not filled in.
		/// </summary>
		public double? BaselineHeight
		{
			get { return m_dtoPeak.BaselineHeight; }
		}

		/// <summary>
		/// Ending Mass;
		/// NOTE: Sometime not filled in.
		/// </summary>
		public double? EndMass
		{
			get { return m_dtoPeak.EndMass; }
		}

		/// <summary>
		/// Peak Area;
		/// NOTE: Sometime not filled in.
		/// </summary>
		public double? PeakArea
		{
			get { return m_dtoPeak.PeakArea; }
		}

		/// <summary>
		/// Peak Type;
		/// NOTE: Sometime not filled in.
		/// </summary>
		public int? PeakType
		{
			get { return m_dtoPeak.PeakType; }
		}

		/// <summary>
		/// Peak Width;
		/// NOTE: Sometime not filled in.
		/// </summary>
		public double? PeakWidth
		{
			get { return m_dtoPeak.PeakWidth; }
		}

		/// <summary>
		/// Peak Resolution;
		/// NOTE: Sometime not filled in.
		/// </summary>
		public double? Resolution
		{
			get { return m_dtoPeak.Resolution; }
		}

		/// <summary>
		/// Signal to Noise;
		/// NOTE: Sometime not filled in.
		/// </summary>
		public double? SignalToNoise
		{
			get { return m_dtoPeak.SignalToNoise; }
		}

		/// <summary>
		/// Starting Mass;
		/// NOTE: Sometime not filled in.
		/// </summary>
		public double? StartMass
		{
			get { return m_dtoPeak.StartMass; }
		}

		/// <summary>
		/// Peak Intensity.
		/// </summary>
		public double Intensity
		{
			get { return m_dtoPeak.Intensity; }
		}

		/// <summary>
		/// Peak mass;
		/// </summary>
		public double Mass
		{
			get { return m_dtoPeak.Mass; }
		}
		#region IDtoSerializable Members

		public DtoBase Serialize()
		{
			// Hands out the same DTO instance this wrapper reads from, not a new one.
			return m_dtoPeak;
		}

		#endregion
	}
}
