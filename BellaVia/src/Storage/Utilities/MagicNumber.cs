/*
 * Maps names to 32-bit magic numbers and writes or checks them as 4-byte markers in a stream. The
 * name/number table is static, so every MagicNumber instance shares one registry.
 * ConnectMagicStringAndNumber pairs a name with a number explicitly; a name looked up without a
 * pairing gets a number derived from its MD5 hash, which is then registered. Deserialize reads
 * four bytes and throws MagicNumberException when they differ from the expected name's number,
 * using a reverse lookup to name both values.
 */
using System;
using System.Collections.Generic;

using System.Text;
using System.IO;
using System.Security.Cryptography;

namespace BellaVia.Storage.Utilities {

public class MagicNumber : IMagicNumber {
    /// <summary>
    /// Holds one number per name and, because of the check in AddToDictionary, one name per number.
    /// </summary>
    private static Dictionary<string, UInt32> s_MapNameValue = new Dictionary<string,UInt32>();

    #region IMagicNumber Members
    public MagicNumber() {
	}

	public bool ConnectMagicStringAndNumber(string magicName, UInt32 magicNumber) {
		return AddToDictionary(magicName, magicNumber);
	}

    public void Deserialize(Stream stream, string magicName) {
        // The reader is left undisposed; disposing it would also close the caller's stream.
        BinaryReader binaryReader = new BinaryReader(stream); 
        UInt32 expectedMagicNumber = GetMagicNumberForName(magicName);
        UInt32 actualMagicNumber = binaryReader.ReadUInt32();
        if (expectedMagicNumber != actualMagicNumber) {
            string expectedMagicString = GetMagicString(expectedMagicNumber);
            string actualMagicString = GetMagicString(actualMagicNumber);
            throw new MagicNumberException(expectedMagicNumber, expectedMagicString, actualMagicNumber, actualMagicString);
        }
    }

    public string GetMagicString(UInt32 magicNumber) {
        string magicString = "<not defined>";
        // The reverse lookup scans every pair; a number with no registered name gives "<not
        // defined>".
        if (s_MapNameValue.ContainsValue(magicNumber)) {
            foreach (KeyValuePair<string, uint> pair in s_MapNameValue) {
                if (magicNumber == pair.Value) {
                    magicString = pair.Key;
                    break;
                }
            }
        }

        return magicString;
    }

    public void Serialize(Stream stream, string magicName) {
        UInt32 magicNumber = GetMagicNumberForName(magicName);
        BinaryWriter binaryWriter = new BinaryWriter(stream);
        // BinaryWriter writes the UInt32 as four little-endian bytes, which ReadUInt32 in
        // Deserialize reads back.
        binaryWriter.Write(magicNumber);
    }

    #endregion
    private static UInt32 GetMagicNumberForName(string magicString) {
        UInt32 rv;
        lock (s_MapNameValue) {
            if (s_MapNameValue.ContainsKey(magicString)) {
                rv = s_MapNameValue[magicString];
            } else {
                // If this hash already belongs to another name, AddToDictionary does not store the
                // pair, but the hash is still returned.
                rv= GetHashForString(magicString);
                AddToDictionary(magicString, rv);
            }
        }
        return rv;
    }

    private static UInt32 GetHashForString(string theString) {
        MD5 hasher = MD5.Create();
        byte[] hash = hasher.ComputeHash(Encoding.Default.GetBytes(theString));
        // The first four bytes of the 16-byte MD5 digest, read in the machine's byte order, become
        // the number. Because the name is encoded with Encoding.Default, the value for non-ASCII
        // names depends on the system code page.
        UInt32 rv = BitConverter.ToUInt32(hash, 0);

        return rv;
    }

    private static bool AddToDictionary(string magicName, UInt32 magicValue) {
        bool rv = false;
        lock (s_MapNameValue) {
            // Returns true for a new pair whose name and number are both free, or when the name is
            // already mapped to this same number. It returns false when the name maps elsewhere or
            // the number belongs to another name.
            if (!s_MapNameValue.ContainsKey(magicName) && !s_MapNameValue.ContainsValue(magicValue)) {
                s_MapNameValue.Add(magicName, magicValue);
                rv = true;
            } else if (s_MapNameValue.ContainsKey(magicName) && magicValue == s_MapNameValue[magicName]) {
                rv = true;
            }
        }
        return rv;
    }
}

}
