/*
 * Declares a serializable subtype of TransformatorLIFTBase that adds no state. Its serialization
 * constructor lets the base read info first, then only checks for null, and GetObjectData is
 * inherited.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace BellaVia.Data.Transfer.ObjectModel
{
	/// <summary>
	/// See TransformatorLIFTBase.
	/// </summary>
	[Serializable]
	[Guid("9A435EBF-C173-4f44-9180-6951A27EE032")]
	public class TransformatorLIFT3 : TransformatorLIFTBase, ISerializable
	{
		public override Guid TypeGuid { get { return s_TypeGuid; } }

		static private readonly Guid s_TypeGuid = new Guid("9A435EBF-C173-4f44-9180-6951A27EE032");

		public TransformatorLIFT3(SerializationInfo info, StreamingContext context) : base(info, context)
		{
			if (info == null) throw new ArgumentNullException("info");
		}

		public TransformatorLIFT3()
		{}
	}
}
