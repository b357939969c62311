/*
 * Adds an array of uint intensities to the shared profile spectrum fields, serialized under
 * "Intensities". The base class stores and restores the summation count and the intensity bounds.
 * Deserialization runs the base constructor over info first, then scans info here for the array.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace BellaVia.Data.Transfer.ObjectModel
{
	/// <summary>
	/// Profile spectrum with uint intensities.
	/// </summary>
	[Serializable]
	[Guid("E5475432-DBBF-4e61-A21C-38345E119DF3")]
	public class ProfileSpectrumUInt32 : ProfileSpectrumBase, ISerializable
	{
		public override Guid TypeGuid { get { return s_TypeGuid; } }

		static private readonly Guid s_TypeGuid = new Guid("E5475432-DBBF-4e61-A21C-38345E119DF3");

		private uint[] intensities;

		public ProfileSpectrumUInt32(SerializationInfo info, StreamingContext context) : base(info, context)
		{
			if (info == null) throw new ArgumentNullException("info");
			SerializationInfoEnumerator enumerator = info.GetEnumerator();
			while (enumerator.MoveNext())
			{
				if ("Intensities" == enumerator.Name)
					intensities = (uint[]) enumerator.Value;
			}
		}

		[SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			if (info == null) throw new ArgumentNullException("info");
			// The array goes in first and the base entries follow. All names must differ, or
			// AddValue throws SerializationException.
			info.AddValue("Intensities", intensities);
			base.GetObjectData(info, context);
		}

		public ProfileSpectrumUInt32()
		{}

		public ProfileSpectrumUInt32(uint numberOfSummations, float minIntensity, float maxIntensity, uint[] intensities) : base(numberOfSummations, minIntensity, maxIntensity)
		{
			// Holds the caller's array itself, with no copy, so the spectrum sees any later change
			// to it.
			this.intensities = intensities;
		}

		public uint[] Intensities
		{
			get { return intensities; }
			set { this.intensities = value; }
		}
	}
}
