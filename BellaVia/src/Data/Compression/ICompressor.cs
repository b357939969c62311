/*
 * Defines a disposable codec, identified by a guid, that turns arrays of five numeric types into
 * byte arrays and back. Each Supports flag tells whether the matching Compress and Decompress pair
 * is available, so callers should test it first. Each Decompress method reverses the Compress
 * method of the same type.
 */
using System;

namespace BellaVia.Data.Compression
{
	public interface ICompressor : IDisposable
	{
		Guid CompressorGuid { get; }
		string CompressorDescription { get; }

		bool SupportsInt32 { get; }
		bool SupportsUInt32 { get; }
		bool SupportsInt64 { get; }
		bool SupportsSingle { get; }
		bool SupportsDouble { get; }

		byte[] CompressInt32(int[] data);
		int[] DecompressInt32(byte[] compressedData);

		byte[] CompressUInt32(uint[] data);
		uint[] DecompressUInt32(byte[] compressedData);

		byte[] CompressInt64(long[] data);
		long[] DecompressInt64(byte[] compressedData);

		byte[] CompressSingle(float[] data);
		float[] DecompressSingle(byte[] compressedData);

		byte[] CompressDouble(double[] data);
		double[] DecompressDouble(byte[] compressedData);
	}
}
