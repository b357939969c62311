using System;
using System.IO;

namespace BellaVia.Storage
{
    /// <summary>
    /// Holds one fixed-size byte buffer and moves it to or from a stream in a single call.
    /// </summary>
    class BlobReaderWriter : IObjectReader, IObjectWriter
    {
        // Arbitrary object which cannot be represented as some primitive / simple type
        private byte[] m_Blob;

        public BlobReaderWriter(int blobSize)
        {
            m_Blob = new byte[blobSize];
        }

        #region Read / Write Compressed Binary
        public void Read(Stream readStream)
        {
            // Reads repeatedly until the buffer is full; a stream that ends before the buffer
            // is filled makes this throw.
            int bytesRead = readStream.Read(m_Blob, 0, m_Blob.Length);
            int chunk = bytesRead;
            while (chunk > 0 && bytesRead < m_Blob.Length)
            {
                chunk = readStream.Read(m_Blob, bytesRead, m_Blob.Length - bytesRead);
                bytesRead += chunk;
            }
            if (m_Blob.Length != bytesRead)
            {
                string strErrMsg = string.Format(Properties.Resources.ResBlobRW_SizeMismatch, m_Blob.Length, bytesRead);
                throw new InvalidOperationException(strErrMsg);
            }
        }

        public void Write(Stream writeStream)
        {
            writeStream.Write(m_Blob, 0, m_Blob.Length);
        }
        #endregion Read / Write Compressed Binary
    }
}
