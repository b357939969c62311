/*
 * Wraps a stream and can narrow its view in one of two exclusive modes. SetReadRange fixes a
 * window that starts at the inner stream's current position and spans a given length; Length,
 * Position, Seek and Read then work relative to that window and are clipped to it. SetWriteBegin
 * instead takes the current position as a new origin, so Position, Seek and Length count from
 * there. Only one mode can be active at a time, and a mode must be cleared before it is set again.
 * In either mode only SeekOrigin.Begin is accepted and SetLength is refused. Disposing the wrapper
 * closes the inner stream.
 */
using System;

using System.IO;
using BellaVia.Storage.Properties;

namespace BellaVia.Storage.Utilities {
/// <summary>
/// Implementing class.
/// </summary>
internal class RangeStreamImpl : RangeStream {
    private readonly Stream m_Stream;
    /// <summary>
    /// True between SetReadRange and ClearReadRange; m_ReadRangeBegin is an absolute inner-stream
    /// offset and m_ReadRangeLength is a byte count.
    /// </summary>
    private bool m_HasReadRange;
    private long m_ReadRangeBegin;
    private long m_ReadRangeLength;
    /// <summary>
    /// True between SetWriteBegin and ClearWriteBegin; m_WriteBegin is the inner position treated
    /// as zero.
    /// </summary>
    private bool m_HasWriteBegin;
    private long m_WriteBegin;
    private bool m_AlreadyDisposed = false;

    public RangeStreamImpl(Stream stream) {
        if (stream == null) {
            throw new ArgumentNullException("stream");
        }

        m_Stream = stream;
    }

    /// <summary>
    /// Destructor.
    /// </summary>
    ~RangeStreamImpl() {
        // From the finalizer only the disposed flag is set; the inner stream is left alone because
        // it may already have been finalized.
        Dispose(false);
    }

    public override bool CanRead {
        get {
            return m_Stream.CanRead;
        }
    }

    public override bool CanSeek {
        get {
            return m_Stream.CanSeek;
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
            if (m_HasReadRange) {
                // Reports the window length, not the inner length: a 50-byte range reports 50 even
                // on a 10,000-byte stream.
                return m_ReadRangeLength;
            }

            if (m_HasWriteBegin) {
                // Counts the bytes from the write origin to the inner stream's end; origin 100 on
                // a 250-byte stream gives 150.
                return m_Stream.Length - m_WriteBegin;
            }

            return m_Stream.Length;
        }
    }

    public override long Position {
        get {
            if (m_HasReadRange) {
                // Converts to a window-relative position: with begin 100 and inner position 120
                // the result is 20.
                return m_Stream.Position - m_ReadRangeBegin;
            }

            if (m_HasWriteBegin) {
                return m_Stream.Position - m_WriteBegin;
            }

            return m_Stream.Position;
        }
        set {
            if (m_HasReadRange) {
                // The window end (value equal to the length) is allowed, so a caller can stand
                // just past the last readable byte.
                if (0L > value || value > m_ReadRangeLength) {
                    throw new InvalidOperationException(Resources.ResRangeStream_PositionOutsideRange);
                }

                m_Stream.Position = value + m_ReadRangeBegin;
            } else if (m_HasWriteBegin) {
                if (value < 0L) {
                    throw new InvalidOperationException(Resources.ResRangeStream_PositionBeforeWriteBegin);
                }

                m_Stream.Position = value + m_WriteBegin;
            } else {
                m_Stream.Position = value;
            }
        }
    }

    public override int Read(byte[] buffer, int offset, int count) {
        int rv = 0;
        if (m_HasReadRange) {
            // Bytes left before the window ends. Example: begin 100, length 50 and inner position
            // 120 give 30, so a request for 40 reads at most 30.
            long remainingBytes = m_ReadRangeLength + m_ReadRangeBegin - m_Stream.Position;
            if (count > remainingBytes) {
                rv = m_Stream.Read(buffer, offset, (int)remainingBytes);
            } else {
                rv = m_Stream.Read(buffer, offset, count);
            }
        } else {
            rv = m_Stream.Read(buffer, offset, count);
        }
        return rv;
    }

    public override long Seek(long offset, SeekOrigin origin) {
        // Current- and End-relative seeks are rejected in either mode because offsets are
        // translated from the window's start or the write origin.
        if (SeekOrigin.Begin != origin) {
            if (m_HasReadRange || m_HasWriteBegin) {
                throw new InvalidOperationException(Resources.ResRangeStream_SeekingOnlyFromStreamBegin);
            }
        }
        long rv;
        if (m_HasReadRange) {
            // Same bounds as the Position setter, 0 to the window length inclusive. Seek(10,
            // Begin) with begin 100 moves the inner stream to 110 and returns 10.
            if (0L > offset || offset > m_ReadRangeLength) {
                throw new InvalidOperationException(Resources.ResRangeStream_SeekOffsetOutsideReadRange);
            }

            rv = (m_Stream.Seek((long)offset + m_ReadRangeBegin, origin) - m_ReadRangeBegin);
        } else if (m_HasWriteBegin) {
            if (0L > offset) {
                throw new InvalidOperationException(Resources.ResRangeStream_SeekOffsetBeforeWriteBegin);
            }

            // The offset is shifted by the origin and the result shifted back: origin 100 and
            // offset 5 move the inner stream to 105 and return 5.
            rv = (m_Stream.Seek(offset + m_WriteBegin, origin) - m_WriteBegin);
        } else {
            rv = m_Stream.Seek(offset, origin);
        }
        return rv;
    }

    public override void SetLength(long length) {

        if (m_HasReadRange) {
            throw new InvalidOperationException(Resources.ResRangeStream_ChangeLengthWhenReadRange);
        }

        if (m_HasWriteBegin) {
            throw new InvalidOperationException(Resources.ResRangeStream_ChangeLengthWhenWriteRange);
        }

        m_Stream.SetLength(length);
    }

    public override void Write(byte[] buffer, int offset, int count) {
        // Writes pass straight through in every mode; neither the read window nor the write origin
        // limits them.
        m_Stream.Write(buffer, offset, count);
    }
        
    public override void SetReadRange(long rangeLength) {

        if (m_HasReadRange) {
            throw new InvalidOperationException(Resources.ResRangeStream_ReadRangeExists);
        }

        if (m_HasWriteBegin) {
            throw new InvalidOperationException(Resources.ResRangeStream_ReadRangeWhileWriteOffset);
        }

        // The window must fit inside the current data. Example: length 140, position 100 and range
        // 50 need 150, which exceeds 140, so this throws; a range of 40 is accepted.
        if (m_Stream.Length < m_Stream.Position + rangeLength) {
            throw new InvalidOperationException(Resources.ResRangeStream_ReadRangeTooLarge);
        }

        // The window starts where the inner stream is now, so the caller must position it first;
        // the wrapper's Position then reads 0.
        m_ReadRangeBegin = m_Stream.Position;
        m_ReadRangeLength = rangeLength;
        m_HasReadRange = true;
    }

    public override void ClearReadRange() {
        // Resets begin and length to 0 without moving the inner stream, and is allowed even when
        // no range is set.
        m_ReadRangeBegin = 0;
        m_ReadRangeLength = 0;
        m_HasReadRange = false;
    }

    public override long ReadRangeBegin {
        get {
            return m_ReadRangeBegin;
        }
    }

    public override long ReadRangeLength {
        get {
            return m_ReadRangeLength;
        }
    }

    public override void SetWriteBegin() {

        if (m_HasWriteBegin) {
            throw new InvalidOperationException(Resources.ResRangeStream_WriteOffsetExists);
        }
        
        if (m_HasReadRange) {
            throw new InvalidOperationException(Resources.ResRangeStream_WriteOffsetWhileReadRange);
        }

        m_HasWriteBegin = true;
        // Captured from the inner stream's current position, so the wrapper's Position reads 0
        // right after.
        m_WriteBegin = m_Stream.Position;
    }

    public override void ClearWriteBegin() {
        m_HasWriteBegin = false;
        m_WriteBegin = 0;
    }

    public override long WriteBegin {
        get {
            return m_WriteBegin;
        }
    }

    /// <summary>
    /// Direct access bypasses all range and origin translation.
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
}

}
