/*
 * A serializable transfer object with no fields, identified by the Guid that TypeGuid returns. Its
 * ISerializable members only throw ArgumentNullException for a null info. Saving a HardwareSetup
 * therefore writes no entries, and loading one restores an instance in its default state.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace BellaVia.Data.Transfer.ObjectModel
{
	/// <summary>
	/// Transfer object HardwareSetup.
	/// </summary>
	[Serializable]
	[Guid("7A61FB9D-CBFC-4a29-B7A6-0EF141A125BF")]
	public class HardwareSetup : DtoBase, ISerializable
	{
		public override Guid TypeGuid { get { return s_TypeGuid; } }

		static private readonly Guid s_TypeGuid = new Guid("7A61FB9D-CBFC-4a29-B7A6-0EF141A125BF");

		public HardwareSetup(SerializationInfo info, StreamingContext context)
		{
			if (info == null) throw new ArgumentNullException("info");
		}

		[SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
		public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			if (info == null) throw new ArgumentNullException("info");
		}

		public HardwareSetup()
		{}
	}
}
