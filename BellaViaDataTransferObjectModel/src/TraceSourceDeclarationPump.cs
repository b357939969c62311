/*
 * Adds an integer pump number to the trace source declaration it extends and carries it through
 * ISerializable. GetObjectData stores the number under the key "Pump" and then lets the base class
 * add its own entries. The serialization constructor lets the base read first and then scans every
 * entry for that key.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace BellaVia.Data.Transfer.ObjectModel
{
	/// <summary>
	/// Trace source of a pump.
	/// </summary>
	[Serializable]
	[Guid("02908ACB-F4DF-4213-99F9-A8C63FF47206")]
	public class TraceSourceDeclarationPump : TraceSourceDeclaration, ISerializable
	{
		public override Guid TypeGuid { get { return s_TypeGuid; } }

		static private readonly Guid s_TypeGuid = new Guid("02908ACB-F4DF-4213-99F9-A8C63FF47206");

		private int pump;

		public TraceSourceDeclarationPump(SerializationInfo info, StreamingContext context) : base(info, context)
		{
			if (info == null) throw new ArgumentNullException("info");
			SerializationInfoEnumerator enumerator = info.GetEnumerator();
			while (enumerator.MoveNext())
			{
				// Entries are matched by name, so if there is no "Pump" entry the field stays 0.
				// The unboxing cast throws InvalidCastException if the stored value is not a boxed
				// int.
				if ("Pump" == enumerator.Name)
					pump = (int) enumerator.Value;
			}
		}

		[SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			if (info == null) throw new ArgumentNullException("info");
			info.AddValue("Pump", pump);
			base.GetObjectData(info, context);
		}

		public TraceSourceDeclarationPump()
		{}

		public TraceSourceDeclarationPump(string description, string instrument, string instrumentId, int type, int unit, double timeOffset, int suggestedTraceColorRGB, int pump) : base(description, instrument, instrumentId, type, unit, timeOffset, suggestedTraceColorRGB)
		{
			this.pump = pump;
		}

		public int Pump
		{
			get { return pump; }
			set { this.pump = value; }
		}
	}
}
