using System;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;


namespace BellaVia.Data.Transfer.ObjectModel {

	/// <summary>
	/// Contains all data items
	/// </summary>
	[Serializable]
	[Guid("DA263C6E-0F5E-46e1-90BD-24B3BFEEB2B1")]
	public class SpectrumSourceDeclarationPool : DtoBase, ISerializable {


		#region DtoBase Members
		
		#region TypeGuid

		/// <summary>
		/// Must match the Guid attribute on this class and stay fixed once data exists, since the
		/// pool is looked up by this identifier.
		/// </summary>
		static private readonly Guid s_TypeGuid = new Guid("DA263C6E-0F5E-46e1-90BD-24B3BFEEB2B1");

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
		/// Initializes a new instance of the <see cref="SpectrumSourceDeclarationPool"/> class.
		/// </summary>
		/// <param name="info">The <see cref="SerializationInfo"/> that contains the data to deserialize the entity.</param>
		/// <param name="context">The destination of this serialization.</param>
		public SpectrumSourceDeclarationPool(SerializationInfo info, StreamingContext context) : base()
		{
			if (info == null)
				throw new ArgumentNullException ("info");

			// Unknown entry names are ignored, so newer data with extra entries can still be read;
			// absent entries leave the arrays null.
			SerializationInfoEnumerator it = info.GetEnumerator ();
			while (it.MoveNext ()) {
				#region Field SpectrumSourceDeclarationPool.SpectrumSourceIds
				
				if ("SpectrumSourceIds" == it.Name) {
					// The arrays are stored as they were deserialized, without copying or checking
					// lengths.
					spectrumSourceIds = (int[]) it.Value;
				} else 
				#endregion
				#region Field SpectrumSourceDeclarationPool.Declarations
				
				if ("Declarations" == it.Name) {
					// Each element is rebuilt through the SpectrumSourceDeclaration serialization
					// constructor.
					declarations = (SpectrumSourceDeclaration[]) it.Value;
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

			#region Field SpectrumSourceDeclarationPool.SpectrumSourceIds
			info.AddValue ("SpectrumSourceIds", spectrumSourceIds);
			#endregion

			#region Field SpectrumSourceDeclarationPool.Declarations
			// Elements are written through their own GetObjectData, so the element entry names are
			// part of this format as well.
			info.AddValue ("Declarations", declarations);
			#endregion

		}

		#endregion // Serialization

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="SpectrumSourceDeclarationPool"/> class.
		/// </summary>
		public SpectrumSourceDeclarationPool() : base()
		{
		}

		/// <summary>
		/// Both arrays are kept by reference, so later changes made by the caller show through this
		/// object. Nothing here checks that the two arrays have the same length.
		/// </summary>
		public SpectrumSourceDeclarationPool(int[] spectrumSourceIds, SpectrumSourceDeclaration[] declarations)
		{
			this.spectrumSourceIds = spectrumSourceIds;
			this.declarations = declarations;
		}


		#endregion

		#region Fields

		#region SpectrumSourceIds
		private int[] spectrumSourceIds;
		#endregion

		#region Declarations
		private SpectrumSourceDeclaration[] declarations;
		#endregion

		#endregion

		#region Properties

		#region SpectrumSourceIds

		public int[] SpectrumSourceIds 
		{ 
			get { return spectrumSourceIds; }
			set { spectrumSourceIds = value; }
		}

		
		#endregion
		#region Declarations

		public SpectrumSourceDeclaration[] Declarations 
		{ 
			get { return declarations; }
			set { declarations = value; }
		}

		
		#endregion

		#endregion
	} // SpectrumSourceDeclarationPool
} // BellaVia.Data.Transfer.ObjectModel
