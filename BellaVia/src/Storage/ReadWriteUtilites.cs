/*
 * Static helpers for container serialization: checks that throw on a format, size or checksum
 * mismatch, a bounded wait for a stream to grow, byte-size calculations matching what a
 * BinaryWriter emits for strings, GUIDs, entry headers and footers, and a skip-ahead reader.
 * GetBinaryStringSize measures by really writing into one private static MemoryStream, reused on
 * every call.
 */
using System;
using System.IO;
using System.Threading;

namespace BellaVia.Storage
{
    /// <summary>
    /// Used by Containers for Serialization / Deserialization
    /// </summary>
    public sealed class ReadWriteUtilites
    {
        private ReadWriteUtilites()
        {
        }

        #region Public Static Methods
        public static void VerifyFormatAndThrow<T>(T formatValue, T expectedValue)
            where T : IEquatable<T>
        {
            if (!formatValue.Equals(expectedValue))
            {
                throw new InvalidDataException(Properties.Resources.ResCStream_FormatMismatch);
            }
        }

        public static void VerifyEntrySizeAndThrow(long value, long expectedValue)
        {
            if (value != expectedValue)
            {
                throw new Exception(String.Format(Properties.Resources.ResCStream_BinaryEntrySizeMismatch, value, expectedValue));
            }
        }

        /// <summary>
        /// Compares byte by byte and stops at the first difference; a null on either side, or
        /// arrays of different length, counts as a mismatch, so two null arrays also give false.
        /// </summary>
        public static bool VerifyChecksumNoThrow(Byte[] checksum, Byte[] expectedChecksum)
        {
            if (null == checksum || null == expectedChecksum)
            {
                return false;
            }
            if (checksum.Length != expectedChecksum.Length)
            {
                return false;
            }
            for(int i = 0; i < checksum.Length; ++i)
            {
                if(checksum[i].Equals(expectedChecksum[i]))
                {
                    continue;
                }
                return false;
            }
            return true;
        }

        public static void VerifyChecksumAndThrow(Byte[] checksum, Byte[] expectedChecksum)
        {
            if (!VerifyChecksumNoThrow(checksum, expectedChecksum))
            {
                throw new InvalidDataException(Properties.Resources.ResCStream_EntryFooterChecksumMismatch);
            }
        }

        /// <summary>
        /// Polls the stream length up to s_maxWait times, sleeping s_waitTimeHeader ms between
        /// checks, so with 10 and 500 it blocks at most about 5 seconds before throwing
        /// TimeoutException; if enough bytes are already present it returns without sleeping.
        /// </summary>
        public static void WaitForBytesInStream(Stream stream ,Int64 minBytes)
        {
            for(int i = 0; minBytes > stream.Length && i < s_maxWait; ++i)
            {
                Thread.Sleep(s_waitTimeHeader);
            }
            if (minBytes > stream.Length)
            {
                throw new TimeoutException(String.Format(Properties.Resources.ResCStream_BytesMissing, stream.Length, minBytes));
            }
        }
        #endregion Public Static Methods

        #region Public Static Properties
        /// <summary>
        /// Rewinds the shared stream and writes the string as BinaryWriter does, a 7-bit encoded
        /// length prefix followed by the UTF-8 bytes, so the position afterwards is the serialized
        /// size; for "abc" that is 1 + 3 = 4.
        /// </summary>
        public static int GetBinaryStringSize(string value)
        {
            s_memStream.Seek(0, SeekOrigin.Begin);
            s_binWriter.Write(value);
            return (int)s_memStream.Position;
        }

        public static int BinaryGuidSize
        {
            get
            {
                // A Guid serializes to 16 bytes, so EntryHeaderSize is 8 + 16 = 24.
                return s_emptyGuid.ToByteArray().Length;
            }
        }

        public static int EntryHeaderSize
        {
            get
            {
                return 8 // m_e32EntryType & m_ui32EntryIndex size
                       + BinaryGuidSize; // m_guidStreamID size
            }
        }

        /// <summary>
        /// For a 4-byte checksum this gives 12 + 4 = 16 bytes.
        /// </summary>
        public static int GetEntryFooterSize(int checksumLength)
        {
            return 12  // m_ui32EntryIndex.ToByteArray().Length and m_i64BinaryEntrySize.ToByteArray().Length
                + checksumLength; // m_byArrCheckSum.Length
        }

        #endregion Public Static Properties

        #region Public Static Function Tools
        /// <summary>
        /// Reads and discards up to toRead bytes from the stream.
        /// </summary>
        /// <param name="stream">The stream holding the bytes to read.</param>
        /// <param name="toRead">Amount of bytes needed to be read from the stream.</param>
        /// <returns>True if all toRead bytes could be read.</returns>
        public static bool ReadBytesFromStream(Stream stream, Int64 toRead)
        {
            bool bAllBytesReaded = false;
            // A null stream or a negative count returns false without reading; a count of 0
            // returns true.
            if (null != stream && toRead > -1)
            {
                Int64 readedBytes = 0;

                // Reads one byte at a time and stops at end of stream, so asking for 5 bytes with
                // 3 left leaves readedBytes at 3 and returns false.
                while ((readedBytes < toRead) && (stream.ReadByte() != -1))
                {
                    ++readedBytes;
                }
                if (readedBytes == toRead)
                {
                    bAllBytesReaded = true;
                }
            }
            return bAllBytesReaded;
        }
        #endregion Public Static Function Tools

        #region Private
        private static int s_maxWait = 10;//10 * 500 = 5000 [ms] = 5 [seconds] max wait time ...
        private static int s_waitTimeHeader = 500; // 500 [ms]
        private static readonly MemoryStream s_memStream = new MemoryStream();
        private static readonly BinaryWriter s_binWriter = new BinaryWriter(s_memStream);
        private static readonly Guid s_emptyGuid = new Guid();

        #endregion Private
    }

}
