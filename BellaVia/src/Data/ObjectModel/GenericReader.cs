using System.IO;
using System.Xml.Serialization;
using BellaVia.Storage;

namespace BellaVia.Data.ObjectModel
{
	/// <summary>
	/// Read generically from a stream using a formatter
	/// </summary>
	internal class GenericReader<T> : IObjectReader
	{
		/// <summary>
		/// Internal objects
		/// </summary>
		private T             m_ToRead;
		/// <summary>
		/// Data stays default(T) until Read is called.
		/// </summary>
		private System.Runtime.Serialization.IFormatter  m_formatter;

		/// <summary>
		/// Create a new instance
		/// </summary>
		/// <param name="formatter"></param>
		public GenericReader(System.Runtime.Serialization.IFormatter formatter)
		{
			m_formatter = formatter;
		}

		/// <summary>
		/// Read the data in
		/// </summary>
		/// <param name="readStream"></param>
		public void Read(Stream readStream)
		{
			// The cast throws if the stream holds a different type than T.
			m_ToRead = (T) m_formatter.Deserialize(readStream);
		}

		/// <summary>
		/// Data that is read
		/// </summary>
		public T Data
		{
			get { return m_ToRead; }
		}
	}
}
