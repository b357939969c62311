/*
 * Turns a hash algorithm GUID into the matching IHashableStreamFactory by comparing it with the
 * identifiers in HashableStream_HashID. It returns a new factory object on every call. Four
 * identifiers are recognised: CRC32, MD5, SHA1 and NOP.
 */
using System;
using System.Security.Cryptography;
using BellaVia.Storage.Properties;

namespace BellaVia.Storage.Utilities {
public class HashableStreamFactoryFactory : IHashableStreamFactoryFactory {
    #region IHashableStreamFactoryFactory Members

    public IHashableStreamFactory Create(Guid hashAlgorithmIdentifier) {
        if (HashableStream_HashID.HashID_CRC32 == hashAlgorithmIdentifier) {
            return new HashableStreamFactoryCRC32();
        } else if (HashableStream_HashID.HashID_MD5 == hashAlgorithmIdentifier) {
            return new HashableStreamFactoryMD5();
        } else if (HashableStream_HashID.HashID_SHA1 == hashAlgorithmIdentifier) {
            return new HashableStreamFactorySha1();
        } else if (HashableStream_HashID.HashID_NOP == hashAlgorithmIdentifier) {
            return new HashableStreamFactoryNop();
        } else {
            // Any other GUID ends here: the resource message is formatted with the rejected GUID
            // and thrown as an ArgumentException that names the parameter.
            string s = string.Format(Resources.ResHashFactory_InvalidIdentifier, hashAlgorithmIdentifier);
            throw new ArgumentException(s, "hashAlgorithmIdentifier");
        }
    }

    #endregion
}

}
