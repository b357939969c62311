/*
 * Callback that ISandbox.AddObject uses to serialize an object into the given stream.
 */
using System.IO;

namespace BellaVia.Storage
{
	public interface IObjectWriter
	{
		void Write(Stream writeStream);
	}
}
