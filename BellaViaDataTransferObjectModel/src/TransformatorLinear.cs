/*
 * Holds four double coefficients, C0, C1, A0 and A1, on top of the data inherited from
 * TransformatorSimple, and carries them through ISerializable. The serialization constructor lets
 * the base constructor read its own entries first and then picks out these four names.
 * GetObjectData writes the four and then passes the same SerializationInfo to the base, so none of
 * these names may match a name the base adds, because AddValue throws SerializationException on a
 * duplicate name.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace BellaVia.Data.Transfer.ObjectModel
{
	[Serializable]
	[Guid("7E9DEC59-29CD-47c6-93DD-372E4DDA383D")]
	public class TransformatorLinear : TransformatorSimple, ISerializable
	{
		
		#region Private Fields
		
		private double c0;
		private double c1;
		private double a0;
		private double a1;

		#endregion

		#region Public Static Fields
		public override Guid TypeGuid { get { return s_TypeGuid; } }

		static private readonly Guid s_TypeGuid = new Guid("7E9DEC59-29CD-47c6-93DD-372E4DDA383D");
		#endregion

		#region Constructors
		public TransformatorLinear(SerializationInfo info, StreamingContext context) : base(info, context)
		{
			if (info == null) throw new ArgumentNullException("info");
			SerializationInfoEnumerator enumerator = info.GetEnumerator();
			// Entries are matched by exact, case-sensitive name, and any other entry is skipped; a
			// name that is absent leaves its field at 0.0. For example, info holding only C0 = 1.5
			// and A1 = 2.0 gives c0 = 1.5 and a1 = 2.0, with c1 and a0 at 0. Each value must be a
			// boxed double, or the unboxing cast throws InvalidCastException.
			while (enumerator.MoveNext())
			{
				if ("C0" == enumerator.Name)
					c0 = (Double) enumerator.Value;
				else if ("C1" == enumerator.Name)
					c1 = (Double) enumerator.Value;
				else if ("A0" == enumerator.Name)
					a0 = (Double) enumerator.Value;
				else if ("A1" == enumerator.Name)
					a1 = (Double) enumerator.Value;
			}
		}

		[SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			if (info == null) throw new ArgumentNullException("info");
			
			info.AddValue("C0", c0);
			info.AddValue("C1", c1);
			info.AddValue("A0", a0);
			info.AddValue("A1", a1);

			base.GetObjectData(info, context);
		}
		
		public TransformatorLinear()
		{}

		public TransformatorLinear(int calibMode, double c0, double c1, double a0, double a1) : base(calibMode)
		{
			this.c0 = c0;
			this.c1 = c1;
			this.a0 = a0;
			this.a1 = a1;
		}
		#endregion

		#region Public Properties
		public Double C0
		{
			get { return c0; }
			set { c0 = value; }
		}

		public Double C1
		{
			get { return c1; }
			set { c1 = value; }
		}

		public Double A0
		{
			get { return a0; }
			set { a0 = value; }
		}

		public Double A1
		{
			get { return a1; }
			set { a1 = value; }
		}
		#endregion	
	}
}
