/*
 * Supplies HashableStream wrappers whose algorithm is NOP_Hash, which ignores every byte, so data
 * passes through unchanged and StopHash yields an empty array. The reported size of 0 bits matches
 * that empty result. The NOP identifier lets callers choose no hashing through the same factory
 * path as the real algorithms.
 */
using System.IO;
using BellaVia.Storage;
using BellaVia.Storage.Utilities;
using System;

namespace BellaVia.Storage.Utilities
{
    class HashableStreamFactoryNop : IHashableStreamFactory
    {
        #region IHashableStreamFactory Members

        public HashableStream Create(Stream stream)
        {
            HashableStream hashableStream = new HashableStreamImpl(stream, new NOP_Hash());
            return hashableStream;
        }

        public Guid HashAlgorithmIdentifier
        {
            get
            {
                return HashableStream_HashID.HashID_NOP;
            }
        }

        public string HashAlgorithmDescription
        {
            get
            {
                return HashableStream_HashID.HashDesc_NOP;
            }
        }

        public int HashSizeValue
        {
            get
            {
                return 0;
            }
        }

        #endregion
    }
}
