/*
 * Holds the SQL text for a project database as static strings, exposed through read-only
 * properties so callers pass ready-made statements to the database layer. Every sandbox GUID is
 * stored as two bigint halves, A and B, and each statement aimed at one sandbox binds them as
 * @guidA and @guidB. The two builder methods wrap table definitions in a single transaction:
 * ProjectDbCreateStatementsV1 lays out the version 1 schema on an empty file, and
 * ProjectDbCreateStatementsV2 then moves that schema to version 2. Readers of the select
 * statements index result columns by position, so the column order of each query is part of its
 * contract.
 */
using System.Text;

namespace BellaVia.Storage
{
    /// <summary>
    /// Defines strings that are reqired to handle a project database.
    /// </summary>
    internal class SProjectDatabaseStrings
    {
        /// <summary>
        /// Statement that must be executed if a new empty file should be created as PrjectDatabase
        /// </summary>
        /// <returns>A statement that must be executed on an empty project database file</returns>
        public static string ProjectDbCreateStatementsV1()
        {
            // Concatenates the version 1 schema into one script bracketed by BEGIN TRANSACTION and
            // COMMIT, so all tables are committed together; createVersion also inserts the single
            // row holding version 1 that SelectDbVersionStatement reads back.
            StringBuilder sb = new StringBuilder();
            sb.Append("BEGIN TRANSACTION;");
            sb.Append(createVersion);
            sb.Append(DatabaseCommonStrings.CreateProjectGuid);
            sb.Append(createListStreams);
            sb.Append(createSandboxInfo);
            sb.Append(DatabaseCommonStrings.CreateMetadata);
            sb.Append(createSandboxParents);
            sb.Append(createDataSources);
            sb.Append(createSandboxDatasource);
            sb.Append(createMetadataId);
            sb.Append(createTipSandbox);
            sb.Append(setCache);
            sb.Append("COMMIT;");
            return sb.ToString();
        }

        /// <summary>
        /// Statement that must be executed if a new empty file should be created as PrjectDatabase
        /// </summary>
        /// <returns>A statement that must be executed on an empty project database file</returns>
        public static string ProjectDbCreateStatementTipSandbox()
        {
            // Creates only the TipSandbox table, for a database that lacks it; the definition has
            // no IF NOT EXISTS, so running this where the table already exists makes the CREATE
            // TABLE fail.
            StringBuilder sb = new StringBuilder();
            sb.Append("BEGIN TRANSACTION;");
            sb.Append(createTipSandbox);
            sb.Append("COMMIT;");
            return sb.ToString();
        }

        public static string ProjectDbCreateStatementsV2()
        {
            // Moves a version 1 database to version 2 by setting the VersionInfo row to 2 and
            // adding DeletedSandboxes; the UPDATE needs VersionInfo to exist, so the version 1
            // script must have run first.
            StringBuilder sb = new StringBuilder();
            sb.Append("BEGIN TRANSACTION;");
            sb.Append(updateVersion2);
            sb.Append(deletedSandboxInfo);
            sb.Append("COMMIT;");
            return sb.ToString();
        }

        #region Select Statements

        /// <summary>
        /// Yields one row holding the largest Stream id, and that row holds NULL when ListStreams
        /// is empty.
        /// </summary>
        public static string MaxStreamIdStatement
        {
            get
            {
                return c_MaxStreamId;
            }
        }

        /// <summary>
        /// Reads back the version written by the builders: 1 after ProjectDbCreateStatementsV1, 2
        /// after ProjectDbCreateStatementsV2.
        /// </summary>
        public static string SelectDbVersionStatement
        {
            get
            {
                return c_SelectDbVersion;
            }
        }

        public static string SelectStreamStatesForSandboxStatement
        {
            get
            {
                return c_SelectStreamStatesForSandbox;
            }
        }

        public static string SelectLockedStreamsForSandboxStatement
        {
            get
            {
                return c_SelectLockedStreamsForSandbox;
            }
        }

        /// <summary>
        /// Binds nothing and returns Stream and StreamLocked for every row of ListStreams.
        /// </summary>
        public static string SelectStreamsStatement
        {
            get
            {
                return c_SelectStreams;
            }
        }

        /// <summary>
        /// Returns Stream followed by the two sandbox halves, so a reader rebuilds the owning
        /// sandbox GUID from columns 1 and 2.
        /// </summary>
        public static string SelectStreamsAndSandboxGuidStatement
        {
            get
            {
                return c_SelectStreamsAndSandboxGuid;
            }
        }

        public static string SelectStreamLockStatement
        {
            get
            {
                return c_SelectStreamLock;
            }
        }

        /// <summary>
        /// Returns every child-parent pair, with the child halves in columns 0 and 1 and the parent
        /// halves in columns 2 and 3.
        /// </summary>
        public static string SelectSandboxesWithParentsStatement
        {
            get
            {
                return c_SelectSandboxesWithParents;
            }
        }

        public static string SelectDataSourceIdStatement
        {
            get
            {
                return c_SelectDataSourceId;
            }
        }

        public static string SelectDataSourceDataForIdStatement
        {
            get
            {
                return c_SelectDataSourceData;
            }
        }

        public static string SelectDataSourceForSandboxStatement
        {
            get
            {
                return c_SelectDataSourceForSandbox;
            }
        }

        /// <summary>
        /// Lists sandboxes from SandboxDatasource, so a sandbox without a data-source link does not
        /// appear here.
        /// </summary>
        public static string SelectAllSandboxesStatement
        {
            get
            {
                return c_SelectAllSandboxes;
            }
        }

        public static string SelectMetadataIdForPermanentNameStatement
        {
            get
            {
                return c_SelectMetadatIdForPermanentName;
            }
        }

        public static string SelectSandboxInfoStatement
        {
            get
            {
                return c_SelectSandboxInfo;
            }
        }

        /// <summary>
        /// Returns the sandboxes in SandboxInfo that have no row as a child in SandboxParents, that
        /// is, those without any parent.
        /// </summary>
        public static string SelectRootSandboxesStatement
        {
            get
            {
                return c_SelectRootSandboxes;
            }
        }

        /// <summary>
        /// Looks up by the child halves and returns the halves of each parent.
        /// </summary>
        public static string SelectParentsForSandboxStatement
        {
            get
            {
                return c_SelectParentsForSandbox;
            }
        }

        public static string SelectChildrenStatement
        {
            get
            {
                return c_SelectSandboxChildren;
            }
        }

        public static string SelectAllMetadataIdStatement
        {
            get
            {
                return c_SelectAllMetadataId;
            }
        }

        public static string SelectAllTipSandboxesStatement
        {
            get
            {
                return c_SelectAllTipSandboxes;
            }
        }

        /// <summary>
        /// Column order is the sandbox halves, then date, user and reason, which differs from the
        /// user-before-date order of InsertDeleteSandboxStatement.
        /// </summary>
        public static string SelectAllDeletedSandboxesStatement
        {
            get
            {
                return c_SelectAllDeletedSandboxes;
            }
        }


        #endregion

        #region Update Statements

        public static string UpdateStreamStatement
        {
            get
            {
                return c_UpdateStream;
            }
        }
        public static string UpdateCheckpointStatement
        {
            get
            {
                return c_UpdateSandboxInfo;
            }
        }
        public static string UpdateTipSandboxStatement
        {
            get
            {
                return c_UpdateTipSandbox;
            }
        }

        #endregion

        #region Insert Statements

        public static string InsertSandboxStateStatement
        {
            get
            {
                return c_InsertSandboxState;
            }
        }
        public static string InsertStreamStatement
        {
            get
            {
                return c_InsertStream;
            }
        }
        public static string InsertSandboxParentStatement
        {
            get
            {
                return c_InsertSandboxParent;
            }
        }
        /// <summary>
        /// The statement assigns the new DataSourceId itself; see c_InsertDataSource.
        /// </summary>
        public static string InsertDataSourceStatement
        {
            get
            {
                return c_InsertDataSource;
            }
        }
        public static string InsertSandboxDatasourceStatement
        {
            get
            {
                return c_InsertSandboxDatasource;
            }
        }
        public static string InsertMetadataIdStatement
        {
            get
            {
                return c_InsertMetadataId;
            }
        }
        /// <summary>
        /// Identifier is the primary key, so inserting one that already exists fails;
        /// UpdateTipSandboxStatement changes an existing row instead.
        /// </summary>
        public static string InsertTipSandboxStatement
        {
            get
            {
                return c_InsertTipSandbox;
            }
        }
        public static string InsertDeleteSandboxStatement
        {
            get
            {
                return c_InsertDeleteSandbox;
            }
        }
        #endregion

        #region Count Statements
        /// <summary>
        /// Counts only rows whose StreamLocked is 1; both count statements return exactly one row,
        /// even on an empty table.
        /// </summary>
        public static string CountLockedStreamStatement
        {
            get
            {
                return c_CountLockedStreams;
            }
        }
        public static string CountStreamStatement
        {
            get
            {
                return c_CountStreams;
            }
        }
        #endregion

        #region Delete Statements

        /// <summary>
        /// Runs several DELETE statements in one command, so the executor has to accept multiple
        /// statements separated by semicolons.
        /// </summary>
        public static string RemoveReferencesToSandboxStatement
        {
            get
            {
                return c_RemoveReferencesToSandbox;
            }
        }
        #endregion

        #region DataSources

        /// <summary>
        /// These names equal the DataSources column names, so a reader can fetch the results of
        /// SelectDataSourceDataForIdStatement by name.
        /// </summary>
        public static string ColumnProgramName
        {
            get
            {
                return c_ColumnProgramName;
            }
        }
        public static string ColumnProgramVersion
        {
            get
            {
                return c_ColumnProgramVersion;
            }
        }
        public static string ColumnRegisteredUser
        {
            get
            {
                return c_ColumnRegisteredUser;
            }
        }
        public static string ColumnRegisteredOrganization
        {
            get
            {
                return c_ColumnRegisteredOrganization;
            }
        }
        public static string ColumnSerialNumber
        {
            get
            {
                return c_ColumnSerialNumber;
            }
        }
        public static string ColumnLicenseNumber
        {
            get
            {
                return c_ColumnLicenseNumber;
            }
        }

        #endregion

        #region Create Table Statements

        /// <summary>
        /// VersionInfo is given one row here; the upgrade script changes it with UPDATE instead of
        /// inserting, so it stays a single row.
        /// </summary>
        private const string createVersion = "create table VersionInfo (version bigint);insert into VersionInfo values (1);";

        /// <summary>
        /// Sets the SQLite default page-cache size and is appended last inside the creation
        /// transaction.
        /// </summary>
        private const string setCache = "PRAGMA default_cache_size=20000;";
        /// <summary>
        /// Maps each stream id to its lock flag and its owning sandbox halves; UNIQUE on Stream
        /// keeps an id from appearing twice.
        /// </summary>
        private const string createListStreams = "create table ListStreams (Stream bigint UNIQUE, StreamLocked BOOL, SandboxGuidA bigint, SandboxGuidB bigint);";
        /// <summary>
        /// One row per sandbox state, keyed by the two GUID halves, holding a type code and a
        /// checkpoint flag.
        /// </summary>
        private const string createSandboxInfo = "create table SandboxInfo (sandboxGuidA bigint NOT NULL, sandboxGuidB bigint NOT NULL, sandboxType integer, hasCheckpoint BOOL);";
        /// <summary>
        /// Each row links one child sandbox to one parent, so a sandbox with several parents has
        /// several rows.
        /// </summary>
        private const string createSandboxParents =
            "CREATE TABLE SandboxParents(" +
            "sandboxGuidA bigint NOT NULL, sandboxGuidB bigint NOT NULL, " +
            "parentGuidA bigint NOT NULL,  parentGuidB bigint NOT NULL );";
        /// <summary>
        /// DataSourceId is the key; only ProgramName is required, so the other descriptive columns
        /// may hold NULL.
        /// </summary>
        private const string createDataSources = "create table DataSources(" +
            "DataSourceId bigint PRIMARY KEY, " +
            "ProgramName TEXT not null, " +
            "ProgramVersion TEXT, RegisteredUser TEXT, RegisteredOrganization TEXT, SerialNumber TEXT, LicenseNumber TEXT);";
        /// <summary>
        /// UNIQUE on the sandbox pair gives each sandbox at most one data source.
        /// </summary>
        private const string createSandboxDatasource = "create table SandboxDatasource(sandboxGuidA bigint, sandboxGuidB bigint, dataSourceId bigint, UNIQUE(sandboxGuidA, sandboxGuidB));";
        /// <summary>
        /// Maps a numeric metadataId to a permanent name, which must be unique, and a free display
        /// name.
        /// </summary>
        private const string createMetadataId = "create table MetadataId(metadataId bigint primary key, permanentName TEXT, displayName TEXT,UNIQUE(permanentName));";
        private const string createTipSandbox = "CREATE TABLE TipSandbox(Identifier string PRIMARY KEY, SandboxGuidA bigint, SandboxGuidB bigint);";
        private const string deletedSandboxInfo = "CREATE TABLE DeletedSandboxes(sandboxGuidA bigint, sandboxGuidB bigint,user TEXT,date TEXT,reason TEXT);";
        #endregion

        #region Update

        /// <summary>
        /// Touches every VersionInfo row, which is the single row created by createVersion.
        /// </summary>
        private const string updateVersion2 = "UPDATE VersionInfo SET version=2;";

        private const string c_UpdateStream = "UPDATE ListStreams SET StreamLocked=@streamlock where Stream=@stream;";

        private const string c_UpdateSandboxInfo = "UPDATE SandboxInfo SET hasCheckpoint=1 where [sandboxGuidA]=@guidA and [sandboxGuidB]=@guidB;";

        private const string c_UpdateTipSandbox = "update TipSandbox set SandboxGuidA=@guidA, SandboxGuidB=@guidB where [Identifier]=@identifier;";

        #endregion

        #region Select
        /// <summary>
        /// The private constructor keeps the class from being instantiated, since every member is
        /// static.
        /// </summary>
        private SProjectDatabaseStrings()
        {
        }

        private static string c_SelectDbVersion = "select [version] from VersionInfo;";

        private static string c_SelectStreams = "select [Stream],[StreamLocked] from ListStreams;";
        private static string c_SelectStreamsAndSandboxGuid = "select [Stream],[SandboxGuidA],[SandboxGuidB] from ListStreams;";

        private static string c_SelectStreamLock = "select [StreamLocked] from ListStreams where [Stream]=@stream;";

        private static string c_SelectStreamStatesForSandbox = "select [Stream],[StreamLocked] from ListStreams where [SandboxGuidA]=@guidA and [SandboxGuidB]=@guidB;";

        private static string c_SelectLockedStreamsForSandbox = "select [Stream] from ListStreams where [SandboxGuidA]=@guidA and [SandboxGuidB]=@guidB and StreamLocked=1;";

        private static string c_MaxStreamId = "select max([Stream]) from ListStreams;";

        /// <summary>
        /// Matching uses = on every column, and in SQL a stored NULL never equals a bound value, so
        /// a row with NULL in any optional column cannot be found by this query.
        /// </summary>
        private static string c_SelectDataSourceId =
            "select [DataSourceId] from DataSources where [ProgramName]=@prgname" +
            " and [ProgramVersion]=@prgversion" +
            " and [RegisteredUser]=@reguser" +
            " and [RegisteredOrganization]=@regorg" +
            " and [SerialNumber]=@serial" +
            " and [LicenseNumber]=@license;";

        private static string c_SelectDataSourceData =
            "select [ProgramName],[ProgramVersion],[RegisteredUser],[RegisteredOrganization],[SerialNumber],[LicenseNumber]" +
            " from DataSources where [DataSourceId]=@id;";

        private static string c_SelectDataSourceForSandbox = "select [dataSourceId] from SandboxDatasource where [sandboxGuidA]=@guidA and [sandboxGuidB]=@guidB;";

        private static string c_SelectAllSandboxes = "select [sandboxGuidA],[sandboxGuidB],[dataSourceId] from SandboxDatasource;";

        private static string c_SelectSandboxesWithParents = "select [sandboxGuidA],[sandboxGuidB],[parentGuidA],[parentGuidB] from SandboxParents;";

        private static string c_SelectMetadatIdForPermanentName = "select [metadataId] from MetadataId where [permanentName]=@perm;";

        private static string c_SelectSandboxInfo =
            "select [sandboxType],[hasCheckpoint] from SandboxInfo where [sandboxGuidA]=@guidA and [sandboxGuidB]=@guidB;";

        /// <summary>
        /// The inner query names the columns in a different letter case from their definitions,
        /// which works because SQLite column names are case-insensitive.
        /// </summary>
        private static string c_SelectRootSandboxes = "select [sandboxGuidA],[sandboxGuidB] from SandboxInfo si " +
            "where NOT EXISTS (select * from SandboxParents sp where si.SandboxGuidA=sp.SandboxGuidA and si.SandboxGuidB=sp.SandboxGuidB);";

        private static string c_SelectParentsForSandbox = "select [parentGuidA],[parentGuidB] from SandboxParents where [sandboxGuidA]=@guidA and [sandboxGuidB]=@guidB;";

        private static string c_SelectSandboxChildren = "select [sandboxGuidA],[sandboxGuidB] from SandboxParents where [parentGuidA]=@guidA and [parentGuidB]=@guidB;";

        private static string c_SelectAllMetadataId = "select [metadataId],[permanentName],[displayName] from MetadataId;";

        private static string c_SelectAllTipSandboxes = "select [Identifier],[sandboxGuidA],[sandboxGuidB] from TipSandbox;";

        private static string c_SelectAllDeletedSandboxes = "select [sandboxGuidA],[sandboxGuidB],[date],[user],[reason] from DeletedSandboxes;";

        #endregion

        #region Insert

        private static string c_InsertStream = "insert into ListStreams([Stream],[StreamLocked],[SandboxGuidA],[SandboxGuidB]) values(@stream,@streamlock,@guidA,@guidB);";

        private static string c_InsertSandboxState = "insert into SandboxInfo([sandboxGuidA],[sandboxGuidB],[sandboxType],[hasCheckpoint]) values(@guidA,@guidB,@sandboxType,@hasCheckpoint);";

        private static string c_InsertSandboxParent = "insert into SandboxParents([sandboxGuidA],[sandboxGuidB],[parentGuidA],[parentGuidB]) values(@guidA,@guidB,@oguidA,@oguidB);";
        
        /// <summary>
        /// The new id is the current row count plus one, e.g. with 3 rows the next id is 4; ids
        /// stay distinct for the primary key only while the rows are numbered 1 to n without gaps.
        /// </summary>
        private static string c_InsertDataSource =
            "insert into DataSources([DataSourceId], [ProgramName], [ProgramVersion], [RegisteredUser], [RegisteredOrganization], [SerialNumber], [LicenseNumber])" +
            "values((select count(*) from DataSources)+1,@prgname,@prgversion,@reguser,@regorg,@serial,@license);";

        private static string c_InsertSandboxDatasource = "insert into SandboxDatasource([sandboxGuidA],[sandboxGuidB],[dataSourceId]) values (@guidA,@guidB,@id);";

        private static string c_InsertMetadataId = "insert into MetadataId([metadataId],[permanentName],[displayName]) values((select count(*) from MetadataId)+1,@perm,@disp);";

        private static string c_InsertTipSandbox = "insert into TipSandbox([Identifier],[SandboxGuidA],[SandboxGuidB]) values(@identifier,@guidA,@guidB);";

        private static string c_InsertDeleteSandbox = "insert into DeletedSandboxes([sandboxGuidA],[sandboxGuidB],[user],[date],[reason]) values(@guidA,@guidB,@user,@date,@reason);";

        #endregion

        #region Remove

        /// <summary>
        /// SandboxParents rows are removed only where the sandbox is the child; rows naming it as a
        /// parent are kept.
        /// </summary>
        private static string c_RemoveReferencesToSandbox = "delete from ListStreams where [SandboxGuidA]=@guidA and [SandboxGuidB]=@guidb;" +
            "delete from SandboxInfo where [SandboxGuidA]=@guidA and [SandboxGuidB]=@guidb;" +
            "delete from SandboxParents where [SandboxGuidA]=@guidA and [SandboxGuidB]=@guidb;" +
            "delete from SandboxDatasource where [SandboxGuidA]=@guidA and [SandboxGuidB]=@guidb;" +
            "delete from MetadataInt where [GuidA]=@guidA and [GuidB]=@guidb;" +
            "delete from MetadataString where [GuidA]=@guidA and [GuidB]=@guidb;" +
            "delete from MetadataDouble where [GuidA]=@guidA and [GuidB]=@guidb;" +
            "delete from MetadataBlob where [GuidA]=@guidA and [GuidB]=@guidb;";

        #endregion

        #region Count Stream

        private static string c_CountLockedStreams = "select count(*) from ListStreams where StreamLocked=1;";

        private static string c_CountStreams = "select count(*) from ListStreams;";
        #endregion

        #region DataSource
        private const string c_ColumnProgramName = "ProgramName";
        private const string c_ColumnProgramVersion = "ProgramVersion";
        private const string c_ColumnRegisteredUser = "RegisteredUser";
        private const string c_ColumnRegisteredOrganization = "RegisteredOrganization";
        private const string c_ColumnSerialNumber = "SerialNumber";
        private const string c_ColumnLicenseNumber = "LicenseNumber";
        #endregion
    }
}
