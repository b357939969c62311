/*
 * Extends TransformatorSimple with three doubles, TimeBase, TimeDelay and DM, stored under the
 * keys "TimeBase", "TimeDelay" and "DM". GetObjectData writes these three and then lets
 * TransformatorSimple add "CalibMode". Deserialization runs the base constructor first, which
 * reads "CalibMode", and then walks the same entries again to pick out the three doubles. Any of
 * the three that is missing stays 0.0.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace BellaVia.Data.Transfer.ObjectModel
{
	/// <summary>
	/// Second time-of-flight transformator.
	/// </summary>
	[Serializable]
	[Guid("FEC024B4-7FAE-4702-9BCB-F4D5EA127482")]
	public class TransformatorTOF2 : TransformatorSimple, ISerializable
	{
		public override Guid TypeGuid { get { return s_TypeGuid; } }

		static private readonly Guid s_TypeGuid = new Guid("FEC024B4-7FAE-4702-9BCB-F4D5EA127482");

		private double timeBase;
		private double timeDelay;
		private double dM;

		public TransformatorTOF2(SerializationInfo info, StreamingContext context) : base(info, context)
		{
			if (info == null) throw new ArgumentNullException("info");
			// The enumerator covers every entry, including the base's "CalibMode", which matches
			// none of these names and is skipped. Each value is unboxed as double, so an entry
			// stored as another numeric type throws InvalidCastException.
			SerializationInfoEnumerator enumerator = info.GetEnumerator();
			while (enumerator.MoveNext())
			{
				if ("TimeBase" == enumerator.Name)
					timeBase = (double) enumerator.Value;
				else if ("TimeDelay" == enumerator.Name)
					timeDelay = (double) enumerator.Value;
				else if ("DM" == enumerator.Name)
					dM = (double) enumerator.Value;
			}
		}

		[SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			if (info == null) throw new ArgumentNullException("info");
			info.AddValue("TimeBase", timeBase);
			info.AddValue("TimeDelay", timeDelay);
			info.AddValue("DM", dM);
			base.GetObjectData(info, context);
		}

		public TransformatorTOF2()
		{}

		public TransformatorTOF2(int calibMode, double timeBase, double timeDelay, double dM) : base(calibMode)
		{
			this.timeBase = timeBase;
			this.timeDelay = timeDelay;
			this.dM = dM;
		}

		public double TimeBase
		{
			get { return timeBase; }
			set { this.timeBase = value; }
		}

		public double TimeDelay
		{
			get { return timeDelay; }
			set { this.timeDelay = value; }
		}

		public double DM
		{
			get { return dM; }
			set { this.dM = value; }
		}
	}
}
