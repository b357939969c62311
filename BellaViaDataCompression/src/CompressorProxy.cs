using System;
using System.Runtime.InteropServices;

namespace BELLAVIA.COMPRESSION
{
	/// <summary>
	/// Holds a loaded compressor plug-in library and its entry points. Allocated unmanaged, one
	/// per CompressorImpl, and freed with <see cref="Delete"/>.
	/// </summary>
	/// <remarks>
	/// The C interface that a plug-in (COMPRESSOR_&lt;guid&gt;.dll) exports:
	/// <code>
	/// const char* Compressor_GetDescription(void);
	/// int32_t Compressor_Supports(int32_t type);   /* type: 1 Int32, 2 UInt32, 3 Int64, 4 Single, 5 Double */
	/// /* Compresses count elements into output. Returns the bytes written, or the size needed
	///    when output is NULL or outputSize is too small; negative on failure. */
	/// int64_t Compressor_Compress(int32_t type, const void* data, int64_t count, uint8_t* output, int64_t outputSize);
	/// /* Decompresses size bytes into output. Returns the elements written, or the count needed
	///    when output is NULL or outputCount is too small; negative on failure. */
	/// int64_t Compressor_Decompress(int32_t type, const uint8_t* data, int64_t size, void* output, int64_t outputCount);
	/// </code>
	/// </remarks>
	internal unsafe struct CompressorProxy
	{
		public const int TypeInt32 = 1;
		public const int TypeUInt32 = 2;
		public const int TypeInt64 = 3;
		public const int TypeSingle = 4;
		public const int TypeDouble = 5;

		private IntPtr m_Library;
		private delegate* unmanaged[Cdecl]<IntPtr> m_GetDescription;
		private delegate* unmanaged[Cdecl]<int, int> m_Supports;
		private delegate* unmanaged[Cdecl]<int, void*, long, byte*, long, long> m_Compress;
		private delegate* unmanaged[Cdecl]<int, byte*, long, void*, long, long> m_Decompress;

		/// <summary>
		/// Loads the plug-in by its full path.
		/// </summary>
		public static CompressorProxy* New(string path)
		{
			IntPtr library = NativeLibrary.Load(path);
			CompressorProxy* proxy = (CompressorProxy*)NativeMemory.AllocZeroed((nuint)sizeof(CompressorProxy));
			proxy->m_Library = library;
			proxy->m_GetDescription = (delegate* unmanaged[Cdecl]<IntPtr>)NativeLibrary.GetExport(library, "Compressor_GetDescription");
			proxy->m_Supports = (delegate* unmanaged[Cdecl]<int, int>)NativeLibrary.GetExport(library, "Compressor_Supports");
			proxy->m_Compress = (delegate* unmanaged[Cdecl]<int, void*, long, byte*, long, long>)NativeLibrary.GetExport(library, "Compressor_Compress");
			proxy->m_Decompress = (delegate* unmanaged[Cdecl]<int, byte*, long, void*, long, long>)NativeLibrary.GetExport(library, "Compressor_Decompress");
			return proxy;
		}

		public static void Delete(CompressorProxy* proxy)
		{
			NativeLibrary.Free(proxy->m_Library);
			NativeMemory.Free(proxy);
		}

		public string Description { get { return Marshal.PtrToStringUTF8(m_GetDescription()); } }

		public bool SupportsInt32 { get { return 0 != m_Supports(TypeInt32); } }
		public bool SupportsUInt32 { get { return 0 != m_Supports(TypeUInt32); } }
		public bool SupportsInt64 { get { return 0 != m_Supports(TypeInt64); } }
		public bool SupportsSingle { get { return 0 != m_Supports(TypeSingle); } }
		public bool SupportsDouble { get { return 0 != m_Supports(TypeDouble); } }

		public byte[] Compress<T>(int type, T[] data) where T : unmanaged
		{
			fixed (T* input = data)
			{
				long size = Check(m_Compress(type, input, data.Length, null, 0));
				byte[] result = new byte[size];
				fixed (byte* output = result)
				{
					size = Check(m_Compress(type, input, data.Length, output, result.Length));
				}
				Array.Resize(ref result, (int)size);
				return result;
			}
		}

		public T[] Decompress<T>(int type, byte[] compressedData) where T : unmanaged
		{
			fixed (byte* input = compressedData)
			{
				long count = Check(m_Decompress(type, input, compressedData.Length, null, 0));
				T[] result = new T[count];
				fixed (T* output = result)
				{
					Check(m_Decompress(type, input, compressedData.Length, output, result.Length));
				}
				return result;
			}
		}

		private static long Check(long result)
		{
			if (result < 0)
			{
				throw new InvalidOperationException("The compressor plug-in failed.");
			}
			return result;
		}
	}
}
