using System;
using System.Collections.Generic;
using BellaVia.Data.Transfer.Properties;

namespace BellaVia.Data.Transfer {
	/// <summary>
	/// Default DTO deserializer, which allows flexible adding of Dto types.
	/// </summary>
	public class DefaultDtoDeserializer : IDtoDeserializer {
		private readonly IDictionary<string, IDtoDeserializer> m_Deserializer = new Dictionary<string, IDtoDeserializer>();

		#region IDtoDeserializer Members

		/// <see cref="IDtoDeserializer.Create" />
		public object Create(DtoBase dto) {
			// The key is the short runtime type name, not a guid, so DTO types with the same name
			// in different namespaces share one entry.
			var guid = dto.GetType().Name;

			if (!m_Deserializer.ContainsKey(guid)) {
				throw new InvalidOperationException(string.Format(ResourceDtoDeserializer.Res_DtoDeserializer_NoFactory, guid));
			}

			return m_Deserializer[guid].Create(dto);
		}

		#endregion

		/// <summary>
		/// Indexer to set/get all known deserializer by a guids.
		/// </summary>
		/// <param name="guid">guid as a key</param>
		/// <returns>Deserializer for the given guid, when not found <code>KeyNotFoundException</code>.</returns>
		public IDtoDeserializer this[string guid] {
			get { return m_Deserializer[guid]; }
			// Add throws ArgumentException when the key is already present, so a registration
			// cannot be replaced by assigning again.
			set { m_Deserializer.Add(guid, value); }
		}
	}
}
