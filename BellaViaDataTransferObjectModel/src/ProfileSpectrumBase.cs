/*
 * Holds the part shared by every profile spectrum: the number of summations and the minimum and
 * maximum intensity. It serializes them under "NumberOfSummations", "MinIntensity" and
 * "MaxIntensity". The ProfileSpectrum types in this namespace derive from it. They chain their
 * deserialization constructors to this one and call this GetObjectData after adding their own
 * "Intensities" entry. Derived types must therefore use entry names different from these three, or
 * AddValue would receive a duplicate name.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace BellaVia.Data.Transfer.ObjectModel
{
	/// <summary>
	/// Common part of all profile spectra.
	/// </summary>
	[Serializable]
	[Guid("EAECDC33-8A8A-481a-A87A-67F16EA99E3B")]
	public class ProfileSpectrumBase : DtoBase, ISerializable
	{
		public override Guid TypeGuid { get { return s_TypeGuid; } }

		static private readonly Guid s_TypeGuid = new Guid("EAECDC33-8A8A-481a-A87A-67F16EA99E3B");

		private uint numberOfSummations;
		private float minIntensity;
		private float maxIntensity;

		public ProfileSpectrumBase(SerializationInfo info, StreamingContext context)
		{
			if (info == null) throw new ArgumentNullException("info");
			SerializationInfoEnumerator enumerator = info.GetEnumerator();
			// The same info is enumerated again by derived constructors, so names not handled
			// here, such as "Intensities", are skipped rather than rejected. Each cast must match
			// the stored type exactly: uint for the count and float for both intensities.
			while (enumerator.MoveNext())
			{
				if ("NumberOfSummations" == enumerator.Name)
					numberOfSummations = (uint) enumerator.Value;
				else if ("MinIntensity" == enumerator.Name)
					minIntensity = (float) enumerator.Value;
				else if ("MaxIntensity" == enumerator.Name)
					maxIntensity = (float) enumerator.Value;
			}
		}

		[SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
		public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			if (info == null) throw new ArgumentNullException("info");
			info.AddValue("NumberOfSummations", numberOfSummations);
			info.AddValue("MinIntensity", minIntensity);
			info.AddValue("MaxIntensity", maxIntensity);
		}

		public ProfileSpectrumBase()
		{}

		public ProfileSpectrumBase(uint numberOfSummations, float minIntensity, float maxIntensity)
		{
			// The three values are stored as given.
			this.numberOfSummations = numberOfSummations;
			this.minIntensity = minIntensity;
			this.maxIntensity = maxIntensity;
		}

		public uint NumberOfSummations
		{
			get { return numberOfSummations; }
			set { this.numberOfSummations = value; }
		}

		public float MinIntensity
		{
			get { return minIntensity; }
			set { this.minIntensity = value; }
		}

		public float MaxIntensity
		{
			get { return maxIntensity; }
			set { this.maxIntensity = value; }
		}
	}
}
