using System;
using System.Collections.Generic;
using System.IO;

namespace BellaVia.Storage
{
    /// <summary>
    /// Contains meta data about a specific Data Container.
    /// </summary>
    public struct StreamHeader : IContainerEntry
    {
        #region Construction - Destruction - Initialisation

        #region Public Constructors

        /// <summary>
        /// Constructs a StreamHeader struct for the given Parameters.
        /// </summary>
        public StreamHeader(Guid guidContainer, uint streamID, string buildInfo, int csLength, Guid guidCS, Guid guidCompressor)
        {
            // A new header is always written as the current format and version 1, whatever is
            // passed in.
            m_e32Format = ContainerFormat.CONTAINER_FORMAT;
            m_e32Version = ContainerVersion.CONTAINER_VERSION_1;
            m_guidContainer = guidContainer;
            m_ui32StreamID = streamID;
            m_strBuildInfo = buildInfo;
            // Round-trip "o" format keeps the local offset, so the text length (and thus
            // BinarySize) is the same for every call in one time zone.
            m_strISODateTime = DateTime.Now.ToString("o");
            m_i32CSLength = csLength;
            m_guidCS = guidCS;
            m_guidCompressor = guidCompressor;
            m_dicReserve = new Dictionary<Int32, string>();
        }

        #endregion Public Constructors

        #region Private Constructors

        /// <summary>
        /// Constructs a StreamHeader struct from a given BinaryReader.
        /// </summary>
        /// <param name="reader">The BinaryReader for reading the struct.</param>
        private StreamHeader(BinaryReader reader)
        {
            // Read first all data members ...
            m_e32Format = (ContainerFormat)reader.ReadUInt32();
            // Checked right after the first field so a foreign stream fails before any further
            // bytes are consumed.
            ReadWriteUtilites.VerifyFormatAndThrow((uint)m_e32Format, (uint)ContainerFormat.CONTAINER_FORMAT);
            m_e32Version = (ContainerVersion)reader.ReadUInt32();
            m_guidContainer = new Guid(reader.ReadBytes(ReadWriteUtilites.BinaryGuidSize));
            m_ui32StreamID = reader.ReadUInt32();
            m_strBuildInfo = reader.ReadString();
            m_strISODateTime = reader.ReadString();
            m_i32CSLength = reader.ReadInt32();
            m_guidCS = new Guid(reader.ReadBytes(ReadWriteUtilites.BinaryGuidSize));
            m_guidCompressor = new Guid(reader.ReadBytes(ReadWriteUtilites.BinaryGuidSize));
            // Must stay last and in the same order as Serialize, since the layout has no field
            // tags.
            DeserializeDictionary(out m_dicReserve, reader);
        }

        #endregion Private Constructors

        #region Public Methods
        /// <summary>
        /// Constructs a StreamHeader struct from a given BinaryReader.
        /// </summary>
        /// <param name="reader">The BinaryReader for reading the struct.</param>
        public static StreamHeader DeserializeVersion1(BinaryReader reader)
        {
            return new StreamHeader(reader);
        }

        /// <summary>
        /// Deserializes a StreamHeader from a given BinaryReader which should be used in conjunction with an HashBinaryReader. 
        /// <para>If you know the binary size of the entry in front use this overload instead of getting the binary size.</para>
        /// </summary>
        /// <param name="reader">BinaryReader to read from.</param>
        /// <param name="binarySizeStreamHeader">The binary size of the StreamHeader.</param>
        /// <returns>the deserialized StreamHeader.</returns>
        public static StreamHeader Deserialize(BinaryReader reader, long binarySizeStreamHeader)
        {
            // Position is taken before anything is read, so the skip below measures from the
            // header's start.
            long posBeforeDeserialization = reader.BaseStream.Position;
            // Blocks until the whole header is present, because the stream may still be filling;
            // throws TimeoutException otherwise.
            ReadWriteUtilites.WaitForBytesInStream(reader.BaseStream,posBeforeDeserialization + binarySizeStreamHeader);
            StreamHeader header = DeserializeVersion1(reader);
            // Skips any bytes the size covers but version 1 did not read, e.g. size 120 with 100
            // bytes read skips 20, so the reader ends just past the header. A negative remainder
            // skips nothing.
            ReadWriteUtilites.ReadBytesFromStream(reader.BaseStream, (posBeforeDeserialization + binarySizeStreamHeader)
                                                                      - reader.BaseStream.Position);
            return header;
        }

        #endregion Public Methods
        #endregion Construction - Destruction - Initialisation
        #region Public Properties

        /// <summary>
        /// Format information about the content of the stream.
        /// </summary>
        public ContainerFormat Format
        {
            get { return m_e32Format; }
        }

        /// <summary>
        /// The version of the Container implementation which produced this stream.
        /// </summary>
        public ContainerVersion Version
        {
            get { return m_e32Version; }
        }

        /// <summary>
        /// GUID for identifying all streams for a specifie Data Container.
        /// </summary>
        public Guid GuidContainer
        {
            get { return m_guidContainer; }
        }

        /// <summary>
        /// Stream ID for making difference between streams within one Data Container.
        /// </summary>
        public UInt32 StreamID
        {
            get { return m_ui32StreamID; }
        }

        /// <summary>
        /// Returns the build info where te data container was built. Only needed for development purposes.
        /// </summary>
        public string BuildInfo
        {
            get { return m_strBuildInfo; }
        }

        /// <summary>
        /// Date and time in ISO format when the stream was created.
        /// </summary>
        public string CreateDateTime
        {
            get { return m_strISODateTime; }
        }

        /// <summary>
        /// Length of the checksum of the stream.
        /// </summary>
        public int ChecksumLength
        {
            get { return m_i32CSLength; }
        }

        /// <summary>
        /// GUID for describing the checksum algorithm for the stream.
        /// </summary>
        public Guid GuidChecksum
        {
            get { return m_guidCS; }
        }

        /// <summary>
        /// GUID for describing the compression algorithm for the stream.
        /// </summary>
        public Guid GuidCompressor
        {
            get { return m_guidCompressor; }
        }
        /// <summary>
        /// Key value based data sequence for misc purposes. Not for Major data description.
        /// </summary>
        public Dictionary<Int32, string> ExtendedInfo
        {
            get { return m_dicReserve; }
        }
        #endregion Public Properties

        #region IContainerEntry Members

        /// <summary>
        /// To know the size in bytes on disk of the stream header.
        /// </summary>
        public Int32 BinarySize
        {
            get
            {
                // Must match Serialize field by field; for example, with empty dictionary and a
                // 16-byte GUID this is 8 + 16 + 4 + two strings + 4 + 32 + 4.
                return 8 // m_e32Format & m_e32Version size
                    + ReadWriteUtilites.BinaryGuidSize // m_guidContainer size
                    + 4 // m_ui32StreamID size
                    + ReadWriteUtilites.GetBinaryStringSize(m_strBuildInfo)
                    + ReadWriteUtilites.GetBinaryStringSize(m_strISODateTime)
                    + 4 // m_i32CSLength size
                    + (2 * ReadWriteUtilites.BinaryGuidSize) // m_guidCS & m_guidCompressor size
                    + BinarySizeDictionary(); // m_dicReserve size
            }
        }

        /// <summary>
        /// Serializes the stream header to the bytestream via the given writer.
        /// </summary>
        /// <param name="writer">The writer for writing the stream header.</param>
        public void Serialize(HashableBinaryWriter writer)
        {
            writer.Write((uint)m_e32Format);
            writer.Write((uint)m_e32Version);
            writer.Write(m_guidContainer.ToByteArray());
            writer.Write(m_ui32StreamID);
            writer.Write(m_strBuildInfo);
            writer.Write(m_strISODateTime);
            writer.Write(m_i32CSLength);
            writer.Write(m_guidCS.ToByteArray());
            writer.Write(m_guidCompressor.ToByteArray());
            SerializeDictionary(m_dicReserve, writer);
        }

        #endregion IContainerEntry Members

        #region Private Members

        #region Private Methods

        /// <summary>
        /// Count prefix plus, per entry, a 4-byte key and the length-prefixed string value.
        /// </summary>
        private Int32 BinarySizeDictionary()
        {
            Int32 binarySizeDictionary = 4; // the size of the m_dicReserve.Count
            foreach (KeyValuePair<Int32, string> m_dicReserveEntry in m_dicReserve)
            {
                // 4 = size of key, key.Length = size of value
                binarySizeDictionary += 4 + ReadWriteUtilites.GetBinaryStringSize(m_dicReserveEntry.Value);
            }
            return binarySizeDictionary;
        }

        /// <summary>
        /// Entry order follows dictionary enumeration, so the bytes for equal contents may differ
        /// in order; only sizes are fixed.
        /// </summary>
        private static void SerializeDictionary(Dictionary<Int32, string> dic, HashableBinaryWriter writer)
        {
            // Save first the dictionary size ...
            writer.Write(dic.Count);
            foreach (var keyValPair in dic)
            {
                writer.Write(keyValPair.Key);
                writer.Write(keyValPair.Value);
            }
        }

        private static void DeserializeDictionary(out Dictionary<Int32, string> dic, BinaryReader reader)
        {
            Int32 dicCount = reader.ReadInt32();
            // A negative count can only come from corrupt or foreign data; treated as a format
            // mismatch. A duplicate key makes Add throw ArgumentException.
            if (dicCount < 0)
            {
                throw new InvalidDataException(Properties.Resources.ResCStream_FormatMismatch);
            }
            dic = new Dictionary<int, string>();
            for (int i = 0; i < dicCount; ++i)
            {
                Int32 key = reader.ReadInt32();
                string val = reader.ReadString();
                dic.Add(key, val);
            }
        }

        #endregion Private Methods

        #region private fields
        ContainerFormat m_e32Format;
        ContainerVersion m_e32Version;
        Guid m_guidContainer;
        uint m_ui32StreamID;
        string m_strBuildInfo;
        string m_strISODateTime;
        int m_i32CSLength;
        Guid m_guidCS;
        Guid m_guidCompressor;
        Dictionary<Int32, string> m_dicReserve;
        #endregion private fields
        #endregion Private Members

    }
}
