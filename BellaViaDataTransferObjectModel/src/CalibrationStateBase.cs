/*
 * Carries one TransformatorBase reference and moves it through custom serialization under the
 * entry name "Transformator". GetObjectData writes that entry and the deserialization constructor
 * reads it back. The two name strings must therefore stay identical, or the field comes back null
 * after a round trip.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace BellaVia.Data.Transfer.ObjectModel
{
	/// <summary>
	/// Calibration state with its transformator.
	/// </summary>
	[Serializable]
	[Guid("2B390DBD-00D8-4360-B331-66701DAFAB58")]
	public class CalibrationStateBase : DtoBase, ISerializable
	{
		public override Guid TypeGuid { get { return s_TypeGuid; } }

		static private readonly Guid s_TypeGuid = new Guid("2B390DBD-00D8-4360-B331-66701DAFAB58");

		private TransformatorBase transformator;

		public CalibrationStateBase(SerializationInfo info, StreamingContext context)
		{
			if (info == null) throw new ArgumentNullException("info");
			// Walks every entry instead of asking for one by name. A missing entry leaves
			// transformator null and unknown names are skipped. The cast throws
			// InvalidCastException if the stored value is not a TransformatorBase, while a stored
			// null simply yields null.
			SerializationInfoEnumerator enumerator = info.GetEnumerator();
			while (enumerator.MoveNext())
			{
				if ("Transformator" == enumerator.Name)
					transformator = (TransformatorBase) enumerator.Value;
			}
		}

		[SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
		public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			if (info == null) throw new ArgumentNullException("info");
			info.AddValue("Transformator", transformator);
		}

		public CalibrationStateBase()
		{}

		public CalibrationStateBase(TransformatorBase transformator)
		{
			this.transformator = transformator;
		}

		public TransformatorBase Transformator
		{
			get { return transformator; }
			set { this.transformator = value; }
		}
	}
}
