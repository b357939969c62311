/*
 * A field-less serializable transfer object whose only distinguishing data is the Guid reported by
 * TypeGuid. GetObjectData adds nothing to info and the deserialization constructor reads nothing
 * back. Each side only checks that info is not null before returning.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace BellaVia.Data.Transfer.ObjectModel
{
	/// <summary>
	/// Transfer object LcSpectrum.
	/// </summary>
	[Serializable]
	[Guid("F57E526D-CC79-4414-9A81-2AE7A5CC95C2")]
	public class LcSpectrum : DtoBase, ISerializable
	{
		public override Guid TypeGuid { get { return s_TypeGuid; } }

		static private readonly Guid s_TypeGuid = new Guid("F57E526D-CC79-4414-9A81-2AE7A5CC95C2");

		public LcSpectrum(SerializationInfo info, StreamingContext context)
		{
			if (info == null) throw new ArgumentNullException("info");
		}

		[SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
		public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			if (info == null) throw new ArgumentNullException("info");
		}

		public LcSpectrum()
		{}
	}
}
