#region Using Directives

using System.Linq;
using BellaVia.Data.Transfer;

#endregion

namespace BellaVia.Data.Objects.MsPeakList {
	/// <summary>
	/// Class implements <see cref="IDtoDeserializer"/> for creating instance of
	/// <see cref="IMsPeakSnap"/> object.
	/// </summary>
	public class MsPeakSnapFactory : IDtoDeserializer {
		/// <summary>
		/// Creates <see cref="IMsPeakSnap"/> object from passed multipurpose data transfer object.
		/// </summary>
		/// <param name="dto">Data transfer object with peak snap data.</param>
		/// <returns>New instance of <see cref="IMsPeakSnap"/> object.</returns>
		public object Create(DtoBase dto) {
			// The constructor receives the dto as given; no type check is made here.
			return new MsPeakSnap(dto);
		}
	}
}
