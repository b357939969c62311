/*
 * A serializable transfer object that carries no data of its own, identified by the Guid returned
 * from TypeGuid. Its custom serialization members only reject a null info. Nothing is written to
 * info, and a deserialized instance has only default state.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace BellaVia.Data.Transfer.ObjectModel
{
	/// <summary>
	/// Transfer object SampleInformation.
	/// </summary>
	[Serializable]
	[Guid("C1316120-7477-4444-B0C0-9EDD112C3212")]
	public class SampleInformation : DtoBase, ISerializable
	{
		public override Guid TypeGuid { get { return s_TypeGuid; } }

		static private readonly Guid s_TypeGuid = new Guid("C1316120-7477-4444-B0C0-9EDD112C3212");

		public SampleInformation(SerializationInfo info, StreamingContext context)
		{
			if (info == null) throw new ArgumentNullException("info");
		}

		[SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
		public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			if (info == null) throw new ArgumentNullException("info");
		}

		public SampleInformation()
		{}
	}
}
