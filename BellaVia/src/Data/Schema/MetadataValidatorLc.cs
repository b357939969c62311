#region Using Directives

using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Properties = BellaVia.Data.Schema.Properties;

#endregion

namespace BellaVia.Data.Schema {
 	/// <summary>
	/// Class implementing validation of LC spectrum metadata.
	/// </summary>
	public class MetadataValidatorLc : ISchemaValidator {
		/// <summary>
		/// The dictionaries map each schema id to true when the parameter is mandatory and false
		/// when optional; they are held by reference, not copied.
		/// </summary>
		private readonly Dictionary<long, bool> m_IntIds;
		private readonly Dictionary<long, bool> m_StringIds;
		private readonly Dictionary<long, bool> m_DoubleIds;
		private readonly Dictionary<long, bool> m_BlobIds;

		/// <summary>
		/// Initializes a new instance of the <see cref="MetadataValidatorLc"/> class.
		/// </summary>
		/// <param name="intIds">List of IDs for integer parameters.</param>
		/// <param name="stringIds">List of IDs for string parameters.</param>
		/// <param name="doubleIds">List of IDs for double parameters.</param>
		/// <param name="blobIds">List of IDs for BLOB parameters.</param>
		public MetadataValidatorLc(Dictionary<long, bool> intIds, Dictionary<long, bool> stringIds, Dictionary<long, bool> doubleIds, Dictionary<long, bool> blobIds) {
			// The caller's dictionaries are stored as given, so each validation call removes
			// entries from the caller's own objects.
			m_IntIds = intIds;
			m_StringIds = stringIds;
			m_DoubleIds = doubleIds;
			m_BlobIds = blobIds;
		}

		#region ISchemaValidator Members

		/// <summary>
		/// Checks validity of integer parameters according schema.
		/// </summary>
		/// <param name="ids">List of IDs for integer parameters.</param>
		public void ValidateParameterInts(ICollection<long> ids) {
			// Each id found is removed, so the same id passed twice, or again in a later call, is
			// rejected as not defined in the schema.
			foreach (long id in ids) {
				// An id absent from the schema throws at once; ids checked before it have already
				// been removed, so a failed call leaves the dictionary partly consumed.
				if (m_IntIds.ContainsKey(id)) {
					//// remove mandatory id from dictionary
					m_IntIds.Remove(id);
				}
				else {
					//// current id is not in dictionary
					string message = string.Format(Properties.Resources.ResSchema_IdNotExpectedForType, id, "int");
					//// $NON-NLS-1$
					throw new ArgumentException(message);
				}
			}
			//// check, if every mandatory id was used
			if (m_IntIds.Count > 0) {
				//// there are mandatory ids left
				bool bMandatoryIdMissing = false;
				// Only reached when entries remain; optional ones (value false) are left out of
				// the message and alone never cause a throw.
				StringBuilder sbMissingIds = new StringBuilder();
				sbMissingIds.AppendLine("One or more mandatory ids for type int missing:");
				//// $NON-NLS-1$
				foreach (KeyValuePair<long, bool> pair in m_IntIds) {
					//// check, if current id is mandatory
					if (pair.Value) {
						//// mandatory parameter is missing in current data
						bMandatoryIdMissing = true;
						//// add current id to message 
						sbMissingIds.AppendFormat("{0} ", pair.Key);
						//// $NON-NLS-1$
					}
				}
				//// after all check if there is at least one missing mandatory id
				if (bMandatoryIdMissing) {
					// Example: with schema {1: true, 2: false, 3: true} and ids {2}, the message
					// lists "1 3 " after the header line.
					throw new ArgumentException(sbMissingIds.ToString());
				}
			}
		}

		/// <summary>
		/// Checks validity of string parameters according schema.
		/// </summary>
		/// <param name="ids">List of IDs for string parameters.</param>
		public void ValidateParameterStrings(ICollection<long> ids) {
			// Same rule as for int ids: each match is removed from the shared dictionary, so a
			// repeated id fails as unknown.
			foreach (long id in ids) {
				if (m_StringIds.ContainsKey(id)) {
					//// remove mandatory id from dictionary
					m_StringIds.Remove(id);
				}
				else {
					//// current id is not in dictionary
					string message = string.Format(Properties.Resources.ResSchema_IdNotExpectedForType, id, "string");
					//// $NON-NLS-1$
					throw new ArgumentException(message);
				}
			}
			//// check, if every mandatory id was used
			if (m_StringIds.Count > 0) {
				//// there are mandatory ids left
				bool bMandatoryIdMissing = false;
				// Remaining entries with value true are mandatory string ids that were not
				// supplied.
				StringBuilder sbMissingIds = new StringBuilder();
				sbMissingIds.AppendLine("One or more mandatory ids for type string missing:");
				//// $NON-NLS-1$
				foreach (KeyValuePair<long, bool> pair in m_StringIds) {
					//// check, if current id is mandatory
					if (pair.Value) {
						//// mandatory parameter is missing in current data
						bMandatoryIdMissing = true;
						//// add current id to message 
						sbMissingIds.AppendFormat("{0} ", pair.Key);
						//// $NON-NLS-1$
					}
				}
				//// after all check if there is at least one missing mandatory id
				if (bMandatoryIdMissing) {
					throw new ArgumentException(sbMissingIds.ToString());
				}
			}
		}

		/// <summary>
		/// Checks validity of double parameters according schema.
		/// </summary>
		/// <param name="ids">List of IDs for double parameters.</param>
		public void ValidateParameterDoubles(ICollection<long> ids) {
			// Same rule as for int ids: each match is removed from the shared dictionary, so a
			// repeated id fails as unknown.
			foreach (long id in ids) {
				if (m_DoubleIds.ContainsKey(id)) {
					//// remove mandatory id from dictionary
					m_DoubleIds.Remove(id);
				}
				else {
					//// current id is not in dictionary
					string message = string.Format(Properties.Resources.ResSchema_IdNotExpectedForType, id, "double");
					//// $NON-NLS-1$
					throw new ArgumentException(message);
				}
			}
			//// check, if every mandatory id was used
			if (m_DoubleIds.Count > 0) {
				//// there are mandatory ids left
				bool bMandatoryIdMissing = false;
				// Remaining entries with value true are mandatory double ids that were not
				// supplied.
				StringBuilder sbMissingIds = new StringBuilder();
				sbMissingIds.AppendLine("One or more mandatory ids for type double missing:");
				//// $NON-NLS-1$
				foreach (KeyValuePair<long, bool> pair in m_DoubleIds) {
					//// check, if current id is mandatory
					if (pair.Value) {
						//// mandatory parameter is missing in current data
						bMandatoryIdMissing = true;
						//// add current id to message 
						sbMissingIds.AppendFormat("{0} ", pair.Key);
						//// $NON-NLS-1$
					}
				}
				//// after all check if there is at least one missing mandatory id
				if (bMandatoryIdMissing) {
					throw new ArgumentException(sbMissingIds.ToString());
				}
			}
		}

		/// <summary>
		/// Checks validity of BLOB parameters according schema.
		/// </summary>
		/// <param name="ids">List of IDs for BLOB parameters.</param>
		public void ValidateParameterBlobs(ICollection<long> ids) {
			// Same rule as for int ids: each match is removed from the shared dictionary, so a
			// repeated id fails as unknown.
			foreach (long id in ids) {
				if (m_BlobIds.ContainsKey(id)) {
					//// remove mandatory id from dictionary
					m_BlobIds.Remove(id);
				}
				else {
					//// current id is not in dictionary
					string message = string.Format(Properties.Resources.ResSchema_IdNotExpectedForType, id, "blob");
					//// $NON-NLS-1$
					throw new ArgumentException(message);
				}
			}
			//// check, if every mandatory id was used
			if (m_BlobIds.Count > 0) {
				//// there are mandatory ids left
				bool bMandatoryIdMissing = false;
				// Remaining entries with value true are mandatory blob ids that were not supplied;
				// an empty ids collection reports every mandatory blob id.
				StringBuilder sbMissingIds = new StringBuilder();
				sbMissingIds.AppendLine("One or more mandatory ids for type blob missing:");
				//// $NON-NLS-1$
				foreach (KeyValuePair<long, bool> pair in m_BlobIds) {
					//// check, if current id is mandatory
					if (pair.Value) {
						//// mandatory parameter is missing in current data
						bMandatoryIdMissing = true;
						//// add current id to message 
						sbMissingIds.AppendFormat("{0} ", pair.Key);
						//// $NON-NLS-1$
					}
				}
				//// after all check if there is at least one missing mandatory id
				if (bMandatoryIdMissing) {
					throw new ArgumentException(sbMissingIds.ToString());
				}
			}
		}

		#endregion
	}
}
