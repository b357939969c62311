/*
 * Supplies the SQL text for a storage database in which every GUID is stored as two bigint halves,
 * in paired A and B columns. The statements cover schema creation, the upgrade to version 2,
 * inserts, updates, selects and counts, index creation and removal, and deletes. Every member is
 * static and returns constant text. Callers build commands from this text and bind values under
 * @-names that must match these placeholders. The V1 script creates the base tables inside one
 * transaction and stores version 1; the V2 script then sets version 2 and adds the delayed-removal
 * tables, and SelectDbVersionStatement reads that number back.
 */
using System.Linq;
using System.Text;

namespace BellaVia.Storage
{
    internal class DatabaseStrings
    {
        /// <summary>
        /// The private constructor prevents instances, so the class is used only through its static
        /// members.
        /// </summary>
        private DatabaseStrings()
        {
        }

        #region creaating database
        /// <summary>
        /// Starts VersionInfo with a single row holding 1. The V2 upgrade rewrites that row in
        /// place.
        /// </summary>
        private const string createVersion = "create table VersionInfo (version bigint);"
            + "insert into VersionInfo values (1);";

        private const string createContainerInfo = "CREATE TABLE ContainerInfo( ContainerGuid text NOT NULL, CompressionType bigint NOT NULL );";


        /// <summary>
        /// This table has no primary key or unique constraint, so the schema does not reject two
        /// rows with the same GuidA, GuidB and BlobResType.
        /// CountBlobsForBlobResourceAndObjectGuidStatement can count such entries.
        /// </summary>
        private const string createContainerIndex = "CREATE TABLE ContainerIndex(GuidA bigint NOT NULL, GuidB bigint NOT NULL, BlobResType bigint NOT NULL,"
            + "Offset bigint NOT NULL, BlobSize bigint NOT NULL);";

        /// <summary>
        /// Each row says that the object (ObjectGuidA, ObjectGuidB) belongs to the sandbox
        /// (SandboxGuidA, SandboxGuidB) and records the object's resource type.
        /// </summary>
        private const string createSandboxMemberTable = "CREATE TABLE SandboxMember(SandboxGuidA bigint NOT NULL, SandboxGuidB bigint NOT NULL, ObjectGuidA bigint NOT NULL, ObjectGuidB bigint NOT NULL, ObjectResType bigint NOT NULL);";


        /// <summary>
        /// A row links the From object to the To object with a type. The select statements further
        /// down treat To as the parent and From as the child.
        /// </summary>
        private const string createRelations = "CREATE TABLE Relations(FromGuidA bigint NOT NULL, FromGuidB bigint NOT NULL, ToGuidA bigint NOT NULL, ToGuidB bigint NOT NULL, RelationType int NOT NULL );";

        private const string setCache = "PRAGMA default_cache_size=20000;";



        public static string SingleDbCreateStatementsV1()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("BEGIN TRANSACTION;");
            sb.Append(createVersion);
            sb.Append(DatabaseCommonStrings.CreateProjectGuid);
            sb.Append(createContainerInfo);
            sb.Append(createContainerIndex);
            sb.Append(createSandboxMemberTable);
            sb.Append(createRelations);
            sb.Append(DatabaseCommonStrings.CreateMetadata);
            sb.Append(setCache);
            sb.Append("COMMIT;");
            return sb.ToString();
        }

        #endregion

        #region upgrading database

        /// <summary>
        /// Create tables for deleting objects
        /// </summary>
        public static string SingleDbCreateStatementsV2()
        {
            // Has no transaction wrapper and updates VersionInfo, so it needs the V1 schema first.
            // Its CREATE TABLE statements lack "if not exists", so running it a second time fails
            // on the tables it already created.
            StringBuilder sb = new StringBuilder();
            sb.Append(updateVersion2);
            sb.Append(createDelayRemoveObjectInfo);
            sb.Append(createDelayRemoveChildInfo);
            return sb.ToString();
        }

        #region upgrade to version2

        private const string updateVersion2 = "UPDATE VersionInfo SET version=2;";


        /// <summary>
        /// Each row holds a sandbox GUID and an object GUID, both split into their A and B halves.
        /// </summary>
        private const string createDelayRemoveObjectInfo = "CREATE TABLE DelayRemoveObject( "
            + "SandboxGuidA bigint NOT NULL, "
            + "SandboxGuidB bigint NOT NULL, "
            + "ObjectGuidA bigint NOT NULL, "
            + "ObjectGuidB bigint NOT NULL);";


        private const string createDelayRemoveChildInfo = "CREATE TABLE DelayRemoveChild( "
            + "ChildGuidA bigint NOT NULL, "
            + "ChildGuidB bigint NOT NULL);";

        #endregion


        #endregion


        #region insert-stuff

        private const string c_InsertContainerIndex = "insert into ContainerIndex([GuidA],[GuidB],[BlobResType],[Offset],[BlobSize])"
            + " values (@guida,@guidb,@blobres,@off,@siz);";

        /// <summary>
        /// Changes only Offset and leaves BlobSize as stored. Every row matching the GUID and blob
        /// type is updated.
        /// </summary>
        private const string c_UpdateContainerIndex = "update ContainerIndex set [Offset]=@off where [GuidA]=@guida and [GuidB]=@guidb and [BlobResType]=@blobres;";

        private const string c_InsertRelation = "insert into Relations ([FromGuidA],[FromGuidB],[ToGuidA],[ToGuidB],[RelationType]) values (@guida,@guidb,@oguida,@oguidb, @type);";

        private const string c_InsertSandboxMemberWithObjectType = "insert into SandboxMember ([SandboxGuidA],[SandboxGuidB],[ObjectGuidA],[ObjectGuidB],[ObjectResType])"
                + "values (@guida,@guidb,@oguida,@oguidb,@objres)";

        private const string c_DeleteSandboxMember = "delete from SandboxMember where [SandboxGuidA] = @guida and [SandboxGuidB] = @guidb and [ObjectGuidA] = @oguida and [ObjectGuidB] = @oguidb;";

        private const string c_InsertCopyOfSandboxMember = "insert into SandboxMember ([SandboxGuidA],[SandboxGuidB],[ObjectGuidA],[ObjectGuidB],[ObjectResType]) "
        + "select @guidA,@guidB,[ObjectGuidA],[ObjectGuidB],[ObjectResType]"
        + " from SandboxMember where [SandboxGuidA]=@oguidA and [SandboxGuidB]=@oguidB and [ObjectResType]<>@objres;";

        /// <summary>
        /// Removes the rows for every blob resource type of the object, not just one.
        /// </summary>
        private const string c_DeleteContainerIndexForGuid = "delete from ContainerIndex where [GuidA] = @guida and [GuidB] = @guidb;";

        private const string c_InsertDelayedRemoveObjectInfo = "insert into DelayRemoveObject ([SandboxGuidA],[SandboxGuidB],[ObjectGuidA],[ObjectGuidB]) values (@guida,@guidb,@oguida,@oguidb);";

        private const string c_InsertDelayedRemoveChildInfo = "insert into DelayRemoveChild ([ChildGuidA],[ChildGuidB]) values (@guida,@guidb);";

        #region get-stuff

        public static string InsertContainerIndexStatement
        {
            get
            {
                return c_InsertContainerIndex;
            }
        }


        public static string UpdateContainerIndexForGuidStatement
        {
            get
            {
                return c_UpdateContainerIndex;
            }
        }


        public static string InsertRelationStatement
        {
            get
            {
                return c_InsertRelation;
            }
        }


        public static string InsertSandboxMemberWithObjectTypeStatement
        {
            get
            {
                return c_InsertSandboxMemberWithObjectType;
            }
        }


        public static string DeleteSandboxMemberStatement
        {
            get
            {
                return c_DeleteSandboxMember;
            }
        }


        public static string CopySandboxMemberStatement
        {
            get
            {
                return c_InsertCopyOfSandboxMember;
            }
        }


        public static string DeleteContainerIndexForGuidStatement
        {
            get
            {
                return c_DeleteContainerIndexForGuid;
            }
        }

        public static string InsertDelayRemoveObjectStatement
        {
            get
            {
                return c_InsertDelayedRemoveObjectInfo;
            }
        }

        public static string InsertDelayRemoveChildStatement
        {
            get
            {
                return c_InsertDelayedRemoveChildInfo;
            }
        }
        #endregion
        #endregion

        #region select-stuff
        /// <summary>
        /// Counts entries of type 'index' in sqlite_master, so the result changes after
        /// CreateIndexStatement or DropIndexStatement runs.
        /// </summary>
        private const string c_CountIndices = "select count(*) from sqlite_master where type='index';";

        private const string c_CountIndexEntriesForBlobResourceAndObjectGuid = "select count(*) from ContainerIndex where [BlobResType]=@blobres and [GuidA]=@guida and [GuidB]=@guidb";


        /// <summary>
        /// Grouping returns each blob resource type of the object once, in ascending order.
        /// </summary>
        private const string c_SelectBlobResourceTypesForGuid = "select [BlobResType] from ContainerIndex where [GuidA]=@guida and [GuidB]=@guidb group by [BlobResType] order by [BlobResType] asc;";

        private const string c_SelectObjectGuidsForObjectResourceTypeAndSandbox = "select [ObjectGuidA],[ObjectGuidB]  from SandboxMember where [SandboxGuidA]=@guidA and [SandboxGuidB]=@guidb and [ObjectResType]=@objres;";


        /// <summary>
        /// Returns Offset and BlobSize for one blob, or no row when none is recorded.
        /// </summary>
        private const string c_SelectBlobLocation = "select [Offset],[BlobSize] from ContainerIndex where [GuidA]=@guida and [GuidB]=@guidb and [BlobResType]=@blobres;";

        private const string c_SelectAllBlobLocation = "select [GuidA],[GuidB],[BlobResType],[Offset],[BlobSize] from ContainerIndex;";

        private const string c_SelectMetadataIntForSandbox = "select [GuidA],[GuidB],[Value] from MetadataInt where [MetaDataId]=@mid;";
        private const string c_SelectMetadataDoubleForSandbox = "select [GuidA],[GuidB],[Value] from MetadataDouble where [MetaDataId]=@mid;";
        private const string c_SelectMetadataStringForSandbox = "select [GuidA],[GuidB],[Value] from MetadataString where [MetaDataId]=@mid;";
        private const string c_SelectMetadataBlobForSandbox = "select [GuidA],[GuidB],[Value] from MetadataBlob where [MetaDataId]=@mid;";

        /// <summary>
        /// Parent queries take the object as From and return the To halves. The child queries below
        /// do the reverse, and the WithType variants add a RelationType filter.
        /// </summary>
        private const string c_SelectParentRelationGuids = "select [ToGuidA],[ToGuidB] from Relations where [FromGuidA]=@guidA and [FromGuidB]=@guidb;";
        private const string c_SelectParentRelationGuidsWithType = "select [ToGuidA],[ToGuidB] from Relations where [FromGuidA]=@guidA and [FromGuidB]=@guidb and [RelationType]=@type;";
        private const string c_SelectChildRelationGuids = "select [FromGuidA],[FromGuidB] from Relations where [ToGuidA]=@guidA and [ToGuidB]=@guidb;";
        private const string c_SelectChildRelationGuidsWithType = "select [FromGuidA],[FromGuidB] from Relations where [ToGuidA]=@guidA and [ToGuidB]=@guidb and [RelationType]=@type;";

        private const string c_SelectDbVersion = "select [version] from VersionInfo;";

        /// <summary>
        /// DISTINCT lists each resource type under which the object appears in any sandbox only
        /// once.
        /// </summary>
        private const string c_SelectObjectResourceFromSandboxMemberForObjectGuid = "select DISTINCT [ObjectResType] from sandboxmember where [ObjectGuidA]=@guida and [ObjectGuidB]=@guidb;";
        
        private const string c_SelectObjectResourceFromSandboxMemberForSandboxGuid = "select DISTINCT [ObjectResType] from SandboxMember where [SandboxGuidA]=@guidA and [SandboxGuidB]=@guidb;";


        private const string c_CountSandboxMemberForObjectGuidAndSandboxGuid = "select count(*) from SandboxMember where [SandboxGuidA]=@oguidA and [SandboxGuidB]=@oguidb and [ObjectGuidA]=@guida and [ObjectGuidB]=@guidb;";

        private const string c_CountBlobsUsedByOtherSandboxes = "select count(*) from SandboxMember where ([SandboxGuidA]!=@guidA or [SandboxGuidB]!=@guidb) and ([SandboxGuidA]!=@oguidA or [SandboxGuidB]!=@oguidb);";

        private const string c_CountObjectsForObjectTypeAndSandbox = "select count(*) from sandboxmember where [SandboxGuidA]=@guida and [SandboxGuidB]=@guidb and [ObjectResType]=@objres;";

        private const string c_CountSandboxesForObject = "select count(*) from SandboxMember where [ObjectGuidA]=@guida and [ObjectGuidB]=@guidb;";

        /// <summary>
        /// DISTINCT returns each object GUID pair once, however many sandboxes list it.
        /// </summary>
        private const string c_AllObjectGuidsInUse = "select DISTINCT [ObjectGuidA],[ObjectGuidB] from SandboxMember;";
        
        /// <summary>
        /// Sums BlobSize over the ContainerIndex rows whose object is a member of the sandbox, and
        /// ifnull turns an empty sum into 0. EXISTS counts each blob once even when the object is
        /// listed several times. Example: an object with blobs of 100 and 50 bytes, listed twice,
        /// adds 150.
        /// </summary>
        private const string c_CountBytesOfSandbox = "select ifnull(sum(BlobSize), 0) from ContainerIndex ci where exists "
        + "(select * from sandboxmember s where [SandboxGuidA]=@guida and [SandboxGuidB]=@guidb and ci.GuidA=s.ObjectGuidA and ci.GuidB=s.ObjectGuidB);";

        private const string c_AllDelayRemovedObjectsForSandbox = "select [ObjectGuidA],[ObjectGuidB]  from DelayRemoveObject where [SandboxGuidA]=@guidA and [SandboxGuidB]=@guidb;";

        /// <summary>
        /// Has no filter, which matches DeleteDelayRemovedChildStatement clearing the whole table.
        /// </summary>
        private const string c_AllDelayRemovedChilds = "select [ChildGuidA],[ChildGuidB]  from DelayRemoveChild;";

        #region get-stuff


        public static string CountIndicesStatement
        {
            get
            {
                return c_CountIndices;
            }
        }


        public static string CountBlobsForBlobResourceAndObjectGuidStatement
        {
            get
            {
                return c_CountIndexEntriesForBlobResourceAndObjectGuid;
            }
        }


        /// <summary>
        /// Returns the query filtered by sandbox GUID, although the constant's name and this
        /// property's name differ.
        /// </summary>
        public static string ListObjectResourceTypeStatement
        {
            get
            {
                return c_SelectObjectResourceFromSandboxMemberForSandboxGuid;
            }
        }

        public static string ListBlobResourceTypeForGuidStatement
        {
            get
            {
                return c_SelectBlobResourceTypesForGuid;
            }
        }

        public static string ListObjectGuidsForObjectResourceTypeAndSandboxGuidStatement
        {
            get
            {
                return c_SelectObjectGuidsForObjectResourceTypeAndSandbox;
            }
        }


        public static string SelectBlobLocationStatement
        {
            get
            {
                return c_SelectBlobLocation;
            }
        }

        public static string SelectAllBlobLocationStatement
        {
            get
            {
                return c_SelectAllBlobLocation;
            }
        }

        public static string SelectMetadataIntForSandboxStatement
        {
            get
            {
                return c_SelectMetadataIntForSandbox;
            }
        }

        public static string SelectMetadataDoubleForSandboxStatement
        {
            get
            {
                return c_SelectMetadataDoubleForSandbox;
            }
        }

        public static string SelectMetadataStringForSandboxStatement
        {
            get
            {
                return c_SelectMetadataStringForSandbox;
            }
        }

        public static string SelectMetadataBlobForSandboxStatement
        {
            get
            {
                return c_SelectMetadataBlobForSandbox;
            }
        }

        public static string SelectParentRelationGuidsStatement
        {
            get
            {
                return c_SelectParentRelationGuids;
            }
        }

        public static string SelectParentRelationGuidsWithTypeStatement
        {
            get
            {
                return c_SelectParentRelationGuidsWithType;
            }
        }

        public static string SelectChildRelationGuidsStatement
        {
            get
            {
                return c_SelectChildRelationGuids;
            }
        }

        public static string SelectChildRelationGuidsWithTypeStatement
        {
            get
            {
                return c_SelectChildRelationGuidsWithType;
            }
        }

        public static string SelectDbVersionStatement
        {
            get
            {
                return c_SelectDbVersion;
            }
        }

        /// <summary>
        /// Returns the query filtered by object GUID, which lists the object's resource types
        /// across all sandboxes.
        /// </summary>
        public static string SelectObjectResourceFromSandboxMemberStatement
        {
            get
            {
                return c_SelectObjectResourceFromSandboxMemberForObjectGuid;
            }
        }

        public static string CountSandboxMemberForObjectGuidAndSandboxGuidStatement
        {
            get
            {
                return c_CountSandboxMemberForObjectGuidAndSandboxGuid;
            }
        }

        public static string CountBlobsUsedByOtherSandboxesStatement
        {
            get
            {
                return c_CountBlobsUsedByOtherSandboxes;
            }
        }

        public static string CountObjectsForObjectTypeAndSandboxStatement
        {
            get
            {
                return c_CountObjectsForObjectTypeAndSandbox;
            }
        }

        public static string CountSandboxesForObjectStatement
        {
            get
            {
                return c_CountSandboxesForObject;
            }
        }

        public static string AllObjectGuidsInUseStatement
        {
            get
            {
                return c_AllObjectGuidsInUse;
            }
        }

        public static string CountBytesOfSandboxStatement
        {
            get
            {
                return c_CountBytesOfSandbox;
            }
        }

        public static string AllDelayRemovedObjectsForSandboxStatement
        {
            get
            {
                return c_AllDelayRemovedObjectsForSandbox;
            }
        }

        public static string AllDelayRemovedChildsStatement
        {
            get
            {
                return c_AllDelayRemovedChilds;
            }
        }

        #endregion
        #endregion

        #region index-stuff
        private const string c_IndexContainerIndex = "create index if not exists idxContainerIndex on ContainerIndex (GuidA,GuidB,BlobResType);";
        /// <summary>
        /// The first index serves lookups by sandbox and object together; the second serves queries
        /// that filter by object GUID alone.
        /// </summary>
        private const string c_IndexSandboxMember = "create index if not exists idxSandboxMember on SandboxMember (SandboxGuidA,SandboxGuidB,ObjectGuidA,ObjectGuidB);"
            + "create index if not exists idxSandboxMember2 on SandboxMember (ObjectGuidA,ObjectGuidB);";
        private const string c_IndexMetadataInt = "create index if not exists idxMetaInt on MetaDataInt (GuidA);";
        private const string c_IndexMetadataDouble = "create index if not exists idxMetaDouble on MetaDataDouble (GuidA);";
        private const string c_IndexMetadataString = "create index if not exists idxMetaString on MetaDataString (GuidA);";
        private const string c_IndexDelayRemoveString = "create index if not exists idxDelayRemoveObject on DelayRemoveObject (ObjectGuidA, ObjectGuidB);"
            + "create index if not exists idxDelayRemoveChild on DelayRemoveChild (childGuidA, childGuidB);";
        private const string c_IndexRelationsString = "create index if not exists idxRelations on Relations (ToGuidA,ToGuidB,RelationType);"
            + "create index if not exists idxRelations on Relations (FromGuidA,FromGuidB,RelationType);";


        /// <summary>
        /// Joins the create-index constants into one batch. "if not exists" lets the batch run
        /// again without failing on indexes that already exist. MetaDataBlob gets no index.
        /// </summary>
        public static string CreateIndexStatement 
        {
            get
            {
                return c_IndexContainerIndex + c_IndexSandboxMember + c_IndexMetadataDouble + c_IndexMetadataInt + c_IndexMetadataString + c_IndexDelayRemoveString + c_IndexRelationsString;
            }
        }

        private const string c_RemoveIndexContainerIndex = "drop index if exists idxContainerIndex;";
        private const string c_RemoveIndexSandboxMember = "drop index if exists idxSandboxMember;" + "drop index if exists idxSandboxMember2;";
        private const string c_RemoveIndexMetadataInt = "drop index if exists idxMetaInt;";
        private const string c_RemoveIndexMetadataDouble = "drop index if exists idxMetaDouble;";
        private const string c_RemoveIndexMetadataString = "drop index if exists idxMetaString;";
        private const string c_RemoveIndexDelayString = "drop index if exists idxDelayRemoveObject;" + "drop index if exists idxDelayRemoveChild;";
        private const string c_RemoveIndexRelationsString = "drop index if exists idxRelations;";

        /// <summary>
        /// Mirrors CreateIndexStatement. "if exists" lets it run when some or all of the indexes
        /// are absent.
        /// </summary>
        public static string DropIndexStatement
        {
            get
            {
                return c_RemoveIndexContainerIndex + c_RemoveIndexSandboxMember + c_RemoveIndexMetadataDouble + c_RemoveIndexMetadataInt + c_RemoveIndexMetadataString + c_RemoveIndexDelayString + c_RemoveIndexRelationsString;
            }
        }
        #endregion

        #region special-delete-stuff

        private const string c_DeleteReferencesToSandbox = "delete from SandboxMember where [SandboxGuidA]=@guida and [SandboxGuidB]=@guidb and [ObjectResType]<>@objres;";

        /// <summary>
        /// Deletes the rows in which the object is From, which removes its links to its parents.
        /// The next statement deletes the rows in which it is To.
        /// </summary>
        private const string c_RemoveRelationsToParentsOf = "delete from Relations where [FromGuidA]=@guida and [FromGuidB]=@guidb;";

        private const string c_RemoveRelationsToChildrenOf = "delete from Relations where [ToGuidA]=@guida and [ToGuidB]=@guidb;";

        /// <summary>
        /// Clears every delayed-removal record of one sandbox, whatever objects those records name.
        /// </summary>
        private const string c_DeleteDelayRemovedObjectForSandbox = "delete from DelayRemoveObject where [SandboxGuidA]=@guida and [SandboxGuidB]=@guidb;";

        /// <summary>
        /// Has no WHERE clause, so it empties DelayRemoveChild completely.
        /// </summary>
        private const string c_DeleteDelayRemovedChild = "delete from DelayRemoveChild;";


        public static string DeleteReferencesToSandboxStatement
        {
            get
            {
                return c_DeleteReferencesToSandbox;
            }
        }


        public static string RemoveRelationsToParentsOfStatement
        {
            get
            {
                return c_RemoveRelationsToParentsOf;
            }
        }


        public static string RemoveRelationsToChildrenOfStatement
        {
            get
            {
                return c_RemoveRelationsToChildrenOf;
            }
        }


        public static string DeleteDelayRemovedObjectForSandboxStatement
        {
            get
            {
                return c_DeleteDelayRemovedObjectForSandbox;
            }
        }

        public static string DeleteDelayRemovedChildStatement
        {
            get
            {
                return c_DeleteDelayRemovedChild;
            }
        }
        #endregion

    }
}
