/*
 * Declares a serializable TransformatorFTMS subtype with no fields of its own. The base
 * constructor consumes info before the null check here runs, and GetObjectData comes from the base
 * chain.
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
	[Guid("75F39615-D1EA-4a7d-8043-B1564C0BE6E2")]
	public class TransformatorFTMS36 : TransformatorFTMS, ISerializable
	{
		public override Guid TypeGuid { get { return s_TypeGuid; } }

		static private readonly Guid s_TypeGuid = new Guid("75F39615-D1EA-4a7d-8043-B1564C0BE6E2");

		public TransformatorFTMS36(SerializationInfo info, StreamingContext context) : base(info, context)
		{
			if (info == null) throw new ArgumentNullException("info");
		}

		public TransformatorFTMS36()
		{}
	}
}
