using BellaVia.Storage;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters;

namespace BellaVia.Data.ObjectModel
{
	/// <summary>
	/// Implements factory for all known writers
	/// </summary>
	public class SandboxWriterFactory : ISandboxWriterFactory
	{
		#region ISandboxWriterFactory Members

		/// <summary>
		/// Create the generic sandbox writer
		/// </summary>
		/// <param name="sandbox"></param>
		/// <param name="formatter"></param>
		/// <returns></returns>
		public ISandboxDtoWriter Create(ISandbox sandbox, IFormatter formatter)
		{
			// Every sandbox gets the same generic writer; it must use the same formatter kind as
			// the reader.
			return new SandboxDtoWriter(sandbox, formatter);
		}

		#endregion
	}
}
