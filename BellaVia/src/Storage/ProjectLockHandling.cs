//----------------------------------------------------
using System;
using System.IO;
using Common.Logging;
using BellaVia.Storage.Utilities;
using BellaVia.Storage.Properties;
//----------------------------------------------------

namespace BellaVia.Storage
{
    /// <summary>
    /// Implementing the file-lock mechanism, which ensures in normal life read and write access to a certain project. 
    /// One may only open the modify an modifiable version of a project, if either no one opened it or the others are opened it read-only.
    /// </summary>
    public class ProjectLockHandling : IProjectLockHandling, IDisposable
    {
        #region --- fields ----------------------------------------
        /// <summary>
        /// Returned by ProjectGuid and inserted into the lock failure messages; file paths are
        /// built from m_ProjectDir alone, never from this guid.
        /// </summary>
        private readonly Guid m_ProjectGuid;
        /// <summary>
        /// Directory holding both the sync file and the lock info file; every path in this class is
        /// this directory combined with one of the two names below.
        /// </summary>
        private readonly string m_ProjectDir;
        /// <summary>
        /// Handle on the sync file that carries the lock for as long as it stays open:
        /// FileShare.None for the exclusive write lock, read access with FileShare.ReadWrite for
        /// the shared read lock, null when no lock is held.
        /// </summary>
        private FileStream m_LockStream;
        /// <summary>
        /// Handle on the lock info file, kept open while the exclusive lock is held so others can
        /// read the owner details but cannot change or delete the file.
        /// </summary>
        private FileStream m_LockInfoStream;
        /// <summary>
        /// Default sync file name; the three-argument constructor may overwrite it because a
        /// readonly field can still be assigned inside a constructor.
        /// </summary>
        private readonly string m_LockfileName = "SyncHelper";
        private readonly string m_LockInfoFileName = "LockInfo";
        /// <summary>
        /// Set by the first Dispose call; later calls return without touching the streams.
        /// </summary>
        private bool m_AlreadyDisposed;
        private static readonly ILog m_Log = LogManager.GetLogger(typeof (ProjectLockHandling));

        #endregion --- fields -------------------------------------

        #region --- constructors, destructors ---------------------

        /// <summary>
        /// specify name of the file-lock
        /// </summary>
        /// <param name="projectGuid">project guid</param>
        /// <param name="projectDir">project guid directory</param>
        /// <param name="syncFileName">file-lock name</param>
        public ProjectLockHandling(Guid projectGuid, string projectDir, string syncFileName) :
            this(projectGuid, projectDir)
        {
            // Runs after the chained constructor has stored guid and directory, so only the sync
            // file name differs from the simple constructor.
            m_LockfileName = syncFileName;
        }

        /// <summary>
        /// Simple constructor
        /// </summary>
        /// <param name="projectGuid">project guid</param>
        /// <param name="projectDir">project directory</param>
        public ProjectLockHandling(Guid projectGuid, string projectDir)
        {
            this.m_ProjectGuid = projectGuid;
            this.m_ProjectDir = projectDir;
        }

        /// <see cref ="http://msdn.microsoft.com/en-us/library/fs2xkftw(v=vs.71).aspx"/>
        ~ProjectLockHandling()
        {
            // Passing false skips the stream disposal in Dispose(bool); only the disposed flag is
            // set on this path.
            Dispose(false);
        }

        /// <see cref="IDisposable.Dispose()"/>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <param name="isDisposing">
        /// true when called from Dispose(), false when called from the finalizer.
        /// Nothing is done when the object is already disposed.
        /// </param>
        protected virtual void Dispose(bool isDisposing)
        {
            // A second call returns at once, so Dispose may be called any number of times.
            if (m_AlreadyDisposed)
            {
                return;
            }
            if (isDisposing)
            {
                // Extract managed resources
                if (this.m_LockStream != null)
                {
                    // Closing the sync handle gives up whichever lock this instance held,
                    // exclusive or shared.
                    m_LockStream.Dispose();
                }
                
                if (this.m_LockInfoStream != null)
                {
                    // Closing the info handle leaves the file on disk; it is only deleted when a
                    // shared lock is taken later.
                    m_LockInfoStream.Dispose();
                }
                
            }
            m_AlreadyDisposed = true;
        }
        #endregion --- constructors, destructors ------------------

        #region --- properties ------------------------------------

        /// <see cref="IProjectLockHandling.ProjectGuid"/>
        public Guid ProjectGuid
        {
            get { return m_ProjectGuid; }
        }
        #endregion --- properties ---------------------------------

        #region --- methods ---------------------------------------
        /// <see cref="IProjectLockHandling.IsReadOnly"/>
        public bool IsReadOnly()
        {
            // Probe open with read/write access and FileShare.ReadWrite: it fails against an
            // exclusive holder (FileShare.None) and succeeds beside shared holders (read access,
            // FileShare.ReadWrite). OpenOrCreate creates the file if it is missing.
            string syncfile = Path.Combine(m_ProjectDir, m_LockfileName);
            FileStream fs;
            bool success = UnmanagedFileLoader.GetFileStreamNoThrow(out fs, syncfile, FileMode.OpenOrCreate, 
                                                                    FileAccess.ReadWrite, FileShare.ReadWrite);
            // The probe handle is closed at once, so this method never keeps a lock. Sharing is
            // checked against every open handle, so the result is also true while this same
            // instance holds the exclusive lock, and any other open failure is reported as
            // read-only as well.
            if (success)
            {
                fs.Dispose();
            }
            return !success;
        }

        /// <see cref="IProjectLockHandling.LockProject"/>
        public void LockProject()
        {
            try
            {
                LockTheLockerForExclusiveWrite();

                m_Log.Info(string.Format(Resources.ResPrj_LockPrjWrite));
            }
            catch (Exception)
            {
                // On failure the shared read lock is taken before the original exception is
                // rethrown, so the caller is left with read access. If the read lock fails too,
                // the exception thrown there replaces the original one.
                LockTheLockerForNonexclusiveRead();

                m_Log.Info(string.Format(Resources.ResPrj_LockPrjNonExclusiveRead));
                throw;
            }
        }

        /// <see cref="IProjectLockHandling.LockProjectNoThrow"/>
        public bool LockProjectNoThrow()
        {
            // Same fallback without exceptions; the outcome of the read lock is ignored, so false
            // only means that write access was not obtained.
            var lockedSuccessful = LockTheLockerForExclusiveWriteNoThrow();

            if (!lockedSuccessful)
            {
                LockTheLockerForNonexclusiveReadNoThrow();
                return false;
            }
            return true;
        }

        /// <see cref="IProjectLockHandling.UnlockProject"/>
        public void UnlockProject()
        {
            // Downgrade from write to read: both handles are closed, the sync file is reopened
            // shared and the info file is deleted. Throws InvalidOperationException if even the
            // shared lock cannot be taken.
            LockTheLockerForNonexclusiveRead();

            m_Log.Info(string.Format(Resources.ResPrj_LockPrjNonExclusiveRead));
        }

        public bool IsExclusiveLocked(out string user, out string pc, out string domain, out string application)
        {
            user = "";
            pc = "";
            domain = "";
            application = "";

            // The shared open succeeds only when no handle with FileShare.None exists, that is,
            // when nobody holds the exclusive lock. The helper first closes this instance's own
            // handles, so any lock held here is dropped, and on success it deletes the info file.
            if (LockTheLockerForNonexclusiveReadNoThrow())
            {
                // The probe handle is cleared, so after a false result this instance holds no lock
                // at all.
                this.m_LockStream.Dispose();
                m_LockStream = null;
                return false;
            }

            // Owner details come from the info file written by the exclusive holder; if that file
            // is missing, all four outputs stay empty strings.
            ReadLockInfoFile(ref user, ref pc, ref domain, ref application);
            return true;
        }
        #endregion --- methods ------------------------------------

        #region --- helper methods --------------------------------
        /// <summary>
        /// Try to create new lock-file, to ensure that no one else have a lock on this
        /// </summary>
        private void LockTheLockerForExclusiveWrite()
        {
            if (!LockTheLockerForExclusiveWriteNoThrow())
            {
                string exceptionText = string.Format(Resources.ResPrj_CannotLockLockfile, m_ProjectGuid);
                m_Log.Error(exceptionText);
                var ex = new InvalidOperationException(exceptionText);
                // Data entry under key 1 marks which lock failed, so callers can tell it apart
                // without parsing the localized message.
                ex.Data.Add(1, "no exclusive lock");
                throw ex;
            }
        }

        private bool LockTheLockerForExclusiveWriteNoThrow()
        {
            // try to create the sync-file. If it works, we are the one only, who opened this project.
            string syncfile = Path.Combine(m_ProjectDir, m_LockfileName);
            // This instance's own earlier handle is closed first, otherwise it would make the
            // FileShare.None open below fail, for example when upgrading from a shared to an
            // exclusive lock.
            if (m_LockStream != null)
            {
                m_LockStream.Dispose();
                m_LockStream = null;
            }
            // FileMode.Create creates or truncates the file; FileShare.None makes this the only
            // handle, which is exactly what every other probe tests for.
            var locked = UnmanagedFileLoader.GetFileStreamNoThrow(out m_LockStream, syncfile, FileMode.Create, FileAccess.ReadWrite, FileShare.None);
            if (!locked)
            {
                return false;
            }
            // The info file is written only once the lock is held, so the details it holds belong
            // to the lock owner.
            CreateLockInfoFile();
            return true;
        }

        private bool LockTheLockerForNonexclusiveReadNoThrow()
        {
            if (m_LockStream != null)
            {
                m_LockStream.Dispose();
                m_LockStream = null;
            }
            var anotherLockInfofileName = Path.Combine(m_ProjectDir, m_LockInfoFileName);
            // The info handle must be closed here, before the delete below, or this instance's own
            // open handle would block deleting its own info file.
            if (m_LockInfoStream != null)
            {
                m_LockInfoStream.Dispose();
                m_LockInfoStream = null;
            }

            string syncFile = Path.Combine(m_ProjectDir, m_LockfileName);
            // try to create the sync-file readOnly. If we got a failure, someone other one has already created a write lock.
            var locked = UnmanagedFileLoader.GetFileStreamNoThrow(out m_LockStream, syncFile, FileMode.OpenOrCreate, FileAccess.Read,  FileShare.ReadWrite);
            // With the shared lock held no exclusive handle can exist, so the info file no longer
            // describes a current owner; delete errors are swallowed so they never undo the lock
            // already taken.
            if (locked && File.Exists(anotherLockInfofileName))
            {
                try
                {
                    File.Delete(anotherLockInfofileName);
                }
                catch(Exception)
                {

                }
            }
            return locked;
        }
        private void LockTheLockerForNonexclusiveRead()
        {
            if(!LockTheLockerForNonexclusiveReadNoThrow())
            {
                string exceptionText = string.Format(Resources.ResPrj_CannotLockLockfileNonExclusive, m_ProjectGuid);
                m_Log.Error(exceptionText);
                var ex = new InvalidOperationException(exceptionText);
                ex.Data.Add(1, "no nonexclusive lock");
                throw ex;
            }
        }

        private void CreateLockInfoFile()
        {
            // The info file is written at most once per open info handle; an existing handle is
            // left untouched.
            if (this.m_LockInfoStream == null)
            {
                string infofile = Path.Combine(m_ProjectDir, m_LockInfoFileName);
                string user = Environment.UserName;
                string domain = Environment.UserDomainName;
                string pc = Environment.MachineName;
                System.Diagnostics.FileVersionInfo myFileVersionInfo =
                    System.Diagnostics.Process.GetCurrentProcess().MainModule.FileVersionInfo;
                var productName = myFileVersionInfo.ProductName;
                // BinaryWriter.Write(string) throws on null, so a missing product name is written
                // as an empty string.
                if (productName == null)
                {
                    productName = "";
                }

                // FileShare.Read lets other instances read the owner details while they cannot
                // write or delete the file; if this open fails, the exclusive lock still stands
                // but no details are written.
                var locked = UnmanagedFileLoader.GetFileStreamNoThrow(out m_LockInfoStream, infofile, FileMode.Create, FileAccess.ReadWrite, FileShare.Read);
                if (locked)
                {
                    // The writer is never disposed, because disposing a BinaryWriter closes its
                    // stream and m_LockInfoStream has to stay open for as long as the lock lasts.
                    BinaryWriter bWriter = new BinaryWriter(m_LockInfoStream);
                    // Four length-prefixed strings in the order user, domain, machine, product;
                    // ReadLockInfoFile reads them back in this same order.
                    bWriter.Write(user);
                    bWriter.Write(domain);
                    bWriter.Write(pc);
                    bWriter.Write(productName);
                    bWriter.Flush();
                    m_LockInfoStream.Flush();
                }
            }
        }

        private void ReadLockInfoFile(ref string user, ref string pc, ref string domain, ref string application)
        {
            string infofile = Path.Combine(m_ProjectDir, m_LockInfoFileName);
            if (File.Exists(infofile))
            {
                // FileShare.ReadWrite is needed because the lock owner keeps this file open with
                // write access.
                using (FileStream fileStream = new FileStream(infofile, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                {
                    BinaryReader bReader = new BinaryReader(fileStream);

                    // The read order matches the write order, not the parameter order of this
                    // method, where pc comes before domain. A truncated file makes ReadString
                    // throw, and the exception reaches the caller of IsExclusiveLocked.
                    user = bReader.ReadString();
                    domain = bReader.ReadString();
                    pc = bReader.ReadString();
                    application = bReader.ReadString();
                }
            }
        }
        #endregion --- helper methods -----------------------------

    }
}
