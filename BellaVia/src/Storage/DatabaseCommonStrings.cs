using System.Text;

using BellaVia.Storage.Utilities;

namespace BellaVia.Storage
{
	/// <summary>
	/// This class contains common string constants needed
	/// to access the database the correct way.
	/// </summary>
    public sealed class DatabaseCommonStrings
    {
        #region "create table *" statements
        /// <summary>
        /// The GUID halves are stored as two signed 64-bit columns.
        /// </summary>
        private const string c_CreateProjectGuid
            = "create table Project (projectGuidA bigint NOT NULL, projectGuidB bigint NOT NULL);";
        /// <summary>
        /// All four metadata tables share the key (GuidA, GuidB, MetaDataId) and differ only in the
        /// type of Value. None of them declares a unique constraint.
        /// </summary>
        private const string c_CreateMetadataInt
            = "CREATE TABLE MetaDataInt(GuidA bigint NOT NULL, GuidB bigint NOT NULL, MetaDataId bigint NOT NULL, Value int NOT NULL);";
        private const string c_CreateMetadataString
            = "CREATE TABLE MetaDataString(GuidA bigint NOT NULL, GuidB bigint NOT NULL, MetaDataId bigint NOT NULL, Value TEXT NOT NULL);";
        private const string c_CreateMetadataDouble
            = "CREATE TABLE MetaDataDouble(GuidA bigint NOT NULL, GuidB bigint NOT NULL, MetaDataId bigint NOT NULL, Value DOUBLE NOT NULL);";
        private const string c_CreateMetadataBlob
            = "CREATE TABLE MetaDataBlob(GuidA bigint NOT NULL, GuidB bigint NOT NULL, MetaDataId bigint NOT NULL, Value BLOB NOT NULL);";
        #endregion

        #region "select" statements
        private static string c_SelectProjectGuid
            = "select [projectGuidA],[projectGuidB] from Project;";
        /// <summary>
        /// Column order matters: readers take MetaDataId from column 0 and Value from column 1.
        /// </summary>
        private static string c_SelectMetadataInt
            = "select [MetaDataId],[Value] from MetaDataInt where [GuidA]=@guida and [GuidB]=@guidb;";
        private static string c_SelectMetadataString
            = "select [MetaDataId],[Value] from MetaDataString where [GuidA]=@guida and [GuidB]=@guidb;";
        private static string c_SelectMetadataDouble
            = "select [MetaDataId],[Value] from MetaDataDouble where [GuidA]=@guida and [GuidB]=@guidb;";
        private static string c_SelectMetadataBlob
            = "select [MetaDataId],[Value] from MetaDataBlob where [GuidA]=@guida and [GuidB]=@guidb;";
        #endregion

    	#region "insert" statements
        private static string c_InsertProjectGuid
            = "insert into Project([projectGuidA],[projectGuidB]) values(@guidA,@guidB);";
        /// <summary>
        /// The table names differ in case from the create statements. SQLite matches table and
        /// column names without regard to case.
        /// </summary>
        private const string c_InsertMetadataInt
            = "insert into MetadataInt ([GuidA],[GuidB],[MetadataId],[Value]) values (@guida,@guidb,@mid,@val);";
        private const string c_InsertMetadataString
            = "insert into MetadataString ([GuidA],[GuidB],[MetadataId],[Value]) values (@guida,@guidb,@mid,@val);";
        private const string c_InsertMetadataDouble
            = "insert into MetadataDouble ([GuidA],[GuidB],[MetadataId],[Value]) values (@guida,@guidb,@mid,@val);";
        private const string c_InsertMetadataBlob
            = "insert into MetadataBlob ([GuidA],[GuidB],[MetadataId],[Value]) values (@guida,@guidb,@mid,@val);";
        #endregion

        #region Parameter names
        /// <summary>
        /// These names must match the placeholders in the statements exactly, including the leading
        /// '@'.
        /// </summary>
        private const string 	c_GuidAString	= "@guida"
							,	c_GuidBString	= "@guidb"
							,	c_OtherGuidAString	= "@oguida"
							,	c_OtherGuidBString	= "@oguidb"
							,	c_BlobResString	= "@blobres"
							,	c_ObjectResString	= "@objres"
							,	c_OffString		= "@off"
							,	c_SizString		= "@siz"
							,	c_DispString	= "@disp"
							,	c_PermString	= "@perm"
							,	c_MidString		= "@mid"
							,	c_ValString		= "@val"
							,	c_TypeString	= "@type"
							,	c_LockString	= "@streamlock"
							,	c_StreamString	= "@stream"
							,	c_PrgVersionString	= "@prgversion"
							,	c_PrgNameString		= "@prgname"
							,	c_RegUserString		= "@reguser"
							,	c_RegOrgString		= "@regorg"
							,	c_SerialString		= "@serial"
							,	c_LicenseString		= "@license"
							,	c_IdString			= "@id"
							,	c_SandboxTypeString = "@sandboxType"
							,	c_HasCheckpointString = "@hasCheckpoint"
							,	c_IdentifierString	= "@identifier"
							,	c_UserString		= "@user"
							,	c_DateString        = "@date"
                            ,   c_ReasonString      = "@reason";
        #endregion


		#region Constructor
		private DatabaseCommonStrings()
		{
		}
		#endregion

		#region Properties
		/// <summary>
		/// Returns the create statement.
		/// </summary>
		public static string CreateProjectGuid
		{
			get { return c_CreateProjectGuid; }
		}

		/// <summary>
		/// Returns the create statement for metadata.
		/// </summary>
		public static string CreateMetadata
		{
			// Joins the four create statements into one string separated by semicolons, so a
			// single command creates all tables.
			get
			{
				StringBuilder builder = new StringBuilder();
				builder.Append( c_CreateMetadataInt );
				builder.Append( c_CreateMetadataDouble );
				builder.Append( c_CreateMetadataString );
				builder.Append( c_CreateMetadataBlob );
				return builder.ToString();
			}
		}

		/// <summary>
		/// Returns the select statement for getting the current
		/// project guid from the database.
		/// </summary>
		public static string SelectProjectGuidStatement
		{
			get { return c_SelectProjectGuid; }
		}

		/// <summary>
		/// Select statement for getting integer based metadata
		/// from the database.
		/// </summary>
		public static string SelectMetadataIntForGuidStatement
		{
			get { return c_SelectMetadataInt; }
		}

		/// <summary>
		/// Select statement for getting string based metadata
		/// from the database.
		/// </summary>
		public static string SelectMetadataStringForGuidStatement
		{
			get { return c_SelectMetadataString; }
		}

		/// <summary>
		/// Select statement for getting double based metadata
		/// from the database.
		/// </summary>
		public static string SelectMetadataDoubleForGuidStatement
		{
			get { return c_SelectMetadataDouble; }
		}

        /// <summary>
		/// Select statement for getting blob based metadata
		/// from the database.
		/// </summary>
        public static string SelectMetadataBlobForGuidStatement
        {
            get { return c_SelectMetadataBlob; }
        }

		/// <summary>
		/// Returns the insert statement for writing the
		/// project guid to the database.
		/// </summary>
		public static string InsertProjectGuidStatement
		{
			get { return c_InsertProjectGuid; }
		}

		/// <summary>
		/// Insert statement for inserting integer based
		/// metadata into the database.
		/// </summary>
		public static string InsertMetadataIntStatement
		{
			get { return c_InsertMetadataInt; }
		}
		
		/// <summary>
		/// Insert statement for inserting string based
		/// metadata into the database.
		/// </summary>
		public static string InsertMetadataStringStatement
		{
			get { return c_InsertMetadataString; }
		}
		
		/// <summary>
		/// Insert statement for inserting double based
		/// metadata into the database.
		/// </summary>
		public static string InsertMetadataDoubleStatement
		{
			get { return c_InsertMetadataDouble; }
		}

        /// <summary>
        /// Insert statement for inserting blob based
        /// metadata into the database.
        /// </summary>
        public static string InsertMetadataBlobStatement
        {
            get { return c_InsertMetadataBlob; }
        }

		/// <summary>
		/// Parameter name constant for the GuidA variable.
		/// </summary>
		public static string ParameterNameGuidA
		{
			get { return c_GuidAString; }
		}

		/// <summary>
		/// Parameter name constant for the GuidB variable.
		/// </summary>
		public static string ParameterNameGuidB
		{
			get { return c_GuidBString; }
		}

		/// <summary>
		/// Parameter name constant for the OtherGuidA variable.
		/// </summary>
		public static string ParameterNameOtherGuidA
		{
			get { return c_OtherGuidAString; }
		}

		/// <summary>
		/// Parameter name constant for the OtherGuidB variable.
		/// </summary>
		public static string ParameterNameOtherGuidB
		{
			get { return c_OtherGuidBString; }
		}

		/// <summary>
		/// Parameter name constant for the blob resource variable.
		/// </summary>
		public static string ParameterNameBlobResource
		{
			get { return c_BlobResString; }
		}

		/// <summary>
		/// Parameter name constant for the object resource variable.
		/// </summary>
		public static string ParameterNameObjectResource
		{
			get { return c_ObjectResString; }
		}

		/// <summary>
		/// Parameter name constant for the offset variable.
		/// </summary>
		public static string ParameterNameOffset
		{
			get { return c_OffString; }
		}

		/// <summary>
		/// Parameter name constant for the size variable.
		/// </summary>
		public static string ParameterNameSize
		{
			get { return c_SizString; }
		}

		/// <summary>
		/// Parameter name constant for the display name variable.
		/// </summary>
		public static string ParameterNameDisplayName
		{
			get { return c_DispString; }
		}

		/// <summary>
		/// Parameter name constant for the permanent name variable.
		/// </summary>
		public static string ParameterNamePermanentName
		{
			get { return c_PermString; }
		}

		/// <summary>
		/// Parameter name constant for the metadata id variable.
		/// </summary>
		public static string ParameterNameMetaId
		{
			get { return c_MidString; }
		}

		/// <summary>
		/// Parameter name constant for the value variable.
		/// </summary>
		public static string ParameterNameValue
		{
			get { return c_ValString; }
		}

		/// <summary>
		/// Parameter name constant for the type variable.
		/// </summary>
		public static string ParameterNameType
		{
			get { return c_TypeString; }
		}

		/// <summary>
		/// Parameter name constant for the lock variable.
		/// </summary>
		public static string ParameterNameLock
		{
			get { return c_LockString; }
		}

		/// <summary>
		/// Parameter name constant for the stream variable.
		/// </summary>
		public static string ParameterNameStream
		{
			get { return c_StreamString; }
		}

		/// <summary>
		/// Parameter name constant for the program version variable.
		/// </summary>
		public static string ParameterNameProgramVersion
		{
			get { return c_PrgVersionString; }
		}

		/// <summary>
		/// Parameter name constant for the program name variable.
		/// </summary>
		public static string ParameterNameProgramName
		{
			get { return c_PrgNameString; }
		}

		/// <summary>
		/// Parameter name constant for the RegUser variable.
		/// </summary>
		public static string ParameterNameRegUser
		{
			get { return c_RegUserString; }
		}

		/// <summary>
		/// Parameter name constant for the RegOrganization variable.
		/// </summary>
		public static string ParameterNameRegOrganization
		{
			get { return c_RegOrgString; }
		}

		/// <summary>
		/// Parameter name constant for the Serial variable.
		/// </summary>
		public static string ParameterNameSerial
		{
			get { return c_SerialString; }
		}

		/// <summary>
		/// Parameter name constant for the License variable.
		/// </summary>
		public static string ParameterNameLicense
		{
			get { return c_LicenseString; }
		}

		/// <summary>
		/// Parameter name constant for the Id variable.
		/// </summary>
		public static string ParameterNameId
		{
			get { return c_IdString; }
		}

        /// <summary>
		/// Parameter name constant for the SandboxType variable.
		/// </summary>
        public static string ParameterNameSandboxType
        {
            get { return c_SandboxTypeString; }
        }

		/// <summary>
		/// Parameter name constant for the HasCheckpoint variable.
		/// </summary>
		public static string ParameterNameHasCheckpoint
		{
			get { return c_HasCheckpointString; }
		}

		/// <summary>
		/// Parameter name constant for the Identifier variable.
		/// </summary>
		public static string ParameterNameIdentifier
		{
			get { return c_IdentifierString; }
		}

		/// <summary>
		/// Parameter name constant for the User variable.
		/// </summary>
		public static string ParameterNameUser
		{
			get { return c_UserString; }
		}
		
		/// <summary>
		/// Parameter name constant for the Date variable.
		/// </summary>
		public static string ParameterNameDate
		{
			get { return c_DateString; }
		}


        /// <summary>
        /// Parameter name constant for the reason variable.
        /// </summary>
        public static string ParameterNameReason
        {
            get { return c_ReasonString; }
        }
		#endregion

		#region Statements with no parameters
		/// <summary>
		/// Returns the VACUUM statement. It must be
		/// called all by itself, otherwise it will result
		/// in an error.
		/// </summary>
		public static string VacuumStatement
		{
			get { return c_Vacuum; }
		}
		#endregion

		#region Statements to string
		/// <summary>
		/// Must be executed as a statement on its own.
		/// </summary>
		private static string c_Vacuum
			= "vacuum;";
		#endregion
	}
}
