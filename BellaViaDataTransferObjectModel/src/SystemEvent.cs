using System;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;


namespace BellaVia.Data.Transfer.ObjectModel {

	/// <summary>
	/// Contains all data items
	/// </summary>
	[Serializable]
	[Guid("AA317D49-4A92-410c-86BF-CF651BF68D75")]
	public class SystemEvent : DtoBase, ISerializable {


		#region DtoBase Members
		
		#region TypeGuid

		/// <summary>
		/// Serialized system events are identified by this value, which mirrors the Guid attribute
		/// and must not be changed.
		/// </summary>
		static private readonly Guid s_TypeGuid = new Guid("AA317D49-4A92-410c-86BF-CF651BF68D75");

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
		/// Initializes a new instance of the <see cref="SystemEvent"/> class.
		/// </summary>
		/// <param name="info">The <see cref="SerializationInfo"/> that contains the data to deserialize the entity.</param>
		/// <param name="context">The destination of this serialization.</param>
		public SystemEvent(SerializationInfo info, StreamingContext context) : base()
		{
			if (info == null)
				throw new ArgumentNullException ("info");

			// Matching is by entry name and does not depend on order; entries that are missing
			// leave their numeric fields at zero and Description null.
			SerializationInfoEnumerator it = info.GetEnumerator ();
			while (it.MoveNext ()) {
				#region Field SystemEvent.EventNr
				
				if ("EventNr" == it.Name) {
					eventNr = (int) it.Value;
				} else 
				#endregion
				#region Field SystemEvent.RetentionTime
				
				if ("RetentionTime" == it.Name) {
					// RetentionTime has to be stored as a double; a value written as float or int
					// fails this unboxing cast.
					retentionTime = (double) it.Value;
				} else 
				#endregion
				#region Field SystemEvent.Description
				
				if ("Description" == it.Name) {
					description = (string) it.Value;
				} else 
				#endregion
				#region Field SystemEvent.InstrumentType
				
				if ("InstrumentType" == it.Name) {
					instrumentType = (int) it.Value;
				} else 
				#endregion
				#region Field SystemEvent.InstrumentNr
				
				if ("InstrumentNr" == it.Name) {
					instrumentNr = (int) it.Value;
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

			#region Field SystemEvent.EventNr
			// Renaming any entry breaks reading of data that is already stored, because the
			// constructor looks entries up by these exact strings.
			info.AddValue ("EventNr", eventNr);
			#endregion

			#region Field SystemEvent.RetentionTime
			info.AddValue ("RetentionTime", retentionTime);
			#endregion

			#region Field SystemEvent.Description
			info.AddValue ("Description", description);
			#endregion

			#region Field SystemEvent.InstrumentType
			info.AddValue ("InstrumentType", instrumentType);
			#endregion

			#region Field SystemEvent.InstrumentNr
			info.AddValue ("InstrumentNr", instrumentNr);
			#endregion

		}

		#endregion // Serialization

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="SystemEvent"/> class.
		/// </summary>
		public SystemEvent() : base()
		{
		}

		/// <summary>
		/// Values are stored unchecked, so negative numbers and a null description are accepted.
		/// </summary>
		public SystemEvent(int eventNr, double retentionTime, string description, int instrumentType, int instrumentNr)
		{
			this.eventNr = eventNr;
			this.retentionTime = retentionTime;
			this.description = description;
			this.instrumentType = instrumentType;
			this.instrumentNr = instrumentNr;
		}


		#endregion

		#region Fields

		#region EventNr
		private int eventNr;
		#endregion

		#region RetentionTime
		private double retentionTime;
		#endregion

		#region Description
		private string description;
		#endregion

		#region InstrumentType
		private int instrumentType;
		#endregion

		#region InstrumentNr
		private int instrumentNr;
		#endregion

		#endregion

		#region Properties

		#region EventNr

		public int EventNr 
		{ 
			get { return eventNr; }
			set { eventNr = value; }
		}

		
		#endregion
		#region RetentionTime

		public double RetentionTime 
		{ 
			get { return retentionTime; }
			set { retentionTime = value; }
		}

		
		#endregion
		#region Description

		public string Description 
		{ 
			get { return description; }
			set { description = value; }
		}

		
		#endregion
		#region InstrumentType

		public int InstrumentType 
		{ 
			get { return instrumentType; }
			set { instrumentType = value; }
		}

		
		#endregion
		#region InstrumentNr

		public int InstrumentNr 
		{ 
			get { return instrumentNr; }
			set { instrumentNr = value; }
		}

		
		#endregion

		#endregion
	} // SystemEvent
} // BellaVia.Data.Transfer.ObjectModel
