/*
 * Binds a CompressorImpl to one compressor plug-in library. The constructor takes the guid from
 * the file name and loads the library through CompressorProxy.New. Each typed DoCompress and
 * DoDecompress method passes its array and the matching type code to the proxy, which asks the
 * plug-in for the needed size, fills a buffer and, when compressing, trims it to the bytes
 * written.
 */
using System;
using System.IO;
using BELLAVIA.COMPRESSION;

namespace BellaVia.Data.Compression
{
	internal unsafe partial class CompressorImpl
	{
		private readonly Guid m_CompressorGuid;

		/// <summary>
		/// Loads the plug-in by its full path; its GUID is the part of the file name after
		/// "COMPRESSOR_", as the factory parses it.
		/// </summary>
		public CompressorImpl(string path)
		{
			// The guid is parsed before the library is loaded, so a name without a valid guid
			// throws and loads nothing.
			m_CompressorGuid = new Guid(Path.GetFileNameWithoutExtension(path).Substring("COMPRESSOR_".Length));
			m_pProxy = CompressorProxy.New(path);
		}

		public virtual Guid CompressorGuid { get { return m_CompressorGuid; } }

		/// <summary>
		/// Read through the plug-in on every access, not cached.
		/// </summary>
		public virtual string CompressorDescription { get { return m_pProxy->Description; } }

		private byte[] DoCompressInt32(int[] data) { return m_pProxy->Compress(CompressorProxy.TypeInt32, data); }
		private byte[] DoCompressUInt32(uint[] data) { return m_pProxy->Compress(CompressorProxy.TypeUInt32, data); }
		private byte[] DoCompressInt64(long[] data) { return m_pProxy->Compress(CompressorProxy.TypeInt64, data); }
		private byte[] DoCompressSingle(float[] data) { return m_pProxy->Compress(CompressorProxy.TypeSingle, data); }
		private byte[] DoCompressDouble(double[] data) { return m_pProxy->Compress(CompressorProxy.TypeDouble, data); }

		/// <summary>
		/// Decompress calls the plug-in twice, first for the element count, then to fill an array
		/// of that length.
		/// </summary>
		private int[] DoDecompressInt32(byte[] data) { return m_pProxy->Decompress<int>(CompressorProxy.TypeInt32, data); }
		private uint[] DoDecompressUInt32(byte[] data) { return m_pProxy->Decompress<uint>(CompressorProxy.TypeUInt32, data); }
		private long[] DoDecompressInt64(byte[] data) { return m_pProxy->Decompress<long>(CompressorProxy.TypeInt64, data); }
		private float[] DoDecompressSingle(byte[] data) { return m_pProxy->Decompress<float>(CompressorProxy.TypeSingle, data); }
		private double[] DoDecompressDouble(byte[] data) { return m_pProxy->Decompress<double>(CompressorProxy.TypeDouble, data); }
	}
}
