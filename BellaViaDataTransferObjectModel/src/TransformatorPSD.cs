/*
 * Combines a uint PSD mode with a TransformatorTOF and an optional TransformatorPSDPolynomial, and
 * serializes all three through ISerializable. The two nested transformers go into the
 * SerializationInfo as object values, so the formatter carries them as part of the object graph.
 * The serialization constructor lets the TransformatorBase constructor read its entries first,
 * then reads back the same three names that GetObjectData writes before it calls the base.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace BellaVia.Data.Transfer.ObjectModel
{
	[Serializable]
	[Guid("0ECDB4ED-53E8-4a66-BB21-7838B52ACFF3")]
	public class TransformatorPSD : TransformatorBase, ISerializable
	{
		#region Public Static Fields
		public override Guid TypeGuid { get { return s_TypeGuid; } }

		static private readonly Guid s_TypeGuid = new Guid("0ECDB4ED-53E8-4a66-BB21-7838B52ACFF3");
		#endregion

		#region Constructors
		public TransformatorPSD(SerializationInfo info, StreamingContext context) : base(info, context)
		{
			if (info == null) throw new ArgumentNullException("info");
			SerializationInfoEnumerator enumerator = info.GetEnumerator();
			while (enumerator.MoveNext())
			{
				// psdMode must have been stored as a uint, because the unboxing cast throws
				// InvalidCastException for any other boxed type, even int. Names that are missing
				// leave psdMode at 0 and both references null.
				if ("internalTransformer" == enumerator.Name)
					internalTransformer = (TransformatorTOF) enumerator.Value;
				else if ("psdPolynomial" == enumerator.Name)
					psdPolynomial = (TransformatorPSDPolynomial) enumerator.Value;
				else if ("psdMode" == enumerator.Name)
					psdMode = (uint) enumerator.Value;
			}
		}

		[SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			if (info == null) throw new ArgumentNullException("info");
			
			info.AddValue("internalTransformer", internalTransformer);
			info.AddValue("psdPolynomial", psdPolynomial);
			info.AddValue("psdMode", psdMode);

			base.GetObjectData(info, context);
		}
		
		public TransformatorPSD()
		{}

		/// <summary>
		/// This constructor leaves psdPolynomial null, so GetObjectData writes a null entry for it,
		/// and that entry reads back as null.
		/// </summary>
		public TransformatorPSD(uint psdMode, TransformatorTOF internalTransformer)
		{
			this.psdMode = psdMode;
			this.internalTransformer = internalTransformer;
		}

		public TransformatorPSD(uint psdMode, TransformatorTOF internalTransformer, TransformatorPSDPolynomial psdPolynomial)
		{
			this.psdMode = psdMode;
			this.internalTransformer = internalTransformer;
			this.psdPolynomial = psdPolynomial;
		}
		#endregion

		#region Private Fields
		uint psdMode;
		TransformatorTOF internalTransformer;
		TransformatorPSDPolynomial psdPolynomial;
		#endregion

		#region Public Properties
		public uint PsdMode
		{
			get { return psdMode; }
			set { psdMode = value; }
		}

		public TransformatorTOF InternalTransformer
		{
			get { return internalTransformer; }
			set { internalTransformer = value; }
		}

		public TransformatorPSDPolynomial PsdPolynomial
		{
			get { return psdPolynomial;	}
			set { psdPolynomial = value; }
		}
		#endregion	
	}
}
