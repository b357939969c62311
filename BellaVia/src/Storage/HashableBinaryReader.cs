using System;
using System.IO;
using BellaVia.Storage.Properties;
using BellaVia.Storage.Utilities;

namespace BellaVia.Storage
{
    /// <summary>
    /// BinaryReader over a HashableRangeStream that also exposes hashing, length measuring and read
    /// ranges of that stream.
    /// </summary>
    public class HashableBinaryReader : BinaryReader
    {
        private readonly HashableRangeStream m_hashStream;
        private Int64 m_startPosition;

        public HashableBinaryReader(HashableRangeStream hashStream) : base(hashStream)
        {
            m_hashStream = hashStream;
            m_startPosition = 0;

        }

        /// <summary>
        /// Calling StartHash will start adding up all reads via all system functions of 
        /// any binary readers using the underlying stream until StopHash is called. 
        /// </summary>
        /// <seealso cref="StopHash"/>
        public void StartHash()
        {
            m_hashStream.StartHash();
        }
        /// <summary>
        /// Calling StopHash will stop adding up all reads via all system functions of 
        /// any binary readers using the underlying stream and return the hash. 
        /// </summary>
        /// <returns>The hash from all stuff read until now.</returns>
        public byte[] StopHash()
        {
            return m_hashStream.StopHash();
        }

        /// <summary>
        /// Calling StartLengthCalculation will start the length calculation of all reads via 
        /// all system functions of any binary readers using the underlying stream until StopLengthCalculation is called. 
        /// </summary>
        /// <seealso cref="StopLengthCalculation"/>
        public void StartLengthCalculation()
        {
            // Length is measured as the position difference, so seeks between start and stop count
            // too.
            m_startPosition = m_hashStream.Position;
        }

        /// <summary>
        /// Calling StopLengthCalculation will stop the length calculation of all reads via all system functions 
        /// of any binary readers using the underlying stream and return the length in bytes. 
        /// </summary>
        /// <returns>The total length in bytes from all stuff read until now.</returns>
        public Int64 StopLengthCalculation()
        {
            // Zero means "not started", so a measurement begun at stream position 0 cannot be
            // stopped and throws.
            if (0 == m_startPosition)
            {
                throw new Exception(Resources.ResCStream_LengthCalculationStopWithoutStart);                
            }
            Int64 length = m_hashStream.Position - m_startPosition;
            // Resets so that a second stop without a new start throws.
            m_startPosition = 0;
            return length;
        }

        /// <summary>
        /// Range starts at the current position and is enforced by the underlying stream.
        /// </summary>
        public void SetReadRange(long rangeLength)
        {
            m_hashStream.SetReadRange(rangeLength);
        }

        public void ClearReadRange()
        {
            m_hashStream.ClearReadRange();
        }

        public long ReadRangeBegin
        {
            get
            {
                return m_hashStream.ReadRangeBegin;
            }
        }

        public long ReadRangeLength
        {
            get
            {
                return m_hashStream.ReadRangeLength;
            }
        }
    }
}
