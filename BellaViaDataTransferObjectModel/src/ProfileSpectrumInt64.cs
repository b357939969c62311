/*
 * Adds an array of long intensities to the shared profile spectrum fields, serialized under
 * "Intensities". The base class handles the summation count and the intensity bounds. On read, the
 * base constructor consumes its entries from info and this constructor then scans info again for
 * the array.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace BellaVia.Data.Transfer.ObjectModel
{
	/// <summary>
	/// Profile spectrum with long intensities.
	/// </summary>
	[Serializable]
	[Guid("7BDE94B2-A539-4135-B189-81B84A7563CC")]
	public class ProfileSpectrumInt64 : ProfileSpectrumBase, ISerializable
	{
		public override Guid TypeGuid { get { return s_TypeGuid; } }

		static private readonly Guid s_TypeGuid = new Guid("7BDE94B2-A539-4135-B189-81B84A7563CC");

		private long[] intensities;

		public ProfileSpectrumInt64(SerializationInfo info, StreamingContext context) : base(info, context)
		{
			if (info == null) throw new ArgumentNullException("info");
			SerializationInfoEnumerator enumerator = info.GetEnumerator();
			while (enumerator.MoveNext())
			{
				// The cast requires a long[] entry. Any other array type throws
				// InvalidCastException, and a missing entry leaves the field null.
				if ("Intensities" == enumerator.Name)
					intensities = (long[]) enumerator.Value;
			}
		}

		[SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			if (info == null) throw new ArgumentNullException("info");
			info.AddValue("Intensities", intensities);
			base.GetObjectData(info, context);
		}

		public ProfileSpectrumInt64()
		{}

		public ProfileSpectrumInt64(uint numberOfSummations, float minIntensity, float maxIntensity, long[] intensities) : base(numberOfSummations, minIntensity, maxIntensity)
		{
			// The passed array is stored by reference, so later writes to it change this
			// spectrum's intensities as well.
			this.intensities = intensities;
		}

		public long[] Intensities
		{
			get { return intensities; }
			set { this.intensities = value; }
		}
	}
}
