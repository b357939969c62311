/*
 * Supplies HashableStream wrappers that compute a SHA-1 digest with SHA1Managed over the data
 * streamed through them. It reports the SHA1 identifier and description with a 160-bit (20-byte)
 * hash size.
 */
using System;
using System.IO;
using System.Security.Cryptography;

namespace BellaVia.Storage.Utilities {
class HashableStreamFactorySha1 : IHashableStreamFactory {
    #region IHashableStreamFactory Members

    public HashableStream Create(Stream stream) {
        // Each wrapper gets its own SHA1Managed, so separate wrappers never mix their running
        // state.
        HashableStream hashableStream = new HashableStreamImpl(stream, new SHA1Managed());
        return hashableStream;
    }

    public Guid HashAlgorithmIdentifier {
        get {
            return HashableStream_HashID.HashID_SHA1;
        }
    }

    public string HashAlgorithmDescription {
        get {
            return HashableStream_HashID.HashDesc_SHA1;
        }
    }

    public int HashSizeValue {
        get {
            return 160;
        }
    }

    #endregion
}

}
