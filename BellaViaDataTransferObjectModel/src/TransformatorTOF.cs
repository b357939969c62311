/*
 * Adds a time base and a time delay to the data of TransformatorSimple and carries both through
 * ISerializable under the names TimeBase and TimeDelay. TransformatorPSD and
 * TransformatorTempCorrTOF1 each hold an instance of this class as their internal transformer.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace BellaVia.Data.Transfer.ObjectModel
{
	[Serializable]
	[Guid("D50049A4-0812-449d-97DF-65FC88C31FF9")]
	public class TransformatorTOF : TransformatorSimple, ISerializable
	{
		#region Public Static Fields
		public override Guid TypeGuid { get { return s_TypeGuid; } }

		static private readonly Guid s_TypeGuid = new Guid("D50049A4-0812-449d-97DF-65FC88C31FF9");
		#endregion

		#region Constructors
		public TransformatorTOF(SerializationInfo info, StreamingContext context) : base(info, context)
		{
			if (info == null) throw new ArgumentNullException("info");
			SerializationInfoEnumerator enumerator = info.GetEnumerator();
			// The base constructor has already read its own entries from this info. Here only
			// TimeBase and TimeDelay are picked up, any other entry is skipped, and a name that is
			// missing leaves its field at 0.0.
			while (enumerator.MoveNext())
			{
				if ("TimeBase" == enumerator.Name)
					timeBase = (Double) enumerator.Value;
				else if ("TimeDelay" == enumerator.Name)
					timeDelay = (Double) enumerator.Value;
			}
		}

		[SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			if (info == null) throw new ArgumentNullException("info");
			
			info.AddValue("TimeBase", timeBase);
			info.AddValue("TimeDelay", timeDelay);

			base.GetObjectData(info, context);
		}
		
		public TransformatorTOF()
		{}

		/// <summary>
		/// Passes calibMode on to TransformatorSimple. The parameterless constructor leaves both
		/// times at 0.0.
		/// </summary>
		public TransformatorTOF(int calibMode, double timeBase, double timeDelay) : base(calibMode)
		{
			this.timeBase = timeBase;
			this.timeDelay = timeDelay;
		}
		#endregion

		#region Private Fields
		private double timeBase;
		private double timeDelay;
		#endregion

		#region Public Properties
		public Double TimeBase
		{
			get { return timeBase; }
			set { timeBase = value; }
		}

		public Double TimeDelay
		{
			get { return timeDelay; }
			set { timeDelay = value; }
		}
		#endregion	
	}
}
