/*
 * Combines a HashableStream with a RangeStreamImpl built over that same hash stream, so one object
 * offers both hashing and read and write range limits. StartHash and StopHash go straight to the
 * hash stream. Every Stream member and every range member goes through the range stream. The
 * object owns both: disposing it closes the range stream first and then the hash stream.
 */
using System;
using System.IO;

namespace BellaVia.Storage.Utilities
{
    /// <summary>
    /// Implements the <see cref="RangeStream"/> interface on a given HashableStream. 
    /// Ensures that operations on this stream cannot hurt any system state of the underlying stream.
    /// In case of invalid operations a StreamReadException or StreamWriteException will be thrown. 
    /// </summary>
    internal class HashableRangeStreamImpl : HashableRangeStream
    {
        /// <summary>
        /// The range stream is created here over the given hash stream, and both fields are
        /// readonly, so the two always refer to the same underlying data.
        /// </summary>
        public HashableRangeStreamImpl(HashableStream hashStream)
        {
            m_HashStream = hashStream;
            m_RangeStream = new RangeStreamImpl(m_HashStream);
        }

        #region Desctruction [IDisposable]
        /// <summary>
        /// The finalizer path calls Dispose(false), which closes neither wrapped stream and only
        /// marks this object disposed.
        /// </summary>
        ~HashableRangeStreamImpl()
        {
            Dispose(false);
        }
        #endregion Desctruction [IDisposable]

        public override void StartHash()
        {
            m_HashStream.StartHash();
        }

        /// <summary>
        /// Returns whatever hash the wrapped stream has gathered since StartHash; this class keeps
        /// no hash state of its own.
        /// </summary>
        public override byte[] StopHash()
        {
            return m_HashStream.StopHash();
        }

        public override void SetReadRange(long rangeLength)
        {
            m_RangeStream.SetReadRange(rangeLength);
        }

        public override void ClearReadRange()
        {
            m_RangeStream.ClearReadRange();
        }

        public override long ReadRangeBegin
        {
            get 
            {
                return m_RangeStream.ReadRangeBegin;
            }
        }

        public override long ReadRangeLength
        {
            get
            {
                return m_RangeStream.ReadRangeLength;
            }
        }

        public override void SetWriteBegin()
        {
            m_RangeStream.SetWriteBegin();
        }

        public override void ClearWriteBegin()
        {
            m_RangeStream.ClearWriteBegin();
        }

        public override long WriteBegin
        {
            get
            {
                return m_RangeStream.WriteBegin;
            }
        }


        #region Stream Implementation
        public override bool CanRead
        {
            get 
            {
                return m_RangeStream.CanRead;
            }
        }

        public override bool CanSeek
        {
            get 
            { 
                return m_RangeStream.CanSeek;
            }
        }

        public override bool CanWrite
        {
            get
            {
                return m_RangeStream.CanWrite;
            }
        }

        public override void Flush()
        {
            m_RangeStream.Flush();
        }

        public override long Length
        {
            get 
            {
                return m_RangeStream.Length;
            }
        }

        public override long Position
        {
            get
            {
                return m_RangeStream.Position;
            }
            set
            {
                m_RangeStream.Position = value;
            }
        }

        public override int Read(byte[] buffer, int offset, int count)
        {
            return m_RangeStream.Read(buffer, offset, count);
        }

        public override long Seek(long offset, SeekOrigin origin)
        {
            return m_RangeStream.Seek(offset, origin);
        }

        public override void SetLength(long value)
        {
            m_RangeStream.SetLength(value);
        }

        public override void Write(byte[] buffer, int offset, int count)
        {
            m_RangeStream.Write(buffer, offset, count);
        }
        #endregion Stream Implementation

        #region Resource Handling
        /// <summary>
        /// Reached from Close or Dispose on the explicit path and from the finalizer otherwise;
        /// m_AlreadyDisposed stops the two Close calls from running a second time.
        /// </summary>
        protected override void Dispose(bool isDisposing)
        {
            try
            {
                if (!m_AlreadyDisposed)
                {
                    if (isDisposing)
                    {
                        // free managed objects
                        m_RangeStream.Close();
                        m_HashStream.Close();
                    }
                    m_AlreadyDisposed = true;
                }
            }
            finally
            {
                // Runs in finally so the Stream base cleanup happens even if closing a wrapped
                // stream throws.
                base.Dispose(isDisposing);
            }
        }
        #endregion Resource Handling

        #region members
        /// <summary>
        /// Used directly only for hashing and for closing; all data access goes through
        /// m_RangeStream.
        /// </summary>
        private readonly HashableStream m_HashStream;
        private readonly RangeStream m_RangeStream;
        private bool m_AlreadyDisposed;
        #endregion members
    }
}
