using System;
using System.Collections.Generic;

namespace BellaVia.Storage
{
    /// <summary>
    /// Root object for one mount-list file. Its shape is the XML layout of that file.
    /// </summary>
    [Serializable]
    public class RepositoryData
    {
        public RepositoryData()
        {
            ;
        }

        /// <summary>
        /// XMLSerializer cannot serialize Enumerators. So it's made visible.
        /// 
        /// For consistency reasons the others are made visible as well
        /// </summary>
        public List<RepositoryEntry> Entries
        {
            // The setter is used by XmlSerializer on load and may also replace the list with null.
            get { return m_Entries;}
            set { m_Entries = value;}
        }

        /// <summary>
        /// The list of mounted repositories.
        /// </summary>
        private List<RepositoryEntry> m_Entries= new List<RepositoryEntry>();

    }
}
