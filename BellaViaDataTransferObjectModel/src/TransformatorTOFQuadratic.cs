/*
 * Declares a serializable TransformatorTOF subtype that adds no state. Its serialization
 * constructor leaves all reading to the base constructor and then only rejects null, and
 * GetObjectData is inherited unchanged.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace BellaVia.Data.Transfer.ObjectModel
{
	/// <summary>
	/// See TransformatorTOF.
	/// </summary>
	[Serializable]
	[Guid("05357BD9-BF25-46c6-9453-1C709A3F3CEE")]
	public class TransformatorTOFQuadratic : TransformatorTOF, ISerializable
	{
		public override Guid TypeGuid { get { return s_TypeGuid; } }

		static private readonly Guid s_TypeGuid = new Guid("05357BD9-BF25-46c6-9453-1C709A3F3CEE");

		public TransformatorTOFQuadratic(SerializationInfo info, StreamingContext context) : base(info, context)
		{
			if (info == null) throw new ArgumentNullException("info");
		}

		public TransformatorTOFQuadratic()
		{}
	}
}
