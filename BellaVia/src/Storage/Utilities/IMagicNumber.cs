/*
 * Links magic names to numbers, then writes or reads a stream's magic value by name.
 */
using System.IO;

namespace BellaVia.Storage.Utilities
{
    public interface IMagicNumber
    {
        bool ConnectMagicStringAndNumber(string magicName, uint magicNumber);
        void Serialize(Stream stream, string magicName);
        void Deserialize(Stream stream, string magicName);
        string GetMagicString(uint magicNumber);
    }
}
