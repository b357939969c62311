/*
 * Declares a serializable subtype of TransformatorEsquire with no fields of its own. Its
 * serialization constructor hands info to the base constructor first and only then rejects null,
 * and GetObjectData is inherited unchanged.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace BellaVia.Data.Transfer.ObjectModel
{
	/// <summary>
	/// See TransformatorEsquire.
	/// </summary>
	[Serializable]
	[Guid("6AF9AAAD-748D-47ac-BDB6-5FB2F201E51A")]
	public class TransformatorEsquireQuadratic : TransformatorEsquire, ISerializable
	{
		public override Guid TypeGuid { get { return s_TypeGuid; } }

		static private readonly Guid s_TypeGuid = new Guid("6AF9AAAD-748D-47ac-BDB6-5FB2F201E51A");

		public TransformatorEsquireQuadratic(SerializationInfo info, StreamingContext context) : base(info, context)
		{
			if (info == null) throw new ArgumentNullException("info");
		}

		public TransformatorEsquireQuadratic()
		{}
	}
}
