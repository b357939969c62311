using BellaVia.Storage;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters;

namespace BellaVia.Data.ObjectModel
{
	/// <summary>
	/// Implements factory for all known readers
	/// </summary>
	public class SandboxReaderFactory : ISandboxReaderFactory
	{
		#region ISandboxReaderFactory Members

		/// <summary>
		/// Create the generic sandbox reader
		/// </summary>
		/// <param name="sandbox"></param>
		/// <param name="formatter"></param>
		/// <returns></returns>
		public ISandboxDtoReader Create(ISandbox sandbox, IFormatter formatter)
		{
			// Every sandbox gets the same generic reader; the formatter decides the wire format.
			return new SandboxDtoReader(sandbox, formatter);
		}

		#endregion
	}
}
