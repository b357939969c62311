using System;
using System.IO;

namespace BellaVia.Storage.Utilities
{
    public abstract class RangeStream : Stream
    {
        #region Public Interface
        /// <summary>
        /// Sets the read range for the stream by its length. The length of the readable range starts at the current Position. <para/>
        /// Trying to exceed this range by reads or seeks without clearing the read range will throw an StreamReadException exception.
        /// </summary>
        public abstract void SetReadRange(Int64 rangeLength);
        public abstract void ClearReadRange();

        public abstract Int64 ReadRangeBegin
        {
            get;
        }
        public abstract Int64 ReadRangeLength
        {
            get;
        }
        public abstract void SetWriteBegin();
        public abstract void ClearWriteBegin();
        public abstract Int64 WriteBegin
        {
            get;
        }

        #endregion Public Interface

    }
}
