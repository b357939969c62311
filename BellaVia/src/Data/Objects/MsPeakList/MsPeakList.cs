#region Using Directives

using System;
using System.Collections.Generic;
using System.Linq;
using BellaVia.Data.Transfer;
using BellaVia.Data.Transfer.ObjectModel;

#endregion

namespace BellaVia.Data.Objects.MsPeakList {
	/// <summary>
	/// Holds peaks and tags as mutable lists that are exposed directly, so callers can change them.
	/// </summary>
	internal class MsPeakList : IMsPeakList, IDtoSerializable {
		#region Members

		private List<IMsPeak> m_listMsPeak;
		private List<IMsPeakTags> m_listMsPeakTags;

		#endregion

		#region Constructors

		public MsPeakList() {
			//// initialize with empty collections;
			m_listMsPeak = new List<IMsPeak>();
			m_listMsPeakTags = new List<IMsPeakTags>();
		}

		/// <summary>
		/// Constructs peak list object from passed data transfer object.
		/// </summary>
		/// <param name="dto">Data transfer object with peak list data.</param>
		public MsPeakList(DtoBase dto) {
			//// check expected dto container for peak list
			MsPeakPool peakPool = dto as MsPeakPool;
			// Only a peak pool is accepted; any other dto type is rejected here before its arrays
			// are read.
			if (peakPool == null) {
				//// this dto is not expected peak list object
				throw new ArgumentException(Resource.Pl_Obj_Not_PeakList);
			}
			//// process peak data
			MsPeakBase[] arrPeak = peakPool.PeakData;
			m_listMsPeak = new List<IMsPeak>(arrPeak.Length);
			foreach (MsPeakBase peak in arrPeak) {
				// Peaks are matched by their concrete transfer type, so each list entry keeps the
				// snap or standard kind it had.
				if (peak is BellaVia.Data.Transfer.ObjectModel.MsPeakSnap) {
					//// construct peak snap from passed dto container
					m_listMsPeak.Add(new MsPeakSnap(peak));
				}
				else if (peak is BellaVia.Data.Transfer.ObjectModel.MsPeakStandard) {
					//// construct peak standard from passed dto container
					m_listMsPeak.Add(new MsPeakStandard(peak));
				}
				else {
					// A peak of an unrecognised type still takes a slot, keeping list positions
					// equal to array positions.
					m_listMsPeak.Add(null);
				}
			}
			//// process peak tags data
			MsPeakTagBase[] arrTags = peakPool.PeakTags;
			// Tags are all built the same way, one per array element in the same order.
			m_listMsPeakTags = new List<IMsPeakTags>(arrTags.Length);
			foreach (MsPeakTagBase tag in arrTags) {
				//// construct peak tag from passed dto container
				m_listMsPeakTags.Add(new MsPeakTags(tag));
			}
		}

		#endregion

		#region IMsPeakList Members

		/// <summary>
		/// Access to list of peaks.
		/// </summary>
		public IList<IMsPeak> Peaks {
			get { return m_listMsPeak; }
		}

		/// <summary>
		/// Access to list of tags.
		/// </summary>
		public IList<IMsPeakTags> Tags {
			get { return m_listMsPeakTags; }
		}

		#endregion

		#region IDtoSerializable Members

		/// <summary>
		/// Creates multipurpose data transfer object containing peak list data.
		/// </summary>
		/// <returns>New instance of <see cref="DtoBase"/> multipurpose data transfer object.</returns>
		public DtoBase Serialize() {
			//// for peak in peak list create dto
			MsPeakBase[] arrPeak = new MsPeakBase[m_listMsPeak.Count];
			// Peaks are written back by index, so the output array keeps the list's order and
			// length.
			for (int i = 0; i < m_listMsPeak.Count; i++) {
				//// get serializable peak list object 
				IDtoSerializable serializable = m_listMsPeak[i] as IDtoSerializable;
				//// make up data transfer object container
				arrPeak[i] = serializable != null ? serializable.Serialize() as MsPeakBase : null;
			}
			//// for tag in peak list create dto
			MsPeakTagBase[] arrTags = new MsPeakTagBase[m_listMsPeakTags.Count];
			// Tags are written back by index in list order.
			for (int i = 0; i < m_listMsPeakTags.Count; i++) {
				//// get serializable peak list object 
				IDtoSerializable serializable = m_listMsPeakTags[i] as IDtoSerializable;
				//// make up data transfer object container
				arrTags[i] = serializable.Serialize() as MsPeakTagBase;
			}
			//// create and return peak pool dto
			return new MsPeakPool(arrPeak, arrTags);
		}

		#endregion
	}
}
