using System;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;


namespace BellaVia.Data.Transfer.ObjectModel {

	/// <summary>
	/// Contains all data items
	/// </summary>
	[Serializable]
	[Guid("8A2792DC-F1FF-4553-BAAC-4D55A2F9B3EE")]
	public class Test2 : DtoBase, ISerializable {


		#region DtoBase Members
		
		#region TypeGuid

		/// <summary>
		/// This type Guid identifies Test2 in serialized data and must match its Guid attribute.
		/// </summary>
		static private readonly Guid s_TypeGuid = new Guid("8A2792DC-F1FF-4553-BAAC-4D55A2F9B3EE");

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
		/// Initializes a new instance of the <see cref="Test2"/> class.
		/// </summary>
		/// <param name="info">The <see cref="SerializationInfo"/> that contains the data to deserialize the entity.</param>
		/// <param name="context">The destination of this serialization.</param>
		public Test2(SerializationInfo info, StreamingContext context) : base()
		{
			if (info == null)
				throw new ArgumentNullException ("info");

			SerializationInfoEnumerator it = info.GetEnumerator ();
			while (it.MoveNext ()) {
				#region Field Test2.SomeDouble
				
				if ("SomeDouble" == it.Name) {
					someDouble = (double) it.Value;
				} else 
				#endregion
				#region Field Test2.OtherDto
				
				if ("OtherDto" == it.Name) {
					// The nested Test1 is restored by the formatter through its own serialization
					// constructor; the cast fails if the entry holds any other type.
					otherDto = (Test1) it.Value;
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

			#region Field Test2.SomeDouble
			info.AddValue ("SomeDouble", someDouble);
			#endregion

			#region Field Test2.OtherDto
			// The nested object is written through its own GetObjectData, so Test1's entry names
			// become part of this format too.
			info.AddValue ("OtherDto", otherDto);
			#endregion

		}

		#endregion // Serialization

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="Test2"/> class.
		/// </summary>
		public Test2() : base()
		{
		}

		/// <summary>
		/// otherDto is kept by reference and may be null.
		/// </summary>
		public Test2(double someDouble, Test1 otherDto)
		{
			this.someDouble = someDouble;
			this.otherDto = otherDto;
		}


		#endregion

		#region Fields

		#region SomeDouble
		private double someDouble;
		#endregion

		#region OtherDto
		private Test1 otherDto;
		#endregion

		#endregion

		#region Properties

		#region SomeDouble

		private double SomeDouble 
		{ 
			get { return someDouble; }
			set { someDouble = value; }
		}

		
		#endregion
		#region OtherDto

		private Test1 OtherDto 
		{ 
			get { return otherDto; }
			set { otherDto = value; }
		}

		
		#endregion

		#endregion
	} // Test2
} // BellaVia.Data.Transfer.ObjectModel
