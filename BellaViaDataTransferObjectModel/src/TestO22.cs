using System;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;


namespace BellaVia.Data.Transfer.ObjectModel {

	/// <summary>
	/// Contains all data items
	/// </summary>
	[Serializable]
	[Guid("250AF548-D8AB-477a-BE79-6B0834497FFB")]
	public class TestO22 : DtoBase, ISerializable {


		#region DtoBase Members
		
		#region TypeGuid

		/// <summary>
		/// Identifies TestO22 in serialized data and must match the class's Guid attribute.
		/// </summary>
		static private readonly Guid s_TypeGuid = new Guid("250AF548-D8AB-477a-BE79-6B0834497FFB");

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
		/// Initializes a new instance of the <see cref="TestO22"/> class.
		/// </summary>
		/// <param name="info">The <see cref="SerializationInfo"/> that contains the data to deserialize the entity.</param>
		/// <param name="context">The destination of this serialization.</param>
		public TestO22(SerializationInfo info, StreamingContext context) : base()
		{
			if (info == null)
				throw new ArgumentNullException ("info");

			SerializationInfoEnumerator it = info.GetEnumerator ();
			while (it.MoveNext ()) {
				#region Field TestO22.Myal1
				
				if ("Myal1" == it.Name) {
					// Myal1 has to be stored as a long; a boxed int fails this unboxing cast.
					myal1 = (long) it.Value;
				} else 
				#endregion
				#region Field TestO22.MyUnsigned
				
				if ("MyUnsigned" == it.Name) {
					// MyUnsigned likewise needs a stored uint and not an int.
					myUnsigned = (uint) it.Value;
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

			#region Field TestO22.Myal1
			info.AddValue ("Myal1", myal1);
			#endregion

			#region Field TestO22.MyUnsigned
			info.AddValue ("MyUnsigned", myUnsigned);
			#endregion

		}

		#endregion // Serialization

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="TestO22"/> class.
		/// </summary>
		public TestO22() : base()
		{
		}

		/// <summary>
		/// Both values are stored as given, with no range checks.
		/// </summary>
		public TestO22(long myal1, uint myUnsigned)
		{
			this.myal1 = myal1;
			this.myUnsigned = myUnsigned;
		}


		#endregion

		#region Fields

		#region Myal1
		private long myal1;
		#endregion

		#region MyUnsigned
		private uint myUnsigned;
		#endregion

		#endregion

		#region Properties

		#region Myal1

		public long Myal1 
		{ 
			get { return myal1; }
			set { myal1 = value; }
		}

		
		#endregion
		#region MyUnsigned

		public uint MyUnsigned 
		{ 
			get { return myUnsigned; }
			set { myUnsigned = value; }
		}

		
		#endregion

		#endregion
	} // TestO22
} // BellaVia.Data.Transfer.ObjectModel
