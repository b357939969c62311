/*
 * Describes a temperature correction made of a uint mode, one temperature and a wrapped
 * TransformatorTOF, built on TransformatorSimple. The class is itself a TransformatorSimple and
 * also holds a separate TransformatorTOF, so two calibMode values can be present: the one passed
 * to base(calibMode) and the one inside internalTransformer. Serialization writes its three
 * entries and then the base entries into one SerializationInfo.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace BellaVia.Data.Transfer.ObjectModel
{
	[Serializable]
	[Guid("A97BD932-0014-4158-95B3-A071047193B2")]
	public class TransformatorTempCorrTOF1 : TransformatorSimple, ISerializable
	{
		#region Public Static Fields
		public override Guid TypeGuid { get { return s_TypeGuid; } }

		static private readonly Guid s_TypeGuid = new Guid("A97BD932-0014-4158-95B3-A071047193B2");
		#endregion

		#region Constructors
		public TransformatorTempCorrTOF1(SerializationInfo info, StreamingContext context) : base(info, context)
		{
			if (info == null) throw new ArgumentNullException("info");
			SerializationInfoEnumerator enumerator = info.GetEnumerator();
			while (enumerator.MoveNext())
			{
				// correctionMode must be a boxed uint and temperature a boxed double, or the cast
				// throws InvalidCastException. An internalTransformer entry that is missing or
				// null leaves the reference null.
				if ("internalTransformer" == enumerator.Name)
					internalTransformer = (TransformatorTOF) enumerator.Value;
				else if ("correctionMode" == enumerator.Name)
					correctionMode = (uint) enumerator.Value;
				else if ("temperature" == enumerator.Name)
					temperature = (double) enumerator.Value;
			}
		}

		[SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			if (info == null) throw new ArgumentNullException("info");
			
			// internalTransformer is written as an object value, so the formatter serializes the
			// referenced TransformatorTOF through its own GetObjectData.
			info.AddValue("internalTransformer", internalTransformer);
			info.AddValue("correctionMode", correctionMode);
			info.AddValue("temperature", temperature);

			base.GetObjectData(info, context);
		}
		
		public TransformatorTempCorrTOF1()
		{}

		/// <summary>
		/// This constructor leaves internalTransformer null, so GetObjectData stores a null entry
		/// under internalTransformer.
		/// </summary>
		public TransformatorTempCorrTOF1(int calibMode, uint correctionMode, double temperature) : base(calibMode)
		{
			this.correctionMode = correctionMode;
			this.temperature = temperature;
		}

		public TransformatorTempCorrTOF1(int calibMode, uint correctionMode, double temperature, TransformatorTOF internalTransformer) : base(calibMode)
		{
			this.correctionMode = correctionMode;
			this.temperature = temperature;
			this.internalTransformer = internalTransformer;
		}
		#endregion

		#region Private Fields
		uint correctionMode;
		double temperature;
		TransformatorTOF internalTransformer;
		#endregion

		#region Public Properties
		public uint CorrectionMode
		{
			get { return correctionMode; }
			set { correctionMode = value; }
		}

		public double Temperature
		{
			get { return temperature; }
			set { temperature = value; }
		}

		public TransformatorTOF InternalTransformer
		{
			get { return internalTransformer; }
			set { internalTransformer = value; }
		}
		#endregion	
	}
}
