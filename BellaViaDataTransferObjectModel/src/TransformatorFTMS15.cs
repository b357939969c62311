/*
 * Declares a serializable TransformatorFTMS subtype that adds no state. The serialization
 * constructor passes info to the base before its own null check, and the inherited GetObjectData
 * writes everything.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace BellaVia.Data.Transfer.ObjectModel
{
	/// <summary>
	/// See TransformatorFTMS.
	/// </summary>
	[Serializable]
	[Guid("866B8389-3683-486e-8A22-B7C26F120E4D")]
	public class TransformatorFTMS15 : TransformatorFTMS, ISerializable
	{
		public override Guid TypeGuid { get { return s_TypeGuid; } }

		static private readonly Guid s_TypeGuid = new Guid("866B8389-3683-486e-8A22-B7C26F120E4D");

		public TransformatorFTMS15(SerializationInfo info, StreamingContext context) : base(info, context)
		{
			if (info == null) throw new ArgumentNullException("info");
		}

		public TransformatorFTMS15()
		{}
	}
}
