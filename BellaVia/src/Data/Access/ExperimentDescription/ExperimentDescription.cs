/*
 * Reads and writes four experiment-level integer settings (hyphenation, ionization, MS type and MS
 * data) stored as project metadata, and exposes them as enum properties. A constructor first
 * obtains a project, either as a reference-counted clone or from a storage unit's provider. It
 * then resolves one metadata id per setting in GetMetadataIds. Getters look the id up in the
 * project's integer entries and fall back to 0, while setters append a one-entry metadata record
 * built by the metadata factory. The ids stay fixed after construction, and Dispose releases the
 * project.
 */
using System;
using BellaVia.Data.Access.StorageManagement;
using BellaVia.Data.Access.ExperimentDescription.Properties;
using BellaVia.Data.Compression;
using BellaVia.Data.Objects.MsPeakList;
using BellaVia.Data.Objects.MsSpectrum;
using BellaVia.Storage;
using BellaVia.Data.Schema;
using BellaVia.Data;

namespace BellaVia.Data.Access.ExperimentDescription
{
    internal class ExperimentDescription : IExperimentDescription
    {
        /// <summary>
        /// Sentinel id for a permanent name that a read-only project does not hold; GetMetadata
        /// returns 0 for it and SetMetadata throws.
        /// </summary>
        private const long c_InvalidId = -1;

        readonly BellaVia.Storage.ISProject m_Project;
        readonly IMetadataFactory m_MetadataFactory;
        /// <summary>
        /// Taken once in a constructor and used only by the Has* properties, whereas GetMetadata
        /// fetches the project metadata again on every call.
        /// </summary>
        IMetadata m_MetadataProject;

        /// <summary>
        /// Permanent names key each setting in the project's metadata string table, and display
        /// names are registered with them; only MSType has a display name that differs.
        /// </summary>
        readonly string m_HyphenationMetaPermName = "Hyphenation";
        readonly string m_HyphenationMetaDispName = "Hyphenation";
        readonly string m_IonizationMetaPermName = "Ionization";
        readonly string m_IonizationMetaDispName = "Ionization";
        readonly string m_MSTypeMetaPermName = "MSType";
        readonly string m_MSTypeMetaDispName = "Type of MS";
        readonly string m_MSDataMetaPermName = "MSData";
        readonly string m_MSDataMetaDispName = "MSData";

        /// <summary>
        /// Set by GetMetadataIds; they remain c_InvalidId only when the project is read-only and
        /// lacks the matching permanent name.
        /// </summary>
        long m_HyphenationMetadataId = c_InvalidId;
        long m_IonizationMetadataId = c_InvalidId;
        long m_MSTypeMetadataId = c_InvalidId;
        long m_MSDataMetadataId = c_InvalidId;

        private bool m_AlreadyDisposed = false;

        public ExperimentDescription(BellaVia.Storage.ISProject theProject, IMetadataFactory metadataFactory)
        {   
            // The project must support reference cloning, and this instance works on the clone
            // returned by CloneForReferenceCount, which Dispose later releases.
            BellaVia.Storage.IReferenceCloneable cloneableProject = theProject as BellaVia.Storage.IReferenceCloneable;
            if (null == cloneableProject)
            {
                throw new InvalidOperationException(Properties.Resource.Res_ExpDesc_ProjectNotCloneable);
            }
            m_Project = (BellaVia.Storage.ISProject)cloneableProject.CloneForReferenceCount();
            m_MetadataFactory = metadataFactory;
            m_MetadataProject = m_Project.GetProjectMetadata();

            // Must come after m_Project is assigned, since id resolution queries that project.
            GetMetadataIds();
        }

        /// <summary>
        /// Accepts only storage units implementing the internal provider interface and takes their
        /// SProject without cloning; any other unit raises InvalidOperationException with the
        /// unit's string in the message.
        /// </summary>
        public ExperimentDescription(IStorageUnit storageUnit, IMetadataFactory metadataFactory)
        {
            BellaVia.Storage.ISProject theProject = null;
            try
            {
                StorageManagement.Internal.IStorageUnitProviderStorage storageProviderStorage =
                    storageUnit as StorageManagement.Internal.IStorageUnitProviderStorage;
                if (null == storageProviderStorage)
                {
                    string text = string.Format(
                        Properties.Resource.Res_ExpDesc_UnsupportedStorageUnit,
                        storageUnit.StorageUnitString);
                    throw new InvalidOperationException(text);
                }
                theProject = storageProviderStorage.SProject;

            }
            catch (Exception)
            {
                // Any exception is rethrown after a project already obtained has been disposed.
                if (null != theProject)
                {
                    theProject.Dispose();
                    theProject = null;
                }
                throw;
            }
            m_Project = theProject;
            m_MetadataFactory = metadataFactory;
            m_MetadataProject = m_Project.GetProjectMetadata();

            GetMetadataIds();
        }

        /// <summary>
        /// A writable project registers each permanent/display name pair and keeps the returned id;
        /// a read-only project can only look names up, so absent names keep c_InvalidId.
        /// </summary>
        private void GetMetadataIds()
        {
            if (!m_Project.IsReadOnly())
            {
                m_HyphenationMetadataId = m_Project.RegisterMetadataStrings(
                    m_HyphenationMetaPermName, m_HyphenationMetaDispName);
                m_IonizationMetadataId = m_Project.RegisterMetadataStrings(
                    m_IonizationMetaPermName, m_IonizationMetaDispName);
                m_MSTypeMetadataId = m_Project.RegisterMetadataStrings(
                    m_MSTypeMetaPermName, m_MSTypeMetaDispName);
                m_MSDataMetadataId = m_Project.RegisterMetadataStrings(
                    m_MSDataMetaPermName, m_MSDataMetaDispName);
            }
            else
            {
                m_HyphenationMetadataId = GetMetadataStringId(m_HyphenationMetaPermName);
                m_IonizationMetadataId = GetMetadataStringId(m_IonizationMetaPermName);
                m_MSTypeMetadataId = GetMetadataStringId(m_MSTypeMetaPermName);
                m_MSDataMetadataId = GetMetadataStringId(m_MSDataMetaPermName);
            }
        }

        /// <summary>
        /// Checks HasMetadataString first so that a missing name yields c_InvalidId rather than an
        /// id lookup.
        /// </summary>
        private long GetMetadataStringId(string permName)
        {
            long id = c_InvalidId;
            if (m_Project.HasMetadataString(permName))
            {
                id = m_Project.GetMetadataStringId(permName);
            }
            return id;
        }


        /// <summary>
        /// Dispose(false) only marks the instance disposed and leaves the project alone, because
        /// other managed objects may already have been finalized.
        /// </summary>
        ~ExperimentDescription()
        {
            Dispose(false);
        }

        /// <summary>
        /// Returns 0 both when the id is unresolved and when no integer entry exists for it, so an
        /// unset MSType reads as (MSType)0.
        /// </summary>
        private int GetMetadata(long id)
        {
            if (id != c_InvalidId)
            {
                IMetadata metaProject = m_Project.GetProjectMetadata();
                if (metaProject.IntEntries.ContainsKey(id))
                {
                    return metaProject.IntEntries[id];
                }
                
            }
            return 0;
        }

        /// <summary>
        /// Each write builds a fresh single-entry metadata object and appends it to the project; an
        /// unresolved id throws InvalidOperationException instead.
        /// </summary>
        private void SetMetadata(long id, int value)
        {
            if (id != c_InvalidId)
            {
                IMetadata meta = m_MetadataFactory.Create();
                meta.Add(id, value);
                m_Project.AppendMetadata(meta);
            }
            else
            {
                throw new InvalidOperationException(Properties.Resource.Res_ExpDesc_NotWritable);
            }
        }

        #region IExperimentDescription Members

        /// <summary>
        /// The Has* properties test the metadata object kept from construction rather than
        /// re-reading the project as the getters do.
        /// </summary>
        public bool HasHyphenation
        {
            get 
            {
                return m_MetadataProject.Has(m_HyphenationMetadataId);
            }
        }

        public bool HasIonization
        {
            get 
            {
                return m_MetadataProject.Has(m_IonizationMetadataId);
            }
        }

        public bool HasMSData
        {
            get 
            {
                return m_MetadataProject.Has(m_MSDataMetadataId);
            }
        }

        public bool HasMSType
        {
            get 
            {
                return m_MetadataProject.Has(m_MSTypeMetadataId);
            }
        }

        /// <summary>
        /// The setter stores (int)value and the getter casts the stored int back without checking
        /// that it names a defined enum member.
        /// </summary>
        public Hyphenation Hyphenation
        {
            get
            {
                return (Hyphenation)GetMetadata(m_HyphenationMetadataId);
            }
            set
            {
                SetMetadata(m_HyphenationMetadataId, (int)value);
            }
        }

        public Ionization Ionization
        {
            get
            {
                return (Ionization)GetMetadata(m_IonizationMetadataId);
            }
            set
            {
                SetMetadata(m_IonizationMetadataId, (int)value);
            }
        }

        public MSData MSData
        {
            get
            {
                return (MSData)GetMetadata(m_MSDataMetadataId);
            }
            set
            {
                SetMetadata(m_MSDataMetadataId, (int)value);
            }
        }

        public MSType MSType
        {
            get
            {
                return (MSType)GetMetadata(m_MSTypeMetadataId);
            }
            set
            {
                SetMetadata(m_MSTypeMetadataId, (int)value);
            }
        }

        #endregion



        /// <summary>
        /// Inherited from IDisposable
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            // The project has already been released by Dispose(true), so finalization is
            // suppressed.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Releases the project. Access to the disposed flag is not synchronized, so parallel
        /// calls with true may release the project more than once.
        /// </summary>
        /// <param name="isDisposing"></param>
        protected virtual void Dispose(bool isDisposing)
        {
            if (m_AlreadyDisposed)
            {
                return;
            }
            if (isDisposing)
            {
                // managed resources
                if (null != m_Project)
                {
                    m_Project.Dispose();
                }
            }
            m_AlreadyDisposed = true;
        }
    }
}
