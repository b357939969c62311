/*
 * Manages one project directory inside a repository: opens or creates its index database and
 * creates, opens, lists, shrinks and deletes the sandboxes recorded there. Both constructors build
 * the same helpers through InitInterfaces: a lock handler, a project database, a stream manager
 * and a sandbox-info reader, the last three sharing one DatabaseCommon on the index file. Every
 * Sandbox built here receives the project's shared stream manager, lock handler and sandbox-info
 * references. Writes run in project transactions, and deletion runs under the project lock, taking
 * stream locks and exclusive file handles before removing any file.
 */
namespace BellaVia.Storage {
	using System;
	using System.IO;
	using System.Collections.Generic;

	using Common.Logging;

	using BellaVia.Data;
	using BellaVia.Storage.Utilities;
	using BellaVia.DataManagement.Utilities;

	/// <summary>
	/// Owns m_ProjectDb outright and holds one reference on each shared helper; only an explicit
	/// Dispose releases them, because the finalizer path releases nothing.
	/// </summary>
	public class SProject : ISProject, IDisposable {		
		/// <summary>
		/// Selects what CheckProjectDirAndFile does: Open requires the project directory and index
		/// file to exist, Create makes the directory and, with checkForNewProject, refuses one that
		/// already exists.
		/// </summary>
		public enum ProjectOpenMode {
			Open = 0,
			Create
		}

		/// <summary>
		/// Schema versions of the project database; GetDeletedSandboxes only queries the database
		/// when the cached version is above 1, and UpdateDatabaseSchema raises 1 to 2 by creating
		/// the version 2 tables.
		/// </summary>
		private const int c_DatabaseVersion1 = 1;
		private const int c_DatabaseVersion2 = 2;

		/// <summary>
		/// Cached schema version, read from the database during construction and raised by
		/// UpdateDatabaseSchema; it stays at 1 until one of those runs.
		/// </summary>
		private int m_CurrentDatabaseVersion = c_DatabaseVersion1;

		/// <summary>
		/// Key and value put into Exception.Data by AppendMetadata when the project is read-only,
		/// so callers can tell that failure apart; the other methods tag their exceptions with the
		/// integer key 1 and their own text.
		/// </summary>
		private const string c_ReasonKey = "Reason";
		private const string c_ReasonReadonly = "ReadOnly";

		//PlaceHolders for central loared informations
		private readonly Guid m_RepositoryGuid;
		private readonly string m_RepositoryPath;
		private readonly Guid m_ProjectGuid;
		private readonly string m_ProjectSubdir;
		/// <summary>
		/// Path.Combine of repository path and project subdirectory; the index file and every
		/// stream file are resolved against it.
		/// </summary>
		private readonly string m_ProjectDir;
		private readonly IMetadataFactory m_MetadataFactory;
		private readonly IGuidHelper m_GuidHelper;

		/// <summary>
		/// File name of the project index inside m_ProjectDir, built from the naming convention's
		/// project file name plus its index extension.
		/// </summary>
		private static readonly string c_SProjectFile = NamingConvention.ProjectFileName + NamingConvention.ExtensionIndex;

		private static readonly ILog m_Log = LogManager.GetLogger(typeof(SProject));
		private static readonly ILog m_LogPerf = LogManager.GetLogger(typeof(SProject).ToString() + ".Performance");
		/// <summary>
		/// Helper Object to handle project based database access
		/// </summary>
		private readonly ISProjectDatabase m_ProjectDb;
		/// <summary>
		/// Helper Object to handle data base access for data shared between the projects databases and the single databases
		/// </summary>
		private readonly SharedDisposeReference<IStreamMgr> m_srStreamMgr;
		/// <summary>
		/// Helper Object to handle project lockings
		/// </summary>
		private readonly SharedDisposeReference<IProjectLockHandling> m_srProjectLockHandling;
		/// <summary>
		/// Helper Object to handle sandbox info stored in the project database
		/// </summary>
		private readonly SharedDisposeReference<ISandboxInfoInProjectDatabase> m_srSandboxProjectDb;

		/// <summary>
		/// Equivalent of MCF_LockTableCreator_Load
		/// </summary>
		///
		public SProject(Guid repositoryGuid, string repositoryPath, Guid projectGuid, string projectSubdir,
						IMetadataFactory metadataFactory, IGuidHelper guidHelper) {
			// Opens an existing project: directory and index file must exist, the GUID stored in
			// the index must equal projectGuid, and a read-only project is refused while a journal
			// file is present. Any exception disposes whatever was already built and is rethrown.
			try {
				m_Log.Debug(string.Format(Properties.Resources.ResPrj_OpenExistingProject, projectGuid, repositoryGuid));
				m_MetadataFactory = metadataFactory;
				m_GuidHelper = guidHelper;
				m_RepositoryGuid = repositoryGuid;
				m_RepositoryPath = repositoryPath;
				m_ProjectGuid = projectGuid;
				m_ProjectSubdir = projectSubdir;
				m_ProjectDir = Path.Combine(m_RepositoryPath, m_ProjectSubdir);
				string projectInfoFile = Path.Combine(m_ProjectDir, c_SProjectFile);

				CheckProjectDirAndFile(projectInfoFile, ref repositoryGuid, ref projectGuid, ProjectOpenMode.Open, false);
				InitInterfaces(out m_ProjectDb, out m_srStreamMgr, out m_srProjectLockHandling, out m_srSandboxProjectDb,
							   projectInfoFile, true);

				// The index file may belong to another project; a mismatch between its stored GUID
				// and the requested one stops construction with InvalidOperationException.
				if (m_ProjectDb.GetProjectGuid() != m_ProjectGuid) {
					string errMsg = string.Format(Properties.Resources.ResPrj_UnexpectedProjectGuid,
																	m_ProjectDb.GetProjectGuid(), projectGuid);
					m_Log.Error(errMsg);
					throw new InvalidOperationException(errMsg);
				}

				bool isReadOnly = IsReadOnly();
				// CheckJournalFile throws when a file ending in .mcf_idx-journal is left in the
				// project directory; the check runs only for read-only projects.
				if (isReadOnly) {
					// object is read only
					CheckJournalFile();
				}
				// The single-database list is loaded before first use, and UnlockProject runs only
				// after every earlier step succeeded; on failure Dispose releases the helpers
				// instead.
				m_srStreamMgr.Get.RefreshListOfSingleDbs();
				m_srProjectLockHandling.Get.UnlockProject();
			} catch {
				// Dispose copes with fields that are still null, and InitInterfaces nulls any
				// helper it has already cleaned up, so nothing is released twice.
				Dispose();
				throw;
			}
		}

		private void CheckJournalFile() {
			// Names are compared in lower case, so a suffix in any casing also throws;
			// Directory.GetFiles scans only the top level of the project directory.
			var fileNames = Directory.GetFiles(m_ProjectDir);
			foreach (var fileName in fileNames) {
				if (fileName.ToLower().EndsWith(".mcf_idx-journal")) {
					throw new InvalidOperationException(string.Format(Properties.Resources.ResPrj_TransactionReadOnly, m_ProjectDir));
				}
			}
		}

		/// <summary>
		/// Quivalent of MCF_LockTable_Init, 2 options are available:
		/// checkfornewproject  the path given as project path has to be new (it must not exist)
		/// .                   otherwise an existing project path is reused, a missing one is created
		/// </summary>
		public SProject(Guid repositoryGuid, string repositoryPath, Guid projectGuid, string projectSubdir,
						bool checkForNewProject, IMetadataFactory metadataFactory, IGuidHelper guidHelper) {
			// Creates the project directory if needed, sets up the index database, makes sure its
			// tables exist and writes the project GUID in a transaction of its own; any failure
			// disposes the object and rethrows.
			try {
				m_Log.Debug(string.Format(Properties.Resources.ResPrj_CreateProject, projectGuid, repositoryGuid));
				m_MetadataFactory = metadataFactory;
				m_GuidHelper = guidHelper;
				m_RepositoryGuid = repositoryGuid;
				m_RepositoryPath = repositoryPath;
				m_ProjectGuid = projectGuid;
				m_ProjectSubdir = projectSubdir;
				m_ProjectDir = Path.Combine(m_RepositoryPath, m_ProjectSubdir);
				string projectInfoFile = Path.Combine(m_ProjectDir, c_SProjectFile);

				// True when the index file already existed before this call; tables V1 and V2 are
				// created only when it did not.
				bool isNewProject = File.Exists(projectInfoFile);
				CheckProjectDirAndFile(projectInfoFile, ref repositoryGuid, ref projectGuid, ProjectOpenMode.Create, checkForNewProject);
				InitInterfaces(out m_ProjectDb, out m_srStreamMgr, out m_srProjectLockHandling, out m_srSandboxProjectDb,
							   projectInfoFile, false);

				if (!isNewProject) {
					m_ProjectDb.CreateTablesV1();
					m_ProjectDb.CreateTablesV2();
				}
				// Read after any table creation so the cached version reflects the database
				// instead of the default of 1.
				m_CurrentDatabaseVersion = m_ProjectDb.GetProjectDbVersion();

				m_ProjectDb.StartTransaction();
				m_ProjectDb.InsertProjectGuid(m_ProjectGuid);
				m_ProjectDb.CommitTransaction();

				m_srStreamMgr.Get.RefreshListOfSingleDbs();
				m_srProjectLockHandling.Get.UnlockProject();
			} catch {
				Dispose();
				throw;
			}
		}

		#region IDisposable Members
		/// <summary>
		/// Dispose(false) only sets the disposed flag; helpers are released only through an
		/// explicit Dispose.
		/// </summary>
		~SProject() {
			Dispose(false);
		}
		public void Dispose() {
			Dispose(true);
			GC.SuppressFinalize(this);
		}
		private bool m_AlreadyDisposed = false;
		/// <summary>
		/// A second call is a no-op because of the flag. Each helper is null-checked since a
		/// constructor may fail before assigning it. The shared helpers are released rather than
		/// disposed, as the same references were handed to sandboxes built from this project.
		/// </summary>
		protected virtual void Dispose(bool isDisposing) {
			if (m_AlreadyDisposed) {
				return;
			}

			if (isDisposing) {
				// kill all objects
				if (m_ProjectDb != null) {
					m_ProjectDb.Dispose();
				}
				if (m_srStreamMgr != null) {
					m_srStreamMgr.Release();
				}
				if (m_srProjectLockHandling != null) {
					m_srProjectLockHandling.Release();
				}
				if (m_srSandboxProjectDb != null) {
					m_srSandboxProjectDb.Release();
				}
			}
			m_AlreadyDisposed = true;
		}
		#endregion

		#region ISProject Members
		/// <summary>
		/// Thin wrappers over the project database transaction; OpenSandbox sees a transaction
		/// opened here through HasOpenTransaction and leaves it to the caller.
		/// </summary>
		public void StartTransaction() {
			m_ProjectDb.StartTransaction();
		}
		public void CommitTransaction() {
			m_ProjectDb.CommitTransaction();
		}
		public void RollbackTransaction() {
			m_ProjectDb.RollbackTransaction();
		}

		/// <summary>
		/// Shortcut that creates a Normal sandbox.
		/// </summary>
		public ISandbox CreateSandbox(IMetadata metadata, IEnumerable<Guid> parentGuids, IDataSource dataSource) {
			return CreateSandbox(metadata, parentGuids, dataSource, SandboxTypeValue.Normal);
		}
		public ISandbox CreateSandbox(IMetadata metadata, IEnumerable<Guid> parentGuids, IDataSource dataSource,
									  SandboxTypeValue sandboxType) {
			// All writes of the new sandbox (metadata, parent links, data source, type) happen in
			// one project transaction and are rolled back together on any exception.
			Sandbox sandbox = null;
			try {
				m_ProjectDb.StartTransaction();

				sandbox = CreateSandboxHelper(metadata, parentGuids, dataSource, sandboxType);

				m_ProjectDb.CommitTransaction();
			} catch (Exception) {
				m_ProjectDb.RollbackTransaction();
				throw;
			}
			return sandbox;
		}

		public ISandbox CreateSandboxCopyOf(Guid parentGuid, IMetadata metadata, IDataSource dataSource) {
			m_Log.Debug(string.Format(Properties.Resources.ResPrj_CopySandbox,
									  m_ProjectGuid, m_RepositoryGuid, parentGuid));
			// The copy has parentGuid as its only parent and is Normal; the parent must be
			// checkpointed or Frozen, which CreateSandboxHelper checks before the copy.
			var parents = new List<Guid>();
			parents.Add(parentGuid);
			Sandbox sandbox = null;
			try {
				m_ProjectDb.StartTransaction();

				sandbox = CreateSandboxHelper(metadata, parents, dataSource, SandboxTypeValue.Normal);

				// Members are copied inside the same transaction, so a failed copy rolls back the
				// new sandbox record too; the half-built sandbox is then disposed before
				// rethrowing.
				sandbox.CopyParentSandboxMembers(parentGuid);

				m_ProjectDb.CommitTransaction();
			} catch {
				m_ProjectDb.RollbackTransaction();
				if (sandbox != null) {
					sandbox.Dispose();
				}
				throw;
			}
			return sandbox;
		}

		/// <summary>
		/// Equivalent of MCF_LockTable_Open_Sandbox 
		/// sandbox may be opened only readonly if the shared database backend is readonly
		/// </summary>
		public ISandbox OpenSandbox(Guid sandboxGuid, SandboxModeValue mode) {
			// Checks run in order: the sandbox must have a data source entry, the mode must be
			// ReadOnly or ReadWrite, a read-only project allows only ReadOnly, and a checkpointed
			// sandbox cannot be opened ReadWrite. Only then is a Sandbox object built.
			long dataSourceId;
			if (!m_ProjectDb.GetDataSourceIdForSandbox(out dataSourceId, sandboxGuid)) {
				string errMsg = string.Format(Properties.Resources.ResPrj_SandboxDoesNotExist,
											  m_ProjectGuid, sandboxGuid);
				m_Log.Error(errMsg);
				throw new InvalidOperationException(errMsg);
			}

			bool isReadOnly = IsReadOnly();
			if (!(SandboxModeValue.ReadOnly == mode || SandboxModeValue.ReadWrite == mode)) {
				string errMsg = string.Format(Properties.Resources.ResPrj_InvalidSandboxMode, mode);
				m_Log.Error(errMsg);
				throw new ArgumentException(errMsg);
			}

			if (isReadOnly && SandboxModeValue.ReadWrite == mode) {
				string errMsg = string.Format(Properties.Resources.ResPrj_InvalidSandboxModeReadOnly, sandboxGuid);
				m_Log.Error(errMsg);
				throw new ArgumentException(errMsg);
			}

			if (SandboxModeValue.ReadWrite == mode && m_srSandboxProjectDb.Get.SandboxHasCheckpoint(sandboxGuid)) {
				string errMsg = string.Format(Properties.Resources.ResPrj_SandboxWriteFailedCheckpoint,
											  m_ProjectGuid, sandboxGuid);
				m_Log.Error(errMsg);
				throw new InvalidOperationException(errMsg);

			}

			ISandbox sandbox = null;
			// A transaction is managed here only for a writable project with no transaction
			// already open; a caller's own transaction is left for the caller to commit or roll
			// back.
			bool bManageSandboxProjTransHere = (!isReadOnly && !m_ProjectDb.HasOpenTransaction);
			try {
				if (bManageSandboxProjTransHere) {
					// we do a poor mans try to solve dead locks
					for (int iTry = 0; iTry < 10; iTry++) {
						try {
							m_ProjectDb.StartTransaction();
							break;
						} catch (Exception) {
							// Back-off grows by 20 ms per failed attempt: 10, 30, 50 … 190 ms,
							// totalling 1000 ms if all ten StartTransaction calls fail.
							System.Threading.Thread.Sleep(10 + (iTry * 20));
						}
					}
				}

				sandbox = new Sandbox(m_RepositoryGuid, m_RepositoryPath, m_ProjectGuid, m_ProjectSubdir,
									  sandboxGuid, mode, dataSourceId, m_ProjectDb.GetDataSource(dataSourceId),
									  m_srStreamMgr, m_srProjectLockHandling, m_srSandboxProjectDb);

				if (bManageSandboxProjTransHere) {
					m_ProjectDb.CommitTransaction();
				}
			} catch (Exception) {
				// Rolls back only a transaction this method started and that is still open.
				if (bManageSandboxProjTransHere && m_ProjectDb.HasOpenTransaction) {
					m_ProjectDb.RollbackTransaction();
				}
				throw;
			}
			return sandbox;
		}

		public Guid RepositoryGuid { get { return m_RepositoryGuid; } }
		public Guid ProjectGuid { get { return m_ProjectGuid; } }

		public IList<Guid> GetSandboxes() {
			return m_ProjectDb.GetSandboxes();
		}

		/// <summary>
		/// Returns an empty list when the metadata name was never registered, instead of throwing
		/// as GetMetadataStringId would. Otherwise it loads every sandbox's metadata and keeps
		/// those whose string entry with that id equals metaInfoValue exactly (ordinal ==); e.g.
		/// name "owner" registered as id 5 with value "qa" matches only sandboxes whose
		/// StringEntries[5] is "qa".
		/// </summary>
		public IList<Guid> GetSandboxes(string metaInfoName, string metaInfoValue) {
			List<Guid> result = new List<Guid>();
			if (!HasMetadataString(metaInfoName)) {
				return result;
			}
			long id = GetMetadataStringId(metaInfoName);
			foreach (KeyValuePair<Guid, IMetadata> kvp in GetSandboxMetaInfo()) {
				string value;
				if (kvp.Value.StringEntries.TryGetValue(id, out value) && value == metaInfoValue) {
					result.Add(kvp.Key);
				}
			}
			return result;
		}

		public SandboxTypeValue GetSandboxType(Guid sandboxGuid) {
			return m_srSandboxProjectDb.Get.GetSandboxType(sandboxGuid);
		}

		public Dictionary<Guid, IMetadata> GetSandboxMetaInfo() {
			// Sandboxes are enumerated through their data source mapping, and each one's metadata
			// is fetched with a separate project database query.
			IDictionary<Guid, long> sandboxes = m_ProjectDb.GetSandboxesAndDataSources();
			Dictionary<Guid, IMetadata> retMetas = new Dictionary<Guid, IMetadata>();
			foreach (KeyValuePair<Guid, long> kvp in sandboxes) {
				IMetadata meta = m_ProjectDb.GetMetadata(kvp.Key);
				retMetas.Add(kvp.Key, meta);
			}
			return retMetas;
		}
		public IMetadata GetSandboxMetadata(Guid sandboxGuid) {
			return m_ProjectDb.GetMetadata(sandboxGuid);
		}

		public Dictionary<Guid, IList<Guid>> GetSandboxesWithParents() {
			return m_ProjectDb.GetSandboxesWithParents();
		}

		public IMetadata GetProjectMetadata() {
			return m_ProjectDb.GetMetadata(m_ProjectGuid);
		}

		public Dictionary<ISandbox, IDataSource> GetSandboxDataSource() {
			// A new ReadOnly Sandbox object is built for every sandbox with this project's shared
			// helpers; those objects are the dictionary keys, and nothing here disposes them.
			IDictionary<Guid, long> sandboxes = m_ProjectDb.GetSandboxesAndDataSources();
			Dictionary<ISandbox, IDataSource> result = new Dictionary<ISandbox, IDataSource>();
			foreach (KeyValuePair<Guid, long> kvp in sandboxes) {
				IDataSource data_source = m_ProjectDb.GetDataSource(kvp.Value);

				ISandbox sandbox = new Sandbox(m_RepositoryGuid, m_RepositoryPath, m_ProjectGuid, m_ProjectSubdir, kvp.Key,
					SandboxModeValue.ReadOnly, kvp.Value, data_source, m_srStreamMgr, m_srProjectLockHandling, m_srSandboxProjectDb);
				result.Add(sandbox, data_source);
			}
			return result;
		}
		public IList<Guid> GetRootSandboxes() {
			return m_ProjectDb.GetRootSandboxes();
		}

		/// <summary>
		/// An already known permanentName returns its existing id, and the displayName passed in is
		/// then not stored.
		/// </summary>
		public long RegisterMetadataStrings(string permanentName, string displayName) {
			return InsertMetadataNameIfNotExistsAndReturnId(permanentName, displayName);
		}

		public bool HasMetadataString(string permanentName) {
			// The looked-up id is discarded; only existence matters.
			bool result = false;
			long dummyId;
			if (m_ProjectDb.HasMetadataId(out dummyId, permanentName)) {
				result = true;
			}
			return result;
		}
		public long GetMetadataStringId(string permanentName) {
			// An unregistered name throws ArgumentException; HasMetadataString tests without
			// throwing.
			long result;
			if (!m_ProjectDb.HasMetadataId(out result, permanentName)) {
				string errMsg = string.Format(Properties.Resources.ResPrj_MetadataNotRegistered,
											  m_ProjectGuid, permanentName);
				m_Log.Error(errMsg);
				throw new ArgumentException(errMsg);
			}
			return result;
		}
		public Dictionary<long, KeyValuePair<string, string>> GetAllMetadataStrings() {
			return m_ProjectDb.GetAllMetadataStrings();
		}

		public void DeleteSandbox(Guid sandboxToDelete) {
			// A failed project lock becomes InvalidOperationException tagged Data[1] = "no
			// exclusive lock"; every other failure propagates from DeleteSandboxNoThrowOnLock
			// unchanged.
			if (!DeleteSandboxNoThrowOnLock(sandboxToDelete)) {
				string errMsg = string.Format(Properties.Resources.ResPrj_CannotLockLockfile, m_ProjectGuid);
				m_Log.Error(errMsg);
				Exception exc = new InvalidOperationException(errMsg);
				exc.Data.Add(1, "no exclusive lock");
				throw exc;
			}
		}

		/// <summary>
		/// throws only if it has successfully locked the project but failed to delete the sandbox
		/// </summary>
		/// <param name="sandboxToDelete">sandbox that shall be destroyed</param>
		public bool DeleteSandboxNoThrowOnLock(Guid sandboxToDelete) {
			// Removes the sandbox and its files in three phases. The tip check runs before
			// locking, so a tip sandbox throws even when the lock is unavailable. Phase one, under
			// the project lock, refuses checkpointed sandboxes and releases stream locks this
			// process holds; phase two locks the sandbox's streams, checks blob reuse and closes
			// its single databases; phase three removes database references and deletes the files.
			// Each phase's failure handler releases the project lock and what that phase took.
			m_Log.Info(string.Format(Properties.Resources.ResPrj_DeleteSandbox, m_ProjectGuid, sandboxToDelete));
			// never delete tip sandboxes as long as we have no other menchanism to move the tiphead
			CheckTipSandboxForDeleteSandbox(sandboxToDelete);

			Dictionary<uint, StreamState> streamsOfSandbox = null;
			Dictionary<uint, ISingleDatabase> dbsOfSandbox = null;

			// Only a failed project lock returns false; every later failure throws.
			if (!m_srProjectLockHandling.Get.LockProjectNoThrow()) {
				return false;
			}
			try {
				if (m_srSandboxProjectDb.Get.SandboxHasCheckpoint(sandboxToDelete)) {
					string errMsg = string.Format(Properties.Resources.ResPrj_DeleteSandboxFailedCheckpoint,
												  m_ProjectGuid, sandboxToDelete);
					m_Log.Error(errMsg);
					throw new InvalidOperationException(errMsg);
				}
				// The list is refreshed after locking, so the stream states read next are current.
				m_srStreamMgr.Get.RefreshListOfSingleDbs();
				streamsOfSandbox = m_srStreamMgr.Get.GetStreamStatesForSandbox(sandboxToDelete);
				MakeSureAllStreamsAreUnlocked(sandboxToDelete, streamsOfSandbox);
			} catch (Exception) {
				m_srProjectLockHandling.Get.UnlockProject();
				throw;
			}

			try {
				// Stream locks taken here are released by this phase's catch if anything below
				// fails.
				LockStreamsOfSandbox(streamsOfSandbox);

				dbsOfSandbox = GetSingleDbsOfSandbox(ref sandboxToDelete, streamsOfSandbox);
				CheckBlobReferencesForForeignSandboxes(sandboxToDelete, dbsOfSandbox);

				// close all the dbs the objects in order to remove all references
				foreach (KeyValuePair<uint, ISingleDatabase> kvp in dbsOfSandbox) {
					// Each database is dropped from the stream manager and disposed before the
					// next phase opens its files with FileShare.None.
					m_srStreamMgr.Get.RemoveSingleDb(kvp.Key);
					kvp.Value.Dispose();
				}

			} catch (Exception) {
				m_srProjectLockHandling.Get.UnlockProject();
				UnLockStreamsOfSandbox(streamsOfSandbox);
				// The list is refreshed because RemoveSingleDb may already have dropped entries
				// before the failure.
				m_srStreamMgr.Get.RefreshListOfSingleDbs();
				throw;
			}

			Dictionary<string, FileStream> filesOfSandbox = null;
			try {
				// try to open all the files at once with FileShare.None - if one open fails, close all, throw exception
				filesOfSandbox =
					OpenAllFilesOfSandboxForExclusiveRead(ref sandboxToDelete, streamsOfSandbox);

				// Clearing the ReadOnly attribute lets File.Delete succeed on files marked
				// read-only.
				RemoveAllReadOnlyFlags(filesOfSandbox);

				// Database references are removed only after every file is held exclusively, so a
				// sandbox whose files are still open elsewhere keeps its records.
				m_ProjectDb.RemoveAllReferencesToSandbox(sandboxToDelete);

				// clear members of all single dbs (also closes open files)
				IDictionary<uint, ISingleDatabase> allSingleDbs = m_srStreamMgr.Get.ListOfSingleDbs;
				// Every loaded single database, not only those of this sandbox, drops its
				// references to the sandbox.
				foreach (KeyValuePair<uint, ISingleDatabase> kvp in allSingleDbs) {
					kvp.Value.RemoveReferenceToSandbox(sandboxToDelete);
				}

				// Each handle is closed right before its file is deleted, keeping the exclusive
				// hold until that moment.
				foreach (KeyValuePair<string, FileStream> kvp in filesOfSandbox) {
					kvp.Value.Dispose();
					File.Delete(kvp.Key);
				}
			} catch (Exception) {
				if (filesOfSandbox != null) {
					foreach (KeyValuePair<string, FileStream> kvp in filesOfSandbox) {
						kvp.Value.Dispose();
					}
				}
				UnLockStreamsOfSandbox(streamsOfSandbox);
				throw;
			} finally {
				// Runs on success and on failure: the project lock is released and the
				// single-database list refreshed.
				m_srProjectLockHandling.Get.UnlockProject();
				m_srStreamMgr.Get.RefreshListOfSingleDbs();
			}

			return true;
		}

		private void CheckTipSandboxForDeleteSandbox(Guid sandboxToDelete) {
			// Refuses a sandbox that is the value of any tip entry, tagging the exception with
			// Data[1] = "tip sandbox".
			IDictionary<string, Guid> tipSandboxes = RetrieveAllTipSandboxes();
			if (true == tipSandboxes.Values.Contains(sandboxToDelete)) {
				string errMsg = string.Format(Properties.Resources.ResPrj_DeleteSandboxTipSandbox,
											  m_ProjectGuid, sandboxToDelete);
				m_Log.Error(errMsg);
				Exception newException = new InvalidOperationException(errMsg);
				newException.Data.Add(1, "tip sandbox");
				throw newException;
			}
		}

		public bool IsReadOnly() {
			return m_srProjectLockHandling.Get.IsReadOnly();
		}

		public void Shrink() {
			// Opens each sandbox ReadWrite and shrinks it when the reclaimable share exceeds 10 %,
			// share = shrinkable / (size + shrinkable). E.g. size 900 and shrinkable 100 give
			// 0.10, not shrunk; size 850 and shrinkable 150 give 0.15, shrunk. Any exception for
			// one sandbox, including a refused ReadWrite open of a checkpointed one, is swallowed
			// and the loop moves on.
			IList<Guid> sandboxesInProject = GetSandboxes();
			foreach (Guid sandboxGuid in sandboxesInProject) {
				try {
					using (ISandbox sandbox = OpenSandbox(sandboxGuid, SandboxModeValue.ReadWrite)) {
						long sandboxSize = sandbox.GetSandboxSize();
						long shrinkableSize = sandbox.GetSandboxShrinkableSize();
						// The > 0 guard avoids 0 / (size + 0), which is NaN when size is also 0.
						double shrinkableSizePercent = shrinkableSize > 0
							? shrinkableSize / (double) (sandboxSize + shrinkableSize) : 0.0;
						if (shrinkableSizePercent > 0.1) {
							sandbox.Shrink();
						}
					}
				} catch (Exception) {
				}
			}
		}

		public void DoDelayedDeletion() {
			// A sandbox carries out its delayed removals when it is closed after being opened for
			// writing; checkpointed sandboxes cannot be opened so.
			foreach (Guid sandboxGuid in GetSandboxes()) {
				// Unlike Shrink, exceptions from OpenSandbox are not caught; in a read-only
				// project the first non-checkpointed sandbox throws ArgumentException and the loop
				// stops.
				if (!SandboxHasCheckpoint(sandboxGuid)) {
					OpenSandbox(sandboxGuid, SandboxModeValue.ReadWrite).Dispose();
				}
			}
		}
		#endregion

		#region Helper Methods
		private void CheckProjectDirAndFile(string projectInfoFile, ref Guid repositoryGuid, ref Guid projectGuid,
											ProjectOpenMode projectOpenMode, bool checkForNewProject) {
			// Open mode only validates and creates nothing; Create mode may create the directory
			// but never checks the index file, leaving that to InitInterfaces.
			if (ProjectOpenMode.Open == projectOpenMode) {
				if (!Directory.Exists(m_ProjectDir)) {
					m_Log.Error(string.Format(Properties.Resources.ResPrj_ProjectPathDoesNotExist,
											  m_ProjectDir, m_ProjectGuid, m_RepositoryGuid));
					throw new ArgumentException(string.Format(Properties.Resources.ResPrj_ProjectPathDoesNotExist,
															  m_RepositoryGuid, m_ProjectGuid, m_ProjectDir));
				}
				if (!File.Exists(projectInfoFile)) {
					m_Log.Error(string.Format(Properties.Resources.ResPrj_ProjectFileMissing,
											  projectInfoFile, m_ProjectGuid, m_RepositoryGuid));
					throw new ArgumentException(string.Format(Properties.Resources.ResPrj_ProjectFileMissing,
															  m_ProjectGuid, m_RepositoryGuid, projectInfoFile));
				}
			} else {
				if (checkForNewProject && Directory.Exists(m_ProjectDir)) {
					m_Log.Error(string.Format(Properties.Resources.ResPrj_ProjectDirectoryAlreadyExists,
											  m_ProjectDir, m_ProjectGuid, m_RepositoryGuid));
					throw new ArgumentException(string.Format(Properties.Resources.ResPrj_ProjectPathAlreadyExists,
															  m_RepositoryGuid, m_ProjectGuid, m_ProjectDir));
				}
				// Directory.CreateDirectory does nothing for an existing directory, so without
				// checkForNewProject an existing one is reused.
				Directory.CreateDirectory(m_ProjectDir);
			}
		}

		private void InitInterfaces(out ISProjectDatabase projectDb,
									out SharedDisposeReference<IStreamMgr> srStreamMgr,
									out SharedDisposeReference<IProjectLockHandling> srProjectLockHandling,
									out SharedDisposeReference<ISandboxInfoInProjectDatabase> srSandboxProjectDb,
									string projectInfoFile, bool bOpenExisting) {
			DatabaseCommon dbCommon = null;
			SharedDisposeReference<DatabaseCommon> srDbCommon = null;
			projectDb = null;
			IStreamMgr streamMgr = null;
			srStreamMgr = null;
			IProjectLockHandling projectLockHandling = null;
			srProjectLockHandling = null;
			ISandboxInfoInProjectDatabase sandboxProjectDb = null;
			srSandboxProjectDb = null;

			// The lock handler is built first so that, when creating, a read-only destination is
			// rejected before any database is touched; then one DatabaseCommon on the index file
			// is shared by the project database, stream manager and sandbox-info helper.
			try {
				projectLockHandling = new ProjectLockHandling(m_ProjectGuid, m_ProjectDir);
				srProjectLockHandling = new SharedDisposeReference<IProjectLockHandling>(projectLockHandling);
				// throw possible exception if the project is read only and we have to create a project
				if (!bOpenExisting && srProjectLockHandling.Get.IsReadOnly()) {
					throw new System.Data.ReadOnlyException(Properties.Resources.ResPrj_CannotCreateProjectDestReadonly);
				}

				dbCommon = new DatabaseCommon(projectInfoFile, m_GuidHelper, m_MetadataFactory);
				srDbCommon = new SharedDisposeReference<DatabaseCommon>(dbCommon);

				projectDb = new SProjectDatabase(m_GuidHelper, srDbCommon, bOpenExisting);

				streamMgr = new StreamMgr(m_ProjectGuid, m_ProjectDir, m_GuidHelper, m_MetadataFactory, srDbCommon);
				srStreamMgr = new SharedDisposeReference<IStreamMgr>(streamMgr);

				sandboxProjectDb = new SandboxInfoInProjectDatabase(m_ProjectGuid, m_GuidHelper, srDbCommon);
				srSandboxProjectDb = new SharedDisposeReference<ISandboxInfoInProjectDatabase>(sandboxProjectDb);

				if (bOpenExisting) {
					// Only when opening; the create path reads the version itself after creating
					// tables.
					m_CurrentDatabaseVersion = srDbCommon.Get.GetProjectDbVersion();
				}
			} catch (Exception ex) {
				string errMsg = string.Format(Properties.Resources.ResPrj_ProjectInitFailed,
											m_ProjectGuid, ex.Message);
				m_Log.Error(errMsg);
				// Helpers built before the failure are released and their out parameters nulled,
				// so the constructor's Dispose does not release them a second time.
				if (projectDb != null) {
					projectDb.Dispose();
					projectDb = null;
				}
				if (srStreamMgr != null) {
					srStreamMgr.Release();
					srStreamMgr = null;
				}
				if (srProjectLockHandling != null) {
					srProjectLockHandling.Release();
					srProjectLockHandling = null;
				}
				if (srSandboxProjectDb != null) {
					srSandboxProjectDb.Release();
					srSandboxProjectDb = null;
				}
				throw;
			} finally {
				// The local reference to DatabaseCommon is released on every path; the three
				// helpers were handed srDbCommon before this point.
				if (srDbCommon != null) {
					srDbCommon.Release();
				}
			}
		}

		public void AppendMetadata(IMetadata metadata) {
			// Adds entries to the project's own metadata record. A read-only project throws with
			// Data["Reason"] = "ReadOnly"; an id already present in the project metadata, in any
			// of the four entry kinds, throws ArgumentException before anything is written.
			if (IsReadOnly()) {
				string errMsg = string.Format(Properties.Resources.ResPrj_ProjectReadOnly, m_ProjectGuid);
				m_Log.Error(errMsg);
				Exception exc = new InvalidOperationException(errMsg);
				exc.Data.Add(c_ReasonKey, c_ReasonReadonly);
				throw exc;
			}
			CheckForDoubleMetadataIds(metadata);
			m_ProjectDb.AddMetadata(m_ProjectGuid, metadata);
		}

		private void CheckForDoubleMetadataIds(IMetadata metadata) {
			IMetadata projectMeta = GetProjectMetadata();
			CheckForDoubleIds(metadata.BlobEntries.Keys, projectMeta.BlobEntries.Keys, "Blob");
			CheckForDoubleIds(metadata.DoubleEntries.Keys, projectMeta.DoubleEntries.Keys, "Double");
			CheckForDoubleIds(metadata.IntEntries.Keys, projectMeta.IntEntries.Keys, "Int");
			CheckForDoubleIds(metadata.StringEntries.Keys, projectMeta.StringEntries.Keys, "String");
		}
		private static void CheckForDoubleIds(ICollection<long> idsA, ICollection<long> idsB, string type) {
			// Throws on the first id of idsA also found in idsB, e.g. new Int ids {3, 7} against
			// project Int ids {7} throws naming 7 and "Int"; an empty idsA never throws.
			foreach (long idA in idsA) {
				if (idsB.Contains(idA)) {
					throw new ArgumentException(
						string.Format(Properties.Resources.ResPrj_DuplicateMetadataId,
									  idA, type));
				}
			}
		}

		private IDictionary<long, T> GetMetadataFromProjectMetadata<T>(
			IDictionary<string, KeyValuePair<string, T>> projectMetadata) {
			// Turns name-keyed entries into id-keyed ones by registering each permanent name
			// first, so a call may add new metadata names to the project.
			Dictionary<long, T> result = new Dictionary<long, T>();
			foreach (KeyValuePair<string, KeyValuePair<string, T>> kvp in projectMetadata) {
				string permanentName = kvp.Key;
				string displayName = kvp.Value.Key;
				T value = kvp.Value.Value;
				long id = RegisterMetadataStrings(permanentName, displayName);
				result.Add(id, value);
			}
			return result;
		}

		private Sandbox CreateSandboxHelper(IMetadata metadata, IEnumerable<Guid> parentGuids,
											IDataSource dataSource, SandboxTypeValue sandboxType) {
			// A null data source is refused up front and logged as Fatal.
			if (null == dataSource) {
				string errMsg = string.Format(Properties.Resources.ResPrj_DataSourceNull, m_ProjectGuid);
				m_Log.Fatal(errMsg);
				throw new ArgumentException(errMsg);
			}

			// The sandbox GUID is always freshly generated; callers cannot choose it.
			Guid newSandbox = Guid.NewGuid();
			long dataSourceId;

			try {
				// Null parentGuids creates a sandbox without parents. Each parent must have a
				// checkpoint or be of type Frozen; a parent that is neither aborts before anything
				// is written.
				if (null != parentGuids) {
					foreach (Guid parent in parentGuids) {
						if ((!m_srSandboxProjectDb.Get.SandboxHasCheckpoint(parent))
						  && (SandboxTypeValue.Frozen != m_srSandboxProjectDb.Get.GetSandboxType(parent))) {
							string errMsg = string.Format(Properties.Resources.ResPrj_ParentSandboxNotAllowed,
														  m_ProjectGuid, m_RepositoryGuid, parent);
							m_Log.Error(errMsg);
							throw new InvalidOperationException(errMsg);
						}
					}
				}

				m_ProjectDb.AddMetadata(newSandbox, metadata);

				AddSandboxParents(newSandbox, parentGuids);

				// A data source already in the project database is reused by id, so sandboxes from
				// the same source share one entry.
				dataSourceId = InsertDatasourceIfNotExistsAndReturnId(dataSource);
				m_ProjectDb.InsertSandboxDatasource(newSandbox, dataSourceId);
				m_ProjectDb.InsertSandboxInfo(newSandbox, sandboxType);
				// do not add any SingleDBs refenrences here as we do not want to invent a way to create new polymorphic connections yet
			} catch {
				throw;
			}

			// The new sandbox is returned open for ReadWrite, using the project's shared helpers.
			return new Sandbox(m_RepositoryGuid, m_RepositoryPath, m_ProjectGuid, m_ProjectSubdir,
							   newSandbox, SandboxModeValue.ReadWrite, dataSourceId,
							   m_ProjectDb.GetDataSource(dataSourceId),
							   m_srStreamMgr, m_srProjectLockHandling, m_srSandboxProjectDb);
		}

		private void AddSandboxParents(Guid sandboxGuid, IEnumerable<Guid> parentGuids) {
			// The child GUID is split once into low and high 64-bit halves by GuidToInt, and one
			// parent link is stored per entry of parentGuids, duplicates included.
			if (null != parentGuids) {
				long sandboxHi;
				long sandboxLo;
				m_GuidHelper.GuidToInt(out sandboxLo, out sandboxHi, sandboxGuid);
				foreach (Guid parent in parentGuids) {
					m_ProjectDb.AddSandboxParent(sandboxLo, sandboxHi, parent);
				}
			}
		}

		/// <summary>
		/// Equivalent of DB_AD_InsertDataSource
		/// </summary>
		/// <param name="datasource">object that cares about the datasource info</param>
		private long InsertDatasourceIfNotExistsAndReturnId(IDataSource datasource) {
			// Looks up, inserts if missing, then looks up again; a second miss throws
			// InvalidOperationException naming the program name and version.
			long dataSourceId;
			if (!m_ProjectDb.HasDataSource(out dataSourceId, datasource)) {
				m_ProjectDb.InsertDataSource(datasource);
				if (!m_ProjectDb.HasDataSource(out dataSourceId, datasource)) {
					string errMsg = string.Format(Properties.Resources.ResPrj_InsertDatasourceFailed,
												  m_ProjectGuid, datasource.ProgramName, datasource.ProgramVersion);
					m_Log.Error(errMsg);
					throw new InvalidOperationException(errMsg);
				}
			}
			return dataSourceId;
		}

		private long InsertMetadataNameIfNotExistsAndReturnId(string permanentName, string displayName) {
			// Same look-up, insert, look-up-again pattern as for data sources, keyed by
			// permanentName.
			long id;
			if (!m_ProjectDb.HasMetadataId(out id, permanentName)) {
				m_ProjectDb.InsertMetadataId(permanentName, displayName);
				if (!m_ProjectDb.HasMetadataId(out id, permanentName)) {
					string errMsg = string.Format(Properties.Resources.ResPrj_InsertMetadataFailed,
												  m_ProjectGuid, permanentName, displayName);
					m_Log.Error(errMsg);
					throw new InvalidOperationException(errMsg);
				}
			}
			return id;
		}

		private void LockStreamsOfSandbox(Dictionary<uint, StreamState> streamsOfSandbox) {
			// A throw part-way leaves the earlier streams locked; the caller's catch then unlocks
			// every stream of the sandbox.
			foreach (KeyValuePair<uint, StreamState> kvp in streamsOfSandbox) {
				m_srStreamMgr.Get.LockStream(kvp.Key);
			}
		}

		private void UnLockStreamsOfSandbox(Dictionary<uint, StreamState> streamsOfSandbox) {
			foreach (KeyValuePair<uint, StreamState> kvp in streamsOfSandbox) {
				m_srStreamMgr.Get.UnlockStream(kvp.Key);
			}
		}

		private Dictionary<string, FileStream> OpenAllFilesOfSandboxForExclusiveRead(ref Guid sandboxToDelete,
																					 Dictionary<uint, StreamState> streamsOfSandbox) {
			// Each stream needs two files, index and container, both opened for read with
			// FileShare.None so no other handle can coexist. One failure closes every handle
			// gathered so far and throws naming a failing file: the container when the index
			// opened, otherwise the index, even if both failed. Keys are full paths, two entries
			// per stream.
			Dictionary<string, FileStream> allFiles = new Dictionary<string, FileStream>();
			foreach (KeyValuePair<uint, StreamState> kvp in streamsOfSandbox) {
				string filename = NamingConvention.GetStreamIndexName(m_ProjectGuid, kvp.Key);
				filename = Path.Combine(m_ProjectDir, filename);
				string filenameBlob = NamingConvention.GetStreamContainerName(m_ProjectGuid, kvp.Key);
				filenameBlob = Path.Combine(m_ProjectDir, filenameBlob);

				FileStream fileIdx;
				bool bStreamIdxOpenSuc = UnmanagedFileLoader.GetFileStreamNoThrow(out fileIdx, filename, FileMode.Open, FileAccess.Read, FileShare.None);

				FileStream fileBlb;
				bool bStreamBlbOpenSuc = UnmanagedFileLoader.GetFileStreamNoThrow(out fileBlb, filenameBlob, FileMode.Open, FileAccess.Read, FileShare.None);

				if (!(bStreamIdxOpenSuc && bStreamBlbOpenSuc)) {
					foreach (KeyValuePair<string, FileStream> kvp2 in allFiles) {
						kvp2.Value.Dispose();
					}
					allFiles.Clear();

					if (bStreamIdxOpenSuc)
						fileIdx.Dispose();
					if (bStreamBlbOpenSuc)
						fileBlb.Dispose();

					string failingFile = bStreamIdxOpenSuc ? filenameBlob : filename;

					string errMsg = string.Format(Properties.Resources.ResPrj_CannotDeleteSandboxFileNotExclusive,
												  m_ProjectGuid, sandboxToDelete, failingFile);
					m_Log.Error(errMsg);
					throw new InvalidOperationException(errMsg);
				}

				allFiles.Add(filename, fileIdx);
				allFiles.Add(filenameBlob, fileBlb);
			}
			return allFiles;
		}

		private void CheckBlobReferencesForForeignSandboxes(Guid sandboxToDelete,
															Dictionary<uint, ISingleDatabase> dbsOfSandbox) {
			// Fails if any of the sandbox's single databases reports blobs still used by another
			// sandbox, since this sandbox's files are about to be deleted.
			foreach (KeyValuePair<uint, ISingleDatabase> kvp in dbsOfSandbox) {
				if (kvp.Value.AreBlobsUsedByOtherSandboxes(sandboxToDelete)) {
					string errMsg = string.Format(Properties.Resources.ResPrj_CannotDeleteSandboxBlobsAreReused,
												  m_ProjectGuid, sandboxToDelete);
					m_Log.Fatal(errMsg);
					throw new InvalidOperationException(errMsg);
				}
			}
		}

		private Dictionary<uint, ISingleDatabase> GetSingleDbsOfSandbox(ref Guid sandboxToDelete,
																		Dictionary<uint, StreamState> streamsOfSandbox) {
			// Each stream id of the sandbox must have a loaded single database; a missing one
			// throws instead of being skipped, which stops the deletion before any file is
			// touched.
			IDictionary<uint, ISingleDatabase> allDbs = m_srStreamMgr.Get.ListOfSingleDbs;
			Dictionary<uint, ISingleDatabase> dbsOfSandbox = new Dictionary<uint, ISingleDatabase>();
			foreach (KeyValuePair<uint, StreamState> pair in streamsOfSandbox) {
				if (allDbs.ContainsKey(pair.Key)) {
					dbsOfSandbox.Add(pair.Key, allDbs[pair.Key]);
				} else {
					string errMsg = string.Format(Properties.Resources.ResPrj_CannotDeleteSandboxUnexpectedPart,
												  m_ProjectGuid, sandboxToDelete, pair.Key);
					m_Log.Fatal(errMsg);
					throw new InvalidOperationException(errMsg);
				}
			}
			return dbsOfSandbox;
		}
		/// <summary>
		/// unlock every stream locked by the current process.
		/// this has to he done before we do the exclusive test
		/// </summary>
		private void MakeSureAllStreamsAreUnlocked(Guid sandboxToDelete,
												   Dictionary<uint, StreamState> streamsOfSandbox) {
			// Any state other than IsNotLocked gets one UnlockStream call.
			foreach (KeyValuePair<uint, StreamState> kvp in streamsOfSandbox) {
				if (StreamState.IsNotLocked != kvp.Value) {
					m_srStreamMgr.Get.UnlockStream(kvp.Key);
				}
			}

		}

		private void RemoveAllReadOnlyFlags(Dictionary<string, FileStream> allFiles) {
			foreach (KeyValuePair<string, FileStream> kvp in allFiles) {
				// Clears only the ReadOnly bit and keeps the rest: ReadOnly | Archive becomes
				// Archive, and a file without the flag is written back unchanged.
				FileAttributes currentAttributes = File.GetAttributes(kvp.Key);
				currentAttributes &= ~FileAttributes.ReadOnly;
				File.SetAttributes(kvp.Key, currentAttributes);
			}
		}

		// tip sandboxes
		public Guid GetTipSandbox(string identification) {
			// Tip entries map an identification string to a sandbox GUID; both delete paths refuse
			// a sandbox that is a current tip.
			return m_ProjectDb.GetTipSandbox(identification);
		}
		public bool HasTipSandbox(string identification) {
			return m_ProjectDb.HasTipSandbox(identification);
		}
		public IDictionary<string, Guid> RetrieveAllTipSandboxes() {
			return m_ProjectDb.RetrieveAllTipSandboxes();
		}
		public void SetTipSandbox(string identification, Guid sandboxGuid) {
			m_ProjectDb.SetTipSandbox(identification, sandboxGuid);
		}
		// end tip sandboxes

		public bool SandboxHasCheckpoint(Guid sandboxGuid) {
			return m_srSandboxProjectDb.Get.SandboxHasCheckpoint(sandboxGuid);
		}

		public bool CanDeleteSandboxWithCheckpoint(Guid sandboxToDelete) {
			// Dry run of DeleteSandboxWithCheckpoint: same schema upgrade and checks, then a lock
			// taken and released at once to test that the project can be locked. Any exception, or
			// a sandbox without checkpoint, yields false. The upgrade may create version 2 tables
			// even when the answer is false.
			m_Log.Info(string.Format(Properties.Resources.ResPrj_CanDeleteSandboxWithCheckpoint,
				m_ProjectGuid, sandboxToDelete));
			try {
				UpdateDatabaseSchema();
				CheckTipSandboxForDeleteSandbox(sandboxToDelete);
				CheckForNonDeleted(sandboxToDelete);

				if (false == m_srSandboxProjectDb.Get.SandboxHasCheckpoint(sandboxToDelete)) {
					return false;
				}
				m_srProjectLockHandling.Get.LockProject();
				m_srProjectLockHandling.Get.UnlockProject();
			} catch (Exception) {
				return false;
			}
			return true;
		}
		public void DeleteSandboxWithCheckpoint(Guid sandboxToDelete, IDeletedSandboxInfo deleteInfo) {
			// Marks a checkpointed sandbox deleted and removes references to it from the single
			// databases instead of deleting its files, then shrinks it. Tip, already-deleted and
			// missing-checkpoint cases each throw InvalidOperationException with its own Data[1]
			// tag.
			m_Log.Info(string.Format(Properties.Resources.ResPrj_DeleteSandboxWithCheckpoint,
									 m_ProjectGuid, sandboxToDelete));

			// Upgrading a version 1 schema first makes GetDeletedSandboxes, used by
			// CheckForNonDeleted, query the database.
			UpdateDatabaseSchema();
			CheckTipSandboxForDeleteSandbox(sandboxToDelete);
			CheckForNonDeleted(sandboxToDelete);

			if (false == m_srSandboxProjectDb.Get.SandboxHasCheckpoint(sandboxToDelete)) {
				string msg = string.Format(Properties.Resources.Culture, Properties.Resources.ResPrj_SandboxNoCheckPoint,
										   m_ProjectGuid, sandboxToDelete);
				Exception exc = new InvalidOperationException(msg);
				exc.Data.Add(1, "no checkpoint");
				throw exc;
			}

			// lock the project and make sure that no other stream is locked in this process 
			// (otherwise the sandbox cannot eb deleted as it has streams referenced)
			Dictionary<uint, StreamState> streamsOfSandbox = null;

			// Unlike DeleteSandboxNoThrowOnLock this uses LockProject, so a lock failure surfaces
			// as whatever that call throws.
			m_srProjectLockHandling.Get.LockProject();
			try {
				m_srStreamMgr.Get.RefreshListOfSingleDbs();
				streamsOfSandbox = m_srStreamMgr.Get.GetStreamStatesForSandbox(sandboxToDelete);
				MakeSureAllStreamsAreUnlocked(sandboxToDelete, streamsOfSandbox);
			} catch (Exception) {
				m_srProjectLockHandling.Get.UnlockProject();
				throw;
			}

			IDictionary<uint, ISingleDatabase> dbsOfSandbox = new Dictionary<uint, ISingleDatabase>();
			ICollection<uint> streamsInTransaction = new List<uint>();
			try {
				// Covers every single database the stream manager has loaded, not just those of
				// this sandbox.
				dbsOfSandbox = m_srStreamMgr.Get.ListOfSingleDbs;
				streamsInTransaction = new List<uint>(dbsOfSandbox.Count);
				// streamsInTransaction records which databases have an open transaction so the
				// catch rolls back exactly those; each commit removes its entry.
				foreach (KeyValuePair<uint, ISingleDatabase> kvp in dbsOfSandbox) {
					kvp.Value.StartTransaction();
					streamsInTransaction.Add(kvp.Key);
				}

				foreach (KeyValuePair<uint, ISingleDatabase> kvp in dbsOfSandbox) {
					kvp.Value.RemoveReferenceToSandbox(sandboxToDelete);
				}

				m_ProjectDb.MarkSandboxDeleted(sandboxToDelete, deleteInfo);

				foreach (KeyValuePair<uint, ISingleDatabase> kvp in dbsOfSandbox) {
					kvp.Value.CommitTransaction();
					streamsInTransaction.Remove(kvp.Key);
				}

				// Shrink runs after all commits; if it fails, the list is empty, nothing is rolled
				// back and the deletion stays committed.
				using (ISandbox tmp = OpenSandbox(sandboxToDelete, SandboxModeValue.ReadOnly)) {
					tmp.Shrink();
				}
			} catch {
				// rollback all open transactions
				foreach (uint key in streamsInTransaction) {
					ISingleDatabase db = dbsOfSandbox[key];
					db.RollbackTransaction();
				}
				throw;
			} finally {
				// The project lock is released on every path.
				m_srProjectLockHandling.Get.UnlockProject();
			}
		}

		public IDictionary<Guid, IDeletedSandboxInfo> GetDeletedSandboxes() {
			// On a version 1 schema no deletion records are read and an empty dictionary is
			// returned.
			if (m_CurrentDatabaseVersion > c_DatabaseVersion1) {
				return m_ProjectDb.GetDeletedSandboxes(new DeletedSandboxInfoFactoryInternal());
			} else {
				return new Dictionary<Guid, IDeletedSandboxInfo>();
			}
		}

		private void CheckForNonDeleted(Guid sandboxGuid) {
			// Throws with Data[1] = "already deleted" when the GUID is among the deleted
			// sandboxes.
			IDictionary<Guid, IDeletedSandboxInfo> dsbx =
				GetDeletedSandboxes();
			if (dsbx.ContainsKey(sandboxGuid)) {
				string msg = string.Format(Properties.Resources.Culture,
							Properties.Resources.ResPrj_SandboxAlreadyDeleted,
							m_ProjectGuid, sandboxGuid);
				m_Log.Error(msg);
				Exception exc = new InvalidOperationException(msg);
				exc.Data.Add(1, "already deleted");
				throw exc;
			}
		}

		private void UpdateDatabaseSchema() {
			// Only upgrades version 1 to 2; the cached version is set without re-reading it from
			// the database.
			if (c_DatabaseVersion1 == m_CurrentDatabaseVersion) {
				m_ProjectDb.CreateTablesV2();
				m_CurrentDatabaseVersion = c_DatabaseVersion2;
			}
		}

		public int GetProjectVersion() {
			// Reads the version from the database on each call instead of returning the cached
			// m_CurrentDatabaseVersion.
			return m_ProjectDb.GetProjectDbVersion();
		}

		#endregion
	}
}
