#region Using Directives

using System.Linq;
using BellaVia.Data.Transfer;

#endregion

namespace BellaVia.Data.Objects.MsPeakList {
	/// <summary>
	/// Class implements <see cref="IDtoDeserializer"/> for creating instance of
	/// <see cref="IMsPeakList"/> object.
	/// </summary>
	public class MsPeakListFactory : IDtoDeserializer {
		/// <summary>
		/// Creates <see cref="IMsPeakList"/> object from passed multipurpose data transfer object.
		/// </summary>
		/// <param name="dto">Data transfer object with peak list data.</param>
		/// <returns>New instance of <see cref="IMsPeakList"/> object.</returns>
		public object Create(DtoBase dto) {

			// Any dto that is not a peak pool makes the constructor throw an ArgumentException.
			return new MsPeakList(dto);
		}
	}
}
