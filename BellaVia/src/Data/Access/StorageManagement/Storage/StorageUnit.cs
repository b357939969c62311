using System;
using System.Collections.Generic;

using BellaVia.Storage;

using BellaVia.Data.Access.StorageManagement.Internal;
using BellaVia.Data;

namespace BellaVia.Data.Access.StorageManagement.Storage
{
    /// <summary>
    /// Implementation of the storage unit with writable checkpoints
    /// </summary>
    internal class StorageUnit : IStorageUnit, IMetadataIdProvider, IStorageUnitProviderStorage
    {
        /// <summary>
        /// Hold onto disposed state to guard against dispose being called twice
        /// </summary>
        private bool m_AlreadyDisposed;

        /// <summary>
        /// storage unit stuff
        /// </summary>
        private readonly BellaVia.Storage.ISProject m_Project;
        /// <summary>
        /// Path or textual representation used to reopen the project and to locate legacy raw data.
        /// </summary>
        private readonly String m_ProjectString;
        /// <summary>
        /// When set, ListSandboxes adds a read-only entry for the legacy MS raw data under a fixed
        /// guid.
        /// </summary>
        private readonly Boolean m_ContainsOldMsData;
        private readonly Boolean m_ContainsOldLcData;
        private readonly Boolean m_Writable;

        /// <summary>
        /// Minos needed stuff
        /// </summary>
        private readonly BellaVia.Storage.IDataSourceFactory m_MinosDataSourceFactory;

        /// <summary>
        /// Schema factory
        /// </summary>
        private readonly ISchemaFactory m_SchemaFactory;

        /// <summary>
        /// Here are our internal objects
        /// </summary>
        private readonly IDataSourceFactory m_DataSourceFactory;
        private readonly IMetadataFactory m_MetadataFactory;

        /// <summary>
        /// Do not create a sandbox object, but a dummy to handle old filesystem projects
        /// </summary>
        private readonly IFilesystemSandboxFactory m_OldSandboxFactory;
        private readonly ISandboxInfoFactory m_SandboxInfoFactory;
        private readonly ISandboxFactory m_SandboxFactory;
        
        
        /// <summary>
        /// Create a new instance from the minos project
        /// </summary>
        /// <param name="project"></param>
        /// <param name="projectString"></param>
        /// <param name="containsOldMsData"></param>
        /// <param name="containsOldLcData"></param>
        /// <param name="writable"></param>
        /// <param name="minosDataSourceFactory"></param>
        /// <param name="schemaFactory"></param>
        /// <param name="dataSourceFactory"></param>
        /// <param name="sandboxInfoFactory"></param>
        /// <param name="metadataFactory"></param>
        /// <param name="oldSandboxFactory"></param>
        /// <param name="sandboxFactory"></param>
        public StorageUnit(BellaVia.Storage.ISProject project, string projectString
            , Boolean containsOldMsData, Boolean containsOldLcData, Boolean writable
            , BellaVia.Storage.IDataSourceFactory minosDataSourceFactory, ISchemaFactory schemaFactory
            , IDataSourceFactory dataSourceFactory, ISandboxInfoFactory sandboxInfoFactory
            , IMetadataFactory metadataFactory, IFilesystemSandboxFactory oldSandboxFactory,
            ISandboxFactory sandboxFactory)
        {
            //Set the local variables
            m_Project = project;
            m_ProjectString = projectString;
            m_ContainsOldMsData = containsOldMsData;
            m_ContainsOldLcData = containsOldLcData;
            m_Writable = writable;
            m_MinosDataSourceFactory = minosDataSourceFactory;
            m_SchemaFactory = schemaFactory;
            m_DataSourceFactory = dataSourceFactory;
            m_SandboxInfoFactory = sandboxInfoFactory;
            m_MetadataFactory = metadataFactory;
            m_OldSandboxFactory = oldSandboxFactory;
            m_SandboxFactory = sandboxFactory;
        }

        /// <summary>
        /// Destructor
        /// </summary>
        ~StorageUnit()
        {
            //Call central dispose method
            Dispose(false);
        }

        /// <summary>
        /// Create a sandbox
        /// </summary>
        /// <param name="parents"></param>
        /// <param name="schema"></param>
        /// <param name="dataSource"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        public ISandbox CreateSandbox(IList<Guid> parents, Guid schema, IDataSource dataSource, SandboxType type)
        {
            //Check that the project is writable
            if (!m_Writable)
            {
                // Read-only is fixed when the unit is opened or created; it is never upgraded
                // later.
                var msg = String.Format(Resource.StorageUnitOpenedReadOnly, m_ProjectString);
                throw new InvalidOperationException(msg);
            }
            //Check the datasource is not null
            if (dataSource == null)
                throw new ArgumentNullException("dataSource");
            //Check the parents is not null
            if (parents == null)
                parents = new List<Guid>();

            //Keep reference over method
            BellaVia.Storage.ISandbox sandbox = null;
            // On any failure the new storage sandbox is disposed and the error is wrapped, so
            // callers see one exception type.
            try
            {
                //Get the datasource and sandbox type to send to the project, we could use the GUID instead
                var minosDataSource = ProjectSandboxHelper.GetMinosDatasource(dataSource, m_MinosDataSourceFactory);
                // Unknown types become None and are passed to the project as is.
                var minosSandboxType = ProjectSandboxHelper.GetMinosSandboxType(type);

                //Actually create the sandbox
                sandbox = m_Project.CreateSandbox(m_MetadataFactory.Create(),parents, minosDataSource, minosSandboxType);

                //Set the schema
                ProjectSandboxHelper.SetSchema(m_Project, sandbox, m_SchemaFactory, schema, m_MetadataFactory);
                
                // RegisterOnDemand for newly created sandboxes, against ReadOnly when
                // opening existing ones.
                return MakeSandbox(sandbox, RegistrationMode.RegisterOnDemand);
            
            }
            catch (Exception e)
            {
                //Create a sandbox failure message
                if (sandbox != null)
                    sandbox.Dispose();

                // The sandbox created before the failure is disposed above but not deleted from
                // the project.
                throw new InvalidOperationException(Resource.FailureCreatingSandbox, e);
            }
        }


        /// <summary>
        /// Create a new sandbox from an existing one
        /// </summary>
        /// <param name="parent"></param>
        /// <param name="schema"></param>
        /// <param name="dataSource"></param>
        /// <returns></returns>
        public ISandbox CreateSandboxByRef(Guid parent, Guid schema, IDataSource dataSource)
        {
            //Check it's not readonly
            if (!m_Writable)
            {
                // Same read-only guard as CreateSandbox; dataSource is not null-checked here and a
                // null fails inside the try.
                var msg = String.Format(Resource.StorageUnitOpenedReadOnly, m_ProjectString);
                throw new InvalidOperationException(msg);
            }

            //Keep reference over method
            BellaVia.Storage.ISandbox sandbox = null;
            // The copy gets the schema given here, not necessarily the parent's.
            try
            {
                //Gte a project data source
                var minosDataSource = ProjectSandboxHelper.GetMinosDatasource(dataSource, m_MinosDataSourceFactory);


                //Actualy create the sanbox
                sandbox = m_Project.CreateSandboxCopyOf(parent, m_MetadataFactory.Create(),
                                                          minosDataSource);

                //Set schema
                ProjectSandboxHelper.SetSchema(m_Project, sandbox, m_SchemaFactory, schema, m_MetadataFactory);

                //Done
                return MakeSandbox(sandbox, RegistrationMode.RegisterOnDemand);

            }
            catch (Exception e)
            {
                //Create a sandbox failure message
                if (sandbox != null)
                    sandbox.Dispose();

                // The original exception is kept as the inner exception.
                throw new InvalidOperationException(Resource.FailureCreatingSandbox, e);
            }
        }

        /// <summary>
        /// Get the tip sandbox guid
        /// </summary>
        /// <param name="identification"></param>
        /// <returns></returns>
        public Guid GetTipSandbox(string identification)
        {
            return m_Project.GetTipSandbox(identification);
        }

        /// <summary>
        /// Has tip sandbox
        /// </summary>
        /// <param name="identification"></param>
        /// <returns></returns>
        public bool HasTipSandbox(string identification)
        {
            return m_Project.HasTipSandbox(identification);
        }

        /// <summary>
        /// Check whether this is writable
        /// </summary>
        public bool IsWritable
        {
            get { return m_Writable; }
        }

        /// <summary>
        /// List the sandbox info objects
        /// </summary>
        /// <returns></returns>
        public IList<ISandboxInfo> ListSandboxes()
        {
            //List of the sandboxes
            var sandboxList = m_Project.GetSandboxes();

            // Capacity covers the stored sandboxes; the legacy entries may add up to two more.
            var fakeSandboxInfos = new List<ISandboxInfo>(sandboxList.Count);
            foreach(var sandboxGuid in sandboxList)
            {
                // Each sandbox is opened read-only just long enough to read its info and closed by
                // the using block.
                using(BellaVia.Storage.ISandbox sandbox = m_Project.OpenSandbox(sandboxGuid, SandboxModeValue.ReadOnly))
                {   
                    //Get the schema guid
                    var schemaGuid = ProjectSandboxHelper.GetSchemaGuid(m_Project,sandbox,m_SchemaFactory);
                    
                    //Create a schema
                    var schemaId = m_SchemaFactory.Create(this,schemaGuid,RegistrationMode.ReadOnly);
                    // A sandbox with no stored schema gets a schema built from Guid.Empty rather
                    // than being skipped.
                    var fakeInfo = ProjectSandboxHelper.GetSandboxInfo(sandbox, m_DataSourceFactory,
                        m_SandboxInfoFactory, schemaId);

                    fakeSandboxInfos.Add(fakeInfo);
                }
            }

            //Add the old raw files if need be
            if(m_ContainsOldMsData)
            {
                // Legacy raw data is shown as a checkpointed Normal sandbox with no parents, empty
                // metadata and an empty data source.
                var ms = m_SandboxInfoFactory.Create(DataFormatHelper.OldSandboxRawMsGuid
                    , new List<Guid>()
                    , true
                    , m_MetadataFactory.Create()
                    , new DummySchemaMs()
                    , m_DataSourceFactory.Create()
                    , SandboxType.Normal);
                fakeSandboxInfos.Add(ms);
            }
            if(m_ContainsOldLcData)
            {
                var ms = m_SandboxInfoFactory.Create(DataFormatHelper.OldSandboxRawLcGuid
                    , new List<Guid>()
                    , true
                    , m_MetadataFactory.Create()
                    , new DummySchemaLc()
                    , m_DataSourceFactory.Create()
                    , SandboxType.Normal);
                fakeSandboxInfos.Add(ms);
            }
            

            // Order is stored sandboxes first, then legacy MS, then legacy LC.
            return fakeSandboxInfos;
        }

        /// <summary>
        /// Gets or sets the method handler.
        /// </summary>
        /// <value>The method handling.</value>
        public IMethodHandling MethodHandling
        {
            get
            {
                // Both accessors always throw, so callers must not touch this property.
                throw new Exception("The method or operation is not implemented.");
            }
            set
            {
                throw new Exception("The method or operation is not implemented.");
            }
        }

        /// <summary>
        /// Get a sandbox from it's guid
        /// </summary>
        /// <param name="sandboxGuid"></param>
        /// <param name="writable"></param>
        /// <returns></returns>
        public ISandbox OpenSandbox(Guid sandboxGuid, Boolean writable)
        {
            //Determine whether wanted writable
            BellaVia.Storage.SandboxModeValue sandboxMode = SandboxModeValue.ReadOnly;
            // Applies only to stored sandboxes; the legacy sandboxes below use the unit's
            // writability instead.
            if (writable)
                sandboxMode = SandboxModeValue.ReadWrite;

            //Determine whether this is the old raw MS sandbox
            if(DataFormatHelper.OldSandboxRawMsGuid == sandboxGuid)
            {
                // Legacy raw guids are checked first, so they never reach the project's
                // OpenSandbox.
                return m_OldSandboxFactory.Create(m_ProjectString, DataFormatHelper.OldSandboxRawMsGuid, m_Writable, false, SandboxType.Normal);
            }

            //Determine whether this is the old raw LC sandbox
            if(DataFormatHelper.OldSandboxRawLcGuid == sandboxGuid)
            {
                return m_OldSandboxFactory.Create(m_ProjectString, DataFormatHelper.OldSandboxRawLcGuid, m_Writable, false, SandboxType.Normal);
            }

            //Create the object otherwise
            BellaVia.Storage.ISandbox sandbox = null;
            try
            {
                //Open the sandbox
                sandbox = m_Project.OpenSandbox(sandboxGuid, sandboxMode);
                // Opening fails if the sandbox has no schema guid in its metadata.
                return MakeSandbox(sandbox, RegistrationMode.ReadOnly);
            }
            catch (Exception e)
            {
                //Create a sandbox failure message
                if (sandbox != null)
                    sandbox.Dispose();

                throw new InvalidOperationException(Resource.FailureCreatingSandbox, e);
            }
        }

        /// <summary>
        /// Retrieve all tip sandboxes
        /// </summary>
        /// <returns></returns>
        public IDictionary<String, Guid> RetrieveAllTipSandboxes()
        {
            return m_Project.RetrieveAllTipSandboxes();
        }

        /// <summary>
        /// Set tip sandbox
        /// </summary>
        /// <param name="identification"></param>
        /// <param name="sandboxGuid"></param>
        public void SetTipSandbox(string identification, Guid sandboxGuid)
        {
            // Tips can only be set on a writable unit; reads of tips work on either.
            if (IsWritable)
                m_Project.SetTipSandbox(identification, sandboxGuid);
            else
                throw new InvalidOperationException(Resource.ProjectReadOnlyTipSandbox);
        }

        /// <summary>
        /// Get the unique identifier from this storage unit
        /// </summary>
        public Guid StorageUnitGuid
        {
            get { return m_Project.ProjectGuid; }
        }

        /// <summary>
        /// Get the associated metadata
        /// </summary>
        public BellaVia.Data.IMetadata StorageUnitMetadata
        {
            get
            {
                return m_Project.GetProjectMetadata();
            }
        }

        /// <summary>
        /// The storage unit string that can be used to reopen a project
        /// </summary>
        public string StorageUnitString
        {
            get { return m_ProjectString; }
        }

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
            if (m_AlreadyDisposed)
                return;

            //Dispose if actually disposing
            if (isDisposing)
            {
                //Dispose
                m_Project.Dispose();
            }

            //Stop duplicate disposes
            m_AlreadyDisposed = true;
        }

        #region Metadata Id Provider Members

        /// <summary>
        /// Metadata id members pass straight through to the project so schemas can register their
        /// strings.
        /// </summary>
        public long GetMetadataStringId(string permanentName)
        {
            return m_Project.GetMetadataStringId(permanentName);
        }

        public bool HasMetadataStringId(string permanentName)
        {
            return m_Project.HasMetadataString(permanentName);
        }

        public long RegisterString(string permanentName, string displayName)
        {
            return m_Project.RegisterMetadataStrings(permanentName, displayName);
        }

        /// <summary>
        /// No rollback member is exposed here; a caller that starts a transaction has only commit.
        /// </summary>
        public void StartTransaction()
        {
            m_Project.StartTransaction();
        }

        public void CommitTransaction()
        {
            m_Project.CommitTransaction();
        }

        #endregion

        #region Make Sandbox helper

        /// <summary>
        /// make a sandbox
        /// </summary>
        /// <returns></returns>
        private ISandbox MakeSandbox(BellaVia.Storage.ISandbox sandbox, RegistrationMode mode)
        {
            // A sandbox without a schema cannot be wrapped and is rejected before any clone is
            // taken.
            var schemaGuid = ProjectSandboxHelper.GetSchemaGuid(m_Project, sandbox, m_SchemaFactory);
            if (Guid.Empty == schemaGuid)
            {
                var msg = string.Format(Resource.SandboxHasNoSchema, sandbox.SandboxGuid);
                throw new InvalidOperationException(msg);
            }

            // The wrapper gets its own counted clone of the project, so disposing this unit does
            // not close sandboxes handed out.
            var referenceCounted = m_Project as IReferenceCloneable;
            if(referenceCounted == null)
                throw new InvalidOperationException(Resource.ObjectNotReferenceCloneable);

            //Create a new sandbox
            return m_SandboxFactory.Create((BellaVia.Storage.ISProject)referenceCounted.CloneForReferenceCount()
                , sandbox, m_SchemaFactory.Create(this, schemaGuid, mode));

        }

        #endregion

        /// <summary>
        /// Each read returns a new counted clone the caller must dispose.
        /// </summary>
        public BellaVia.Storage.ISProject SProject
        {
            get
            {
                var cloneable = m_Project as IReferenceCloneable;
                if (cloneable != null)
                    return (BellaVia.Storage.ISProject)cloneable.CloneForReferenceCount();

                throw new InvalidOperationException(Resource.ObjectNotReferenceCloneable);

            }
        }
    }
}
