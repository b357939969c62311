/*
 * Roots the transformator hierarchy under DtoBase with a serialization constructor and a virtual
 * GetObjectData. Both only reject a null info and neither reads nor writes any entry, so
 * subclasses override GetObjectData and chain to it.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace BellaVia.Data.Transfer.ObjectModel
{
	/// <summary>
	/// Common base of all transformators; it holds no values of its own.
	/// </summary>
	[Serializable]
	[Guid("A9A70DF1-5BE6-4a48-8B83-39A66C7A273F")]
	public class TransformatorBase : DtoBase, ISerializable
	{
		public override Guid TypeGuid { get { return s_TypeGuid; } }

		/// <summary>
		/// TypeGuid returns this copy of the Guid attribute value, and the factory tests require
		/// the two to be equal, so change them together.
		/// </summary>
		static private readonly Guid s_TypeGuid = new Guid("A9A70DF1-5BE6-4a48-8B83-39A66C7A273F");

		public TransformatorBase(SerializationInfo info, StreamingContext context)
		{
			if (info == null) throw new ArgumentNullException("info");
		}

		[SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
		public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			if (info == null) throw new ArgumentNullException("info");
		}

		public TransformatorBase()
		{}
	}
}
