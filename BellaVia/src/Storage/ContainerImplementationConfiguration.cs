/*
 * Bundles the stream factories, current hash ID, stream manager and project lock handling that a
 * container implementation needs, and ties their lifetime to this object. The two shared
 * references are counted up with AddRef in the constructor and counted down with Release in
 * Dispose, so each configuration holds one share while it lives. The container stream factory is
 * disposed outright, while the two hash factories are only handed through and never disposed here.
 * Dispose must be called explicitly for any of this, because the finalizer path releases nothing.
 */
using System;
using BellaVia.DataManagement.Utilities;
using BellaVia.Storage.Utilities;

namespace BellaVia.Storage
{
    /// <summary>
    /// Small helper class to simplify and concentrate the parameter list of container implementations (implementations of <see cref="IContainer"/>).
    /// </summary>
    /// <remarks>
    /// If the lifetime of this object ends, the references to the arguments are released.
    /// </remarks>
    public class ContainerImplementationConfiguration : IDisposable
    {
        #region Public Constructor
        /// <summary>
        /// Both shared references must be non-null, since AddRef is called on them at once; each
        /// AddRef here is matched by one Release in Dispose.
        /// </summary>
        public ContainerImplementationConfiguration(IStreamFactory contStreamFactory, Guid currentHashID, IHashableStreamFactoryFactory hashStreamFactoryFactory, IHashableRangeStreamFactory hashRangeStreamFactory, SharedDisposeReference<IStreamMgr> srStreamMgr, SharedDisposeReference<IProjectLockHandling> srProjectLockHandling)
        {
            m_ContStreamFactory = contStreamFactory;
            m_HashID = currentHashID;
            m_HashStreamFactoryFactory = hashStreamFactoryFactory;
            m_HashRangeStreamFactory = hashRangeStreamFactory;
            m_srStreamMgr = srStreamMgr;
            m_srStreamMgr.AddRef();
            m_srProjectLockHandling = srProjectLockHandling;
            m_srProjectLockHandling.AddRef();
        }
        #endregion Public Constructor

        #region Public Properties
        public IStreamFactory ContainerStreamFactory
        {
            get { return m_ContStreamFactory; }
        }
        public Guid CurrentHashID
        {
            get { return m_HashID; }
        }
        public IHashableStreamFactoryFactory HashStreamFactoryFactory
        {
            get { return m_HashStreamFactoryFactory; }
        }
        public IHashableRangeStreamFactory HashRangeStreamFactory
        {
            get { return m_HashRangeStreamFactory; }
        }
        /// <summary>
        /// Returns the object held by the shared reference, not the reference wrapper itself.
        /// </summary>
        public IStreamMgr StreamMgr
        {
            get { return m_srStreamMgr.Get; }
        }
        public IProjectLockHandling ProjectLockHandling
        {
            get { return m_srProjectLockHandling.Get; }
        }
        #endregion Public Properties

        #region Desctruction [IDisposable]
        ~ContainerImplementationConfiguration()
        {
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool isDisposing)
        {
            // Guards against a second Release, which would count each shared reference down twice.
            if (m_AlreadyDisposed)
            {
                return;
            }
            // Only the explicit Dispose path touches the held objects; on the finalizer path they
            // may already be finalized, so only the flag is set.
            if (isDisposing)
            {
                if (null != m_ContStreamFactory)
                {
                    m_ContStreamFactory.Dispose();
                }
                if (null != m_srStreamMgr)
                {
                    m_srStreamMgr.Release();
                }
                if (null != m_srProjectLockHandling)
                {
                    m_srProjectLockHandling.Release();
                }
            }
            m_AlreadyDisposed = true;
        }
        #endregion Desctruction [IDisposable]

        #region private members
        private readonly IStreamFactory m_ContStreamFactory;
        private readonly Guid m_HashID;
        private readonly IHashableStreamFactoryFactory m_HashStreamFactoryFactory;
        private readonly IHashableRangeStreamFactory m_HashRangeStreamFactory;
        private readonly SharedDisposeReference<IStreamMgr> m_srStreamMgr;
        private readonly SharedDisposeReference<IProjectLockHandling> m_srProjectLockHandling;
        private bool m_AlreadyDisposed;
        #endregion private members
    }
}
