using System;
using System.IO;
using Common.Logging;
using BellaVia.Data;
using BellaVia.Storage.Properties;
using BellaVia.Storage.Utilities;
using BellaVia.DataManagement.Utilities;
//----------------------------------------------------
namespace BellaVia.Storage
{
    /// <summary>
    /// Class is used to create a connection to the SProject file.
    /// Provides methods to check database file existence and extracts the guid of a project. 
    /// </summary>
    public sealed class ProjectInDotDUtilities
    {
        #region --- constructors/destructor -----------------------
        /// <summary>
        /// Private so the class is used only through its static members.
        /// </summary>
        private ProjectInDotDUtilities()
        {
        }

        #endregion --- constructors/destructor --------------------

        /// <summary>
        /// Built once from the naming convention: the project file name followed by the index
        /// extension.
        /// </summary>
        private static readonly string c_SProjectFile =
                string.Concat(NamingConvention.ProjectFileName, NamingConvention.ExtensionIndex); 

         /// <summary>
         /// Checks the existence of the project file in a given project base directory.
         /// </summary>
         /// <param name="path">Specified project base directory to check</param>
         /// <returns>true if the project file exists in the specified directory and otherwise false</returns>
        public static bool CheckExists(string path)
        {
            // Only the file's presence is checked; an unreadable or corrupt index still returns
            // true.
            string fullPathFile = Path.Combine(path, c_SProjectFile);
            return File.Exists(fullPathFile);
        }


        /// <summary>
        /// Returns the guid of a project.
        /// </summary>
        /// <param name="path">Specified project base directory to check</param>
        /// <param name="guidHelper"/>
        /// <param name="metadataFactory"/>
        /// <returns>Guid of a project</returns>
        public static Guid GetGuid( string path, IGuidHelper guidHelper, IMetadataFactory metadataFactory)
        {
            // Stays Guid.Empty when opening or reading fails, so callers must treat Guid.Empty as
            // "not found".
            Guid projectGuid = Guid.Empty;
            string fullPathName = Path.Combine(path, c_SProjectFile);
            DatabaseCommon sourceDatabase = null;
            SharedDisposeReference<DatabaseCommon> srDatabase = null;
            ISProjectDatabase sourceProjectDatabase = null;
            try
            {
                sourceDatabase = new DatabaseCommon(fullPathName, guidHelper, metadataFactory);
                // The shared reference takes over the database, so it is released below rather
                // than disposing sourceDatabase directly.
                srDatabase = new SharedDisposeReference<DatabaseCommon>(sourceDatabase);
                // The wrapped database goes into the project database; the meaning of the final
                // true flag is not shown here.
                sourceProjectDatabase = new SProjectDatabase(guidHelper, srDatabase, true);
                projectGuid = sourceProjectDatabase.GetProjectGuid();
            }
            catch (Exception e)
            {
                // Failures are logged with the file path and message and then swallowed; no
                // exception reaches the caller.
                string problemDescription = string.Format(Resources.ResPrj_GetGuidFailed, fullPathName, e.Message);
                m_Log.Error(problemDescription);
            }
            finally
            {
                // Either object may still be null if construction failed part way, so each is
                // checked before cleanup.
                if (srDatabase != null)
                {
                    // The shared database reference is released before the project database that
                    // wraps it is disposed.
                    srDatabase.Release();
                }
                if (sourceProjectDatabase != null)
                {
                    sourceProjectDatabase.Dispose();
                }
            }
            return projectGuid;
        }
        #region --- fields ----------------------------------------
        private static readonly ILog m_Log = LogManager.GetLogger(typeof(ProjectInDotDUtilities));    
        #endregion --- fields -------------------------------------
    }
}
