/*
 * A serializable transfer object with no fields of its own, identified by the Guid from TypeGuid.
 * The ISerializable pair only throws ArgumentNullException for a null info. It writes no entries
 * and restores none, leaving a deserialized instance in its default state.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace BellaVia.Data.Transfer.ObjectModel
{
	/// <summary>
	/// Transfer object TracePointCollection.
	/// </summary>
	[Serializable]
	[Guid("52AA82BD-43C7-4458-BB5A-D3A4037D6493")]
	public class TracePointCollection : DtoBase, ISerializable
	{
		public override Guid TypeGuid { get { return s_TypeGuid; } }

		static private readonly Guid s_TypeGuid = new Guid("52AA82BD-43C7-4458-BB5A-D3A4037D6493");

		public TracePointCollection(SerializationInfo info, StreamingContext context)
		{
			if (info == null) throw new ArgumentNullException("info");
		}

		[SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
		public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			if (info == null) throw new ArgumentNullException("info");
		}

		public TracePointCollection()
		{}
	}
}
