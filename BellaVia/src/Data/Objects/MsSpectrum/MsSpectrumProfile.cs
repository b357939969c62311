using System;
using System.Linq;
using BellaVia.Data.Compression;
using BellaVia.Data.Transfer;
using BellaVia.Data.Transfer.ObjectModel;

namespace BellaVia.Data.Objects.MsSpectrum
{
	/// <summary>
	/// Implementation of IMsSpectrumProfile using ObjectModel DTOs.
	/// Supported profile types are Float64, Float32, Int64, Int32, UInt32, compressed.
	/// An object to read intensities from a MsSpectrumProfile dto.
	/// Non serializable objects are not allowed to leave Assembly.
	/// </summary>
	internal class MsSpectrumProfile : IMsSpectrumProfile
	{
		/// <summary>
		/// Never null after construction; ReadIntensities relies on that.
		/// </summary>
		private ProfileSpectrumBase m_dtoProfileBase;
		/// <summary>
		/// Stored only for callers to read back; it is not used when reading intensities.
		/// </summary>
		private CalibrationStateBase m_CalibState;

		// various types of intensity profiles
		// GUIDs for Profile array Dtos
		private static readonly Guid m_guidProfileDoubleType = typeof(ProfileSpectrumDouble).GUID;
		/// <summary>
		/// Type GUIDs identify which numeric type a compressed profile held before compression.
		/// </summary>
		private static readonly Guid m_guidProfileFloatType = typeof(ProfileSpectrumFloat).GUID;
		private static readonly Guid m_guidProfileInt32Type = typeof(ProfileSpectrumInt32).GUID;
		private static readonly Guid m_guidProfileInt64Type = typeof(ProfileSpectrumInt64).GUID;
		private static readonly Guid m_guidProfileUInt32Type = typeof(ProfileSpectrumUInt32).GUID;

		// this reference keeps compressor alive to make decompression of multiple profiles faster
		private ICompressor m_compressor;
		// factory to create compressor, if needed
		private ICompressorFactory m_compressorFactory;

		/// <summary>
		/// Creates a ProfileSpectrum based on a dto.
		/// Dto needs to be a ProfileSpectrumBase dto.
		/// Can NOT transform dto to read Intensities.
		/// </summary>
		/// <param name="dto"></param>
		public MsSpectrumProfile(DtoBase dto)
		{
			m_dtoProfileBase = dto as ProfileSpectrumBase;
			if (null == m_dtoProfileBase)
			{
				throw new ArgumentException(Resource.Spec_Obj_Not_Profile);
			}
		}

		/// <summary>
		/// Decompress dto;
		/// Deserializes profile array into Intensities array.
		/// </summary>
		/// <param name="profileCompressed"></param>
		/// <returns></returns>
		private double[] DecompressHelper(ProfileSpectrumCompressed profileCompressed)
		{
			// CompressionFactory must be set before a compressed profile is read; uncompressed
			// profiles never need it.
			if (null == m_compressorFactory)
			{
				throw new ArgumentException(Resource.CompressorFactory_Not_Set);
			}
			double[] arrIntensities = null;
			// The compressor is reused while the GUID matches and replaced when a profile names a
			// different one.
			if (null == m_compressor
				|| profileCompressed.Compressor != m_compressor.CompressorGuid)
			{
				m_compressor = m_compressorFactory.Create(profileCompressed.Compressor);
			}
			// Every branch widens the decompressed values to double; an unknown source type
			// throws.
			if (m_guidProfileDoubleType == profileCompressed.UncompressedTypeGuid)
			{
				arrIntensities = m_compressor.DecompressDouble(profileCompressed.Intensities);
			}
			else if (m_guidProfileFloatType == profileCompressed.UncompressedTypeGuid)
			{
				arrIntensities = Array.ConvertAll<Single, double>(
					m_compressor.DecompressSingle(profileCompressed.Intensities),
					delegate(Single value) { return (Double)(value); });
			}
			else if (m_guidProfileInt32Type == profileCompressed.UncompressedTypeGuid)
			{
				arrIntensities = Array.ConvertAll<Int32, double>(
					m_compressor.DecompressInt32(profileCompressed.Intensities),
					delegate(Int32 value) { return (Double)(value); });
			}
			else if (m_guidProfileInt64Type == profileCompressed.UncompressedTypeGuid)
			{
				arrIntensities = Array.ConvertAll<Int64, double>(
					m_compressor.DecompressInt64(profileCompressed.Intensities),
					delegate(Int64 value) { return (Double)(value); });
			}
			else if (m_guidProfileUInt32Type == profileCompressed.UncompressedTypeGuid)
			{
				arrIntensities = Array.ConvertAll<UInt32, double>(
					m_compressor.DecompressUInt32(profileCompressed.Intensities),
					delegate(UInt32 value) { return (Double)(value); });
			}
			else
			{
				throw new ArgumentException(string.Format(Resource.Spec_Obj_Compressed_Type_Unsupported,
					profileCompressed.UncompressedTypeGuid));
			}

			return arrIntensities;
		}
	
		private double[] ReadIntensities()
		{
			double[] arrIntensities = null;
			// The compressed check comes first because it needs the factory and a decode step.
			if (m_dtoProfileBase is ProfileSpectrumCompressed)
			{
				ProfileSpectrumCompressed profileCompressed = m_dtoProfileBase as ProfileSpectrumCompressed;
				arrIntensities = DecompressHelper(profileCompressed);
			}
			else if (m_dtoProfileBase is ProfileSpectrumInt32)
			{
				// convert to double for intensities
				ProfileSpectrumInt32 profileInt32 = m_dtoProfileBase as ProfileSpectrumInt32;
				int[] arrIntInt32 = profileInt32.Intensities;
				// Every int fits exactly in a double.
				arrIntensities = Array.ConvertAll<int, double>(arrIntInt32,
					delegate(int value) { return value; });
			}
			else if (m_dtoProfileBase is ProfileSpectrumUInt32)
			{
				// convert to double for intensities
				ProfileSpectrumUInt32 profileUInt32 = m_dtoProfileBase as ProfileSpectrumUInt32;
				uint[] arrIntInt32 = profileUInt32.Intensities;
				arrIntensities = Array.ConvertAll<uint, double>(arrIntInt32,
					delegate(uint value) { return value; });
			}
			else if (m_dtoProfileBase is ProfileSpectrumInt64)
			{
				// convert to double for intensities
				ProfileSpectrumInt64 profileInt64 = m_dtoProfileBase as ProfileSpectrumInt64;
				long[] arrIntInt64 = profileInt64.Intensities;
				// A long above 2^53 loses precision here; for example, 2^53+1 becomes 2^53.
				arrIntensities = Array.ConvertAll<long, double>(arrIntInt64,
					delegate(long value) { return value; });
			}
			else if (m_dtoProfileBase is ProfileSpectrumFloat)
			{
				// convert to double for intensities
				ProfileSpectrumFloat profileFloat = m_dtoProfileBase as ProfileSpectrumFloat;
				float[] arrIntFloat = profileFloat.Intensities;
				arrIntensities = Array.ConvertAll<float, double>(arrIntFloat,
					delegate(float value) { return value; });
            
			}
			else if (m_dtoProfileBase is ProfileSpectrumDouble)
			{
				ProfileSpectrumDouble profileFloat = m_dtoProfileBase as ProfileSpectrumDouble;
				// Returns the DTO's own array without copying, so a caller's changes reach the
				// DTO.
				arrIntensities = profileFloat.Intensities;
			}
			else
			{
				throw new ArgumentException(string.Format(Resource.Spec_Obj_Profile_Type_Unsupported,
					m_dtoProfileBase.GetType().ToString()));
			}

			return arrIntensities;
		}

		/// <summary>
		/// Gets the profile intesitity values of the ms profile spectrum.
		/// Reads from profile base dto.
		/// </summary>
		public double[] Intensities
		{
			get
			{
				// Converts or decompresses again on every read, since nothing is cached.
				return ReadIntensities();
			}
		}

		/// <summary>
		/// Gets maximum intensity.
		/// </summary>
		public double MaxIntensity
		{
			get
			{
				// Read from the DTO as stored, not computed from the intensities.
				return m_dtoProfileBase.MaxIntensity;
			}
		}

		/// <summary>
		/// Gets minimum intensity.
		/// </summary>
		public double MinIntensity
		{
			get
			{
				return m_dtoProfileBase.MinIntensity;
			}
		}

	
		/// <summary>
		/// Initialize the profile object with a precalculated calibration state.
		/// Needs dto of type CalibrationStateBase.
		/// </summary>
		public object TransformatorDto
		{
			get
			{
				return m_CalibState;
			}
			set
			{
				// null or a wrong type leaves the field null before the throw, which clears any
				// earlier state.
				m_CalibState = value as CalibrationStateBase;
				if(null == m_CalibState)
				{
					throw new ArgumentException(Resource.Spec_Obj_Not_CalibState);
				}
			}
		}
		/// <summary>
		/// Factory to create compressor.
		/// </summary>
		public ICompressorFactory CompressionFactory
		{
			set
			{
				// Can be set only once; a second assignment throws even when the same factory is
				// passed again.
				if (null != m_compressorFactory)
				{
					throw new InvalidOperationException("Cannot initialize compression factory twice");
				}
				m_compressorFactory = value;
			}
		}
	}
}
