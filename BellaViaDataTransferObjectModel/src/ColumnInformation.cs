/*
 * Wraps a single byte array as a serializable data transfer object, written and read under the key
 * Data. GetObjectData is declared virtual rather than overriding a base method, and the
 * serialization constructor does not chain to a base deserialization constructor. As a result,
 * only Data passes through SerializationInfo for this type.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace BellaVia.Data.Transfer.ObjectModel
{
    [GuidAttribute("FAD3C62B-20FF-4a7d-96FC-8BB2EE7E8C64")]
    [Serializable()]
    public class ColumnInformation
        : DtoBase, ISerializable
    {

        #region Ctor
        /// <summary>
        /// Implicitly runs the parameterless DtoBase constructor. If info has no Data entry, data
        /// stays null.
        /// </summary>
        public ColumnInformation(SerializationInfo info, StreamingContext context)
        {
            if (info == null)
            {
                throw new ArgumentNullException("info");
            }
            foreach (SerializationEntry entry in info)
            {
                if ("Data" == entry.Name)
                {
                    this.data=(byte[])entry.Value;
                    continue;
                }
            }
        }

        [SecurityPermissionAttribute(System.Security.Permissions.SecurityAction.Demand, SerializationFormatter=true)]
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            if (info == null)
            {
                throw new ArgumentNullException("info");
            }
            info.AddValue("Data", this.data);
        }
        public ColumnInformation()
            :
        base()
        {
        }

        public ColumnInformation( System.Byte[] data)
        {

            // Keeps the caller's array reference, so later writes to that array show through Data.
            this.data = data;
        }

        #endregion
        #region Properties
        public System.Byte[] Data
        {
            get {
                return this.data; }
            set {
                this.data = value; }
        }
        #endregion
        #region Fields
    private System.Byte[] data;
        #endregion
        /// <summary>
        /// Returns the GUID that also appears in the GuidAttribute on this class.
        /// </summary>
        public override Guid TypeGuid
        {
            get { return s_TypeGuid; }
        }
        private static readonly System.Guid s_TypeGuid = new Guid("FAD3C62B-20FF-4a7d-96FC-8BB2EE7E8C64");
    }
}
