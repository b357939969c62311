/*
 * Holds five doubles, uRefFull, uSegment, mParent, minArg and maxArg, which TransformatorPSD keeps
 * as its polynomial part, written and read by name through ISerializable. Its serialization
 * constructor does not chain to a base constructor, and GetObjectData adds only these five values,
 * so nothing from DtoBase is written or read here. GetObjectData is virtual, and
 * TransformatorPSDPolynomialFast overrides it, adds its own values and then calls this method so
 * that the five are written too.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace BellaVia.Data.Transfer.ObjectModel
{
	[Serializable]
	[Guid("3C7CCC3C-FE01-423b-9659-7D778A2271EA")]
	public class TransformatorPSDPolynomial : DtoBase, ISerializable
	{
		#region Private Fields
		
		private double uRefFull;
		private double uSegment;
		private double mParent;
		private double minArg;
		private double maxArg;

		#endregion

		#region Public Static Fields
		public override Guid TypeGuid { get { return s_TypeGuid; } }

		static private readonly Guid s_TypeGuid = new Guid("3C7CCC3C-FE01-423b-9659-7D778A2271EA");
		#endregion

		#region Constructors
		public TransformatorPSDPolynomial(SerializationInfo info, StreamingContext context)
		{
			if (info == null) throw new ArgumentNullException("info");
			SerializationInfoEnumerator enumerator = info.GetEnumerator();
			// Names are compared exactly, so an entry spelled MinArg is skipped and minArg stays
			// 0.0. Each value must be a boxed double, or the cast throws InvalidCastException.
			while (enumerator.MoveNext())
			{
				if ("uRefFull" == enumerator.Name)
					uRefFull = (Double) enumerator.Value;
				else if ("uSegment" == enumerator.Name)
					uSegment = (Double) enumerator.Value;
				else if ("mParent" == enumerator.Name)
					mParent = (Double) enumerator.Value;
				else if ("minArg" == enumerator.Name)
					minArg = (Double) enumerator.Value;
				else if ("maxArg" == enumerator.Name)
					maxArg = (Double) enumerator.Value;
			}
		}

		[SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
		public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			if (info == null) throw new ArgumentNullException("info");
			
			info.AddValue("uRefFull", uRefFull);
			info.AddValue("uSegment", uSegment);
			info.AddValue("mParent", mParent);
			info.AddValue("minArg", minArg);
			info.AddValue("maxArg", maxArg);

		}

		public TransformatorPSDPolynomial()
		{}

		/// <summary>
		/// The values are stored as given, with no range check between minArg and maxArg.
		/// </summary>
		public TransformatorPSDPolynomial(double uRefFull, double uSegment, double mParent, double minArg, double maxArg)
		{
			this.uRefFull = uRefFull;
			this.uSegment = uSegment;
			this.mParent = mParent;
			this.minArg = minArg;
			this.maxArg = maxArg;
		}
		#endregion

		#region Public Properties
		public Double URefFull
		{
			get { return uRefFull; }
			set { uRefFull = value; }
		}

		public Double USegment
		{
			get { return uSegment; }
			set { uSegment = value; }
		}

		public Double MParent
		{
			get { return mParent; }
			set { mParent = value; }
		}

		public Double MinArg
		{
			get { return minArg; }
			set { minArg = value; }
		}

		public Double MaxArg
		{
			get { return maxArg; }
			set { maxArg = value; }
		}
		#endregion	
	}
}
