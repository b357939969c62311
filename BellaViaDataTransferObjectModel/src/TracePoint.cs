using System;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;


namespace BellaVia.Data.Transfer.ObjectModel {

	/// <summary>
	/// Contains all data items
	/// </summary>
	[Serializable]
	[Guid("18B94AA6-B796-4190-B233-5B8FD16FAF71")]
	public class TracePoint : DtoBase, ISerializable {


		#region DtoBase Members
		
		#region TypeGuid

		/// <summary>
		/// Trace points are identified by this value in serialized data, and it must match the Guid
		/// attribute.
		/// </summary>
		static private readonly Guid s_TypeGuid = new Guid("18B94AA6-B796-4190-B233-5B8FD16FAF71");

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
		/// Initializes a new instance of the <see cref="TracePoint"/> class.
		/// </summary>
		/// <param name="info">The <see cref="SerializationInfo"/> that contains the data to deserialize the entity.</param>
		/// <param name="context">The destination of this serialization.</param>
		public TracePoint(SerializationInfo info, StreamingContext context) : base()
		{
			if (info == null)
				throw new ArgumentNullException ("info");

			// Entries are matched by name; a missing entry leaves its value at 0.0.
			SerializationInfoEnumerator it = info.GetEnumerator ();
			while (it.MoveNext ()) {
				#region Field TracePoint.TimeInSeconds
				
				if ("TimeInSeconds" == it.Name) {
					timeInSeconds = (double) it.Value;
				} else 
				#endregion
				#region Field TracePoint.Value
				
				if ("Value" == it.Name) {
					// The field "value" shares its name with the property setter's parameter,
					// which is why the setter uses this.value.
					value = (double) it.Value;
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

			#region Field TracePoint.TimeInSeconds
			info.AddValue ("TimeInSeconds", timeInSeconds);
			#endregion

			#region Field TracePoint.Value
			// These names must match those tested in the constructor, and "Value" must stay
			// distinct from "TimeInSeconds".
			info.AddValue ("Value", value);
			#endregion

		}

		#endregion // Serialization

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="TracePoint"/> class.
		/// </summary>
		public TracePoint() : base()
		{
		}

		/// <summary>
		/// Time is in seconds, going by the field name; neither value is range checked, and NaN is
		/// accepted.
		/// </summary>
		public TracePoint(double timeInSeconds, double value)
		{
			this.timeInSeconds = timeInSeconds;
			this.value = value;
		}


		#endregion

		#region Fields

		#region TimeInSeconds
		private double timeInSeconds;
		#endregion

		#region Value
		private double value;
		#endregion

		#endregion

		#region Properties

		#region TimeInSeconds

		public double TimeInSeconds 
		{ 
			get { return timeInSeconds; }
			set { timeInSeconds = value; }
		}

		
		#endregion
		#region Value

		public double Value 
		{ 
			get { return value; }
			// this.value is needed because "value" alone is the setter's parameter; without it the
			// field would never change.
			set { this.value = value; }
		}

		
		#endregion

		#endregion
	} // TracePoint
} // BellaVia.Data.Transfer.ObjectModel
