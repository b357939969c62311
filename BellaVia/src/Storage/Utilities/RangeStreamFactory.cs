/*
 * Produces RangeStreamImpl wrappers around a given stream; the RangeStreamImpl constructor rejects
 * a null stream.
 */
using System.IO;
using BellaVia.Storage.Properties;

namespace BellaVia.Storage.Utilities {
class RangeStreamFactory : IRangeStreamFactory {
    #region IRangeStreamFactory Members

    public RangeStream Create(Stream stream) {
        return new RangeStreamImpl(stream);
    }
    #endregion
}

}
