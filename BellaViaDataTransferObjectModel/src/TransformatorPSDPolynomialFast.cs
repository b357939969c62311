/*
 * Extends TransformatorPSDPolynomial with two coefficient arrays and an mCalibration double.
 * Serialization is layered: the base constructor reads the five base doubles from the same
 * SerializationInfo, and then this constructor reads spcCoeffs, ocpCoeffs and mCalibration.
 * GetObjectData writes these three and then calls the base, which adds its five, so a full entry
 * set holds eight names that must all stay distinct.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace BellaVia.Data.Transfer.ObjectModel
{
	[Serializable]
	[Guid("81BE6085-2C26-413b-8819-9D2BD20F5E6B")]
	public class TransformatorPSDPolynomialFast : TransformatorPSDPolynomial, ISerializable
	{
		#region Public Static Fields
		public override Guid TypeGuid { get { return s_TypeGuid; } }

		static private readonly Guid s_TypeGuid = new Guid("81BE6085-2C26-413b-8819-9D2BD20F5E6B");
		#endregion

		#region Constructors
		public TransformatorPSDPolynomialFast(SerializationInfo info, StreamingContext context) : base(info, context)
		{
			if (info == null) throw new ArgumentNullException("info");
			SerializationInfoEnumerator enumerator = info.GetEnumerator();
			while (enumerator.MoveNext())
			{
				// The array casts accept a null entry, which leaves the field null; a value that
				// is not a double array throws InvalidCastException.
				if ("spcCoeffs" == enumerator.Name)
					spcCoeffs = (Double[]) enumerator.Value;
				else if ("ocpCoeffs" == enumerator.Name)
					ocpCoeffs = (Double[]) enumerator.Value;
				else if ("mCalibration" == enumerator.Name)
					mCalibration = (Double) enumerator.Value;
			}
		}

		[SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			if (info == null) throw new ArgumentNullException("info");
			
			info.AddValue("spcCoeffs", spcCoeffs);
			info.AddValue("ocpCoeffs", ocpCoeffs);
			info.AddValue("mCalibration", mCalibration);

			base.GetObjectData(info, context);
		}
		
		public TransformatorPSDPolynomialFast()
		{}

		/// <summary>
		/// Both arrays are kept by reference, not copied, so later changes the caller makes to them
		/// show up in this object and in what it serializes.
		/// </summary>
		public TransformatorPSDPolynomialFast(double uRefFull, double uSegment, double mParent, double minArg, double maxArg, double[] spcCoeffs, double[] ocpCoeffs, double mCalibration) : base(uRefFull, uSegment, mParent, minArg, maxArg)
		{
			this.spcCoeffs = spcCoeffs;
			this.ocpCoeffs = ocpCoeffs;
			this.mCalibration = mCalibration;
		}
		#endregion

		#region Private Fields
		
		private double[] spcCoeffs;
		private double[] ocpCoeffs;
		private double mCalibration;

		#endregion

		#region Public Properties
		public Double[] SpcCoeffs
		{
			get { return spcCoeffs; }
			set { spcCoeffs = value; }
		}

		public Double[] OcpCoeffs
		{
			get { return ocpCoeffs; }
			set { ocpCoeffs = value; }
		}

		public Double MCalibration
		{
			get { return mCalibration; }
			set { mCalibration = value; }
		}
		#endregion	
	}
}
