/*
 * Holds one repository's display name, Guid, root path and description, with write-once setters so
 * that XmlSerializer can fill an instance built by the parameterless constructor while any later
 * reassignment throws. The static DataPath and UserPath are shared by every instance;
 * RepositoryDataPath and RepositoryUserPath join them to the repository root. Equality compares
 * name, Guid and path, while the hash code uses only the Guid and needs it to be set.
 */
using System;
using System.IO;
using BellaVia.Storage.Properties;

namespace BellaVia.Storage
{
    [Serializable]
    public class RepositoryEntry : IRepositoryEntry, IEquatable<IRepositoryEntry>
    {
        /// <summary>
        /// Null strings and Guid.Empty mark a field as unset; each setter below checks for these
        /// values before allowing the single assignment.
        /// </summary>
        private string m_DisplayName;
        private Guid m_RepositoryGuid;
        private string m_RepositoryPath;
        private string m_Description;

        /// <summary>
        /// Kind of constructor.
        /// </summary>
        public RepositoryEntry(string displayName, Guid repositoryGuid, string repositoryPath, string description)
        {
            m_DisplayName = displayName;
            m_RepositoryGuid = repositoryGuid;
            m_RepositoryPath = repositoryPath;
            m_Description = description;
        }

        /// <summary>
        /// Kind of constructor.
        /// </summary>
        public RepositoryEntry()
        {
        }

        /// <summary>
        /// Path to the user directory within the repository
        /// </summary>
        public static string UserPath
        {
            get
            {
                return s_UserPath;
            }
            // Static, so a new value changes RepositoryUserPath for every instance at once,
            // including entries already loaded.
            set
            {
                s_UserPath = value;
            }
        }

        /// <summary>
        /// Path for the data directory within the repository
        /// </summary>
        public static string DataPath
        {
            get
            {
                return s_DataPath;
            }
            set
            {
                s_DataPath = value;
            }
        }

        public string DisplayName
        {
            get
            {
                return m_DisplayName;
            }
            set
            {
                // Only null counts as unset, so assigning "A" and then "B" throws, while assigning
                // null first still leaves the property settable.
                if (m_DisplayName == null)
                {
                    m_DisplayName = value;
                }
                else
                {
                    throw new InvalidOperationException(string.Format(Resources.ResRepEnt_CannotSetTwice, "DisplayName")); // l10n
                }
            }
        }

        /// <summary>
        /// Getter for the repository Guid (determined at construction time).
        /// </summary>
        public Guid RepositoryGuid
        {
            get
            {
                return m_RepositoryGuid;
            }
            set
            {
                // Guid.Empty is the unset marker, so assigning Guid.Empty does not use up the one
                // allowed assignment.
                if (Guid.Empty == m_RepositoryGuid)
                {
                    m_RepositoryGuid = value;
                }
                else
                {
                    throw new InvalidOperationException(string.Format(Resources.ResRepEnt_CannotSetTwice, "RepositoryGuid")); // l10n
                }
            }
        }

        public string RepositoryPath
        {
            get
            {
                return m_RepositoryPath;
            }
            set
            {
                if (m_RepositoryPath == null)
                {
                    m_RepositoryPath = value;
                }
                else
                {
                    throw new InvalidOperationException(string.Format(Resources.ResRepEnt_CannotSetTwice, "RepositoryPath")); // l10n
                }
            }
        }

        public string RepositoryDataPath
        {
            get
            {
                // For a root "C:\Repos\Foo" and the default "Data" this gives "C:\Repos\Foo\Data";
                // Path.Combine throws if the root path is still null.
                return Path.Combine(m_RepositoryPath, s_DataPath);
            }
        }

        public string RepositoryUserPath
        {
            get
            {
                return Path.Combine(m_RepositoryPath, s_UserPath);
            }
        }

        public string Description
        {
            get
            {
                return m_Description;
            }
            set
            {
                if (m_Description == null)
                {
                    m_Description = value;
                }
                else
                {
                    throw new InvalidOperationException(string.Format(Resources.ResRepEnt_CannotSetTwice, "Description")); // l10n
                }
            }
        }

        public override string ToString()
        {
            // Returns null when DisplayName was never set.
            return m_DisplayName;
        }

        /// <summary>
        /// 2 Repository entries are considered equal if all their defining properties are equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            // Requires the exact runtime type, so a subclass instance is never equal to a plain
            // RepositoryEntry even with matching properties.
            if (obj == null || GetType() != obj.GetType())
            {
                return false;
            }
            // The cast makes overload resolution pick Equals(IRepositoryEntry) rather than
            // recursing into this method.
            return Equals((RepositoryEntry)obj);
        }

        /// <summary>
        /// Convinience method for type safe comparison.
        /// </summary>
        public bool Equals(IRepositoryEntry other)
        {
            // Description is ignored, and the string == comparisons are ordinal and
            // case-sensitive.
            if (other != null &&
                other.DisplayName == DisplayName &&
                other.RepositoryGuid == RepositoryGuid &&
                other.RepositoryPath == RepositoryPath)
            {
                return true;
            }
            // else
            return false;
        }

        /// <summary>
        /// Hash code for the repository entry.
        /// </summary>
        public override int GetHashCode()
        {
            // Equal entries must share a Guid, so hashing only the Guid agrees with Equals; an
            // entry whose Guid is unset cannot be hashed, so it cannot serve as a hash set or
            // dictionary key.
            if(Guid.Empty != m_RepositoryGuid)
            {
                return m_RepositoryGuid.GetHashCode();
            }
            // Internal error
            throw new InvalidOperationException(Resources.ResRepEnt_HashNotInitialized); // l10n
        }

        /// <summary>
        /// Default subdirectory names, also used when a new repository's directories are created.
        /// </summary>
        private static string s_DataPath = "Data";

        private static string s_UserPath = "User";
    }
}
