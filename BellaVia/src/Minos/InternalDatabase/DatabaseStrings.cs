/*
 * Holds the SQL text for a database that maps each text GUID to an integer id once, in GuidIds,
 * and refers to objects by that bigint id everywhere else. It has three parts: a batch script that
 * rebuilds the version, container, id, index, sandbox, relation and metadata tables; parameterized
 * insert, lookup and count statements; and the parameter names those statements use. Callers bind
 * values under the names returned by the parameter getters, which must equal the @-placeholders
 * inside the statements, so a statement and its names have to change together.
 */
using System;
using System.Linq;
using System.Text;

namespace BellaVia.Minos.InternalDatabase
{
    internal class DatabaseStrings
    {

        #region Create-statements

        /// <summary>
        /// Each create constant drops its table before creating it, so running the script replaces
        /// an existing table and discards its rows. The version table gets a single row holding 1.
        /// </summary>
        private const string createVersion = "drop table version;"
            + "create table version (version integer);"
            + "insert into version values (1);";

        private const string createContainerInfo = "drop table ContainerInfo;"
            + "CREATE TABLE ContainerInfo( ContainerGuid nvarchar(37) NOT NULL, CompressionType bigint NOT NULL );";


        /// <summary>
        /// Guid is the primary key and Id is unique, so each GUID text maps to exactly one id and
        /// each id to one GUID. Inserting either value a second time violates a constraint.
        /// </summary>
        private const string createGuidIds = "drop table GuidIds;"
            + "CREATE TABLE GuidIds(Guid nvarchar(37) NOT NULL PRIMARY KEY, Id bigint NOT NULL UNIQUE );";

        /// <summary>
        /// The primary key (GuidId, ResType) allows one offset/size entry per object and resource
        /// type, so a second entry for the same pair is rejected rather than added.
        /// </summary>
        private const string createIndex = "drop table ContainerIndex;"
            + "CREATE TABLE ContainerIndex(GuidId bigint NOT NULL, ResType int NOT NULL,"
            + "Offset bigint NOT NULL, Size bigint NOT NULL,PRIMARY KEY(GuidId, ResType));";

        private const string createSandboxAdd = "drop table SandboxMemberAdd;"
            + "CREATE TABLE SandboxMemberAdd(SandboxGuidId bigint NOT NULL, ObjectGuidId bigint NOT NULL "
            + ");";

            private const string createSandboxRemove = "drop table SandboxMemberRemove;"
            + "CREATE TABLE SandboxMemberRemove(SandboxGuidId bigint NOT NULL, ObjectGuidId bigint NOT NULL "
            + ");";

        private const string createRelations = "drop table Relations;"
            + "CREATE TABLE Relations(FromGuidId bigint NOT NULL, ToGuidId bigint NOT NULL, RelationType int NOT NULL );";

        /// <summary>
        /// The UNIQUE pair means the same DisplayName together with the same PermanentName can be
        /// registered under only one Id.
        /// </summary>
        private const string createMetadataId = "DROP table MetaDataIds;"
            + "CREATE TABLE MetaDataIds(Id bigint NOT NULL PRIMARY KEY, DisplayName nvarchar(64), PermanentName nvarchar(32),UNIQUE (DisplayName, PermanentName) );";

        /// <summary>
        /// UNIQUE(GuidId, MetaDataId) gives each object at most one value per metadata id. A second
        /// insert for that pair fails instead of overwriting the stored value. The three tables
        /// below follow the same rule and differ only in the Value column's type.
        /// </summary>
        private const string createMetadataInt = "drop table MetaDataInt;"
            + "CREATE TABLE MetaDataInt(GuidId bigint NOT NULL, MetaDataId bigint NOT NULL, Value int NOT NULL,UNIQUE(GuidId, MetaDataId));";

        private const string createMetadataString = "drop table MetaDataString;"
            + "CREATE TABLE MetaDataString(GuidId bigint NOT NULL, MetaDataId bigint NOT NULL, Value TEXT NOT NULL,UNIQUE(GuidId, MetaDataId));";

        private const string createMetadataDouble = "drop table MetaDataDouble;"
            + "CREATE TABLE MetaDataDouble(GuidId bigint NOT NULL, MetaDataId bigint NOT NULL, Value REAL NOT NULL,UNIQUE(GuidId, MetaDataId));";

        private const string createMetadataBlob = "drop table MetaDataBlob;"
            + "CREATE TABLE MetaDataBlob(GuidId bigint NOT NULL, MetaDataId bigint NOT NULL, Value varbinary(MAX) NOT NULL,UNIQUE(GuidId, MetaDataId));";

        private const string setCache = "PRAGMA default_cache_size=20000;";


        #endregion


        /// <summary>
        /// Concatenates the create constants into one batch in the order shown, with the version
        /// table first. Within each constant the drop precedes the create, so every table is
        /// rebuilt empty.
        /// </summary>
        public static string SingleDbCreateStatementsV1()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(createVersion);
          
            sb.Append(createContainerInfo);
            sb.Append(createGuidIds);
            sb.Append(createIndex);
            sb.Append(createSandboxAdd);
            sb.Append(createSandboxRemove);
            sb.Append(createRelations);
            sb.Append(createMetadataId);
            sb.Append(createMetadataInt);
            sb.Append(createMetadataString);
            sb.Append(createMetadataDouble);
            sb.Append(createMetadataBlob);
            return sb.ToString();
        }

        #region Insert-Statements

        private const string c_InsertContainerIndex = "insert into ContainerIndex([GuidId], [ResType], [Offset], [Size]) values (@id,@res,@off,@siz);";


        public static string InsertContainerIndexStatement()
        {
            return c_InsertContainerIndex;
        }

        /// <summary>
        /// The id is supplied by the caller rather than generated by the table.
        /// </summary>
        private const string c_InsertGuid = "insert into GuidIds([Guid], [Id]) values (@gui,@id);";

        public static string GetInsertGuidStatement()
        {
            return c_InsertGuid;
        }

        private const string c_InsertMetadataId = "insert into MetaDataIds([Id], [DisplayName], [PermanentName]) values (@mid,@disp,@perm);";

        public static string GetInsertMetadataIdStatement()
        {
            return c_InsertMetadataId;
        }

        private const string c_InsertMetadataInt = "insert into MetadataInt ([GuidId], [MetadataId], [Value]) values (@id,@mid,@val);";

        public static string GetInsertMetadataInt()
        {
            return c_InsertMetadataInt;
        }

        private const string c_InsertMetadataString = "insert into MetadataString ([GuidId], [MetadataId], [Value]) values (@id,@mid,@val);";

        public static string GetInsertMetadataString()
        {
            return c_InsertMetadataString;
        }

        private const string c_InsertMetadataDouble = "insert into MetadataDouble ([GuidId], [MetadataId], [Value]) values (@id,@mid,@val);";

        public static string GetInsertMetadataDouble()
        {
            return c_InsertMetadataDouble;
        }

        private const string c_InsertMetadataBlob = "insert into MetadataBlob ([GuidId], [MetadataId], [Value]) values (@id,@mid,@val);";

        public static string GetInsertMetadataBlob()
        {
            return c_InsertMetadataBlob;
        }
        #endregion


        #region Counter stuff
        /// <summary>
        /// Yields no row when the GUID has not been inserted, so callers must handle an empty
        /// result.
        /// </summary>
        private const string c_GetGuidId = "select Id from GuidIds where Guid = @gui;";
       
        /// <summary>
        /// count(*) returns 0 on an empty table, never NULL.
        /// </summary>
        private const string c_CountGuids = "select count(*) from GuidIds;";

        /// <summary>
        /// Both names must match exactly. Because "=" is never true against NULL, a row stored with
        /// a NULL DisplayName or PermanentName is never found by this query.
        /// </summary>
        private const string c_MetaId = "select Id from MetaDataIds where DisplayName=@disp and PermanentName=@perm;";

        private const string c_CountMetadataId = "select count(*) from MetaDataIds;";

        public static string GetGuidIdStatement()
        {
            return c_GetGuidId;
        }


        public static string GetGuidCountStatement()
        {
            return c_CountGuids;
        }

        public static string GetMetadataIdStatement()
        {
            return c_MetaId;
        }

        public static string GetMetadataCountStatement()
        {
            return c_CountMetadataId;
        }

        #endregion

        #region Parametrs

        private const string c_GuidString = "@gui";
        private const string c_IdString = "@id";
        private const string c_ResString = "@res";
        private const string c_OffString = "@off";
        private const string c_SizString = "@siz";
        private const string c_DispString = "@disp";
        private const string c_PermString = "@perm";
        private const string c_MidString = "@mid";
        private const string c_ValString = "@val";




        public static string GetGuidParameterName()
        {
            return c_GuidString;
        }

        public static string GetIdParameterName()
        {
            return c_IdString;
        }

        public static string GetResourceParameterName()
        {
            return c_ResString;
        }

        public static string GetOffsetParameterName()
        {
            return c_OffString;
        }

        public static string GetSizeParameterName()
        {
            return c_SizString;
        }

        public static string GetDisplayParameterName()
        {
            return c_DispString;
        }

        public static string GetPermanentParameterName()
        {
            return c_PermString;
        }

        public static string GetMetaIdParameterName()
        {
            return c_MidString;
        }

        public static string GetValueParameterName()
        {
            return c_ValString;
        }

        #endregion
    }
}
