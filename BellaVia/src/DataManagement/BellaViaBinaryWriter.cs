/*
 * Binary writer exposing 7-bit variable-length integer encoding as WriteCompressInt32; values
 * below 128 take a single byte.
 */
using System.IO;

namespace BellaVia.DataManagement
{    
    internal class BellaViaBinaryWriter : BinaryWriter
    {
        public BellaViaBinaryWriter(Stream output)
            : base(output)
        {
        }

        public void WriteCompressInt32(int value)
        {
            Write7BitEncodedInt(value);
        }
    }
}
