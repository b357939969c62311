/*
 * Supplies HashableStream wrappers that compute an MD5 digest of the bytes read or written, using
 * MD5CryptoServiceProvider. It reports the MD5 identifier and description with a 128-bit hash
 * size. The class is internal; within this code it is created by
 * HashableStreamFactoryFactory.Create.
 */
using System.IO;
using System.Security.Cryptography;
using BellaVia.Storage;
using BellaVia.Storage.Utilities;
using System;

namespace BellaVia.Storage.Utilities
{
    internal class HashableStreamFactoryMD5 : IHashableStreamFactory
    {
        #region IHashableStreamFactory Members

        public HashableStream Create(Stream stream)
        {
            // A new provider for each stream keeps each wrapper's running digest separate.
            HashableStream hashableStream = new HashableStreamImpl(stream, new MD5CryptoServiceProvider());
            return hashableStream;
        }

        public Guid HashAlgorithmIdentifier
        {
            get
            {
                return HashableStream_HashID.HashID_MD5;
            }
        }

        public string HashAlgorithmDescription
        {
            get
            {
                return HashableStream_HashID.HashDesc_MD5;
            }
        }
        public int HashSizeValue
        {
            get
            {
                return 128;
            }
        }
        #endregion
    }
}
