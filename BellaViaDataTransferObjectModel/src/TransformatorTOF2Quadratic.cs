/*
 * Declares a serializable subtype of TransformatorTOF2 with no extra fields. The base constructor
 * reads CalibMode, TimeBase, TimeDelay and DM from info before this null check runs, and
 * GetObjectData is inherited.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace BellaVia.Data.Transfer.ObjectModel
{
	/// <summary>
	/// See TransformatorTOF2.
	/// </summary>
	[Serializable]
	[Guid("5B345338-B591-43c4-983F-55B6F510A62D")]
	public class TransformatorTOF2Quadratic : TransformatorTOF2, ISerializable
	{
		public override Guid TypeGuid { get { return s_TypeGuid; } }

		static private readonly Guid s_TypeGuid = new Guid("5B345338-B591-43c4-983F-55B6F510A62D");

		public TransformatorTOF2Quadratic(SerializationInfo info, StreamingContext context) : base(info, context)
		{
			if (info == null) throw new ArgumentNullException("info");
		}

		public TransformatorTOF2Quadratic()
		{}
	}
}
