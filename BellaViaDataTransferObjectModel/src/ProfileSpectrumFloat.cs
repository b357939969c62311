/*
 * Adds an array of float intensities to the shared profile spectrum fields, serialized under
 * "Intensities". The base class writes and reads the summation count and the intensity bounds.
 * Deserialization first lets the base constructor scan info, then scans it again here for the
 * array.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace BellaVia.Data.Transfer.ObjectModel
{
	/// <summary>
	/// Profile spectrum with float intensities.
	/// </summary>
	[Serializable]
	[Guid("28DF15D2-155D-4ef7-BADE-124B73AE869E")]
	public class ProfileSpectrumFloat : ProfileSpectrumBase, ISerializable
	{
		public override Guid TypeGuid { get { return s_TypeGuid; } }

		static private readonly Guid s_TypeGuid = new Guid("28DF15D2-155D-4ef7-BADE-124B73AE869E");

		private float[] intensities;

		public ProfileSpectrumFloat(SerializationInfo info, StreamingContext context) : base(info, context)
		{
			if (info == null) throw new ArgumentNullException("info");
			SerializationInfoEnumerator enumerator = info.GetEnumerator();
			while (enumerator.MoveNext())
			{
				// The entry must hold a float[]. An array of another element type, such as
				// double[], makes this cast throw InvalidCastException.
				if ("Intensities" == enumerator.Name)
					intensities = (float[]) enumerator.Value;
			}
		}

		[SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			if (info == null) throw new ArgumentNullException("info");
			info.AddValue("Intensities", intensities);
			base.GetObjectData(info, context);
		}

		public ProfileSpectrumFloat()
		{}

		public ProfileSpectrumFloat(uint numberOfSummations, float minIntensity, float maxIntensity, float[] intensities) : base(numberOfSummations, minIntensity, maxIntensity)
		{
			// Stores the caller's array reference itself, so the spectrum and the caller share one
			// array.
			this.intensities = intensities;
		}

		public float[] Intensities
		{
			get { return intensities; }
			set { this.intensities = value; }
		}
	}
}
