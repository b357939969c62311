using System;
using System.Globalization;
using System.IO;
using BellaVia.Storage.Properties;

namespace BellaVia.Storage.Utilities
{
    /// <summary>
    /// Thrown when the magic number read from a stream is not the expected one.
    /// </summary>
    public class MagicNumberException : IOException
    {
        public MagicNumberException(UInt32 expectedMagicNumber, string expectedMagicString,
            UInt32 actualMagicNumber, string actualMagicString)
            : base(string.Format(CultureInfo.InvariantCulture, "{0} ({1} 0x{2:X8}, {3} 0x{4:X8})",
                Resources.ResII_MagicMismatch, expectedMagicString, expectedMagicNumber,
                actualMagicString, actualMagicNumber))
        {
        }
    }
}
