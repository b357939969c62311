/*
 * A HashAlgorithm that discards all input and finishes with an empty byte array;
 * HashableStreamFactoryNop uses it to pass data through unhashed.
 */
using System.Security.Cryptography;

namespace BellaVia.Storage.Utilities {
class NOP_Hash : HashAlgorithm {
    #region Protected methods

    protected override void HashCore(byte[] array, int ibStart, int cbSize) {
    }

    protected override byte[] HashFinal() {
        return new byte[] { };
    }

    #endregion

    #region Public methods

    public override void Initialize() {
    }

    #endregion
}

}
