using System;
using BellaVia.Data.Transfer;
using BellaVia.Data.Transfer.ObjectModel;

namespace BellaVia.Data.Objects.MsPeakList
{
	/// <summary>
	/// Implementation of IMsPeakTags using ObjectModel DTOs.
	/// Peaks tages are tag on peaks that have been determined not by peak detection.
	/// Non serializable objects are not allowed to leave Assembly.
	/// </summary>
	internal class MsPeakTags : IMsPeakTags, IDtoSerializable
	{
		/// <summary>
		/// Only the background flag is kept; the DTO itself is not retained.
		/// </summary>
		private bool m_BackgroundFlag;

		/// <summary>
		/// Creates an empty set of peak tags.
		/// </summary>
		public MsPeakTags()
		{
			
		}

		/// <summary>
		/// Creates a mspeak based on a dto.
		/// Dto needs to be a MsPeakTagBase dto.
		/// </summary>
		/// <param name="dto"></param>
		public MsPeakTags(DtoBase dto)
		{
			MsPeakTagBase dtoTagBase = dto as MsPeakTagBase;
			if (null == dtoTagBase)
			{
				throw new ArgumentException(Resource.Pl_Obj_Not_PeakTag);
			}
			// The flag is copied at construction, so later changes to the DTO do not show here.
			m_BackgroundFlag = dtoTagBase.BackgroundFlag;
		}

		/// <summary>
		/// Flag if peak is only baselinenoise.
		/// </summary>
		public bool BackgroundFlag
		{
			get { return m_BackgroundFlag; }
		}

		#region IDtoSerializable Members

		public DtoBase Serialize()
		{
			// Builds a new DTO each time from the stored flag, unlike the peak classes, which
			// return their wrapped instance.
			return new MsPeakTagBase(m_BackgroundFlag);
		}

		#endregion
	}
}
