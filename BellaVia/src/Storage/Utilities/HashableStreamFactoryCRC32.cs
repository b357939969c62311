/*
 * Supplies HashableStream wrappers that run a CRC_HashAlgorithm over the data passing through a
 * stream, and reports the CRC32 identifier, its description and a 32-bit hash size. Each Create
 * call builds a fresh algorithm instance, so wrapped streams never share hash state.
 */
using System;
using System.IO;

namespace BellaVia.Storage.Utilities {
public class HashableStreamFactoryCRC32 : IHashableStreamFactory {
    #region IHashableStreamFactory Members

    public HashableStream Create(Stream stream) {
        CRC_HashAlgorithm hashAlgorithm = new CRC_HashAlgorithm();
        HashableStream hashableStream = new HashableStreamImpl(stream, hashAlgorithm);
        return hashableStream;
    }

    public Guid HashAlgorithmIdentifier {
        get {
            return HashableStream_HashID.HashID_CRC32;
        }
    }

    public string HashAlgorithmDescription {
        get {
            return HashableStream_HashID.HashDesc_CRC32;
        }
    }

    public int HashSizeValue {
        get {
            return 32;
        }
    }

    #endregion
}

}
