/*
 * A serializable transfer object that holds no data of its own and identifies itself by the Guid
 * returned from TypeGuid. Both the deserialization constructor and GetObjectData only reject a
 * null info, so serialization adds no entries and deserialization reads none.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace BellaVia.Data.Transfer.ObjectModel
{
	/// <summary>
	/// Transfer object ExtensionEntryPool.
	/// </summary>
	[Serializable]
	[Guid("5F46FEC7-66EC-4459-B6F0-F0ABCF3BD10A")]
	public class ExtensionEntryPool : DtoBase, ISerializable
	{
		public override Guid TypeGuid { get { return s_TypeGuid; } }

		static private readonly Guid s_TypeGuid = new Guid("5F46FEC7-66EC-4459-B6F0-F0ABCF3BD10A");

		public ExtensionEntryPool(SerializationInfo info, StreamingContext context)
		{
			if (info == null) throw new ArgumentNullException("info");
		}

		[SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
		public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			if (info == null) throw new ArgumentNullException("info");
		}

		public ExtensionEntryPool()
		{}
	}
}
