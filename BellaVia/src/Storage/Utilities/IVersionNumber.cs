/*
 * Writes a ushort version to a stream and reads it back, either checked against an expected value
 * or returned as read.
 */
using System.IO;

namespace BellaVia.Storage.Utilities
{
    public interface IVersionNumber
    {
        void Serialize(Stream stream, ushort version);
        void Deserialize(Stream stream, ushort expectedVersion);
        ushort ReadVersionNumber(Stream stream);
    }
}
