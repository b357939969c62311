/*
 * Binary reader exposing 7-bit variable-length integer decoding as ReadCompressedInt32, the
 * counterpart of WriteCompressInt32.
 */
using System.IO;

namespace BellaVia.DataManagement
{
    internal class BellaViaBinaryReader : BinaryReader
    {
        public BellaViaBinaryReader(Stream input)
            : base(input)
        {
        }

        public int ReadCompressedInt32()
        {
            return Read7BitEncodedInt();
        }
    }
}
