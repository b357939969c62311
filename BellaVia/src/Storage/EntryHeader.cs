using System;

namespace BellaVia.Storage
{
    /// <summary>
    /// Encapsulates information about a data entry header
    /// </summary>
    public struct EntryHeader : IContainerEntry
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="objectResType">The object resource type</param>
        /// <param name="blobResType">The blob resource type</param>
        /// <param name="objectGuid">The object guid</param>
        public EntryHeader(ObjectResourceType objectResType, BlobResourceType blobResType, Guid objectGuid)
        {
            m_e16Format = EntryHeaderFormat.ENTRY_HEADER_FORMAT_1;
            m_ui16Reserve = 0;
            m_ObjectResType = objectResType;
            m_BlobResType = blobResType;
            m_ObjectGuid = objectGuid;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="reader"></param>
        private EntryHeader(HashableBinaryReader reader)
        {
            m_e16Format = (EntryHeaderFormat)reader.ReadUInt16();
            ReadWriteUtilites.VerifyFormatAndThrow((UInt16)m_e16Format,
                (UInt16)EntryHeaderFormat.ENTRY_HEADER_FORMAT_1);

            m_ui16Reserve = reader.ReadUInt16();
            m_ObjectResType = new ObjectResourceType((ResourceTypeValue)reader.ReadUInt16());
            m_BlobResType = new BlobResourceType((ResourceTypeValue)reader.ReadUInt16());
            m_ObjectGuid = new Guid(reader.ReadBytes(ReadWriteUtilites.BinaryGuidSize));
        }

        /// <summary>
        /// Deserializes the object header
        /// </summary>
        /// <param name="reader">The <see cref="HashableBinaryReader"/> to read the header from</param>
        /// <returns>The object header</returns>
        public static EntryHeader Deserialize(HashableBinaryReader reader)
        {
            // The hash starts before the header fields so the footer checksum covers the header
            // too.
            reader.StartHash();

            EntryHeader newObject = new EntryHeader(reader);

            // Length counting starts after the header, so EntrySize counts only blob bytes.
            reader.StartLengthCalculation();

            return newObject;
        }

        /// <summary>
        /// The <see cref="ObjectResourceType"/> of the object
        /// </summary>
        public ObjectResourceType ObjectResType
        {
            get { return m_ObjectResType; }
        }

        /// <summary>
        /// The <see cref="BlobResourceType"/> of the blob associated with objects using this header
        /// </summary>
        public BlobResourceType BlobResType
        {
            get { return m_BlobResType; }
        }

        /// <summary>
        /// The object guid
        /// </summary>
        public Guid ObjectGuid
        {
            get { return m_ObjectGuid; }
        }

        /// <summary>
        /// The <see cref="EntryHeaderFormat"/> of the object
        /// </summary>
        public EntryHeaderFormat Format
        {
            get { return m_e16Format; }
        }

        /// <summary>
        /// The number of bytes used by the object header
        /// </summary>
        public Int32 BinarySize
        {
            get { return ReadWriteUtilites.EntryHeaderSize; }
        }

        /// <summary>
        /// Serializes the object header
        /// </summary>
        /// <param name="writer">The <see cref="HashableBinaryWriter"/> to write the header to</param>
        public void Serialize(HashableBinaryWriter writer)
        {
            // Must mirror Deserialize: hash started before the fields, length counting after them.
            writer.StartHash();

            writer.Write((UInt16)m_e16Format);
            writer.Write(m_ui16Reserve);
            writer.Write(m_ObjectResType.Value);
            writer.Write(m_BlobResType.Value);
            // Guid.ToByteArray gives 16 bytes; reading takes BinaryGuidSize bytes back.
            writer.Write(m_ObjectGuid.ToByteArray());

            writer.StartLengthCalculation();
        }

        #region Members

        private readonly EntryHeaderFormat m_e16Format;
        private readonly UInt16 m_ui16Reserve;
        private readonly ObjectResourceType m_ObjectResType;
        private readonly BlobResourceType m_BlobResType;
        private readonly Guid m_ObjectGuid;

        #endregion
    }
}
