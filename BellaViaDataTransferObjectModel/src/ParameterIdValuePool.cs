/*
 * Holds seven separately settable arrays of key/value parameter objects, one per value kind: int,
 * string, double, blob, and the array forms of int, string and double. GetObjectData writes each
 * array under a fixed entry name, and the deserialization constructor reads entries back by
 * comparing against those same names, so the two sets of strings must stay identical. No array is
 * required: a name missing from the stream leaves its field null, and a null array written out
 * comes back null. The pool does no lookup or grouping by key; callers read and replace whole
 * arrays through the properties.
 */
namespace BellaVia.Data.Transfer.ObjectModel
{
	/// <summary>
	/// Summary description for ParameterIdValuePool.
	/// </summary>
	[System.Serializable, System.Runtime.InteropServices.Guid("7A144727-E66A-4608-8B1E-19050A903C5E")]
	public class ParameterIdValuePool : DtoBase, System.Runtime.Serialization.ISerializable
	{
		#region private members
		/// <summary>
		/// Array assignment copies only the reference, so every field shares its array with whoever
		/// passed or read it; changing an element through one holder shows in the other.
		/// </summary>
		private BellaVia.Data.Transfer.ObjectModel.ParameterIdValue_Int[] intValues;
		private BellaVia.Data.Transfer.ObjectModel.ParameterIdValue_String[] stringValues;
		private BellaVia.Data.Transfer.ObjectModel.ParameterIdValue_Double[] doubleValues;
		private BellaVia.Data.Transfer.ObjectModel.ParameterIdValue_Blob[] blobValues;
		private BellaVia.Data.Transfer.ObjectModel.ParameterIdValue_IntArray[] intArrayValues;
		private BellaVia.Data.Transfer.ObjectModel.ParameterIdValue_StringArray[] stringArrayValues;
		private BellaVia.Data.Transfer.ObjectModel.ParameterIdValue_DoubleArray[] doubleArrayValues;
		#endregion

		#region Constructor
		/// <summary>
		/// Constructor for use during deserialization
		/// </summary>
		public ParameterIdValuePool(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
		{
			// The check must come first because the loop below calls GetEnumerator on info.
			if (info == null)
			{
				throw new System.ArgumentNullException("info");
			}

			// Entries are matched by name instead of being fetched with GetValue, so their order
			// in the stream does not matter, names matching none of the seven are skipped without
			// error, and an absent name leaves its field null.
			System.Runtime.Serialization.SerializationInfoEnumerator se = info.GetEnumerator();
			while(se.MoveNext())
			{
				if("IntValues" == se.Name)
				{
					// The cast requires the stored object to be a ParameterIdValue_Int array or
					// null; any other type throws InvalidCastException and aborts deserialization.
					// The same holds for each branch below with its own element type.
					this.intValues = (BellaVia.Data.Transfer.ObjectModel.ParameterIdValue_Int[])se.Value;

				}
				else if("StringValues" == se.Name)
				{
					this.stringValues = (BellaVia.Data.Transfer.ObjectModel.ParameterIdValue_String[])se.Value;

				}
				else if("DoubleValues" == se.Name)
				{
					this.doubleValues = (BellaVia.Data.Transfer.ObjectModel.ParameterIdValue_Double[])se.Value;

				}
				else if("BlobValues" == se.Name)
				{
					this.blobValues = (BellaVia.Data.Transfer.ObjectModel.ParameterIdValue_Blob[])se.Value;

				}
				else if("IntArrayValues" == se.Name)
				{
					this.intArrayValues = (BellaVia.Data.Transfer.ObjectModel.ParameterIdValue_IntArray[])se.Value;

				}
				else if("StringArrayValues" == se.Name)
				{
					this.stringArrayValues = (BellaVia.Data.Transfer.ObjectModel.ParameterIdValue_StringArray[])se.Value;

				}
				else if("DoubleArrayValues" == se.Name)
				{
					this.doubleArrayValues = (BellaVia.Data.Transfer.ObjectModel.ParameterIdValue_DoubleArray[])se.Value;

				}
			}
		}


		/// <summary>
		/// The attribute demands the SerializationFormatter permission from callers. The method is
		/// virtual so a derived type can add entries, but AddValue throws SerializationException on
		/// a name already added, so derived names must avoid these seven.
		/// </summary>
		[System.Security.Permissions.SecurityPermissionAttribute(System.Security.Permissions.SecurityAction.Demand,SerializationFormatter=true)]
		public virtual void GetObjectData (System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
		{
			if (info == null)
			{
				throw new System.ArgumentNullException("info");
			}

			// Each name written here must equal a string compared in the deserialization
			// constructor; renaming only one side makes that array come back null after a round
			// trip.
			info.AddValue("IntValues", this.intValues);

			info.AddValue("StringValues", this.stringValues);

			info.AddValue("DoubleValues", this.doubleValues);

			info.AddValue("BlobValues", this.blobValues);

			info.AddValue("IntArrayValues", this.intArrayValues);

			info.AddValue("StringArrayValues", this.stringArrayValues);

			info.AddValue("DoubleArrayValues", this.doubleArrayValues);
		}
		#endregion

		/// <exclude />
		private static readonly System.Guid s_TypeGuid = new System.Guid("7A144727-E66A-4608-8B1E-19050A903C5E");

		/// <summary> See <see cref="DtoBase.TypeGuid" />. </summary>
		public override System.Guid TypeGuid
		{
			// Returns the same literal as the class's Guid attribute; editing one without the
			// other leaves the two disagreeing.
			get { return s_TypeGuid; }
		}

		/// <summary>
		/// Leaves all seven arrays null until they are set through the properties.
		/// </summary>
		public ParameterIdValuePool() : base()
		{
		}

		/// <summary>
		/// Arguments map one-to-one onto the fields and any may be null; nothing checks the arrays
		/// for duplicate keys or null elements.
		/// </summary>
		public ParameterIdValuePool(BellaVia.Data.Transfer.ObjectModel.ParameterIdValue_Int[] intValues, BellaVia.Data.Transfer.ObjectModel.ParameterIdValue_String[] stringValues, BellaVia.Data.Transfer.ObjectModel.ParameterIdValue_Double[] doubleValues, BellaVia.Data.Transfer.ObjectModel.ParameterIdValue_Blob[] blobValues, BellaVia.Data.Transfer.ObjectModel.ParameterIdValue_IntArray[] intArrayValues, BellaVia.Data.Transfer.ObjectModel.ParameterIdValue_StringArray[] stringArrayValues, BellaVia.Data.Transfer.ObjectModel.ParameterIdValue_DoubleArray[] doubleArrayValues)
		{
			this.intValues = intValues;
			this.stringValues = stringValues;
			this.doubleValues = doubleValues;
			this.blobValues = blobValues;
			this.intArrayValues = intArrayValues;
			this.stringArrayValues = stringArrayValues;
			this.doubleArrayValues = doubleArrayValues;
		}

		#region Properties
		/// <summary>
		/// Like every property below, this is a plain get/set with no null check or copy, so null
		/// and shared arrays are accepted as given.
		/// </summary>
		public BellaVia.Data.Transfer.ObjectModel.ParameterIdValue_Int[] IntValues
		{
			set
			{
				this.intValues = value;
			}
			get
			{
				return this.intValues;
			}
		}

		public BellaVia.Data.Transfer.ObjectModel.ParameterIdValue_String[] StringValues
		{
			set
			{
				this.stringValues = value;
			}
			get
			{
				return this.stringValues;
			}
		}

		public BellaVia.Data.Transfer.ObjectModel.ParameterIdValue_Double[] DoubleValues
		{
			set
			{
				this.doubleValues = value;
			}
			get
			{
				return this.doubleValues;
			}
		}

		public BellaVia.Data.Transfer.ObjectModel.ParameterIdValue_Blob[] BlobValues
		{
			set
			{
				this.blobValues = value;
			}
			get
			{
				return this.blobValues;
			}
		}

		public BellaVia.Data.Transfer.ObjectModel.ParameterIdValue_IntArray[] IntArrayValues
		{
			set
			{
				this.intArrayValues = value;
			}
			get
			{
				return this.intArrayValues;
			}
		}

		public BellaVia.Data.Transfer.ObjectModel.ParameterIdValue_StringArray[] StringArrayValues
		{
			set
			{
				this.stringArrayValues = value;
			}
			get
			{
				return this.stringArrayValues;
			}
		}

		public BellaVia.Data.Transfer.ObjectModel.ParameterIdValue_DoubleArray[] DoubleArrayValues
		{
			set
			{
				this.doubleArrayValues = value;
			}
			get
			{
				return this.doubleArrayValues;
			}
		}
		#endregion
	}
}
