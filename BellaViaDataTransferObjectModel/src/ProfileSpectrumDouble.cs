/*
 * Adds an array of double intensities to the shared profile spectrum fields. It serializes the
 * array under "Intensities" and leaves the summation count and the intensity bounds to the base
 * class. Reading back runs the base constructor over info first. This constructor then enumerates
 * info again to pick out the array.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace BellaVia.Data.Transfer.ObjectModel
{
	/// <summary>
	/// Profile spectrum with double intensities.
	/// </summary>
	[Serializable]
	[Guid("391C4D24-B49E-4a34-A77B-7A8249052082")]
	public class ProfileSpectrumDouble : ProfileSpectrumBase, ISerializable
	{
		public override Guid TypeGuid { get { return s_TypeGuid; } }

		static private readonly Guid s_TypeGuid = new Guid("391C4D24-B49E-4a34-A77B-7A8249052082");

		private double[] intensities;

		public ProfileSpectrumDouble(SerializationInfo info, StreamingContext context) : base(info, context)
		{
			if (info == null) throw new ArgumentNullException("info");
			SerializationInfoEnumerator enumerator = info.GetEnumerator();
			while (enumerator.MoveNext())
			{
				if ("Intensities" == enumerator.Name)
					intensities = (double[]) enumerator.Value;
			}
		}

		[SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			if (info == null) throw new ArgumentNullException("info");
			// The array entry is added before base.GetObjectData appends its three entries. Each
			// name may appear only once in info.
			info.AddValue("Intensities", intensities);
			base.GetObjectData(info, context);
		}

		public ProfileSpectrumDouble()
		{}

		public ProfileSpectrumDouble(uint numberOfSummations, float minIntensity, float maxIntensity, double[] intensities) : base(numberOfSummations, minIntensity, maxIntensity)
		{
			// The caller's array reference is stored as is, so later changes to that array show
			// through Intensities.
			this.intensities = intensities;
		}

		public double[] Intensities
		{
			get { return intensities; }
			set { this.intensities = value; }
		}
	}
}
