namespace BellaVia.Data.Schema {
	/// <summary>
	/// Constants definition for BellaVia.Data.Schema namespace.
	/// </summary>
	internal struct SchemaConstants {
		/// <summary>
		/// The permanent name is the key used to find the parameter; the display name is only shown
		/// to users.
		/// </summary>
		private static string g_SchemaPermanentName = "pSchemaGuid";
		private static string g_SchemaDisplayName = "Guid of used schema";

		/// <summary>
		/// Permanent name of schema GUID parameter.
		/// </summary>
		public static string SchemaPermanentName {
			get { return g_SchemaPermanentName; }
		}

		/// <summary>
		/// Displayed name of schema GUID parameter.
		/// </summary>
		public static string SchemaDisplayName {
			get { return g_SchemaDisplayName; }
		}
	}
}
