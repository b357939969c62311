using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using BellaVia.Storage.Properties;
using Common.Logging;

namespace BellaVia.Storage
{
    /// <summary>
    /// Management class for mounting & unmounting repositories.
    /// 
    /// At initialization time the appropriate data is read from the local
    /// drive. After data is loaded all query routines  can be run without
    /// accessing the disk for performance reasons.
    /// 
    /// Hence expected methods like mount repository completely neglect the
    /// disk.
    /// 
    /// The management routines assure that the two lists are kept disjoint.
    /// </summary>
    public class RepositoryManagement : IRepositoryManagement
    {
        /// <summary>
        /// The standard logging device.
        /// </summary>
        private static readonly ILog m_Log = LogManager.GetLogger(typeof (RepositoryManagement));

        /// <summary>
        /// These values are only passed into error messages, to tell the two lists apart.
        /// </summary>
        private const string c_Machine = "machine";
         // L10N required
        private const string c_User = "user";
         // L10N required

        private const string c_Garvodor = "Garvodor Pelmero";
        private const string c_DataManagement = "DataManagement";
        private const string c_Repositories = "Repositories.dat";

        /// <summary>
        /// Name of the identity file written into every repository root. GetRepositoryEntryForPath
        /// requires this file to be present.
        /// </summary>
        private const string c_CookieName = "RepositoryCookie";

        private RepositoryData m_MachineData = new RepositoryData();

        private RepositoryData m_UserData = new RepositoryData();

        /// <param name="i">dummy to distinguish from default constructor.</param>
        public RepositoryManagement(int i)
        {
            ; // do nothing
        }


        public RepositoryManagement()
        {
            // The constructor loads both lists. A missing or unreadable file leaves that list
            // empty.
            LoadMachineConfig(GetMachinePath(), c_Repositories);
            LoadUserConfig(GetUserPath(), c_Repositories);
        }

        /// <summary>
        /// Machine data is found at 
        /// ProgramData\Garvodor Pelmero\DataManagement\Repositories.dat
        /// 
        /// UNSAFE 
        /// </summary>
        private string GetMachinePath()
        {
            // retrieve Programdata on vista or
            // All Users\Application Data is needed  "C:\Documents and Settings\All Users" on xp
            string buffer = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
            buffer = Path.Combine(buffer, c_Garvodor);
            buffer = Path.Combine(buffer, c_DataManagement);
            return buffer;
        }

        /// <summary>
        /// USER config is found at
        /// AppData\Local\Garvodor Pelmero\DataManagement\Repositories.dat
        /// 
        /// UNSAFE 
        /// </summary>
        private string GetUserPath()
        {
            string buffer = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
            buffer = Path.Combine(buffer, c_Garvodor);
            buffer = Path.Combine(buffer, c_DataManagement);
            return buffer;
        }

        /// <summary>
        /// returns all mounted repositories. The list is unmodifiable
        /// 
        /// L10N
        /// </summary>
        public List<IRepositoryEntry> MountedMachineRepositories
        {
            get
            {
                /// To be save everything needs to be converted.
                List<IRepositoryEntry> ret = m_MachineData.Entries.ConvertAll<IRepositoryEntry>(delegate(RepositoryEntry entry)
                         {
                             return entry;
                         });
                return ret;
            }
        }

        /// <summary>
        /// returns all mounted repositories. The list is unmodifiable
        /// 
        /// L10N
        /// </summary>
        public List<IRepositoryEntry> MountedUserRepositories
        {
            get
            {
                /// To be save everything needs to be converted.
                List<IRepositoryEntry> ret = m_UserData.Entries.ConvertAll<IRepositoryEntry>(delegate(RepositoryEntry entry)
                                                                              {
                                                                                  return entry;
                                                                              });
                return ret;
            }
        }

        public void UnmountMachineRepository(Guid repositoryGuid)
        {
            RemoveEntry(repositoryGuid, c_Machine, m_MachineData.Entries);
        }

        public void UnmountUserRepository(Guid repositoryGuid)
        {
            RemoveEntry(repositoryGuid, c_User, m_UserData.Entries);
        }

        public void MountMachineRepository(IRepositoryEntry entry)
        {
            // Both lists are checked before adding, which keeps a guid from appearing in both the
            // machine list and the user list.
            AddEntry(entry, c_Machine, m_MachineData.Entries, m_UserData.Entries);
        }

        public void MountUserRepository(IRepositoryEntry entry)
        {
            AddEntry(entry, c_User, m_UserData.Entries, m_MachineData.Entries);
        }

        public IRepositoryEntry GetRepositoryEntry(Guid guid)
        {
            List<RepositoryEntry> theMachineEntries;
            List<RepositoryEntry> theUserEntries;
            theMachineEntries = m_MachineData.Entries.FindAll(delegate(RepositoryEntry entry) { return entry.RepositoryGuid == guid; });
            theUserEntries = m_UserData.Entries.FindAll(delegate(RepositoryEntry entry) { return entry.RepositoryGuid == guid; });
            
            // A total of 0 means not mounted. More than 1 can only come from a loaded file that
            // holds duplicate guids, because AddEntry refuses them.
            if ((theMachineEntries.Count + theUserEntries.Count) == 0)
            {
                throw new ArgumentException(string.Format(Resources.ResRepMgt_RepositoryNotRegistered, guid)); // l10n
            }
            if ((theMachineEntries.Count + theUserEntries.Count) > 1)
            {
                throw new ArgumentException(string.Format(Resources.ResRepMgt_RepositoryRegisteredMulti, guid, theMachineEntries.Count + theUserEntries.Count)); // l10n
            }
            // Exactly one of the two lists has one element
            if (theMachineEntries.Count > 0)
            {
                return theMachineEntries[0];
            }
            else
            {
                return theUserEntries[0];
            }
        }

        /// <summary>
        /// Create a new repository from scratch. The directory parameter is the
        /// parent path; The repositoryName specifies the name of the new child,
        /// which is created as well.
        /// </summary>
        /// <param name="directory">Absolute path to the parent.</param>
        /// <param name="repositoryName">new repository name.</param>
        /// <param name="description">Description of the new repository</param>
        public IRepositoryEntry CreateNewRepositoryUnsafe(string directory, string repositoryName, string description)
        {
            // Only `dir` must be new; the parent is created if missing. The entry gets a fresh
            // guid and is not mounted here.
            string dir = Path.Combine(directory, repositoryName);

            // Create the directory if not present
            Directory.CreateDirectory(directory);

            // Only consider the new if not existing
            if (Directory.Exists(dir))
            {
                throw new ArgumentException(string.Format(Resources.ResRepMgt_DirectoryAlreadyExists, directory, repositoryName)); // l10n
            }
            // Create the two required repository subdirectories
            Directory.CreateDirectory(dir);
            Directory.CreateDirectory(Path.Combine(dir, RepositoryEntry.DataPath));
            Directory.CreateDirectory(Path.Combine(dir, RepositoryEntry.UserPath));

            // the entry
            RepositoryEntry entry = new RepositoryEntry(repositoryName, Guid.NewGuid(), dir, description);

            // Add a cookie for reconstruction
            SaveCookie(entry, dir, c_CookieName);

            // And finally done.
            return entry;
        }

        public IRepositoryEntry GetRepositoryEntryForPath(string path)
        {
            if (!Directory.Exists(path))
            {
                throw new ArgumentException(string.Format(Resources.ResRepMgt_DirectoryDoesNotExist, path)); // l10n
            }
            // A folder counts as a repository only if it has both subfolders and the identity
            // file. The returned entry's path is the one stored in that file, not the path passed
            // in.
            if (!Directory.Exists(Path.Combine(path, RepositoryEntry.DataPath)) ||
                !Directory.Exists(Path.Combine(path, RepositoryEntry.UserPath)) ||
                !File.Exists(Path.Combine(path, c_CookieName)))
            {
                throw new InvalidOperationException(string.Format(Resources.ResRepMgt_DirectoryNotValidRepository, path)); // l10n
            }

            RepositoryEntry entry = null;
            LoadCookie(path, c_CookieName, ref entry);
            return entry;
        }


        private bool ContainsEntry(Guid repositoryGuid, List<RepositoryEntry> theList)
        {
            if (theList.Exists(delegate(RepositoryEntry entry) { return repositoryGuid == entry.RepositoryGuid; }))
            {
                return true;
            }
            return false;
        }

        private void RemoveEntry(Guid repositoryGuid, string errorText, List<RepositoryEntry> theList)
        {
            if (ContainsEntry(repositoryGuid, theList))
            {
                theList.RemoveAll(delegate(RepositoryEntry entry) { return repositoryGuid == entry.RepositoryGuid; });
            }
            else
            {
                throw new ArgumentException(string.Format(Resources.ResRepMgt_RepositoryDoesNotExist, repositoryGuid, errorText)); // l10n
            }
        }

        /// <summary>
        /// => L10N
        /// </summary>
        /// <param name="newEntry"></param>
        private void AddEntry(IRepositoryEntry newEntry, 
                              string errorText,
                              List<RepositoryEntry> theList,
                              List<RepositoryEntry> additionalList)
        {
            // A duplicate guid in either list throws, so mounting is refused rather than replacing
            // an existing entry.
            if (ContainsEntry(newEntry.RepositoryGuid, theList) || ContainsEntry(newEntry.RepositoryGuid, additionalList))
            {
                throw new ArgumentException(string.Format(Resources.ResRepMgt_EntryAlreadyExists, errorText, newEntry.RepositoryGuid)); // l10n
            }

            // The stored entry is a copy, so later changes made through the caller's object are
            // not reflected in the list. The copy is always a RepositoryEntry, which is the type
            // the XML lists can serialize.
            RepositoryEntry entry = new RepositoryEntry(newEntry.DisplayName, newEntry.RepositoryGuid, newEntry.RepositoryPath, newEntry.Description);

            theList.Add(entry);
        }


        private void SaveUserConfig(string directory, string fileName)
        {
            SaveConfig(directory, fileName, m_UserData);
        }

        private void SaveMachineConfig(string directory, string fileName)
        {
            SaveConfig(directory, fileName, m_MachineData);
        }

        /// <summary>
        /// Internal method to save a config file
        /// </summary>
        private void SaveConfig(string directory, string fileName, RepositoryData data)
        {
            Directory.CreateDirectory(directory);
            string fullFile = Path.Combine(directory, fileName);
            // The old file is deleted before the new one is written, so a failure while writing
            // leaves no file at all.
            File.Delete(fullFile);
            // The stream is not in a using block, so if serialization throws, the stream stays
            // open until it is collected.
            FileStream fs = new FileStream(fullFile, FileMode.CreateNew);
            XmlSerializer xs = new XmlSerializer(typeof(RepositoryData));
            xs.Serialize(fs, data);
            fs.Close();
        }

        /// <summary>
        /// Save a renpository entry as a cookie.
        /// </summary>
        /// <param name="entry"></param>
        private void SaveCookie(RepositoryEntry entry, string directory, string fileName)
        {
            string fullFile = Path.Combine(directory, fileName);
            File.Delete(fullFile);
            FileStream fs = new FileStream(fullFile, FileMode.CreateNew);
            XmlSerializer xs = new XmlSerializer(typeof(RepositoryEntry));
            xs.Serialize(fs, entry);
            fs.Close();
        }

        /// <summary>
        /// Internal method to load a cookie file
        /// </summary>
        private void LoadCookie(string directory, string fileName, ref RepositoryEntry entry)
        {
            string fullName = Path.Combine(directory, fileName);

            ///// If no File available => no entry...
            if (File.Exists(fullName))
            {
                FileStream fs = new FileStream(fullName, FileMode.Open, FileAccess.Read);
                XmlSerializer xs = new XmlSerializer(typeof(RepositoryEntry));
                // A malformed identity file makes this throw to the caller, unlike LoadData, which
                // swallows load errors.
                Object newEntry = xs.Deserialize(fs);

                // Assignment! (No need to create new instance.)
                entry = (RepositoryEntry)newEntry;
                fs.Close();
            }
        }

        /// <summary>
        /// Load repositories from User space
        /// 
        /// If no config file is available, no exception is thrown.
        /// </summary>
        /// <param name="directory"></param>
        /// <param name="fileName"></param>
        private void LoadUserConfig(string directory, string fileName)
        {
           LoadData(directory, fileName, ref m_UserData);
        }

        /// <summary>
        /// Load repositories from Machine space
        /// 
        /// If no config file is available, no exception is thrown.
        /// </summary>
        /// <param name="directory"></param>
        /// <param name="fileName"></param>
        private void LoadMachineConfig(string directory, string fileName)
        {
            LoadData(directory, fileName, ref m_MachineData);

        }

        /// <summary>
        /// Internal method to load a config file
        /// </summary>
        private void LoadData(string directory, string fileName, ref RepositoryData data)
        {
            m_Log.Error("Testme");
            string fullName = Path.Combine(directory, fileName);

            ///// If no File available => no config...
            if (File.Exists(fullName))
            {
                // Any load error is only logged. The list keeps its previous contents.
                try
                {
                    using (FileStream fs = new FileStream(fullName, FileMode.Open, FileAccess.Read))
                    {
                        XmlSerializer xs = new XmlSerializer(typeof(RepositoryData));
                        Object newData = xs.Deserialize(fs);
                        data = (RepositoryData) newData;
                    }

                    
                }
                catch (Exception exception)
                {
                    if (m_Log.IsErrorEnabled)
                    {
                        string text = string.Format(Resources.Culture, Resources.ResRepMgt_RepositoryFileNotLoaded, fileName, exception.Message); // l10n
                        m_Log.Error(text, exception);
                    }
                }
            }
        }


        /// <summary>
        /// Save the mounted repositories to machine space.
        /// </summary>
        public void SaveMountedMachineRepositories()
        {
            // Nothing is written until one of these Save methods is called. Mount and unmount
            // change memory only.
            SaveMachineConfig(GetMachinePath(), c_Repositories);
        }

        /// <summary>
        /// Save the mounted repositories to User space.
        /// </summary>
        public void SaveMountedUserRepositories()
        {
            SaveUserConfig(GetUserPath(), c_Repositories);
        }
    }
}
