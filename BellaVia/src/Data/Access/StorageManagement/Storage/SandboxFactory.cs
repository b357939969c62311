/*
 * Builds Sandbox wrappers by pairing the data source and sandbox info factories fixed at
 * construction with a project, sandbox and schema given per call. Only the factories are checked
 * for null; the other arguments pass through unchecked.
 */
using System;
using BellaVia.Data.Access.StorageManagement.Internal;
using BellaVia.Storage;

namespace BellaVia.Data.Access.StorageManagement.Storage
{
    public class SandboxFactory : ISandboxFactory
    {
        private readonly IDataSourceFactory m_DataSourceFactory;
        private readonly ISandboxInfoFactory m_SandboxInfoFactory;
        /// <summary>
        /// Rejecting null factories here makes the failure show up now, not later in Sandbox.Info,
        /// which uses both factories.
        /// </summary>
        public SandboxFactory (IDataSourceFactory dataSourceFatory
            , ISandboxInfoFactory sandboxInfoFactory)
        {
            //Check if the trivials were null
            if (dataSourceFatory == null)
                throw new ArgumentNullException("dataSourceFatory");
            if (sandboxInfoFactory == null)
                throw new ArgumentNullException("sandboxInfoFactory");

            //Local copies
            m_DataSourceFactory = dataSourceFatory;
            m_SandboxInfoFactory = sandboxInfoFactory;
        }
        #region ISandboxFactory Members

        /// <summary>
        /// Create a new instance of a sandbox
        /// </summary>
        /// <param name="project"></param>
        /// <param name="sandbox"></param>
        /// <param name="schema"></param>
        /// <returns></returns>
        public ISandbox Create(BellaVia.Storage.ISProject project, BellaVia.Storage.ISandbox sandbox, ISchemaBase schema)
        {
            // The new Sandbox disposes both the project and the sandbox it is given, so
            // StorageUnit.MakeSandbox hands it a reference-counted clone of its project.
            return new Sandbox(project, sandbox, m_DataSourceFactory, m_SandboxInfoFactory, schema);
        }

        #endregion
    }
}
