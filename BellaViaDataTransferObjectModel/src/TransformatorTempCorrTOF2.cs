/*
 * Describes a temperature compensation built from a temperature array, three uint settings
 * (compensation mode, offset and entry count) and a wrapped TransformatorTOF2. It derives directly
 * from DtoBase, so its serialization constructor reads only its own five names and GetObjectData
 * writes only those five, with no base call. TransformatorTempCorrTOF2Factory builds it either
 * empty or through the serialization constructor, passing a new StreamingContext.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace BellaVia.Data.Transfer.ObjectModel
{
	[Serializable]
	[Guid("CD9AEAD9-AEAC-4240-B581-8C81D83132AF")]
	public class TransformatorTempCorrTOF2 : DtoBase, ISerializable
	{
		#region Public Static Fields
		public override Guid TypeGuid { get { return s_TypeGuid; } }

		static private readonly Guid s_TypeGuid = new Guid("CD9AEAD9-AEAC-4240-B581-8C81D83132AF");
		#endregion

		#region Constructors
		public TransformatorTempCorrTOF2(SerializationInfo info, StreamingContext context)
		{
			if (info == null) throw new ArgumentNullException("info");
			SerializationInfoEnumerator enumerator = info.GetEnumerator();
			while (enumerator.MoveNext())
			{
				// temperatureCompensationMode, temperatureOffset and temperatureEntries are
				// unboxed as uint, so a value stored as int, long or double fails with
				// InvalidCastException. A null temperatures entry leaves the array null.
				if ("internalTransformer" == enumerator.Name)
					internalTransformer = (TransformatorTOF2) enumerator.Value;
				else if ("temperatures" == enumerator.Name)
					temperatures = (double[]) enumerator.Value;
				else if ("temperatureCompensationMode" == enumerator.Name)
					temperatureCompensationMode = (uint) enumerator.Value;
				else if ("temperatureOffset" == enumerator.Name)
					temperatureOffset = (uint) enumerator.Value;
				else if ("temperatureEntries" == enumerator.Name)
					temperatureEntries = (uint) enumerator.Value;
			}
		}

		[SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
		public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			if (info == null) throw new ArgumentNullException("info");
			
			info.AddValue("internalTransformer", internalTransformer);
			info.AddValue("temperatures", temperatures);
			info.AddValue("temperatureCompensationMode", temperatureCompensationMode);
			info.AddValue("temperatureOffset", temperatureOffset);
			info.AddValue("temperatureEntries", temperatureEntries);
		}

		public TransformatorTempCorrTOF2()
		{}

		/// <summary>
		/// temperatures is kept by reference, not copied, and the three uint settings are stored
		/// without being compared to the array's length.
		/// </summary>
		public TransformatorTempCorrTOF2(double[] temperatures, uint temperatureCompensationMode, uint temperatureOffset, uint temperatureEntries, TransformatorTOF2 internalTransformer)
		{
			this.temperatures = temperatures;
			this.temperatureCompensationMode = temperatureCompensationMode;
			this.temperatureOffset = temperatureOffset;
			this.temperatureEntries = temperatureEntries;
			this.internalTransformer = internalTransformer;
		}
		#endregion

		#region Private Fields
		/// <summary>
		/// Holds the array that was passed in or read back, so a caller that changes it through
		/// Temperatures changes what this object serializes.
		/// </summary>
		double[] temperatures;
		uint temperatureCompensationMode;
		uint temperatureOffset;
		uint temperatureEntries;
		TransformatorTOF2 internalTransformer;
		#endregion

		#region Public Properties
		public double[] Temperatures
		{
			get { return temperatures; }
			set { temperatures = value; }
		}

		public uint TemperatureCompensationMode
		{
			get { return temperatureCompensationMode; }
			set { temperatureCompensationMode = value; }
		}

		public uint TemperatureOffset
		{
			get { return temperatureOffset; }
			set { temperatureOffset = value; }
		}

		public uint TemperatureEntries
		{
			get { return temperatureEntries; }
			set { temperatureEntries = value; }
		}

		public TransformatorTOF2 InternalTransformer
		{
			get { return internalTransformer; }
			set { internalTransformer = value; }
		}
		#endregion	
	}
}
