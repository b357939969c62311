/*
 * Maps the stream ids of one container to files in one folder and hands out streams over them. The
 * shared stream manager records which ids belong to a sandbox, which are locked and which id is
 * used highest; the factory holds one reference on it from construction until Dispose. Journal
 * files hold a rewritten container: CreateJournalWriteStream opens one, CommitJournalWriteStream
 * copies it over the container, and CheckNoJournalStream removes one left behind. Every file name
 * comes from the container guid and the stream id.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Common.Logging;
using BellaVia.DataManagement.Utilities;
using BellaVia.Storage.Properties;
using BellaVia.Storage.Utilities;

namespace BellaVia.Storage
{
    /// <summary>
    /// Opens and creates the container files of one project: one file per stream id, registered
    /// and locked through the stream manager. A read-write stream is held without sharing, so a
    /// stream that is being written is never handed out twice.
    /// </summary>
    public class StreamFactory : IStreamFactory
    {
        /// <summary>
        /// One logger for all instances.
        /// </summary>
        private static readonly ILog m_Log = LogManager.GetLogger(typeof(StreamFactory));

        private readonly string m_Path;
        private readonly Guid m_ContainerGuid;
        /// <summary>
        /// The constructor adds a reference and Dispose releases it, so the manager stays alive
        /// while this factory can use it.
        /// </summary>
        private readonly SharedDisposeReference<IStreamMgr> m_srStreamMgr;
        /// <summary>
        /// Keeps a second Dispose from releasing the manager reference again.
        /// </summary>
        private bool m_AlreadyDisposed;

        public StreamFactory(string path, Guid containerGuid, SharedDisposeReference<IStreamMgr> srStreamMgr)
        {
            // The folder must exist when the factory is built; later calls assume it.
            if (!Directory.Exists(path))
            {
                throw new DirectoryNotFoundException(Resources.ResIntF_ContainerDirectoryDoesNotExist);
            }
            m_Path = path;
            m_ContainerGuid = containerGuid;
            m_srStreamMgr = srStreamMgr;
            m_srStreamMgr.AddRef();
        }

        #region IStreamFactory Members

        public Guid ContainerGuid
        {
            get { return m_ContainerGuid; }
        }

        public Stream CreateReadOnlyStream(uint streamID)
        {
            string fileName = GetContainerFileName(streamID);
            if (!File.Exists(fileName))
            {
                throw new FileNotFoundException(string.Format(Resources.ResIntF_StreamDoesNotExist, fileName), fileName);
            }
            m_Log.Debug(string.Format(Resources.ResIntF_OpenStreamRead, fileName));
            // FileShare.ReadWrite lets other handles keep reading and writing; the open still
            // fails with IOException while a read-write stream holds the file with FileShare.None.
            return OpenFile(fileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
        }

        /// <summary>
        /// Reopens an unlocked stream of the sandbox, else creates and registers a new one. The
        /// stream is locked in the stream manager until the container unlocks it.
        /// </summary>
        public Stream CreateReadWriteStream(out uint streamID, out bool bCreateNew, Guid sandboxGuid)
        {
            IStreamMgr streamMgr = m_srStreamMgr.Get;
            // Only streams registered for this sandbox are candidates, tried in the order the
            // manager returns them.
            foreach (KeyValuePair<uint, StreamState> kvp in streamMgr.GetStreamStatesForSandbox(sandboxGuid))
            {
                string existingName = GetContainerFileName(kvp.Key);
                FileStream existing;
                // A stream marked unlocked can still be open elsewhere, for example by a reader;
                // the exclusive open then fails without throwing and the next stream is tried.
                if (StreamState.IsNotLocked == kvp.Value && File.Exists(existingName)
                    && UnmanagedFileLoader.GetFileStreamNoThrow(out existing, existingName, FileMode.Open, FileAccess.ReadWrite, FileShare.None))
                {
                    m_Log.Debug(string.Format(Resources.ResIntF_OpenStreamRW, existingName));
                    // Locked only after the file is opened, so a failed open leaves the manager
                    // unchanged.
                    streamMgr.LockStream(kvp.Key);
                    streamID = kvp.Key;
                    bCreateNew = false;
                    return existing;
                }
            }

            // The new id is one past the highest id the manager reports as used; with a highest id
            // of 5, the new stream gets 6.
            streamID = (uint)(streamMgr.GetMaxUsedStreamID() + 1);
            string fileName = GetContainerFileName(streamID);
            // A file under the new id means the disk and the manager disagree; it throws rather
            // than touching that file.
            if (File.Exists(fileName))
            {
                throw new IOException(Resources.ResIntF_UnexpectedExistingFile);
            }
            m_Log.Debug(string.Format(Resources.ResIntF_CreateStreamRW, fileName));
            FileStream created;
            // CreateNew with FileShare.None makes the new file exclusively this stream's.
            if (!UnmanagedFileLoader.GetFileStreamNoThrow(out created, fileName, FileMode.CreateNew, FileAccess.ReadWrite, FileShare.None))
            {
                throw new IOException(Resources.ResIntF_InvalidReadWriteStream);
            }
            // Registered only after the file exists, so a failed create registers nothing.
            streamMgr.RegisterNewStreamIdForSandbox(sandboxGuid, streamID, true);
            bCreateNew = true;
            return created;
        }

        public Stream CreateJournalWriteStream(uint streamID)
        {
            string journalName = GetJournalFileName(streamID);
            // A journal is never overwritten; a leftover one must first be removed, as
            // CheckNoJournalStream does.
            if (File.Exists(journalName))
            {
                throw new IOException(string.Format(Resources.ResIntF_ContainerJournalExist, journalName));
            }
            m_Log.Debug(Resources.ResIntF_CreateJournalStream);
            return OpenFile(journalName, FileMode.CreateNew, FileAccess.ReadWrite, FileShare.None);
        }

        /// <summary>
        /// Replaces the container file by the written journal.
        /// </summary>
        public void CommitJournalWriteStream(uint streamID)
        {
            string journalName = GetJournalFileName(streamID);
            string containerName = GetContainerFileName(streamID);
            m_Log.Info(string.Format(Resources.ResIntF_CreateCommitJournal, journalName, containerName));
            try
            {
                // Copy first, then delete: when only the delete fails, the container already holds
                // the journal's content and the journal stays, and the failure is logged and
                // thrown as IOException wrapping the cause.
                File.Copy(journalName, containerName, true);
                File.Delete(journalName);
            }
            catch (Exception e)
            {
                string msg = string.Format(Resources.ResIntF_JournalCommitFailed, journalName, containerName);
                m_Log.Error(msg, e);
                throw new IOException(msg, e);
            }
        }

        /// <summary>
        /// A journal left over from an interrupted shrink is deleted.
        /// </summary>
        public void CheckNoJournalStream(uint streamID)
        {
            string journalName = GetJournalFileName(streamID);
            string containerName = GetContainerFileName(streamID);
            if (File.Exists(journalName))
            {
                m_Log.Warn(string.Format(Resources.ResIntF_DeletingJournal, journalName, containerName));
                try
                {
                    // Deletes only the journal; the container is left as it is.
                    File.Delete(journalName);
                }
                catch (Exception e)
                {
                    throw new IOException(string.Format(Resources.ResIntF_JournalExist, journalName), e);
                }
                m_Log.Info(string.Format(Resources.ResIntF_DeletedJournal, journalName, containerName));
            }
        }

        /// <summary>
        /// A shrink writes a copy of the container, so the disk must have room for it.
        /// </summary>
        public void CheckSizeForShrink(uint streamID)
        {
            string containerName = GetContainerFileName(streamID);
            // The free space needed equals the container's current size; a 2 GB container needs at
            // least 2 GB free on the drive of the folder.
            long needed = new FileInfo(containerName).Length;
            DriveInfo drive = new DriveInfo(Path.GetFullPath(m_Path));
            if (drive.AvailableFreeSpace < needed)
            {
                throw new IOException(string.Format(Resources.ResIntF_NotEnoughSpaceShrink, containerName));
            }
        }

        #endregion

        #region IDisposable Members

        /// <summary>
        /// Streams already handed out are not tracked here and stay open after Dispose.
        /// </summary>
        public void Dispose()
        {
            if (!m_AlreadyDisposed)
            {
                m_srStreamMgr.Release();
                m_AlreadyDisposed = true;
            }
        }

        #endregion

        private string GetContainerFileName(uint streamID)
        {
            return Path.Combine(m_Path, NamingConvention.GetStreamContainerName(m_ContainerGuid, streamID));
        }

        /// <summary>
        /// Journal names come from the same container guid and stream id, so each stream has its
        /// own journal file.
        /// </summary>
        private string GetJournalFileName(uint streamID)
        {
            return Path.Combine(m_Path, NamingConvention.GetJournalStreamContainerName(m_ContainerGuid, streamID));
        }

        private static Stream OpenFile(string fileName, FileMode mode, FileAccess access, FileShare share)
        {
            m_Log.Debug(string.Format(Resources.ResIntF_CreateStreamFactory, fileName, mode, access, share));
            FileStream stream;
            // A failed open comes back as false, not as an exception, and is turned into
            // IOException here.
            if (!UnmanagedFileLoader.GetFileStreamNoThrow(out stream, fileName, mode, access, share))
            {
                throw new IOException(string.Format(Resources.ResIntF_StreamDoesNotExist, fileName));
            }
            return stream;
        }
    }
}
