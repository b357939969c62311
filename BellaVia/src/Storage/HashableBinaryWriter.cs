using System;
using System.IO;
using BellaVia.Storage.Properties;
using BellaVia.Storage.Utilities;

namespace BellaVia.Storage
{
    /// <summary>
    /// A BinaryWriter which can write to a HashableStream like an ordinary stream. Additionaly it offers to calculate the hash for the changes (dirty areas).
    /// </summary>
    public class HashableBinaryWriter : BinaryWriter
    {
        #region construction - destruction - initialisation
        /// <summary>
        /// Constructor which initializes the HashableBinaryWriter. Its written content will not encoded.
        /// </summary>
        /// <param name="hashStream">The HashableStream to which the written content will be flushed at Flush().</param>
        public HashableBinaryWriter(HashableRangeStream hashStream)
            : base(hashStream)
        {
            m_hashStream = hashStream;
            m_startPosition = 0;
        }

        #endregion construction - destruction - initialisation
        
        #region public ops
        /// <summary>
        /// Calling StartHash will start adding up all writes via all system functions of 
        /// any binary writers using the underlying stream until StopHash is called. 
        /// </summary>
        /// <seealso cref="StopHash"/>
        public void StartHash()
        {
            m_hashStream.StartHash();
        }
        /// <summary>
        /// Calling StopHash will stop adding up all writes via all system functions of 
        /// any binary writers using the underlying stream and return the hash. 
        /// </summary>
        /// <returns>The hash from all stuff written until now.</returns>
        public byte[] StopHash()
        {
            return m_hashStream.StopHash();
        }

        /// <summary>
        /// Calling StartLengthCalculation will start the length calculation of all writes via 
        /// all system functions of  any binary writers using the underlying stream until StopLengthCalculation is called. 
        /// </summary>
        /// <seealso cref="StopLengthCalculation"/>
        public void StartLengthCalculation()
        {
            // Length is the position difference, so seeks between start and stop count too.
            m_startPosition = m_hashStream.Position;
        }
        /// <summary>
        /// Calling StopLengthCalculation will stop the length calculation of all writes via all system functions 
        /// of any binary writers using the underlying stream and return the length in bytes. 
        /// </summary>
        /// <returns>The total length in bytes from all stuff written until now.</returns>
        public Int64 StopLengthCalculation()
        {
            // Zero means "not started", so a measurement begun at position 0 cannot be stopped and
            // throws.
            if (0 == m_startPosition)
            {
                throw new Exception(Resources.ResCStream_LengthCalculationStopWithoutStart); 
            }
            Int64 length = m_hashStream.Position - m_startPosition;
            // Resets so that a second stop without a new start throws.
            m_startPosition = 0;
            return length;
        }

        public void SetWriteBegin()
        {
            m_hashStream.SetWriteBegin();
        }

        public void ClearWriteBegin()
        {
            m_hashStream.ClearWriteBegin();
        }

        public long WriteBegin
        {
            get
            {
                return m_hashStream.WriteBegin;
            }
        }
        #endregion public methods
        #region private members
        private readonly HashableRangeStream m_hashStream;
        private Int64 m_startPosition;
        
        #endregion private members
    }
}
