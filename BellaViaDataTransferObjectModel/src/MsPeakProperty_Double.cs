/*
 * A serializable transfer object with no fields, identified by the Guid from TypeGuid. Its
 * GetObjectData writes no entries and its deserialization constructor reads none. Both throw
 * ArgumentNullException when info is null and otherwise do nothing.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace BellaVia.Data.Transfer.ObjectModel
{
	/// <summary>
	/// Transfer object MsPeakProperty_Double.
	/// </summary>
	[Serializable]
	[Guid("2A6325C2-BEC0-45aa-9553-4818A8DDEAB3")]
	public class MsPeakProperty_Double : DtoBase, ISerializable
	{
		public override Guid TypeGuid { get { return s_TypeGuid; } }

		static private readonly Guid s_TypeGuid = new Guid("2A6325C2-BEC0-45aa-9553-4818A8DDEAB3");

		public MsPeakProperty_Double(SerializationInfo info, StreamingContext context)
		{
			if (info == null) throw new ArgumentNullException("info");
		}

		[SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
		public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			if (info == null) throw new ArgumentNullException("info");
		}

		public MsPeakProperty_Double()
		{}
	}
}
