/*
 * Keeps metadata values under long ids in four dictionaries, one per value type (int, string,
 * double, byte array), so one id can hold a value of each type. The dictionary-taking constructor
 * copies every incoming map and each byte array. The copy constructor copies the maps it gets from
 * another IMetadata. GetBlob and BlobEntries hand out copies of the arrays. After SetReadOnly,
 * each Add throws, while all reads keep working.
 */
using System;
using System.Collections.Generic;
using Wintellect.PowerCollections;

namespace BellaVia.Data
{
    /// <summary>
    /// Implementation of <see cref="IMetadata"/> that can be marked
    /// as read-only.
    /// </summary>
    class Metadata : IMetadata
    {
        /// <summary>
        /// A formatter-deserialized instance leaves this field at false, so it accepts Adds again.
        /// </summary>
        [NonSerialized]
        private bool m_IsReadOnly = false;

        /// <summary>
        /// An id is unique within one map but may repeat across the four.
        /// </summary>
        private IDictionary<long, int> m_IntEntries;
        private IDictionary<long, string> m_StringEntries;
        private IDictionary<long, double> m_DoubleEntries;
        private IDictionary<long, byte[]> m_BlobEntries;

        /// <summary>
        /// Makes an independent array of equal length; for example, a 4-byte source yields a new
        /// 4-byte array with the same contents, so later changes to either one don't reach the
        /// other.
        /// </summary>
        static byte[] CloneByteArray(byte[] source)
        {
            var result = new byte[source.Length];

            System.Array.Copy(source, result, result.Length);

            return result;
        }

        /// <summary>
        /// Deep copy: a new dictionary sized to the source count, with each array copied, so
        /// neither the map nor its arrays are shared with the source.
        /// </summary>
        static IDictionary<long, byte[]> CloneBlobEntries(IDictionary<long, byte[]> dicOriginal)
        {
            var result = new Dictionary<long, byte[]>(dicOriginal.Count);

            foreach (var pair in dicOriginal)
                result.Add(pair.Key, CloneByteArray(pair.Value));            

            return result;
        }

        /// <summary>
        /// Every Add calls this first, so a frozen instance rejects a write before any dictionary
        /// changes.
        /// </summary>
        private void CheckForReadOnly()
        {
            if (m_IsReadOnly)
            {
                throw new InvalidOperationException(Properties.Resources.Res_MetaObjectReadOnly);
            }
        }

        /// <summary>
        /// Creates a new <see cref="Metadata"/> object
        /// </summary>
        public Metadata()
        {
            this.m_IntEntries = new Dictionary<long, int>();
            this.m_StringEntries = new Dictionary<long, string>();
            this.m_DoubleEntries = new Dictionary<long, double>();
            this.m_BlobEntries = new Dictionary<long, byte[]>();
        }

        /// <summary>
        /// Creates a new <see cref="Metadata"/> object
        /// </summary>
        public Metadata(IDictionary<long, int> int32Entries, IDictionary<long, string> stringEntries, IDictionary<long, double> doubleEntries, IDictionary<long, byte[]> blobEntries)
        {
            // Value-type and string entries are copied straight into new dictionaries, but blobs
            // go through CloneBlobEntries because arrays are references. MetadataFactory checks
            // each argument for null before calling this.
            this.m_IntEntries = new Dictionary<long, int>(int32Entries);
            this.m_StringEntries = new Dictionary<long, string>(stringEntries);
            this.m_DoubleEntries = new Dictionary<long, double>(doubleEntries);
            this.m_BlobEntries = CloneBlobEntries(blobEntries);
        }

        /// <summary>
        /// Creates a new <see cref="Metadata"/> object that's a copy from a given <see cref="IMetadata"/> object.
        /// </summary>
        /// <param name="metadata">The metadata to copy.</param>
        public Metadata(IMetadata metadata)
        {
            // A null source gives empty metadata instead of an exception.
            if (null == metadata)
            {
                this.m_IntEntries = new Dictionary<long, int>();
                this.m_StringEntries = new Dictionary<long, string>();
                this.m_DoubleEntries = new Dictionary<long, double>();
                this.m_BlobEntries = new Dictionary<long, byte[]>();
            }
            else
            {
                this.m_IntEntries = new Dictionary<long, int>(metadata.IntEntries);
                this.m_StringEntries = new Dictionary<long, string>(metadata.StringEntries);
                this.m_DoubleEntries = new Dictionary<long, double>(metadata.DoubleEntries);
                // The blob map is fetched once, checked for null and then copied into a new
                // dictionary. That copy keeps the arrays the source returned, which for a Metadata
                // source are already fresh clones.
                this.m_BlobEntries = metadata.BlobEntries;
                if (m_BlobEntries == null)
                {
                    throw new ArgumentNullException("idToBlob");
                }
                this.m_BlobEntries = new Dictionary<long, byte[]>(this.m_BlobEntries);
            }            
        }
 

        #region IMetadata Members

        public bool ReadOnly
        {
            get
            {
                return this.m_IsReadOnly;
            }            
        }

        /// <summary>
        /// Nothing in this class clears the flag again.
        /// </summary>
        public void SetReadOnly()
        {
            this.m_IsReadOnly = true;
        }

        /// <summary>
        /// Dictionary.Add throws ArgumentException if this id already has an int value; values of
        /// other types under the same id don't conflict.
        /// </summary>
        public void Add(long id, int value)
        {
            CheckForReadOnly();
            this.m_IntEntries.Add(id, value);
        }

        public void Add(long id, string value)
        {
            CheckForReadOnly();
            this.m_StringEntries.Add(id, value);
        }

        public void Add(long id, double value)
        {
            CheckForReadOnly();
            this.m_DoubleEntries.Add(id, value);
        }

        public void Add(long id, byte[] value)
        {
            CheckForReadOnly();
            this.m_BlobEntries.Add(id, value);
        }

        /// <summary>
        /// True if the id is in any of the four maps. For example, an id stored only as a string
        /// returns true here, yet GetInt for it throws KeyNotFoundException.
        /// </summary>
        public bool Has(long id)
        {
            return this.m_IntEntries.ContainsKey(id) || this.m_StringEntries.ContainsKey(id) || this.m_DoubleEntries.ContainsKey(id) || this.m_BlobEntries.ContainsKey(id);
        }

        public int GetInt(long id)
        {
            return this.m_IntEntries[id];
        }

        public string GetString(long id)
        {
            return this.m_StringEntries[id];
        }
        public double GetDouble(long id)
        {
            return this.m_DoubleEntries[id];
        }
        /// <summary>
        /// Altering the returned array leaves the stored blob unchanged.
        /// </summary>
        public byte[] GetBlob(long id)
        {
            return CloneByteArray(this.m_BlobEntries[id]);
        }

        public IDictionary<long, int> IntEntries
        {
            get
            {
                return Algorithms.ReadOnly(m_IntEntries);
            }
        }

        public IDictionary<long, string> StringEntries
        {
            get
            {
                return Algorithms.ReadOnly(m_StringEntries);
            }
        }

        public IDictionary<long, double> DoubleEntries
        {
            get
            {
                return Algorithms.ReadOnly(m_DoubleEntries);
            }
        }

        public IDictionary<long, byte[]> BlobEntries
        {
            get
            {
                // Each call clones every blob, so the result is a snapshot that later Adds don't
                // change.
                var clone = CloneBlobEntries(m_BlobEntries);
                return Algorithms.ReadOnly(clone);

            }
        }

        #endregion

    }
}
