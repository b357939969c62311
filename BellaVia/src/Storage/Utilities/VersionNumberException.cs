using System;
using System.Globalization;
using System.IO;
using BellaVia.Storage.Properties;

namespace BellaVia.Storage.Utilities
{
    /// <summary>
    /// Thrown when the version number read from a stream is not the expected one.
    /// </summary>
    public class VersionNumberException : IOException
    {
        public VersionNumberException(ushort expectedVersion, ushort readVersion)
            : base(string.Format(CultureInfo.InvariantCulture, "{0} {1} ({2})",
                Resources.ResII_VersionMismatch, readVersion, expectedVersion))
        {
        }
    }
}
