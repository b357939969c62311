/*
 * Declares a serializable VariableReplacementEntryBase subtype with no fields of its own. The
 * serialization constructor lets the base read info before checking it for null, and GetObjectData
 * is inherited from the base.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace BellaVia.Data.Transfer.ObjectModel
{
	/// <summary>
	/// See VariableReplacementEntryBase.
	/// </summary>
	[Serializable]
	[Guid("229FA97E-A443-4521-86EF-030054EC2756")]
	public class VariableReplacementEntry_Double : VariableReplacementEntryBase, ISerializable
	{
		public override Guid TypeGuid { get { return s_TypeGuid; } }

		static private readonly Guid s_TypeGuid = new Guid("229FA97E-A443-4521-86EF-030054EC2756");

		public VariableReplacementEntry_Double(SerializationInfo info, StreamingContext context) : base(info, context)
		{
			if (info == null) throw new ArgumentNullException("info");
		}

		public VariableReplacementEntry_Double()
		{}
	}
}
