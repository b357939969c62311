/*
 * A field-less serializable transfer object that carries only its type identity, the Guid returned
 * by TypeGuid. The ISerializable pair checks info for null and stores or restores nothing. A
 * deserialized instance equals one made with the parameterless constructor.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace BellaVia.Data.Transfer.ObjectModel
{
	/// <summary>
	/// Transfer object MsPeakProperty_Int.
	/// </summary>
	[Serializable]
	[Guid("70A4635D-FAFC-4529-8999-47B0264849E8")]
	public class MsPeakProperty_Int : DtoBase, ISerializable
	{
		public override Guid TypeGuid { get { return s_TypeGuid; } }

		static private readonly Guid s_TypeGuid = new Guid("70A4635D-FAFC-4529-8999-47B0264849E8");

		public MsPeakProperty_Int(SerializationInfo info, StreamingContext context)
		{
			if (info == null) throw new ArgumentNullException("info");
		}

		[SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
		public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			if (info == null) throw new ArgumentNullException("info");
		}

		public MsPeakProperty_Int()
		{}
	}
}
