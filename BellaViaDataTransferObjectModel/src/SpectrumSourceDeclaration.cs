using System;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;


namespace BellaVia.Data.Transfer.ObjectModel {

	/// <summary>
	/// Contains all data items
	/// </summary>
	[Serializable]
	[Guid("DCCA507D-27C7-4c34-B1C2-A60A2A9F2604")]
	public class SpectrumSourceDeclaration : DtoBase, ISerializable {


		#region DtoBase Members
		
		#region TypeGuid

		/// <summary>
		/// This identifier must stay equal to the class's Guid attribute and must not change once
		/// data has been written, because factories are matched to serialized entities by it.
		/// </summary>
		static private readonly Guid s_TypeGuid = new Guid("DCCA507D-27C7-4c34-B1C2-A60A2A9F2604");

		/// <summary>
		/// Gets the <see cref="Guid"/> which identifies the type of this entity class
		/// This is used so we can serialize and get access to this entity without
		/// the need for casts
		/// </summary>
		public override Guid TypeGuid 
		{ 
			get { return s_TypeGuid; }
		}

		#endregion // TypeGuid

		#endregion

		#region Serialization

		/// <summary>
		/// Initializes a new instance of the <see cref="SpectrumSourceDeclaration"/> class.
		/// </summary>
		/// <param name="info">The <see cref="SerializationInfo"/> that contains the data to deserialize the entity.</param>
		/// <param name="context">The destination of this serialization.</param>
		public SpectrumSourceDeclaration(SerializationInfo info, StreamingContext context) : base()
		{
			if (info == null)
				throw new ArgumentNullException ("info");

			// Entries are matched by name, so their order in the stream does not matter; names not
			// listed here are skipped, and a field with no entry keeps its default value.
			SerializationInfoEnumerator it = info.GetEnumerator ();
			while (it.MoveNext ()) {
				#region Field SpectrumSourceDeclaration.XAxis
				
				if ("XAxis" == it.Name) {
					// Each cast must match the type written in GetObjectData; a stored value of
					// another type throws InvalidCastException here.
					xAxis = (Axis) it.Value;
				} else 
				#endregion
				#region Field SpectrumSourceDeclaration.XAxisUnit
				
				if ("XAxisUnit" == it.Name) {
					xAxisUnit = (int) it.Value;
				} else 
				#endregion
				#region Field SpectrumSourceDeclaration.YAxisUnit
				
				if ("YAxisUnit" == it.Name) {
					yAxisUnit = (int) it.Value;
				} else 
				#endregion
				#region Field SpectrumSourceDeclaration.Description
				
				if ("Description" == it.Name) {
					description = (string) it.Value;
				} else 
				#endregion
				#region Field SpectrumSourceDeclaration.Instrument
				
				if ("Instrument" == it.Name) {
					instrument = (string) it.Value;
				} else 
				#endregion
				#region Field SpectrumSourceDeclaration.InstrumentId
				
				if ("InstrumentId" == it.Name) {
					instrumentId = (string) it.Value;
				} else 
				#endregion
				#region Field SpectrumSourceDeclaration.TimeOffset
				
				if ("TimeOffset" == it.Name) {
					// A missing TimeOffset entry leaves the offset at 0.0.
					timeOffset = (double) it.Value;
				} else 
				#endregion


{}}}


		/// <summary>
		/// Populates a <see cref="SerializationInfo"/> with the data needed to serialize the target object.
		/// </summary>
		/// <param name="info">The <see cref="SerializationInfo"/> to populate with data.</param>
		/// <param name="context">The destination (see <see cref="StreamingContext"/>) for this serialization.</param>
		[System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.Demand,SerializationFormatter=true)]
		public virtual void GetObjectData(SerializationInfo info, StreamingContext context) {

			if (info == null)
				throw new System.ArgumentNullException ("info");

			#region Field SpectrumSourceDeclaration.XAxis
			// These entry names are the serialized contract and must match the names tested in the
			// deserialization constructor exactly, including case.
			info.AddValue ("XAxis", xAxis);
			#endregion

			#region Field SpectrumSourceDeclaration.XAxisUnit
			info.AddValue ("XAxisUnit", xAxisUnit);
			#endregion

			#region Field SpectrumSourceDeclaration.YAxisUnit
			info.AddValue ("YAxisUnit", yAxisUnit);
			#endregion

			#region Field SpectrumSourceDeclaration.Description
			info.AddValue ("Description", description);
			#endregion

			#region Field SpectrumSourceDeclaration.Instrument
			info.AddValue ("Instrument", instrument);
			#endregion

			#region Field SpectrumSourceDeclaration.InstrumentId
			info.AddValue ("InstrumentId", instrumentId);
			#endregion

			#region Field SpectrumSourceDeclaration.TimeOffset
			info.AddValue ("TimeOffset", timeOffset);
			#endregion

		}

		#endregion // Serialization

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="SpectrumSourceDeclaration"/> class.
		/// </summary>
		public SpectrumSourceDeclaration() : base()
		{
		}

		/// <summary>
		/// Stores every argument as given; null strings are kept as null and serialized as null.
		/// </summary>
		public SpectrumSourceDeclaration(Axis xAxis, int xAxisUnit, int yAxisUnit, string description, string instrument, string instrumentId, double timeOffset)
		{
			this.xAxis = xAxis;
			this.xAxisUnit = xAxisUnit;
			this.yAxisUnit = yAxisUnit;
			this.description = description;
			this.instrument = instrument;
			this.instrumentId = instrumentId;
			this.timeOffset = timeOffset;
		}


		#endregion

		#region Fields

		#region XAxis
		private Axis xAxis;
		#endregion

		#region XAxisUnit
		private int xAxisUnit;
		#endregion

		#region YAxisUnit
		private int yAxisUnit;
		#endregion

		#region Description
		private string description;
		#endregion

		#region Instrument
		private string instrument;
		#endregion

		#region InstrumentId
		private string instrumentId;
		#endregion

		#region TimeOffset
		private double timeOffset;
		#endregion

		#endregion

		#region Properties

		#region XAxis

		public Axis XAxis 
		{ 
			get { return xAxis; }
			set { xAxis = value; }
		}

		
		#endregion
		#region XAxisUnit

		public int XAxisUnit 
		{ 
			get { return xAxisUnit; }
			set { xAxisUnit = value; }
		}

		
		#endregion
		#region YAxisUnit

		public int YAxisUnit 
		{ 
			get { return yAxisUnit; }
			set { yAxisUnit = value; }
		}

		
		#endregion
		#region Description

		public string Description 
		{ 
			get { return description; }
			set { description = value; }
		}

		
		#endregion
		#region Instrument

		public string Instrument 
		{ 
			get { return instrument; }
			set { instrument = value; }
		}

		
		#endregion
		#region InstrumentId

		public string InstrumentId 
		{ 
			get { return instrumentId; }
			set { instrumentId = value; }
		}

		
		#endregion
		#region TimeOffset

		public double TimeOffset 
		{ 
			get { return timeOffset; }
			set { timeOffset = value; }
		}

		
		#endregion

		#endregion
	} // SpectrumSourceDeclaration
} // BellaVia.Data.Transfer.ObjectModel
