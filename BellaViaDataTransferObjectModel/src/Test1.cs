using System;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;


namespace BellaVia.Data.Transfer.ObjectModel {

	/// <summary>
	/// Contains all data items
	/// </summary>
	[Serializable]
	[Guid("7A1ED4DA-CFFE-4f52-B75A-0BBD995FA298")]
	public class Test1 : DtoBase, ISerializable {


		#region DtoBase Members
		
		#region TypeGuid

		/// <summary>
		/// Identifies this test type in serialized data and must match the class's Guid attribute.
		/// </summary>
		static private readonly Guid s_TypeGuid = new Guid("7A1ED4DA-CFFE-4f52-B75A-0BBD995FA298");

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
		/// Initializes a new instance of the <see cref="Test1"/> class.
		/// </summary>
		/// <param name="info">The <see cref="SerializationInfo"/> that contains the data to deserialize the entity.</param>
		/// <param name="context">The destination of this serialization.</param>
		public Test1(SerializationInfo info, StreamingContext context) : base()
		{
			if (info == null)
				throw new ArgumentNullException ("info");

			// Entries are read by name; fields without an entry keep their defaults, which are 0
			// or null.
			SerializationInfoEnumerator it = info.GetEnumerator ();
			while (it.MoveNext ()) {
				#region Field Test1.SomeInt
				
				if ("SomeInt" == it.Name) {
					someInt = (int) it.Value;
				} else 
				#endregion
				#region Field Test1.IntArray
				
				if ("IntArray" == it.Name) {
					// The array is taken as deserialized; a null entry yields a null array.
					intArray = (int[]) it.Value;
				} else 
				#endregion
				#region Field Test1.SomeString
				
				if ("SomeString" == it.Name) {
					someString = (string) it.Value;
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

			#region Field Test1.SomeInt
			// These entry names must match those tested in the constructor; Test2 and Test31
			// serialize data that contains Test1 and its derived types.
			info.AddValue ("SomeInt", someInt);
			#endregion

			#region Field Test1.IntArray
			info.AddValue ("IntArray", intArray);
			#endregion

			#region Field Test1.SomeString
			info.AddValue ("SomeString", someString);
			#endregion

		}

		#endregion // Serialization

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="Test1"/> class.
		/// </summary>
		public Test1() : base()
		{
		}

		/// <summary>
		/// The array is stored by reference and is not copied.
		/// </summary>
		public Test1(int someInt, int[] intArray, string someString)
		{
			this.someInt = someInt;
			this.intArray = intArray;
			this.someString = someString;
		}


		#endregion

		#region Fields

		#region SomeInt
		private int someInt;
		#endregion

		#region IntArray
		private int[] intArray;
		#endregion

		#region SomeString
		private string someString;
		#endregion

		#endregion

		#region Properties

		#region SomeInt

		/// <summary>
		/// These properties are private, so outside code can set the values only through the
		/// constructor or deserialization.
		/// </summary>
		private int SomeInt 
		{ 
			get { return someInt; }
			set { someInt = value; }
		}

		
		#endregion
		#region IntArray

		private int[] IntArray 
		{ 
			get { return intArray; }
			set { intArray = value; }
		}

		
		#endregion
		#region SomeString

		private string SomeString 
		{ 
			get { return someString; }
			set { someString = value; }
		}

		
		#endregion

		#endregion
	} // Test1
} // BellaVia.Data.Transfer.ObjectModel
