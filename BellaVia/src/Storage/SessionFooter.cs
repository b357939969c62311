/*
 * Holds a session footer, the record ContainerStream appends as an entry blob when a writing
 * session ends. It stores the data source ID, a process name, and the checksum taken from the
 * stream that collects every entry checksum since the previous footer. Serialize writes a 4-byte
 * format, 4 reserved bytes, an 8-byte ID, the process string and then the raw checksum bytes.
 * Deserialize reads them back in the same order and checks the format.
 */
using System;
using System.IO;
using System.Diagnostics;

namespace BellaVia.Storage
{
    /// <summary>
    /// Encapsulates information about a container session footer
    /// </summary>
    public struct SessionFooter : IContainerEntry
    {
        /// <summary>
        /// Initalize a SessionFooter
        /// </summary>
        /// <param name="dataSourceID"></param>
        /// <param name="checksum"></param>
        /// <param name="sProcessInfo"></param>
        public SessionFooter(Int64 dataSourceID, Byte[] checksum, String sProcessInfo)
        {
            // Keeps the given process text, which lets TransferBlobData carry the original
            // footer's process info into the journal.
            m_e32Format = SessionFooterFormat.SESSION_FOOTER_FORMAT_1;
            m_ui32Reserve = 0;
            m_i64DataSourceID = dataSourceID;
            m_strProcessInfo = sProcessInfo;
            // A null checksum becomes an empty array, so Serialize and BinarySize have bytes to
            // work with.
            if (checksum == null)
            {
                m_checksum = new Byte[0];
            }
            else
            {
                m_checksum = checksum;
            }
        }

        /// <summary>
        /// Initalize a SessionFooter
        /// </summary>
        /// <param name="dataSourceID"></param>
        /// <param name="checksum"></param>
        public SessionFooter(Int64 dataSourceID, Byte[] checksum)
        {
            m_e32Format = SessionFooterFormat.SESSION_FOOTER_FORMAT_1;
            m_ui32Reserve = 0;
            m_i64DataSourceID = dataSourceID;
            // Names the running process's main module; AddSessionFooter uses this constructor when
            // a session closes.
            m_strProcessInfo = Process.GetCurrentProcess().MainModule.ModuleName;
            if (checksum == null)
            {
                m_checksum = new Byte[0];
            }
            else
            {
                m_checksum = checksum;
            }
        }

        /// <summary>
        /// The checksum has no length field in the data, so csLength must equal the checksum length
        /// used when writing, which callers take from the stream header's ChecksumLength.
        /// </summary>
        private SessionFooter(BinaryReader reader, Int32 csLength)
        {
            m_e32Format = (SessionFooterFormat)reader.ReadUInt32();
            ReadWriteUtilites.VerifyFormatAndThrow((UInt32)m_e32Format,
                (UInt32)SessionFooterFormat.SESSION_FOOTER_FORMAT_1);

            m_ui32Reserve = reader.ReadUInt32();
            m_i64DataSourceID = reader.ReadInt64();
            m_strProcessInfo = reader.ReadString();
            m_checksum = reader.ReadBytes(csLength);
        }

        public static SessionFooter Deserialize(BinaryReader reader, Int32 csLength)
        {
            SessionFooter newObject = new SessionFooter(reader, csLength);
            return newObject;
        }

        public SessionFooterFormat Format
        {
            get { return m_e32Format; }
        }

        public Int64 DataSourceID
        {
            get { return m_i64DataSourceID; }
        }

        public String ProcessInfo
        {
            get { return m_strProcessInfo; }
        }

        public Byte[] Checksum
        {
            get { return m_checksum; }
        }

        public Int32 BinarySize
        {
            get
            {
                // The fixed part is 4 + 4 + 8 = 16 bytes; with a 20-byte checksum the total is 36
                // bytes plus the encoded string.
                Int32 size = 4 /* m_e32Format */ +
                    4 /* m_ui32Reserve */ +
                    8 /* m_i64DataSourceID */ +
                    ReadWriteUtilites.GetBinaryStringSize(m_strProcessInfo);

                if (m_checksum != null)
                {
                    size += m_checksum.Length;
                }

                return size;
            }
        }

        public void Serialize(HashableBinaryWriter writer)
        {
            writer.Write((UInt32)m_e32Format);
            writer.Write(m_ui32Reserve);
            writer.Write(m_i64DataSourceID);
            writer.Write(m_strProcessInfo);
            // The checksum is written bare after the string, which is why reading it back needs
            // csLength.
            writer.Write(m_checksum);
        }

        #region Members

        private readonly SessionFooterFormat m_e32Format;
        private readonly UInt32 m_ui32Reserve;
        private readonly Int64 m_i64DataSourceID;
        private readonly String m_strProcessInfo;
        private readonly Byte[] m_checksum;

        #endregion
    }
}
