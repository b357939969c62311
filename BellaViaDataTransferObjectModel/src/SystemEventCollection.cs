/*
 * A field-less serializable transfer object whose identity is the Guid reported by TypeGuid.
 * GetObjectData adds no entries and the deserialization constructor reads none. Both throw
 * ArgumentNullException for a null info and do nothing else.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace BellaVia.Data.Transfer.ObjectModel
{
	/// <summary>
	/// Transfer object SystemEventCollection.
	/// </summary>
	[Serializable]
	[Guid("13B9A299-3A1E-4a60-AA04-58E106EAD15B")]
	public class SystemEventCollection : DtoBase, ISerializable
	{
		public override Guid TypeGuid { get { return s_TypeGuid; } }

		static private readonly Guid s_TypeGuid = new Guid("13B9A299-3A1E-4a60-AA04-58E106EAD15B");

		public SystemEventCollection(SerializationInfo info, StreamingContext context)
		{
			if (info == null) throw new ArgumentNullException("info");
		}

		[SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
		public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			if (info == null) throw new ArgumentNullException("info");
		}

		public SystemEventCollection()
		{}
	}
}
