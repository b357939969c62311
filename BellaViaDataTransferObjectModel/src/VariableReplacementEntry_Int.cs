/*
 * Declares a serializable subtype of VariableReplacementEntryBase that adds no state. Its
 * serialization constructor defers reading to the base and only then rejects null, and
 * GetObjectData is inherited.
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
	[Guid("17B9498D-9B02-42ac-A99C-937CBB153A26")]
	public class VariableReplacementEntry_Int : VariableReplacementEntryBase, ISerializable
	{
		public override Guid TypeGuid { get { return s_TypeGuid; } }

		static private readonly Guid s_TypeGuid = new Guid("17B9498D-9B02-42ac-A99C-937CBB153A26");

		public VariableReplacementEntry_Int(SerializationInfo info, StreamingContext context) : base(info, context)
		{
			if (info == null) throw new ArgumentNullException("info");
		}

		public VariableReplacementEntry_Int()
		{}
	}
}
