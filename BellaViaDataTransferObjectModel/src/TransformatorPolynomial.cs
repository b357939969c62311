/*
 * Holds a coefficient array together with a parent-mass calibration value and an argument range,
 * serialized by name through ISerializable directly on DtoBase. Neither the serialization
 * constructor nor GetObjectData involves a base class, so the four names coeffs, parentMassCalib,
 * minArg and maxArg are the complete stored state. GetObjectData is virtual, so a subclass can
 * override it and chain to it.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace BellaVia.Data.Transfer.ObjectModel
{
	[Serializable]
	[Guid("86D511E0-0C4C-45e9-9729-F7D92E7341C8")]
	public class TransformatorPolynomial : DtoBase, ISerializable
	{
		#region Private Fields
		
		private double[] coeffs;
		private double parentMassCalib;
		private double minArg;
		private double maxArg;

		#endregion

		#region Public Static Fields
		public override Guid TypeGuid { get { return s_TypeGuid; } }

		static private readonly Guid s_TypeGuid = new Guid("86D511E0-0C4C-45e9-9729-F7D92E7341C8");
		#endregion

		#region Constructors
		public TransformatorPolynomial(SerializationInfo info, StreamingContext context)
		{
			if (info == null) throw new ArgumentNullException("info");
			SerializationInfoEnumerator enumerator = info.GetEnumerator();
			// Each entry is matched by its exact name. For example, info holding only coeffs =
			// {1.0, 2.0} and maxArg = 10.0 gives that array and maxArg 10.0, while parentMassCalib
			// and minArg stay at 0.0.
			while (enumerator.MoveNext())
			{
				if ("coeffs" == enumerator.Name)
					coeffs = (Double[]) enumerator.Value;
				else if ("parentMassCalib" == enumerator.Name)
					parentMassCalib = (Double) enumerator.Value;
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
			
			info.AddValue("coeffs", coeffs);
			info.AddValue("parentMassCalib", parentMassCalib);
			info.AddValue("minArg", minArg);
			info.AddValue("maxArg", maxArg);

		}

		public TransformatorPolynomial()
		{}

		public TransformatorPolynomial(double[] coeffs, double parentMassCalib, double minArg, double maxArg)
		{
			this.coeffs = coeffs;
			this.parentMassCalib = parentMassCalib;
			this.minArg = minArg;
			this.maxArg = maxArg;
		}
		#endregion

		#region Public Properties
		/// <summary>
		/// The getter returns, and the setter replaces, the array itself, so editing the returned
		/// array changes this object.
		/// </summary>
		public Double[] Coeffs
		{
			get { return coeffs; }
			set { coeffs = value; }
		}

		public Double ParentMassCalib
		{
			get { return parentMassCalib; }
			set { parentMassCalib = value; }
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
