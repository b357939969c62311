using System.IO;
using System.Xml.Serialization;
using BellaVia.Storage;
using BellaVia.Data.Transfer;

namespace BellaVia.Data.ObjectModel
{
	/// <summary>
	/// Writes any <see cref="DtoBase"/> out using a formatter 
	/// </summary>
	internal class GenericWriter : IObjectWriter
	{
		/// <summary>
		/// Internal objects
		/// </summary>
		private DtoBase m_ToWrite;
		/// <summary>
		/// Must be compatible with the reader's formatter for the written object to read back.
		/// </summary>
		private System.Runtime.Serialization.IFormatter  m_formatter;

		/// <summary>
		/// Create a new instance
		/// </summary>
		/// <param name="toWrite"></param>
		/// <param name="formatter"></param>
		public GenericWriter(DtoBase toWrite, System.Runtime.Serialization.IFormatter formatter)
		{
			m_ToWrite = toWrite;
			m_formatter = formatter;
		}

		/// <summary>
		/// Write our stream of <see cref="DtoBase"/> objects out
		/// </summary>
		/// <param name="writeStream"></param>
		public void Write(Stream writeStream)
		{
			// Writes the single object given at construction; each call writes it again.
			m_formatter.Serialize(writeStream, m_ToWrite);
		}
	}
}
