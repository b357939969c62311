using System;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;


namespace BellaVia.Data.Transfer.ObjectModel {

	/// <summary>
	/// Contains all data items
	/// </summary>
	[Serializable]
	[Guid("29460B11-AD89-4c1d-9EEA-AAE17F28FB2F")]
	public class Test31 : Test3, ISerializable {


		#region DtoBase Members
		
		#region TypeGuid

		/// <summary>
		/// The identifier hides the one in Test3, so a Test31 serializes as Test31 rather than as
		/// its base type.
		/// </summary>
		static private readonly Guid s_TypeGuid = new Guid("29460B11-AD89-4c1d-9EEA-AAE17F28FB2F");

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
		/// Initializes a new instance of the <see cref="Test31"/> class.
		/// </summary>
		/// <param name="info">The <see cref="SerializationInfo"/> that contains the data to deserialize the entity.</param>
		/// <param name="context">The destination of this serialization.</param>
		public Test31(SerializationInfo info, StreamingContext context) : base(info, context)
		{
			// This check runs after the base constructor has already been given info, so the base
			// has to deal with null on its own.
			if (info == null)
				throw new ArgumentNullException ("info");

			SerializationInfoEnumerator it = info.GetEnumerator ();
			while (it.MoveNext ()) {
				#region Field Test31.SecondTest
				
				if ("SecondTest" == it.Name) {
					secondTest = (Test2) it.Value;
				} else 
				#endregion
				#region Field Test31.Something
				
				if ("Something" == it.Name) {
					// Something must be stored as a uint; a value written as int fails this
					// unboxing cast.
					something = (uint) it.Value;
				} else 
				#endregion
				#region Field Test31.Something2
				
				if ("Something2" == it.Name) {
					something2 = (uint[]) it.Value;
				} else 
				#endregion
				#region Field Test31.Something3
				
				if ("Something3" == it.Name) {
					// A missing Something3 entry leaves Guid.Empty.
					something3 = (Guid) it.Value;
				} else 
				#endregion


{}}}


		/// <summary>
		/// Populates a <see cref="SerializationInfo"/> with the data needed to serialize the target object.
		/// </summary>
		/// <param name="info">The <see cref="SerializationInfo"/> to populate with data.</param>
		/// <param name="context">The destination (see <see cref="StreamingContext"/>) for this serialization.</param>
		[System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.Demand,SerializationFormatter=true)]
		public override void GetObjectData(SerializationInfo info, StreamingContext context) {

			if (info == null)
				throw new System.ArgumentNullException ("info");

			#region Field Test31.SecondTest
			info.AddValue ("SecondTest", secondTest);
			#endregion

			#region Field Test31.Something
			info.AddValue ("Something", something);
			#endregion

			#region Field Test31.Something2
			info.AddValue ("Something2", something2);
			#endregion

			#region Field Test31.Something3
			info.AddValue ("Something3", something3);
			#endregion

			// The base entries are added after the derived ones. Their names must not repeat any
			// names written here, since AddValue throws on a duplicate name.
			base.GetObjectData (info, context);			
		}

		#endregion // Serialization

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="Test31"/> class.
		/// </summary>
		public Test31() : base()
		{
		}

		/// <summary>
		/// The first four arguments go to Test3; the arrays and secondTest are kept by reference.
		/// </summary>
		public Test31(int someInt, int[] intArray, string someString, float someFloat, uint something, uint[] something2, Guid something3, Test2 secondTest) : base (someInt, intArray, someString, someFloat)
		{
			this.something = something;
			this.something2 = something2;
			this.something3 = something3;
			this.secondTest = secondTest;
		}


		#endregion

		#region Fields

		#region Something
		private uint something;
		#endregion

		#region Something2
		private uint[] something2;
		#endregion

		#region Something3
		private Guid something3;
		#endregion

		#region SecondTest
        private Test2 secondTest;
		#endregion

		#endregion

		#region Properties

		#region Something

		public uint Something 
		{ 
			get { return something; }
			set { something = value; }
		}

		
		#endregion
		#region Something2

		private uint[] Something2 
		{ 
			get { return something2; }
			set { something2 = value; }
		}

		
		#endregion
		#region Something3

		private Guid Something3 
		{ 
			get { return something3; }
			set { something3 = value; }
		}

		
		#endregion
		#region SecondTest
		public Test2 SecondTest 
		{ 
			get { return secondTest; }
			set { secondTest = value; }
		}
    	
		#endregion

		#endregion
	} // Test31
} // BellaVia.Data.Transfer.ObjectModel
