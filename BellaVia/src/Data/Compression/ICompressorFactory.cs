/*
 * Returns a compressor by guid, or the standard one. Callers dispose the result, since ICompressor
 * is IDisposable.
 */
using System;

namespace BellaVia.Data.Compression
{
	public interface ICompressorFactory
	{
		ICompressor Create(Guid compressorGuid);
		ICompressor CreateStandard();
	}
}
