/*
 * A TraceSourceDeclaration subtype that changes only the reported TypeGuid. It passes info
 * straight to the base deserialization constructor and defines no GetObjectData of its own.
 * Writing therefore uses the inherited implementation, and this class adds no entries.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace BellaVia.Data.Transfer.ObjectModel
{
	/// <summary>
	/// See TraceSourceDeclaration.
	/// </summary>
	[Serializable]
	[Guid("91300940-CF3A-4f87-95CA-9B397A35D14D")]
	public class TraceSourceDeclarationColumn : TraceSourceDeclaration, ISerializable
	{
		public override Guid TypeGuid { get { return s_TypeGuid; } }

		static private readonly Guid s_TypeGuid = new Guid("91300940-CF3A-4f87-95CA-9B397A35D14D");

		public TraceSourceDeclarationColumn(SerializationInfo info, StreamingContext context) : base(info, context)
		{
			if (info == null) throw new ArgumentNullException("info");
		}

		public TraceSourceDeclarationColumn()
		{}
	}
}
