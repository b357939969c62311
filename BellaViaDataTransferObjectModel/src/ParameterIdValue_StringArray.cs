/*
 * Pairs a 64-bit key with a string array and carries both through ISerializable under the entry
 * names "Key" and "Value", which GetObjectData writes and the deserialization constructor reads
 * back. The reader ignores other names, so an absent "Key" leaves the key at zero and an absent
 * "Value" leaves the array null.
 */
namespace BellaVia.Data.Transfer.ObjectModel
{
	/// <summary>
	/// Summary description for ParameterIdValue_StringArray.
	/// </summary>
	[System.Serializable, System.Runtime.InteropServices.Guid("07F03DF8-5CA6-44db-84B5-69988FC6BB90")]
	public class ParameterIdValue_StringArray : DtoBase, System.Runtime.Serialization.ISerializable
	{
		#region private members
		private long key;
		private string[] value;
		#endregion

		#region Constructor
		/// <summary>
		/// Constructor for use during deserialization
		/// </summary>
		public ParameterIdValue_StringArray(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
		{
			if (info == null)
			{
				throw new System.ArgumentNullException("info");
			}

			System.Runtime.Serialization.SerializationInfoEnumerator se = info.GetEnumerator();
			while(se.MoveNext())
			{
				if("Key" == se.Name)
				{
					// Unboxing needs the stored object to be exactly a boxed long; a boxed int
					// stored under "Key" throws InvalidCastException instead of widening.
					this.key = (System.Int64)se.Value;

				}
				else if("Value" == se.Name)
				{
					// The array is taken as deserialized; neither its length nor null elements are
					// checked.
					this.value = (System.String[])se.Value;

				}
			}
		}


		[System.Security.Permissions.SecurityPermissionAttribute(System.Security.Permissions.SecurityAction.Demand,SerializationFormatter=true)]
		public virtual void GetObjectData (System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
		{
			if (info == null)
			{
				throw new System.ArgumentNullException("info");
			}

			// Writes the same two names the deserialization constructor looks for.
			info.AddValue("Key", this.key);

			info.AddValue("Value", this.value);
		}
		#endregion

		/// <exclude />
		private static readonly System.Guid s_TypeGuid = new System.Guid("07F03DF8-5CA6-44db-84B5-69988FC6BB90");

		/// <summary> See <see cref="DtoBase.TypeGuid" />. </summary>
		public override System.Guid TypeGuid
		{
			get { return s_TypeGuid; }
		}

		public ParameterIdValue_StringArray()
		{
		}

		/// <summary>
		/// Keeps the caller's array reference without copying, so later edits to that array change
		/// this object's Value.
		/// </summary>
		public ParameterIdValue_StringArray(System.Int64 key, System.String[] value)
		{
			this.key = key;
			this.value = value;
		}

		#region Properties
		public System.Int64 Key
		{
			set
			{
				this.key = value;
			}
			get
			{
				return this.key;
			}
		}

		public System.String[] Value
		{
			set
			{
				this.value = value;
			}
			get
			{
				return this.value;
			}
		}
		#endregion
	}
}
