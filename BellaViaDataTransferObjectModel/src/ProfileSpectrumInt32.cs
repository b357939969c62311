/*
 * Adds an array of int intensities to the shared profile spectrum fields, serialized under
 * "Intensities". Summation count and intensity bounds are written and read by the base class. The
 * base constructor runs over info before this constructor scans the same entries for the array.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace BellaVia.Data.Transfer.ObjectModel
{
	/// <summary>
	/// Profile spectrum with int intensities.
	/// </summary>
	[Serializable]
	[Guid("DD0DCCFB-EEB6-4877-8C33-933960AAEBEA")]
	public class ProfileSpectrumInt32 : ProfileSpectrumBase, ISerializable
	{
		public override Guid TypeGuid { get { return s_TypeGuid; } }

		static private readonly Guid s_TypeGuid = new Guid("DD0DCCFB-EEB6-4877-8C33-933960AAEBEA");

		private int[] intensities;

		public ProfileSpectrumInt32(SerializationInfo info, StreamingContext context) : base(info, context)
		{
			if (info == null) throw new ArgumentNullException("info");
			SerializationInfoEnumerator enumerator = info.GetEnumerator();
			while (enumerator.MoveNext())
			{
				if ("Intensities" == enumerator.Name)
					intensities = (int[]) enumerator.Value;
			}
		}

		[SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			if (info == null) throw new ArgumentNullException("info");
			// Writes the array, then hands info to the base to add its own entries. A missing
			// array entry on read leaves intensities null.
			info.AddValue("Intensities", intensities);
			base.GetObjectData(info, context);
		}

		public ProfileSpectrumInt32()
		{}

		public ProfileSpectrumInt32(uint numberOfSummations, float minIntensity, float maxIntensity, int[] intensities) : base(numberOfSummations, minIntensity, maxIntensity)
		{
			// Keeps a reference to the passed array rather than a copy, so edits made through
			// either reference are seen by both.
			this.intensities = intensities;
		}

		public int[] Intensities
		{
			get { return intensities; }
			set { this.intensities = value; }
		}
	}
}
