using System;

namespace BellaVia.Storage
{
    /// <summary>
    /// Where a blob stands in the container: its stream, its offset and size, and its checksum.
    /// </summary>
    public class BlobLocationData
    {
        private readonly uint m_StreamID;
        private readonly long m_Offset;
        private readonly long m_BlobSize;
        private readonly byte[] m_Checksum;

        public BlobLocationData(uint streamID, long offset, long blobSize, byte[] checksum)
        {
            m_StreamID = streamID;
            m_Offset = offset;
            m_BlobSize = blobSize;
            m_Checksum = checksum;
        }

        public uint StreamID { get { return m_StreamID; } }
        public long Offset { get { return m_Offset; } }
        public long BlobSize { get { return m_BlobSize; } }
        public byte[] Checksum { get { return m_Checksum; } }
    }

    /// <summary>
    /// A row of the container index: the object guid, the blob resource type, offset and size.
    /// </summary>
    public class BlobLocationExData
    {
        private readonly Guid m_Guid;
        private readonly long m_BlobResType;
        private readonly long m_Offset;
        private readonly long m_BlobSize;

        public BlobLocationExData(Guid guid, long blobResType, long offset, long blobSize)
        {
            m_Guid = guid;
            m_BlobResType = blobResType;
            m_Offset = offset;
            m_BlobSize = blobSize;
        }

        public Guid Guid { get { return m_Guid; } }
        public long BlobResType { get { return m_BlobResType; } }
        public long Offset { get { return m_Offset; } }
        public long BlobSize { get { return m_BlobSize; } }
    }
}
