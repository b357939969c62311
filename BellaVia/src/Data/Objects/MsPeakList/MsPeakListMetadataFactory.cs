namespace BellaVia.Data.Objects.MsPeakList {
	/// <summary>
	/// Class implementing interface <see cref="IMsPeakListMetadataFactory"/>.
	/// </summary>
	public class MsPeakListMetadataFactory : IMsPeakListMetadataFactory {

		#region IMsPeakListMetadataFactory Members

		/// <summary>
		/// Creates new instance of object with metadata for <b>ESI</b> peak lists.
		/// </summary>
		/// <returns>New instance of object.</returns>
		public IMsPeakListMetadataEsi CreateEsi() {
			// Every call returns a new, separate instance with all fields at their defaults.
			return new MsPeakListMetadataEsi();
		}

		/// <summary>
		/// Creates new instance of object with metadata for <b>MALDI</b> peak lists.
		/// </summary>
		/// <returns>New instance of object.</returns>
		public IMsPeakListMetadataMaldi CreateMaldi() {
			// Every call returns a new, separate instance; nullable fields start as null.
			return new MsPeakListMetadataMaldi();
		}

		#endregion
	}
}
