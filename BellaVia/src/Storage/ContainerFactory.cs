/*
 * Builds one container per call. It puts together a stream factory for the project directory,
 * CRC32 hashing, the hashable-stream and range-stream factories, and the shared stream-manager and
 * project-lock references. These go into one configuration, which is then wrapped in a
 * ContainerImpl.
 */
using System;
using BellaVia.DataManagement.Utilities;
using BellaVia.Storage.Properties;
using BellaVia.Storage.Utilities;

namespace BellaVia.Storage
{
    /// <summary>
    /// Container Factory
    /// </summary>
    public class ContainerFactory : IContainerFactory
    {
        #region IContainerFactory Members

        public IContainer CreateContainer(string path, Guid projectGuid, Guid sandboxGuid,
            SandboxModeValue mode, long dataSourceId, SharedDisposeReference<IStreamMgr> srStreamMgr, SharedDisposeReference<IProjectLockHandling> srProjectLockHandling)
        {
            IStreamFactory streamFactory = new StreamFactory(path, projectGuid, srStreamMgr);
            Guid hashId = HashableStream_HashID.HashID_CRC32;
            HashableStreamFactoryFactory streamHashableFactory = new HashableStreamFactoryFactory();
            ContainerImplementationConfiguration configuration = new ContainerImplementationConfiguration(streamFactory, hashId, streamHashableFactory,
                new HashableRangeStreamFactory(), srStreamMgr, srProjectLockHandling);
            // Here the last argument is Guid.Empty for every container this factory creates; only
            // the caller's sandbox, mode and data-source id vary between containers.
            IContainer currentContainer = new ContainerImpl(configuration, sandboxGuid, mode, dataSourceId, System.Guid.Empty);
            return currentContainer;
        }

        #endregion
    }
}
