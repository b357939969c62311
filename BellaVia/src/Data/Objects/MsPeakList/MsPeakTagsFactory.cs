#region Using Directives

using System.Linq;
using BellaVia.Data.Transfer;

#endregion

namespace BellaVia.Data.Objects.MsPeakList {
	/// <summary>
	/// Class implements <see cref="IDtoDeserializer"/> for creating instance of
	/// <see cref="IMsPeakTags"/> object.
	/// </summary>
	public class MsPeakTagsFactory : IDtoDeserializer {
		/// <summary>
		/// Creates <see cref="IMsPeakTags"/> object from passed multipurpose data transfer object.
		/// </summary>
		/// <param name="dto">Data transfer object with peak tags data.</param>
		/// <returns>New instance of <see cref="IMsPeakTags"/> object.</returns>
		public object Create(DtoBase dto) {
			// The constructor receives the dto as given; no type check is made here.
			return new MsPeakTags(dto);
		}
	}
}
