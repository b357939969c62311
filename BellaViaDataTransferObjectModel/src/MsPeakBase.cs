/*
 * Holds a mass peak as three values: a peak finder kind kept as an int, a mass and an intensity.
 * It serializes them under the names "PeakFinder", "Mass" and "Intensity". The deserialization
 * constructor matches those same strings, so renaming a name on one side only resets that value to
 * its default on read-back.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace BellaVia.Data.Transfer.ObjectModel
{
	/// <summary>
	/// Mass peak with its peak finder, mass and intensity.
	/// </summary>
	[Serializable]
	[Guid("F5C633E5-B7D2-4201-9B8B-7600AD401905")]
	public class MsPeakBase : DtoBase, ISerializable
	{
		public override Guid TypeGuid { get { return s_TypeGuid; } }

		static private readonly Guid s_TypeGuid = new Guid("F5C633E5-B7D2-4201-9B8B-7600AD401905");

		private int peakFinder;
		private double mass;
		private double intensity;

		public MsPeakBase(SerializationInfo info, StreamingContext context)
		{
			if (info == null) throw new ArgumentNullException("info");
			// Unboxing needs the exact stored type. An entry written as a float under "Mass" would
			// make the (double) cast throw InvalidCastException. Entries with other names are
			// ignored.
			SerializationInfoEnumerator enumerator = info.GetEnumerator();
			while (enumerator.MoveNext())
			{
				if ("PeakFinder" == enumerator.Name)
					peakFinder = (int) enumerator.Value;
				else if ("Mass" == enumerator.Name)
					mass = (double) enumerator.Value;
				else if ("Intensity" == enumerator.Name)
					intensity = (double) enumerator.Value;
			}
		}

		[SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
		public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			if (info == null) throw new ArgumentNullException("info");
			info.AddValue("PeakFinder", peakFinder);
			info.AddValue("Mass", mass);
			info.AddValue("Intensity", intensity);
		}

		public MsPeakBase()
		{}

		public MsPeakBase(PeakFinderType peakFinder, double mass, double intensity)
		{
			// The PeakFinderType argument is stored as its int conversion. The serialized entry is
			// therefore a boxed int, which the reader's (int) unbox expects. No property exposes
			// this field.
			this.peakFinder = (int) peakFinder;
			this.mass = mass;
			this.intensity = intensity;
		}

		public double Mass
		{
			get { return mass; }
			set { this.mass = value; }
		}

		public double Intensity
		{
			get { return intensity; }
			set { this.intensity = value; }
		}
	}
}
