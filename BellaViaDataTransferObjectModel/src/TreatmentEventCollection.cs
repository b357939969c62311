/*
 * Declares a transfer object directly under DtoBase with no fields. Its serialization constructor
 * and GetObjectData only throw ArgumentNullException for a null info, so it adds no entries and is
 * rebuilt in its default state.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace BellaVia.Data.Transfer.ObjectModel
{
	/// <summary>
	/// Transfer object TreatmentEventCollection.
	/// </summary>
	[Serializable]
	[Guid("E4D0772C-FC6C-456d-A0C1-CC621E099DD3")]
	public class TreatmentEventCollection : DtoBase, ISerializable
	{
		public override Guid TypeGuid { get { return s_TypeGuid; } }

		static private readonly Guid s_TypeGuid = new Guid("E4D0772C-FC6C-456d-A0C1-CC621E099DD3");

		public TreatmentEventCollection(SerializationInfo info, StreamingContext context)
		{
			if (info == null) throw new ArgumentNullException("info");
		}

		/// <summary>
		/// Virtual so that a subclass can add its own entries and then chain here.
		/// </summary>
		[SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
		public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			if (info == null) throw new ArgumentNullException("info");
		}

		public TreatmentEventCollection()
		{}
	}
}
