/*
 * Declares a serializable TransformatorPSDPolynomial subtype that holds no values of its own. The
 * serialization constructor defers all reading to the base constructor and only afterwards rejects
 * a null info, and GetObjectData is inherited unchanged.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace BellaVia.Data.Transfer.ObjectModel
{
	/// <summary>
	/// See TransformatorPSDPolynomial.
	/// </summary>
	[Serializable]
	[Guid("C4140790-B56B-4f4a-9ACC-31ED9CA219C1")]
	public class TransformatorPSDPolynomialClassic : TransformatorPSDPolynomial, ISerializable
	{
		public override Guid TypeGuid { get { return s_TypeGuid; } }

		static private readonly Guid s_TypeGuid = new Guid("C4140790-B56B-4f4a-9ACC-31ED9CA219C1");

		public TransformatorPSDPolynomialClassic(SerializationInfo info, StreamingContext context) : base(info, context)
		{
			if (info == null) throw new ArgumentNullException("info");
		}

		public TransformatorPSDPolynomialClassic()
		{}
	}
}
