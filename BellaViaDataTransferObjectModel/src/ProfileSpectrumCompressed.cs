/*
 * Extends ProfileSpectrumBase with a byte array of intensities and three more fields named for a
 * compressor, an uncompressed type Guid and an uncompressed point count. Nothing here compresses
 * or expands the bytes; the values are only carried. Serialization is layered: the deserialization
 * constructor hands info to the base constructor first and then scans the same info for its own
 * four names, while GetObjectData adds those four names and then delegates to the base.
 */
namespace BellaVia.Data.Transfer.ObjectModel
{
	/// <summary>
	/// Summary description for ProfileSpectrumCompressed.
	/// </summary>
	[System.Serializable, System.Runtime.InteropServices.Guid("8E82AC83-0BF8-4984-9528-EB9133349627")]
	public class ProfileSpectrumCompressed : BellaVia.Data.Transfer.ObjectModel.ProfileSpectrumBase, System.Runtime.Serialization.ISerializable
	{
		#region private members
		private System.Byte[] intensities;
		/// <summary>
		/// The Guid fields stay Guid.Empty and uncompressedPoints stays zero unless a constructor
		/// argument or stream entry sets them; nothing compares uncompressedPoints with the length
		/// of intensities.
		/// </summary>
		private System.Guid compressor;
		private System.Guid uncompressedTypeGuid;
		private System.Int32 uncompressedPoints;
		#endregion

		#region Constructor
		/// <summary>
		/// Constructor for use during deserialization
		/// </summary>
		public ProfileSpectrumCompressed(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
		{
			if (info == null)
			{
				throw new System.ArgumentNullException("info");
			}

			// The enumerator yields every entry in info, including those written by the base, so
			// names matching none of the four checks below are passed over here.
			System.Runtime.Serialization.SerializationInfoEnumerator se = info.GetEnumerator();
			while(se.MoveNext())
			{
				if("Intensities" == se.Name)
				{
					this.intensities = (System.Byte[])se.Value;

				}
				else if("Compressor" == se.Name)
				{
					// Guid is a struct, so this cast unboxes and needs the stored object to be
					// exactly a Guid; anything else, such as a string form, throws
					// InvalidCastException.
					this.compressor = (System.Guid)se.Value;

				}
				else if("UncompressedTypeGuid" == se.Name)
				{
					this.uncompressedTypeGuid = (System.Guid)se.Value;

				}
				else if("UncompressedPoints" == se.Name)
				{
					// The same unboxing rule applies: a boxed long stored here throws
					// InvalidCastException.
					this.uncompressedPoints = (System.Int32)se.Value;

				}
			}
		}


		[System.Security.Permissions.SecurityPermissionAttribute(System.Security.Permissions.SecurityAction.Demand,SerializationFormatter=true)]
		public override void GetObjectData (System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
		{
			if (info == null)
			{
				throw new System.ArgumentNullException("info");
			}

			info.AddValue("Intensities", this.intensities);

			info.AddValue("Compressor", this.compressor);

			info.AddValue("UncompressedTypeGuid", this.uncompressedTypeGuid);

			info.AddValue("UncompressedPoints", this.uncompressedPoints);

			// Base entries are added after this class's four. Since AddValue throws
			// SerializationException on a repeated name, the base's names must differ from
			// "Intensities", "Compressor", "UncompressedTypeGuid" and "UncompressedPoints".
			base.GetObjectData(info, context);
		}
		#endregion

		/// <exclude />
		private static readonly System.Guid s_TypeGuid = new System.Guid("8E82AC83-0BF8-4984-9528-EB9133349627");

		/// <summary> See <see cref="DtoBase.TypeGuid" />. </summary>
		public override System.Guid TypeGuid
		{
			get { return s_TypeGuid; }
		}

		/// <summary>
		/// Leaves intensities null, both Guids empty and uncompressedPoints zero.
		/// </summary>
		public ProfileSpectrumCompressed() : base()
		{
		}

		/// <summary>
		/// The first three arguments go to the base constructor, the rest to this class's fields,
		/// with intensities kept by reference. Values are not cross-checked: 1024 uncompressed
		/// points beside a 300-byte array is stored as given.
		/// </summary>
		public ProfileSpectrumCompressed(System.UInt32 numberOfSummations, System.Single minIntensity, System.Single maxIntensity, System.Byte[] intensities, System.Guid compressor, System.Guid uncompressedTypeGuid, System.Int32 uncompressedPoints) : base(numberOfSummations, minIntensity, maxIntensity)
		{
			this.intensities = intensities;
			this.compressor = compressor;
			this.uncompressedTypeGuid = uncompressedTypeGuid;
			this.uncompressedPoints = uncompressedPoints;
		}

		#region Properties
		public System.Byte[] Intensities
		{
			set
			{
				this.intensities = value;
			}
			get
			{
				return this.intensities;
			}
		}

		public System.Guid Compressor
		{
			set
			{
				this.compressor = value;
			}
			get
			{
				return this.compressor;
			}
		}

		public System.Guid UncompressedTypeGuid
		{
			set
			{
				this.uncompressedTypeGuid = value;
			}
			get
			{
				return this.uncompressedTypeGuid;
			}
		}

		public System.Int32 UncompressedPoints
		{
			set
			{
				this.uncompressedPoints = value;
			}
			get
			{
				return this.uncompressedPoints;
			}
		}
		#endregion
	}
}
