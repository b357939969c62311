/*
 * Builds Metadata instances for IMetadataFactory: empty, from four dictionaries, or as a copy of
 * existing metadata.
 */
using System.Collections.Generic;

namespace BellaVia.Data
{
    public class MetadataFactory : IMetadataFactory
    {
        #region IMetadataFactory Members

        public IMetadata Create()
        {
            return new Metadata();
        }

        public IMetadata Create(IDictionary<long, int> idToIntegral, IDictionary<long, string> idToText, IDictionary<long, double> idToReal, IDictionary<long, byte[]> idToBlob)
        {
            // All four dictionaries must be non-null. They are checked in order, and the first
            // null one throws before any copying starts.
            if (null == idToIntegral)
            {
                throw new System.ArgumentNullException("intEntries");
            }
            if (null == idToText)
            {
                throw new System.ArgumentNullException("idToText");
            }
            if (null == idToReal)
            {
                throw new System.ArgumentNullException("idToReal");
            }
            if (null == idToBlob)
            {
                throw new System.ArgumentNullException("idToBlob");
            }
            return new Metadata(idToIntegral, idToText, idToReal, idToBlob);
        }

        #endregion

        /// <summary>
        /// A null argument gives empty metadata, through the Metadata copy constructor.
        /// </summary>
        public IMetadata Create(IMetadata metadata)
        {
            return new Metadata(metadata);
        }
    }
}
