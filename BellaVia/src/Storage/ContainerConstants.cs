/*
 * Holds the fixed resource types and the session GUID that mark a container stream's own
 * bookkeeping entries: its stream header and its session footers. ContainerStream writes, indexes
 * and looks up these entries under the same values. All members are static, and
 * HeaderFooterSessionGuid is read from SpecialGuids.
 */
using System;

namespace BellaVia.Storage
{
    public sealed class ContainerConstants
    {
        #region Constructors

        /// <summary>
        /// Private, so the class cannot be instantiated.
        /// </summary>
        private ContainerConstants() { }

        #endregion Constructors

        #region Properties

        public static ObjectResourceType StreamHeaderObjResType
        {
            get { return s_StreamHeaderObjResType; }
        }

        public static ObjectResourceType SessionFooterObjResType
        {
            get { return s_SessionFooterObjResType; }
        }

        public static BlobResourceType StreamHeaderBlobResType
        {
            get { return s_StreamHeaderBlobResType; }
        }

        public static BlobResourceType SessionFooterBlobResType
        {
            get { return s_SessionFooterBlobResType; }
        }

        public static Guid HeaderFooterSessionGuid
        {
            get { return SpecialGuids.HeaderFooterSessionGuid; }
        }

        #endregion Properties

        #region Members

        private static ObjectResourceType s_StreamHeaderObjResType = new ObjectResourceType((ResourceTypeValue)0xCF10);
        private static ObjectResourceType s_SessionFooterObjResType = new ObjectResourceType((ResourceTypeValue)0xCF20);
        private static BlobResourceType s_StreamHeaderBlobResType = new BlobResourceType((ResourceTypeValue)0x0001);
        /// <summary>
        /// This has the same blob value as the stream header, so only the object resource type
        /// tells the two entry kinds apart.
        /// </summary>
        private static BlobResourceType s_SessionFooterBlobResType = new BlobResourceType((ResourceTypeValue)0x0001);

        #endregion Members
    }
}
