using System.Collections.Generic;

namespace BellaVia.Data
{
	/// <summary>
	/// Storage for metadata in memory.
	/// </summary>
	public interface IMetadata
	{
		/// <summary>
		/// Returns true if the object can no longer be altered.
		/// </summary>
		bool ReadOnly { get; }

		/// <summary>
		/// Make read-only.
		/// </summary>
		void SetReadOnly();

		/// <summary>
		/// Adds a new integer metadata value.
		/// </summary>
		void Add(long id, int value);

		/// <summary>
		/// Adds a new string metadata value.
		/// </summary>
		void Add(long id, string value);

		/// <summary>
		/// Adds a new double metadata value.
		/// </summary>
		void Add(long id, double value);

		/// <summary>
		/// Adds a new blob metadata value.
		/// </summary>
		void Add(long id, byte[] value);

		/// <summary>
		/// Checks if the specified metadata id is present.
		/// </summary>
		bool Has(long id);

		/// <summary>
		/// Gets the integer value of a stored Metadata.
		/// </summary>
		int GetInt(long id);

		/// <summary>
		/// Gets the string value of a stored Metadata.
		/// </summary>
		string GetString(long id);

		/// <summary>
		/// Gets the double value of a stored Metadata.
		/// </summary>
		double GetDouble(long id);

		/// <summary>
		/// Gets the blob value of a stored Metadata.
		/// </summary>
		byte[] GetBlob(long id);

		/// <summary>
		/// Returns a dictionary with all integer metadata entries.
		/// </summary>
		/// <returns>Dictionary with IDs as keys and integral metadata as values.</returns>
		IDictionary<long, int> IntEntries { get; }

		/// <summary>
		/// Returns a dictionary with all string metadata entries.
		/// </summary>
		/// <returns>Dictionary with IDs as keys and string metadata as values.</returns>
		IDictionary<long, string> StringEntries { get; }

		/// <summary>
		/// Returns a dictionary with all double metadata entries.
		/// </summary>
		/// <returns>Dictionary with IDs as keys and double metadata as values.</returns>
		IDictionary<long, double> DoubleEntries { get; }

		/// <summary>
		/// Returns a dictionary with all byte array metadata entries.
		/// </summary>
		/// <returns>Dictionary with IDs as keys and byte[] metadata as values.</returns>
		IDictionary<long, byte[]> BlobEntries { get; }
	}

	/// <summary>
	/// Factory to create a new Metadata object (Storage).
	/// </summary>
	public interface IMetadataFactory
	{
		/// <summary>
		/// Creates the new Metadata object.
		/// </summary>
		IMetadata Create();

		/// <summary>
		/// Creates a new Metadata object initialized with the given values.
		/// </summary>
		IMetadata Create(IDictionary<long, int> idToIntegral, IDictionary<long, string> idToText, IDictionary<long, double> idToReal, IDictionary<long, byte[]> idToBlob);

		/// <summary>
		/// Creates a new Metadata object initialized with the given Metadata object.
		/// </summary>
		IMetadata Create(IMetadata metadata);
	}
}
