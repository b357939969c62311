using System;
using BellaVia.Data;
using BellaVia.Data.Access.StorageManagement.Internal;
using BellaVia.Storage;

namespace BellaVia.Data.Access.StorageManagement.Storage
{
    /// <summary>
    /// Implementation of the sandbox with writable checkpoints
    /// </summary>
    internal class Sandbox : ISandbox, ISandboxProviderStorage, ICheckpointProvider
    {
        /// <summary>
        /// Guard against duplicate disposing
        /// </summary>
        private bool m_AlreadyDisposed;

        /// <summary>
        /// Hold all local references
        /// </summary>
        private BellaVia.Storage.ISProject m_Project;
        /// <summary>
        /// Disposed together with m_Project in Dispose(true); this object owns both references.
        /// </summary>
        private BellaVia.Storage.ISandbox m_Sandbox;
        private readonly IDataSourceFactory m_DataSourceFactory;
        private readonly ISandboxInfoFactory m_SandboxInfoFactory;
        private readonly ISchemaBase m_Schema;
        
        public Sandbox(BellaVia.Storage.ISProject project, BellaVia.Storage.ISandbox sandbox, IDataSourceFactory dataSourceFactory
            ,ISandboxInfoFactory sandboxInfoFactory, ISchemaBase schema)
        {
            m_Project = project;
            m_Sandbox = sandbox;
            m_DataSourceFactory = dataSourceFactory;
            m_SandboxInfoFactory = sandboxInfoFactory;
            m_Schema = schema;
        }

        /// <summary>
        /// Destructor
        /// </summary>
        ~Sandbox()
        {
            //Dispose
            Dispose(false);
        }



        #region ISandbox Members

        /// <summary>
        /// Get the dettached information from this sandbox
        /// </summary>
        public ISandboxInfo Info
        {
            get
            {
                // Built anew on every read, so each call reflects the sandbox's current checkpoint
                // and metadata state.
                var retVal = ProjectSandboxHelper.GetSandboxInfo(m_Sandbox, m_DataSourceFactory, m_SandboxInfoFactory,
                    m_Schema);
                return retVal;
            }
        }

        /// <summary>
        /// Get whether this is writable
        /// </summary>
        public bool IsWritable
        {
            get { return m_Sandbox.Mode == SandboxModeValue.ReadWrite; }
        }

        /// <summary>
        /// Hands out a reference-counted clone so the caller's dispose does not close the sandbox
        /// this object still uses.
        /// </summary>
        BellaVia.Storage.ISandbox ISandboxProviderStorage.Sandbox
        {
            get
            {
                var cloneable = m_Sandbox as IReferenceCloneable;
                if(cloneable != null)
                    return (BellaVia.Storage.ISandbox) cloneable.CloneForReferenceCount();

                // A sandbox without reference-count cloning cannot be shared, so no raw reference
                // is handed out instead.
                throw new InvalidOperationException(Resource.ObjectNotReferenceCloneable);

            }
        }

        #endregion

        #region IDisposable Members

        /// <summary>
        /// Dispose of the Project
        /// </summary>
        public void Dispose()
        {
            //Dispose
            Dispose(true);

            //Stop idiotic garbage collection collect
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Dispose of the reference counted project
        /// </summary>
        /// <param name="isDisposing"></param>
        protected virtual void Dispose(bool isDisposing)
        {
            //If already disposed, don't do it again
            if(m_AlreadyDisposed)
                return;

            //Dispose if actually disposing
            if (isDisposing)
            {
                //Dispose
                m_Project.Dispose();
                // The project and sandbox are disposed only on explicit Dispose; the finalizer
                // path leaves them to their own finalizers.
                m_Sandbox.Dispose();
            }

            m_AlreadyDisposed = true;
        }

        #endregion


        #region ICheckpointProvider Members

        public bool CanCheckpoint
        {
            get
            {
                // A sandbox can be checkpointed once, and only when opened writable.
                return !m_Sandbox.HasCheckpoint && m_Sandbox.Mode == SandboxModeValue.ReadWrite;
            }
        }

        public void Checkpoint()
        {
            m_Sandbox.CheckpointSandbox();
        }

        public bool HasCheckpoint
        {
            get 
            {
                return m_Sandbox.HasCheckpoint;
            }
        }

        #endregion
    }
}
