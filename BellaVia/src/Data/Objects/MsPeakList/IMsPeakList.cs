using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace BellaVia.Data.Objects.MsPeakList
{
	/// <summary>
	/// Peaks and Tags are parallel lists: Tags[i] belongs to Peaks[i], so both must be added to or
	/// removed from together.
	/// </summary>
	[ComVisible(true)]
	public interface IMsPeakList
	{
		/// <summary>
		/// List of peaks in mass spectrum. Peaks are storted by ascending masses.
		/// </summary>
		/// <remarks>
		/// Array cannot be null.
		///</remarks>
		IList<IMsPeak> Peaks { get; }
		/// <summary>
		/// List of tags for peaks in mass spectrum.
		/// </summary>
		/// <remarks>
		/// This list have to have same number of items as the list of peaks - one tag for
		/// every peak in list of peaks. Array cannot be null. If there are no peaks (the size
		/// of Peaks list is zero) then this list have to be empty as well.
		/// </remarks>
		IList<IMsPeakTags> Tags { get; }
	}
}
