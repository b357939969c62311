/*
 * Annotation is a transfer object identified by its type guid. Its serialized form holds no values
 * of its own: both ISerializable members only reject a null info.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace BellaVia.Data.Transfer.ObjectModel
{
	/// <summary>
	/// Transfer object Annotation.
	/// </summary>
	[Serializable]
	[Guid("62765E78-E3F4-4bac-B2CB-EED7F63D3679")]
	public class Annotation : DtoBase, ISerializable
	{
		/// <summary>
		/// Returns the same guid as the Guid attribute on the class.
		/// </summary>
		public override Guid TypeGuid { get { return s_TypeGuid; } }

		static private readonly Guid s_TypeGuid = new Guid("62765E78-E3F4-4bac-B2CB-EED7F63D3679");

		public Annotation(SerializationInfo info, StreamingContext context)
		{
			if (info == null) throw new ArgumentNullException("info");
		}

		[SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
		public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			if (info == null) throw new ArgumentNullException("info");
		}

		/// <summary>
		/// Parameterless constructor for building the object directly, outside deserialization.
		/// </summary>
		public Annotation()
		{}
	}
}
