/*
 * Wraps a native CompressorProxy behind the managed ICompressor interface. The capability
 * properties read straight through the proxy pointer. Each Compress and Decompress method forwards
 * to the matching Do method for its element type. Dispose releases the pointer; after that the
 * pointer is null, and no member may be used.
 */
using System;
using System.Runtime.InteropServices;
using BELLAVIA.COMPRESSION;

namespace BellaVia.Data.Compression
{
	internal unsafe partial class CompressorImpl : ICompressor
	{
		/// <summary>
		/// The native proxy this instance owns. Cleanup deletes it once and then sets it to null.
		/// </summary>
		private CompressorProxy* m_pProxy;

		#region IDisposable Members

        /// <summary>
        /// Setting the pointer to null after Delete makes a second Dispose do nothing, instead of
        /// deleting the same proxy twice.
        /// </summary>
        private void Cleanup()
        {
            CompressorProxy* pNativeProxy = m_pProxy;
            if (pNativeProxy != null)
            {
                CompressorProxy.Delete(pNativeProxy);
                m_pProxy = null;
            }
        }

		/// <summary>
		/// Only the disposing path frees the proxy; when called with false, this method releases
		/// nothing.
		/// </summary>
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool bDisposing)
		{
			if (bDisposing)
			{
                Cleanup();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            // Tells the garbage collector not to finalize this object, because the proxy has
            // already been released.
            GC.SuppressFinalize(this);
        }
        
        #endregion

		#region ICompressor Members
		
		public virtual bool SupportsDouble
		{
			// Marshals the bool as a single byte across the interop boundary.
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				// Reads through m_pProxy directly, so these properties may only be used before
				// Dispose; after Dispose the pointer is null.
				bool bResult = m_pProxy->SupportsDouble;
				return bResult;
			}
		}

		public virtual bool SupportsInt32
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				bool bResult = m_pProxy->SupportsInt32;
				return bResult;
			}
		}

		public virtual bool SupportsInt64
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				bool bResult = m_pProxy->SupportsInt64;
				return bResult;
			}
		}

		public virtual bool SupportsSingle
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				bool bResult = m_pProxy->SupportsSingle;
				return bResult;
			}
		}

		public virtual bool SupportsUInt32
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				bool bResult = m_pProxy->SupportsUInt32;
				return bResult;
			}
		}
        
		/// <summary>
		/// Each Compress method passes its array straight to the Do method for the same element
		/// type, which decides how null or empty input is handled.
		/// </summary>
		public virtual byte[] CompressDouble(double[] data)
		{
            byte[] bResult = DoCompressDouble(data);
            return bResult;
		}

		public virtual byte[] CompressInt32(int[] data)
		{
			byte[] bResult = DoCompressInt32(data);
			return bResult;
		}

		public virtual byte[] CompressInt64(long[] data)
		{
			byte[] bResult = DoCompressInt64(data);
			return bResult;
		}

		public virtual byte[] CompressSingle(Single[] data)
		{
			byte[] bResult = DoCompressSingle(data);
			return bResult;
		}

		public virtual byte[] CompressUInt32(UInt32[] data)
		{
			byte[] bResult = DoCompressUInt32(data);
			return bResult;
		}
		
		/// <summary>
		/// The Decompress methods mirror the Compress ones: each forwards the byte array to the Do
		/// method that builds an array of the named element type.
		/// </summary>
		public virtual double[] DecompressDouble(byte[] compressedData)
		{
			double[] bResult = DoDecompressDouble(compressedData);
			return bResult;
		}

		public virtual Int32[] DecompressInt32(byte[] compressedData)
		{
			int[] bResult = DoDecompressInt32(compressedData);
			return bResult;
		}

		public virtual Int64[] DecompressInt64(byte[] compressedData)
		{
			long[] bResult = DoDecompressInt64(compressedData);
			return bResult;
		}

		public virtual Single[] DecompressSingle(byte[] compressedData)
		{
			float[] bResult = DoDecompressSingle(compressedData);
			return bResult;
		}

		public virtual UInt32[] DecompressUInt32(byte[] compressedData)
		{
			uint[] bResult = DoDecompressUInt32(compressedData);
			return bResult;
		}

		#endregion
	}
}
