/*
 * Wraps a stream so that, between StartHash and StopHash, every byte read from or written to it is
 * also fed to a HashAlgorithm; outside that window it only passes calls through. While hashing is
 * active, Seek, the Position setter and SetLength throw, and CanSeek reports false, so the digest
 * covers exactly the contiguous bytes that passed through, in order. The expected sequence is
 * StartHash, then Reads or Writes, then StopHash for the digest; each StartHash reinitialises the
 * algorithm, so one wrapper can hash several runs in turn. The wrapper owns the inner stream, and
 * disposing it closes that stream.
 */
using System;
using System.IO;
using System.Security.Cryptography;

namespace BellaVia.Storage.Utilities {

/// <summary>
/// 'Stream' implementation that catches all the read and written data and calculates a hash.
/// </summary>
internal class HashableStreamImpl : HashableStream {
    private readonly Stream m_Stream;
    private readonly HashAlgorithm m_HashAlgorithm;
    /// <summary>
    /// True between a successful StartHash and the following StopHash; it gates hashing in Read and
    /// Write and blocks position and length changes.
    /// </summary>
    private bool m_HashActive;
    /// <summary>
    /// Guards Dispose so the inner stream is closed at most once.
    /// </summary>
    private bool m_AlreadyDisposed = false;

    public HashableStreamImpl(Stream stream, HashAlgorithm hashAlgorithm) {
        if (stream == null) {
            throw new ArgumentNullException("stream");
        }

        if (hashAlgorithm == null) {
            throw new ArgumentNullException("hashAlgorithm");
        }

        m_Stream = stream;
        m_HashAlgorithm = hashAlgorithm;
    }

    /// <summary>
    /// Destructor
    /// </summary>
    ~HashableStreamImpl() {
        // Runs with false from the finalizer, so only the flag is set; the inner stream is left
        // alone because it may already have been finalized.
        Dispose(false);
    }

    public override bool CanRead {
        get {
            return m_Stream.CanRead;
        }
    }

    public override bool CanSeek {
        get {
            // Reports false while hashing even if the inner stream can seek, matching the
            // exceptions thrown by Seek and the Position setter.
            return !m_HashActive && m_Stream.CanSeek;
        }
    }

    public override bool CanWrite {
        get {
            return m_Stream.CanWrite;
        }
    }

    public override void Flush() {
        m_Stream.Flush();
    }

    public override long Length {
        get {
            return m_Stream.Length;
        }
    }

    public override long Position {
        get {
            return m_Stream.Position;
        }
        set {
            if (m_HashActive) {
                throw new InvalidOperationException(BellaVia.Storage.Properties.Resources.ResHashStream_ChangePositionDuringHash);
            }

            m_Stream.Position = value;
        }
    }

    public override int Read(byte[] buffer, int offset, int count) {
        int rv;

        // Only the rv bytes actually returned are hashed, so a short read adds just what the
        // caller received. For example, count 4096 with 100 bytes available hashes 100 bytes, and
        // 0 at end of stream adds nothing.
        rv = m_Stream.Read(buffer, offset, count);

        if (m_HashActive) {
            // The output region is the same as the input; TransformBlock copies the bytes onto
            // themselves, so the caller's data is unchanged.
            m_HashAlgorithm.TransformBlock(buffer, offset, rv, buffer, offset);
        }

        return rv;
    }

    public override long Seek(long offset, SeekOrigin origin) {
        if (m_HashActive) {
            throw new InvalidOperationException(BellaVia.Storage.Properties.Resources.ResHashStream_SeekDuringHash);
        }

        long rv = m_Stream.Seek(offset, origin);
        
        return rv;
    }

    public override void SetLength(long length) {
        if (m_HashActive) {
            throw new InvalidOperationException(BellaVia.Storage.Properties.Resources.ResHashStream_ChangeLengthDuringHash);
        }

        m_Stream.SetLength(length);
    }

    public override void Write(byte[] buffer, int offset, int count) {
        if (m_HashActive) {
            // Bytes are hashed exactly as the caller passed them, before they reach the inner
            // stream.
            m_HashAlgorithm.TransformBlock(buffer, offset, count, buffer, offset);
        }

        m_Stream.Write(buffer, offset, count);
    }

    /// <summary>
    /// Starts calculating the hash.
    /// </summary>
    public override void StartHash() {
        m_HashAlgorithm.Initialize();

        if (m_HashActive) {
            throw new InvalidOperationException(BellaVia.Storage.Properties.Resources.ResHashStream_HashAlreadyStarted);
        }

        m_HashActive = true;
    }

    /// <summary>
    /// Finalizes calculating the hash and returns the result. The hash is as big as defined in hash function used.
    /// </summary>
    public override byte[] StopHash() {
        if (!m_HashActive) {
            throw new InvalidOperationException(BellaVia.Storage.Properties.Resources.ResHasStream_HashNotStarted);
        }

        m_HashActive = false;
        // A zero-length final block finishes the algorithm without adding data; the Hash property
        // is read only after this call.
        m_HashAlgorithm.TransformFinalBlock(m_DummyBuffer, 0, 0);
        byte[] rv = m_HashAlgorithm.Hash;

        return rv;
    }

    /// <summary>
    /// Exposes the wrapped stream; reading or writing it directly bypasses the hash and the seek
    /// restrictions.
    /// </summary>
    public Stream BaseStream {
        get {
            return m_Stream;
        }
    }

    #region Protected members

    protected override void Dispose(bool isDisposing) {
        try {
            if (!m_AlreadyDisposed) {
                if (isDisposing) {
                    // Release managed resources...
                    m_Stream.Close();
                }

                // Release unmanaged resources. If disposing is false, 
                // only the following code is executed.

                // Indicate that the instance has been disposed.
                m_AlreadyDisposed = true;
            }
        }
        finally {
            // In finally, so the base Stream cleanup runs even if closing the inner stream throws.
            base.Dispose(isDisposing);
        }
    }

    #endregion Protected members

    #region Private fields

    /// <summary>
    /// Zero-length input for TransformFinalBlock in StopHash.
    /// </summary>
    private readonly byte[] m_DummyBuffer = new byte[] { };

    #endregion
}

}
