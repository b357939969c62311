/*
 * Callback to which ISandbox.GetBlob hands a stream so that the implementer can deserialize the
 * blob.
 */
using System.IO;

namespace BellaVia.Storage
{
	public interface IObjectReader
	{
		void Read(Stream readStream);
	}
}
