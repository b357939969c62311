using System.IO;

namespace BellaVia.Storage.Utilities
{
	/// <summary>
	/// This is a helper class that can be used to
	/// read and write a version number from
	/// and to an arbitrary file stream.
	/// </summary>
	/// <remarks>
	/// It is possible to read an entire project file
	/// and determine its version - this will triggered
	/// by the version number as the only serialized
	/// element.
	/// </remarks>
	public class VersionNumber : IVersionNumber
	{
        #region IVersionNumber Members

        /// <summary>
        /// Reads two bytes as a little-endian UInt16 from the current stream position and advances
        /// the stream past them. The reader is not disposed, so the stream stays open for the
        /// caller.
        /// </summary>
        public void Deserialize(Stream stream, ushort expectedVersion)
        {
            BinaryReader reader = new BinaryReader(stream);

            ushort readVersion = reader.ReadUInt16();

            // compare versions
            if (expectedVersion != readVersion)
            {
                // Thrown when the version read does not match the expected one. The stream has
                // already moved past the version bytes.
                throw new VersionNumberException(expectedVersion, readVersion);
            }
        }
        public ushort ReadVersionNumber(Stream stream)
        {
            BinaryReader reader = new BinaryReader(stream);

            ushort readVersion = reader.ReadUInt16();

            return readVersion;
        }
        /// <summary>
        /// Writes exactly two bytes, little-endian, without flushing or closing the stream.
        /// </summary>
        public void Serialize(Stream stream, ushort version)
        {
            BinaryWriter writer = new BinaryWriter(stream);

            writer.Write(version);
        }

        #endregion
    }
}
