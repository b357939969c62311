/*
 * Closes each container entry: it follows the blob bytes and records the blob's length and a
 * checksum over the whole entry. EntryHeader.Serialize and EntryHeader.Deserialize start the hash
 * and the length count, so a footer can only be written or read right after its header and blob.
 * The footer then stops both, stores or checks the size, and writes or compares the checksum.
 */
using System;
using System.IO;
using BellaVia.Storage.Properties;

namespace BellaVia.Storage
{
    /// <summary>
    /// Encapsulates information about a data entry footer.
    /// </summary>
    public struct EntryFooter : IContainerEntry
    {
        /// <summary>
        /// Initializes an instance of the class.
        /// </summary>
        /// <param name="entrySizeInit"></param>
        public EntryFooter(Int64 entrySizeInit)
        {
            // Size and checksum are placeholders here; Serialize replaces the size with the
            // counted length and sets the checksum.
            m_e16Format = EntryFooterFormat.ENTRY_FOOTER_FORMAT_1;
            m_ui16Reserve = 0;
            m_i64EntrySize = entrySizeInit;
            m_checksum = null;
            m_checksumCorrect = false;
        }

        private EntryFooter(HashableBinaryReader reader)
        {
            // Stopping the count before the footer fields makes the size equal to the blob bytes
            // alone, which matches what Serialize wrote.
            Int64 i64SizeBeforeRead = reader.StopLengthCalculation();

            m_e16Format = (EntryFooterFormat)reader.ReadUInt16();
            ReadWriteUtilites.VerifyFormatAndThrow((UInt16)m_e16Format,
                    (UInt16)EntryFooterFormat.ENTRY_FOOTER_FORMAT_1);

            m_ui16Reserve = reader.ReadUInt16();
            m_i64EntrySize = reader.ReadInt64();

            ReadWriteUtilites.VerifyEntrySizeAndThrow(i64SizeBeforeRead, m_i64EntrySize);

            // The hash stops after the size field but before the stored checksum, so it covers the
            // header, the blob and the footer fields, the same span that Serialize hashed.
            Byte[] byRead = reader.StopHash();

            if (byRead != null)
            {
                m_checksum = reader.ReadBytes(byRead.Length);
            }
            else
            {
                m_checksum = new Byte[0];
            }

            // Only records the outcome; Deserialize decides whether to throw.
            m_checksumCorrect = ReadWriteUtilites.VerifyChecksumNoThrow(byRead, m_checksum);
        }

        public static EntryFooter Deserialize(HashableBinaryReader reader, bool throwOnChecksumMismatch)
        {
            EntryFooter newObject = new EntryFooter(reader);

            if (throwOnChecksumMismatch)
            {
                if (!newObject.ChecksumCorrect)
                {
                    throw new InvalidDataException(Resources.ResCStream_FooterChecksumMismatch);
                }
            }

            return newObject;
        }

        public EntryFooterFormat Format
        {
            get { return m_e16Format; }
        }

        public Int64 EntrySize
        {
            get { return m_i64EntrySize; }
        }

        public Byte[] Checksum
        {
            get { return m_checksum; }
        }

        public bool ChecksumCorrect
        {
            get { return m_checksumCorrect; }
        }

        public Int32 BinarySize
        {
            get
            {
                // A footer that has not been serialized has no checksum yet and is sized as if the
                // checksum were empty.
                if (m_checksum != null)
                {
                    return ReadWriteUtilites.GetEntryFooterSize(m_checksum.Length);
                }
                else
                {
                    return ReadWriteUtilites.GetEntryFooterSize(0);
                }
            }
        }

        public void Serialize(BinaryWriter writer)
        {
        }

        public void Serialize(HashableBinaryWriter writer)
        {
            m_i64EntrySize = writer.StopLengthCalculation();

            writer.Write((UInt16)m_e16Format);
            writer.Write(m_ui16Reserve);
            writer.Write(m_i64EntrySize);

            // The checksum is written after the hash stops, so its own bytes are not part of it.
            m_checksum = writer.StopHash();
            writer.Write(m_checksum);

            m_checksumCorrect = true;
        }

        #region Members

        private readonly EntryFooterFormat m_e16Format;
        private readonly UInt16 m_ui16Reserve;
        private Int64 m_i64EntrySize;
        private Byte[] m_checksum;
        private bool m_checksumCorrect;

        #endregion
    }
}
