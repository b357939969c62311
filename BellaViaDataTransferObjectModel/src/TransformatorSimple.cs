/*
 * Adds an integer calibration mode to TransformatorBase and serializes it under the key
 * "CalibMode". GetObjectData writes that entry and then calls the base, which writes nothing. The
 * serialization constructor lets the base check info and then scans all entries for the key, so if
 * the entry is absent the mode stays 0.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace BellaVia.Data.Transfer.ObjectModel
{
	/// <summary>
	/// Transformator with a calibration mode.
	/// </summary>
	[Serializable]
	[Guid("2CAE0864-3CE6-4370-915E-4E6C11E802F3")]
	public class TransformatorSimple : TransformatorBase, ISerializable
	{
		public override Guid TypeGuid { get { return s_TypeGuid; } }

		static private readonly Guid s_TypeGuid = new Guid("2CAE0864-3CE6-4370-915E-4E6C11E802F3");

		private int calibMode;

		public TransformatorSimple(SerializationInfo info, StreamingContext context) : base(info, context)
		{
			if (info == null) throw new ArgumentNullException("info");
			SerializationInfoEnumerator enumerator = info.GetEnumerator();
			while (enumerator.MoveNext())
			{
				if ("CalibMode" == enumerator.Name)
					calibMode = (int) enumerator.Value;
			}
		}

		[SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			if (info == null) throw new ArgumentNullException("info");
			info.AddValue("CalibMode", calibMode);
			base.GetObjectData(info, context);
		}

		public TransformatorSimple()
		{}

		/// <summary>
		/// Uses the base default constructor; TransformatorTOF2 chains to this overload to set the
		/// mode.
		/// </summary>
		public TransformatorSimple(int calibMode)
		{
			this.calibMode = calibMode;
		}

		public int CalibMode
		{
			get { return calibMode; }
			set { this.calibMode = value; }
		}
	}
}
