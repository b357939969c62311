/*
 * Pairs a long key with an int value and serializes them under "Key" and "Value". The
 * deserialization constructor matches those same two names and unboxes them as long and int. A
 * missing entry leaves its field at zero.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace BellaVia.Data.Transfer.ObjectModel
{
	/// <summary>
	/// Int parameter value key pair.
	/// </summary>
	[Serializable]
	[Guid("0513669D-3E2B-40e3-B349-285419F931E7")]
	public class ParameterIdValue_Int : DtoBase, ISerializable
	{
		public override Guid TypeGuid { get { return s_TypeGuid; } }

		static private readonly Guid s_TypeGuid = new Guid("0513669D-3E2B-40e3-B349-285419F931E7");

		private long key;
		private int value;

		public ParameterIdValue_Int(SerializationInfo info, StreamingContext context)
		{
			if (info == null) throw new ArgumentNullException("info");
			SerializationInfoEnumerator enumerator = info.GetEnumerator();
			while (enumerator.MoveNext())
			{
				if ("Key" == enumerator.Name)
					key = (long) enumerator.Value;
				else if ("Value" == enumerator.Name)
					value = (int) enumerator.Value;
			}
		}

		[SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
		public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			if (info == null) throw new ArgumentNullException("info");
			info.AddValue("Key", key);
			info.AddValue("Value", value);
		}

		public ParameterIdValue_Int()
		{}

		public ParameterIdValue_Int(long key, int value)
		{
			this.key = key;
			// The parameter value hides the field of the same name, so the field is reached only
			// through this.value. The getter's bare value refers to the field, because a get
			// accessor has no implicit value parameter.
			this.value = value;
		}

		public long Key
		{
			get { return key; }
			set { this.key = value; }
		}

		public int Value
		{
			get { return value; }
			set { this.value = value; }
		}
	}
}
