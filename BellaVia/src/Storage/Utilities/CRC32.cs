using System;
using BellaVia.Storage.Properties;

namespace BellaVia.Storage.Utilities
{
    /// <summary>
    /// The standard CRC-32 (reflected polynomial 0xEDB88320), accumulated over several blocks.
    /// </summary>
    class CRC32
    {
        private static readonly UInt32[] s_Table = CreateTable();
        private UInt32 m_Crc = 0xFFFFFFFF;

        private static UInt32[] CreateTable()
        {
            UInt32[] table = new UInt32[256];
            for (UInt32 i = 0; i < 256; ++i)
            {
                UInt32 value = i;
                for (int bit = 0; bit < 8; ++bit)
                {
                    value = (0 != (value & 1)) ? (0xEDB88320 ^ (value >> 1)) : (value >> 1);
                }
                table[i] = value;
            }
            return table;
        }

        /// <summary>
        /// Adds count bytes of buffer, starting at offset, to the running CRC.
        /// </summary>
        public void Calculate(byte[] buffer, int offset, int count)
        {
            if (null == buffer)
            {
                throw new ArgumentNullException("buffer");
            }
            if (offset < 0 || count < 0)
            {
                throw new ArgumentOutOfRangeException("offset", Resources.ResCrcL_OffsetCountOutOfRange);
            }
            if (buffer.Length - offset < count)
            {
                throw new ArgumentException(Resources.ResCrcL_BufferLengthOffsetCountOutOfRange, "buffer");
            }
            UInt32 crc = m_Crc;
            for (int i = offset; i < offset + count; ++i)
            {
                crc = s_Table[(crc ^ buffer[i]) & 0xFF] ^ (crc >> 8);
            }
            m_Crc = crc;
        }

        /// <summary>
        /// The CRC of all bytes added since the last Initialize.
        /// </summary>
        public UInt32 CrcValue
        {
            get { return m_Crc ^ 0xFFFFFFFF; }
        }

        public void Initialize()
        {
            m_Crc = 0xFFFFFFFF;
        }
    }
}
