/*
 * A serializable transfer object with no data members, identified by the Guid that TypeGuid
 * returns. Custom serialization writes no entries and the deserialization constructor reads none.
 * Each of the two only guards against a null info argument.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace BellaVia.Data.Transfer.ObjectModel
{
	/// <summary>
	/// Transfer object MsPeakProperty_String.
	/// </summary>
	[Serializable]
	[Guid("12C6CE5C-CBFE-45fd-AE43-874DDACCF06E")]
	public class MsPeakProperty_String : DtoBase, ISerializable
	{
		public override Guid TypeGuid { get { return s_TypeGuid; } }

		static private readonly Guid s_TypeGuid = new Guid("12C6CE5C-CBFE-45fd-AE43-874DDACCF06E");

		public MsPeakProperty_String(SerializationInfo info, StreamingContext context)
		{
			if (info == null) throw new ArgumentNullException("info");
		}

		[SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
		public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			if (info == null) throw new ArgumentNullException("info");
		}

		public MsPeakProperty_String()
		{}
	}
}
