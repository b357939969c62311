/*
 * Pairs a long key with a string value and serializes both as the entries "Key" and "Value". The
 * deserialization constructor reads them back by those names. A missing "Value" entry leaves the
 * string null, and a missing "Key" entry leaves the key zero.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace BellaVia.Data.Transfer.ObjectModel
{
	/// <summary>
	/// String parameter value key pair.
	/// </summary>
	[Serializable]
	[Guid("FAFC88DF-E2CF-4cc7-A6D3-68527482ABB2")]
	public class ParameterIdValue_String : DtoBase, ISerializable
	{
		public override Guid TypeGuid { get { return s_TypeGuid; } }

		static private readonly Guid s_TypeGuid = new Guid("FAFC88DF-E2CF-4cc7-A6D3-68527482ABB2");

		private long key;
		private string value;

		public ParameterIdValue_String(SerializationInfo info, StreamingContext context)
		{
			if (info == null) throw new ArgumentNullException("info");
			SerializationInfoEnumerator enumerator = info.GetEnumerator();
			while (enumerator.MoveNext())
			{
				if ("Key" == enumerator.Name)
					key = (long) enumerator.Value;
				else if ("Value" == enumerator.Name)
					value = (string) enumerator.Value;
			}
		}

		[SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
		public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			if (info == null) throw new ArgumentNullException("info");
			info.AddValue("Key", key);
			info.AddValue("Value", value);
		}

		public ParameterIdValue_String()
		{}

		public ParameterIdValue_String(long key, string value)
		{
			this.key = key;
			// this. reaches the field because the parameter named value hides it. Inside the Value
			// setter, the bare value is the incoming argument instead.
			this.value = value;
		}

		public long Key
		{
			get { return key; }
			set { this.key = value; }
		}

		public string Value
		{
			get { return value; }
			set { this.value = value; }
		}
	}
}
