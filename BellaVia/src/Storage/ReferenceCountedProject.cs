/*
 * Wraps one ISProject in a SharedDisposeReference so several wrapper objects can use the same
 * project and each release it on its own. Every member forwards to the shared project through
 * m_srProject.Get, and every sandbox the project returns is first handed to the
 * ICountedSandboxFactory. CloneForReferenceCount builds another wrapper on the same shared
 * reference, which calls AddRef, and each wrapper's Dispose calls Release once. Every wrapper,
 * original or clone, must therefore be disposed exactly once: a second Dispose throws, and a
 * wrapper that is only finalized never releases its count.
 */
using System;
using System.Collections.Generic;
using BellaVia.Data;
using BellaVia.DataManagement.Utilities;

namespace BellaVia.Storage
{
    /// <summary>
    /// Delegate SProject class, that wraps one project instance (<see cref="ISProject"/>).
    /// </summary>
    public class ReferenceCountedProject : ISProject, IReferenceCloneable
    {
        /// <summary>
        /// Shared by this wrapper and all its clones; each of them holds one count on it.
        /// </summary>
        private readonly SharedDisposeReference<ISProject> m_srProject;

        /// <summary>
        /// Set by the first Dispose, so this wrapper's count cannot be released twice.
        /// </summary>
        private bool m_AlreadyDisposed;
        /// <summary>
        /// Handed on unchanged to every clone, so sandboxes obtained through any clone are wrapped
        /// the same way.
        /// </summary>
        private readonly ICountedSandboxFactory m_Factory;

        /// <summary>
        /// Simple constructor, set a <see cref="ISProject"/> instance in this memory and create a common shared reference object.
        /// </summary>
        public ReferenceCountedProject(ISProject project, ICountedSandboxFactory factory)
        {
            // No AddRef here, unlike the other constructor; the single Release in Dispose is the
            // only release this wrapper makes on the newly created shared reference.
            m_srProject = new SharedDisposeReference<ISProject>(project);
            m_Factory = factory;
        }
        /// <summary>
        /// Simple constructor, store the given parameters and increase the counter of the shared instance.
        /// </summary>
        /// <param name="project">Project to set in this memory.</param>
        /// <param name="factory"></param>
        public ReferenceCountedProject(SharedDisposeReference<ISProject> project, ICountedSandboxFactory factory)
        {
            m_srProject = project;
            // Each AddRef is paired with the Release in that wrapper's Dispose; for example, an
            // original with two clones needs three Dispose calls in total.
            m_srProject.AddRef();
            m_Factory = factory;
        }
        /// <see cref="http://msdn.microsoft.com/en-us/library/fs2xkftw(v=vs.71).aspx"/>
        ~ReferenceCountedProject()
        {
            // Passing false skips the Release, so the shared count only drops through an explicit
            // Dispose.
            Dispose(false);
        }
        #region --- methods ---------------------------------------

        /// <see cref="ISProject.AppendMetadata"/>
        public void AppendMetadata(IMetadata metadata)
        {
            m_srProject.Get.AppendMetadata(metadata);
        }

        /// <see cref="ISProject.CommitTransaction"/>
        public void CommitTransaction()
        {
            // Transactions run on the shared project, so one started through any wrapper can be
            // committed or rolled back through another wrapper that shares it.
            m_srProject.Get.CommitTransaction();
        }

        /// <see cref="ISProject.CreateSandbox"/>
        public ISandbox CreateSandbox(IMetadata metadata, IEnumerable<Guid> parentGuids, IDataSource dataSource)
        {
            // The caller gets the factory's result for the sandbox the shared project created, not
            // that sandbox itself.
            return m_Factory.Create(m_srProject.Get.CreateSandbox(metadata, parentGuids, dataSource));
        }

        /// <see cref="ISProject.CreateSandbox"/>
        public ISandbox CreateSandbox(IMetadata metadata, IEnumerable<Guid> parentGuids, IDataSource dataSource, SandboxTypeValue sandboxType)
        {
            return m_Factory.Create(m_srProject.Get.CreateSandbox(metadata, parentGuids, dataSource, sandboxType));
        }

        /// <see cref="ISProject.CreateSandboxCopyOf"/>
        public ISandbox CreateSandboxCopyOf(Guid parentGuid, IMetadata metadata, IDataSource dataSource)
        {
            // Copies go through the same factory wrapping as newly created sandboxes.
            return m_Factory.Create(m_srProject.Get.CreateSandboxCopyOf(parentGuid, metadata, dataSource));
        }

        /// <see cref="ISProject.DeleteSandbox"/>
        public void DeleteSandbox(Guid sandboxGuid)
        {
            // Deletion acts on the shared project, so the sandbox is gone for every wrapper that
            // shares it.
            m_srProject.Get.DeleteSandbox(sandboxGuid);
        }
        /// <see cref="ISProject.DeleteSandboxNoThrowOnLock"/>
        public bool DeleteSandboxNoThrowOnLock(Guid sandboxGuid)
        {
            // The shared project's true or false is passed back unchanged.
            return m_srProject.Get.DeleteSandboxNoThrowOnLock(sandboxGuid);
        }

        /// <see cref="ISProject.DeleteSandboxWithCheckpoint"/>
        public void DeleteSandboxWithCheckpoint(Guid sandboxGuid, IDeletedSandboxInfo deleteInfo)
        {
            m_srProject.Get.DeleteSandboxWithCheckpoint(sandboxGuid, deleteInfo);
        }
        /// <see cref="ISProject.CanDeleteSandboxWithCheckpoint"/>
        public bool CanDeleteSandboxWithCheckpoint(Guid sandboxGuid)
        {
            return m_srProject.Get.CanDeleteSandboxWithCheckpoint(sandboxGuid);
        }

        /// <see cref="ISProject.GetAllMetadataStrings"/>
        public Dictionary<long, KeyValuePair<string, string>> GetAllMetadataStrings()
        {
            // The collections come straight from the shared project; this wrapper makes no copy.
            return m_srProject.Get.GetAllMetadataStrings();
        }

        /// <see cref="ISProject.GetDeletedSandboxes"/>
        public IDictionary<Guid, IDeletedSandboxInfo> GetDeletedSandboxes()
        {
            return m_srProject.Get.GetDeletedSandboxes();
        }

        /// <see cref="ISProject.GetMetadataStringId"/>
        public long GetMetadataStringId(string permanentName)
        {
            return m_srProject.Get.GetMetadataStringId(permanentName);
        }

        /// <see cref="ISProject.GetProjectMetadata"/>
        public IMetadata GetProjectMetadata()
        {
            return m_srProject.Get.GetProjectMetadata();
        }

        /// <see cref="ISProject.GetRootSandboxes"/>
        public IList<Guid> GetRootSandboxes()
        {
            return m_srProject.Get.GetRootSandboxes();
        }

        /// <see cref="ISProject.GetSandboxMetaInfo"/>
        public Dictionary<Guid, IMetadata> GetSandboxMetaInfo()
        {
            return m_srProject.Get.GetSandboxMetaInfo();
        }

        /// <see cref="ISProject.GetSandboxMetadata"/>
        public IMetadata GetSandboxMetadata(Guid sandboxGuid)
        {
            return m_srProject.Get.GetSandboxMetadata(sandboxGuid);
        }

        public SandboxTypeValue GetSandboxType(Guid sandboxGuid)
        {
            return m_srProject.Get.GetSandboxType(sandboxGuid);
        }

        public IList<Guid> GetSandboxes()
        {
            return m_srProject.Get.GetSandboxes();
        }

        /// <see cref="ISProject.GetSandboxes"/>
        public IList<Guid> GetSandboxes(string metaInfoName, string metaInfoValue)
        {
            return m_srProject.Get.GetSandboxes(metaInfoName, metaInfoValue);
        }
        /// <see cref="ISProject.GetSandboxesWithParents"/>
        public Dictionary<Guid, IList<Guid>> GetSandboxesWithParents()
        {
            return m_srProject.Get.GetSandboxesWithParents();
        }
       
        /// <see cref="ISProject.GetTipSandbox"/>
        public Guid GetTipSandbox(string identification)
        {
            return m_srProject.Get.GetTipSandbox(identification);
        }

        /// <see cref="ISProject.HasMetadataString"/>
        public bool HasMetadataString(string permanentName)
        {
            return m_srProject.Get.HasMetadataString(permanentName);
        }

        public bool HasTipSandbox(string identification)
        {
            return m_srProject.Get.HasTipSandbox(identification);
        }

        /// <see cref="ISProject.IsReadOnly"/>
        public bool IsReadOnly()
        {
            return m_srProject.Get.IsReadOnly();
        }

        /// <see cref="ISProject.OpenSandbox"/>
        public ISandbox OpenSandbox(Guid sandboxGuid, SandboxModeValue mode)
        {
            // Opened sandboxes pass through the same factory as created ones.
            return m_Factory.Create(m_srProject.Get.OpenSandbox(sandboxGuid, mode));
        }

        public Guid ProjectGuid
        {
            // Read from the shared project on each access; no value is cached in this wrapper.
            get { return m_srProject.Get.ProjectGuid; }
        }

        /// <see cref="ISProject.RegisterMetadataStrings"/>
        public long RegisterMetadataStrings(string permanentName, string displayName)
        {
            return m_srProject.Get.RegisterMetadataStrings(permanentName, displayName);
        }

        public Guid RepositoryGuid
        {
            get { return m_srProject.Get.RepositoryGuid; }
        }

        /// <see cref="ISProject.RetrieveAllTipSandboxes"/>
        public IDictionary<string, Guid> RetrieveAllTipSandboxes()
        {
            return m_srProject.Get.RetrieveAllTipSandboxes();
        }

        /// <see cref="ISProject.RollbackTransaction"/>
        public void RollbackTransaction()
        {
            m_srProject.Get.RollbackTransaction();
        }

        /// <see cref="ISProject.SandboxHasCheckpoint"/>
        public bool SandboxHasCheckpoint(Guid sandboxGuid)
        {
            return m_srProject.Get.SandboxHasCheckpoint(sandboxGuid);
        }

        /// <see cref="ISProject.SetTipSandbox"/>
        public void SetTipSandbox(string identification, Guid sandboxGuid)
        {
            m_srProject.Get.SetTipSandbox(identification, sandboxGuid);
        }

        /// <summary>
        /// Maintenance calls are forwarded as they are; this wrapper adds no steps of its own.
        /// </summary>
        public void Shrink()
        {
            m_srProject.Get.Shrink();
        }

        public void DoDelayedDeletion()
        {
            m_srProject.Get.DoDelayedDeletion();
        }

        /// <see cref="ISProject.StartTransaction"/>
        public void StartTransaction()
        {
            m_srProject.Get.StartTransaction();
        }
        #endregion --- methods ------------------------------------

        #region --- IDisposable Members ---------------------------
        /// <see cref="IDisposable.Dispose()"/>
        public void Dispose()
        {
            Dispose(true);
            // Stops the finalizer from running Dispose(false) later, which would throw because the
            // flag is already set.
            GC.SuppressFinalize(this);
        }
        /// <param name="isDisposing">
        /// true when called from Dispose(), false when called from the finalizer.
        /// Throws when the object is already disposed.
        /// </param>
        protected virtual void Dispose(bool isDisposing)
        {
            if (m_AlreadyDisposed)
            {
                // A second Dispose on the same wrapper throws instead of releasing the shared
                // count again.
                throw new InvalidOperationException("RefCountedProject already disposed");
            }
            if (isDisposing)
            {
                // Extract managed resources
                // ** decrease reference count of shared project **
                if (m_srProject != null)
                {
                    // Gives up only this wrapper's count; the project itself is handled by
                    // SharedDisposeReference.
                    m_srProject.Release();
                }
            }
            // Set on the finalizer path too, although nothing is released there.
            m_AlreadyDisposed = true;
        }
        #endregion --- IDisposable Members ------------------------

        #region IReferenceCloneable Members

        public object CloneForReferenceCount()
        {
            // The clone shares both the reference and the factory; the caller owns the returned
            // object and must dispose it once.
            return new ReferenceCountedProject(m_srProject, m_Factory);
        }

        #endregion
    }
}
