/*
 * A serializable transfer object with no fields of its own. It reports its type identity through
 * TypeGuid. Its custom serialization pair only checks that info is not null, so an Axis is written
 * and read back with no entries of its own.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace BellaVia.Data.Transfer.ObjectModel
{
	/// <summary>
	/// Transfer object Axis.
	/// </summary>
	[Serializable]
	[Guid("9F8DC533-7C8B-4648-AA43-CAEB1A6AC8E4")]
	public class Axis : DtoBase, ISerializable
	{
		/// <summary>
		/// Returns the same identifier as the Guid attribute on the class, so the two strings must
		/// be kept equal when either one changes.
		/// </summary>
		public override Guid TypeGuid { get { return s_TypeGuid; } }

		static private readonly Guid s_TypeGuid = new Guid("9F8DC533-7C8B-4648-AA43-CAEB1A6AC8E4");

		public Axis(SerializationInfo info, StreamingContext context)
		{
			if (info == null) throw new ArgumentNullException("info");
		}

		[SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
		public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			if (info == null) throw new ArgumentNullException("info");
		}

		public Axis()
		{}
	}
}
