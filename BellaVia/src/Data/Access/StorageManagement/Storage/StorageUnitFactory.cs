using System;
using System.Collections.Generic;
using System.IO;
using BellaVia.Data.Access.StorageManagement.Internal;
using BellaVia.Storage;

namespace BellaVia.Data.Access.StorageManagement.Storage
{
    /// <summary>
    /// Creates or opens projects and wraps them in StorageUnit; only units from Open can expose
    /// legacy raw data.
    /// </summary>
    public class StorageUnitFactory : IStorageUnitFactory
    {
        private readonly BellaVia.Storage.ISProjectFactory m_MinosProjectFactory;
        private readonly BellaVia.Storage.ISProjectInDotDDirectoryFactory m_MinosProjectInDotDDirectoryFactory;
        private readonly ICountedSProjectFactory m_MinosCountedSProjectFactory;
        private readonly BellaVia.Storage.IDataSourceFactory m_MinosDataSourceFactory;
        private readonly ISchemaFactory m_SchemaFactory;
        private readonly IDataSourceFactory m_DataSourceFactory;
        private readonly ISandboxInfoFactory m_SandboxInfoFactory;
        private readonly IMetadataFactory m_MetadataFactory;
        private readonly IFilesystemSandboxFactory m_OldSandboxFactory;
        private readonly ISandboxFactory m_SandboxFactory;

        public StorageUnitFactory(ISProjectFactory minosProjectFactory, ISProjectInDotDDirectoryFactory minosProjectInDotDDirectoryFactory, ICountedSProjectFactory minosCountedSProjectFactory,
            BellaVia.Storage.IDataSourceFactory minosDataSourceFactory, IDataSourceFactory dataSourceFactory, ISandboxInfoFactory sandboxInfoFactory, 
            IMetadataFactory metadataFactory, IFilesystemSandboxFactory oldSandboxFactory, ISandboxFactory sandboxFactory,
            ISchemaFactory schemaFactory)
        {
            // Every dependency is checked here, so the create and open paths assume non-null
            // factories.
            if (minosProjectFactory == null)
                throw new ArgumentNullException("minosProjectFactory");
            if (minosProjectInDotDDirectoryFactory == null)
                throw new ArgumentNullException("minosProjectInDotDDirectoryFactory");
            if (minosCountedSProjectFactory == null)
                throw new ArgumentNullException("minosCountedSProjectFactory");
            if (minosDataSourceFactory == null)
                throw new ArgumentNullException("minosDataSourceFactory");
            if (dataSourceFactory == null)
                throw new ArgumentNullException("dataSourceFactory");
            if (sandboxInfoFactory == null)
                throw new ArgumentNullException("sandboxInfoFactory");
            if (metadataFactory == null)
                throw new ArgumentNullException("metadataFactory");
            if (oldSandboxFactory == null)
                throw new ArgumentNullException("oldSandboxFactory");
            if (sandboxFactory == null)
                throw new ArgumentNullException("sandboxFactory");
            if (schemaFactory == null)
                throw new ArgumentNullException("schemaFactory");

            m_MinosProjectFactory = minosProjectFactory;
            m_MinosProjectInDotDDirectoryFactory = minosProjectInDotDDirectoryFactory;
            m_MinosCountedSProjectFactory = minosCountedSProjectFactory;
            m_MinosDataSourceFactory = minosDataSourceFactory;
            m_DataSourceFactory = dataSourceFactory;
            m_SandboxInfoFactory = sandboxInfoFactory;
            m_MetadataFactory = metadataFactory;
            m_OldSandboxFactory = oldSandboxFactory;
            m_SandboxFactory = sandboxFactory;
            m_SchemaFactory = schemaFactory;
        }

        #region IStorageUnitFactory Members

        /// <summary>
        /// Create the filesystem version
        /// </summary>
        /// <param name="path"></param>
        /// <param name="name"></param>
        /// <returns></returns>
        public IStorageUnit CreateOldFileSystem(string path, string name)
        {
            // Always throws; legacy filesystem projects can only be opened.
            var msg = string.Format(Resource.UnsupportedMethod, "CreateOldFileSystem");
            throw new NotSupportedException(msg);
        }

        /// <summary>
        /// Create a new stogare unit in another repository
        /// </summary>
        /// <param name="repository"></param>
        /// <param name="hierarchy"></param>
        /// <param name="name"></param>
        /// <param name="metadata"></param>
        /// <returns></returns>
        public IStorageUnit CreateStorage(Guid repository, IEnumerable<String> hierarchy, String name, IStorageUnitMetadata metadata)
        {
            //Keep track of the counted reference
            BellaVia.Storage.ISProject countedProject = null;
            // The counted wrapper owns the new project; on failure it is disposed, but the created
            // project is not removed from the repository.
            try
            {
                //Create a new project
                var sProject = m_MinosProjectFactory.CreateProject(repository, hierarchy, name);

                //Set the reference
                countedProject = m_MinosCountedSProjectFactory.Create(sProject);

                //Set the metadata
                ProjectSandboxHelper.SetMetadata(metadata, sProject, m_MetadataFactory);

                //We have our repository
                var path = m_MinosProjectFactory.CreateTextualRepresentation(repository, sProject.ProjectGuid, Guid.Empty,Guid.Empty);

                //Return representation
                return new StorageUnit(countedProject, path, false,false, true, m_MinosDataSourceFactory, m_SchemaFactory, 
                    m_DataSourceFactory, m_SandboxInfoFactory, m_MetadataFactory, m_OldSandboxFactory, m_SandboxFactory);
            }
            catch (Exception e)
            {
                //Dispose the counted project
                if(countedProject != null)
                    countedProject.Dispose();

                // The message names the project name, not the repository path.
                var msg = string.Format(Resource.ErrorCreatingStorageUnit, name);
                throw new InvalidOperationException(msg, e);

            }
        }


        /// <summary>
        /// Create a new normal storage unit
        /// </summary>
        /// <param name="path"></param>
        /// <param name="name"></param>
        /// <param name="metadata"></param>
        /// <returns></returns>
        public IStorageUnit CreateStorageFileSystem(String path, String name, IStorageUnitMetadata metadata)
        {
            //Get the full path
            var fullPath = Path.Combine(path, name);
            // An existing directory is refused, so a project is never created over existing files.
            if(Directory.Exists(fullPath))
            {
                var msg = string.Format(Resource.CreateFailedDirectoryExists, fullPath);
                throw new InvalidOperationException(msg);
            }

            // Created before the try; a later failure removes this directory again.
            Directory.CreateDirectory(fullPath);

            //Keep track of the counted reference
            BellaVia.Storage.ISProject countedProject = null;
            try
            {
                //Now we have a directory for our project
                var minosProject = m_MinosProjectInDotDDirectoryFactory.CreateProject(fullPath);

                //Create the inner project
                countedProject = m_MinosCountedSProjectFactory.Create(minosProject);

                //Set the metadata
                ProjectSandboxHelper.SetMetadata(metadata, minosProject, m_MetadataFactory);

                //Get a storageunit
                return new StorageUnit(countedProject, fullPath, false, false, true, m_MinosDataSourceFactory, m_SchemaFactory, 
                    m_DataSourceFactory, m_SandboxInfoFactory, m_MetadataFactory, m_OldSandboxFactory, m_SandboxFactory);
            }
            catch (Exception e)
            {
                //Dispose the counted project
                if(countedProject != null)
                    countedProject.Dispose();

                //Remove the directory created above so the same path and name can be used again
                try
                {
                    if (Directory.Exists(fullPath))
                        Directory.Delete(fullPath, true);
                }
                catch (Exception)
                {
                    // Keep the original cause as the reported error.
                }

                // The inner exception carries the real cause.
                var msg = string.Format(Resource.ErrorCreatingStorageUnit, fullPath);
                throw new InvalidOperationException(msg, e);
            }
        }

        /// <summary>
        /// open an existing sotrage unit
        /// </summary>
        /// <param name="path"></param>
        /// <param name="writable"></param>
        /// <returns></returns>
        public IStorageUnit Open(String path, Boolean writable)
        {
            //Determine old data
            var containsMsOldData = DataFormatHelper.HasBafOrYepData(path);
            // Legacy data is checked on the raw path before the project is opened, independent of
            // whether opening succeeds.
            var containsLcOldData = DataFormatHelper.HasUntData(path);

            //Use minos
            var sProject = m_MinosProjectInDotDDirectoryFactory.OpenProject(path);

            //Check that the project is writable
            if (writable && sProject.IsReadOnly())
            {
                //Make sure that we dispose of this object
                sProject.Dispose();

                // The just-opened project is disposed above, since no wrapper owns it yet.
                var msg = string.Format(Resource.StorageUnitReadOnly, path);
                throw new InvalidOperationException(msg);
            }
            
            //Create a StorageUnit object
            var countedProject = m_MinosCountedSProjectFactory.Create(sProject);

            // The wrapper takes ownership of the counted project from here.
            return new StorageUnit(countedProject, path, containsMsOldData, containsLcOldData, writable, m_MinosDataSourceFactory, m_SchemaFactory, m_DataSourceFactory, m_SandboxInfoFactory,
                m_MetadataFactory, m_OldSandboxFactory, m_SandboxFactory);
        }

        /// <summary>
        /// Delegates entirely to the project factory; no legacy data check is made.
        /// </summary>
        public bool CanOpen(string path)
        {
            //Make sure we can open it
            return m_MinosProjectInDotDDirectoryFactory.CheckCanOpen(path);
        }
        #endregion
    }
}
