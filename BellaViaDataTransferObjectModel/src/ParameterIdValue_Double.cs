/*
 * Pairs a long key with a double value and serializes them as the entries "Key" and "Value". The
 * deserialization constructor reads the same two names back. An absent entry leaves its field at
 * zero, and entries with other names are ignored.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace BellaVia.Data.Transfer.ObjectModel
{
	/// <summary>
	/// Double parameter value key pair.
	/// </summary>
	[Serializable]
	[Guid("BA54E7EE-EAD2-48c5-AA37-CE91651A00FA")]
	public class ParameterIdValue_Double : DtoBase, ISerializable
	{
		public override Guid TypeGuid { get { return s_TypeGuid; } }

		static private readonly Guid s_TypeGuid = new Guid("BA54E7EE-EAD2-48c5-AA37-CE91651A00FA");

		private long key;
		private double value;

		public ParameterIdValue_Double(SerializationInfo info, StreamingContext context)
		{
			if (info == null) throw new ArgumentNullException("info");
			SerializationInfoEnumerator enumerator = info.GetEnumerator();
			while (enumerator.MoveNext())
			{
				// The casts unbox exactly: "Key" must hold a long and "Value" a double. A boxed
				// int under "Key" would throw InvalidCastException.
				if ("Key" == enumerator.Name)
					key = (long) enumerator.Value;
				else if ("Value" == enumerator.Name)
					value = (double) enumerator.Value;
			}
		}

		[SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
		public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			if (info == null) throw new ArgumentNullException("info");
			info.AddValue("Key", key);
			info.AddValue("Value", value);
		}

		public ParameterIdValue_Double()
		{}

		public ParameterIdValue_Double(long key, double value)
		{
			this.key = key;
			// The parameter named value hides the field, so this. is needed to reach the field. In
			// the Value setter, the bare value is the incoming argument.
			this.value = value;
		}

		public long Key
		{
			get { return key; }
			set { this.key = value; }
		}

		public double Value
		{
			get { return value; }
			set { this.value = value; }
		}
	}
}
