/*
 * Creates ExperimentDescription instances over a storage unit or a project, handing each the
 * metadata factory given here so its setters can build metadata records.
 */
using BellaVia.Data.Compression;
using BellaVia.Data.Objects.MsPeakList;
using BellaVia.Data.Objects.MsSpectrum;

namespace BellaVia.Data.Access.ExperimentDescription
{
	public class ExperimentDescriptionFactory : IExperimentDescriptionFactory
	{
        public ExperimentDescriptionFactory(IMetadataFactory metadataFactory)
        {
            m_MetadataFactory = metadataFactory;
        }

        #region IExperimentDescriptionFactory Members

        public IExperimentDescription GetInterface(BellaVia.Data.Access.StorageManagement.IStorageUnit project)
        {
            return new ExperimentDescription(project, m_MetadataFactory);
        }

        /// <summary>
        /// The project must be reference-cloneable; each returned instance holds its clone until
        /// disposed.
        /// </summary>
        public IExperimentDescription GetInterface(BellaVia.Storage.ISProject project)
        {
            return new ExperimentDescription(project, m_MetadataFactory);
         }

        #endregion

        readonly IMetadataFactory m_MetadataFactory;
    }
}
