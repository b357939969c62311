using System;
using System.Security.Cryptography;

namespace BellaVia.Storage.Utilities
{
    /// <summary>
    /// The CRC Hash Algorithm, well known from the physical transmission of data.
    /// </summary>
    class CRC_HashAlgorithm : HashAlgorithm
    {
        #region HashAlgorithm Ops

        /// <summary>
        /// Route the data to the CRC HashAlgorithm.
        /// </summary>
        protected override void HashCore(byte[] array, int ibStart, int cbSize)
        {
            // Empty blocks are skipped before reaching the CRC.
            if (cbSize > 0)
            {
                m_Crc.Calculate(array, ibStart, cbSize);
            }
        }
        /// <summary>
        /// Returns the final CRC hash as byte array.
        /// </summary>
        /// <returns>byte[4] hash data, the size of an CRC32 hash.</returns>
        protected override byte[] HashFinal()
        {
            UInt32 crcValue = m_Crc.CrcValue;
            // Byte order follows the machine's endianness via BitConverter.
            return BitConverter.GetBytes(crcValue);
        }

        /// <summary>
        /// Resets the running CRC so the instance can hash a new message.
        /// </summary>
        public override void Initialize()
        {
            m_Crc.Initialize();
        }

        #endregion HashAlgorithm Ops

        #region private constructions
        private CRC32 m_Crc = new CRC32();
        #endregion private constructions
    }
}
