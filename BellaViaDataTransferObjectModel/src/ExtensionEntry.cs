using System;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters;
using System.Security.Permissions;

namespace BellaVia.Data.Transfer.ObjectModel
{
    /// <summary>
    /// The entry in the extension table for a treatment step (MsMsProcessingStep).
    /// </summary>
    [Serializable()]
    [System.Runtime.InteropServices.GuidAttribute("D00B4C4C-E428-4a36-9470-67C31E26405F")]
    public class ExtensionEntry : DtoBase, ISerializable
    {
        /// <summary>
        /// Defaults to Guid.Empty when "Key" is missing from the serialized data.
        /// </summary>
        private Guid key;
        /// <summary>
        /// May be null or empty; neither the constructors nor the setter check it.
        /// </summary>
        private byte[] extensionData;
        
        /// <summary>
        /// Must equal the GuidAttribute above and the GUID this type is registered under in
        /// DtoFactory.
        /// </summary>
        private static readonly Guid s_TypeGuid = new Guid("D00B4C4C-E428-4a36-9470-67C31E26405F");

        /// <summary>
        /// Implements BellaVia.Data.Transfer.ObjectModel.DtoBase.TypeGuid
        /// </summary>
        public override Guid TypeGuid
        {
            get { return s_TypeGuid; }
        }
        
        /// <summary>
        /// Constructor needed for serialization
        /// SerializationInfo field names used in this constructor will be equal to those 
        /// in the GetObjectData method. 
        /// </summary>
        /// <param name="info">SerializationInfo instance for deserializing the object.</param>
        /// <param name="context">StreamingContext instance</param>
        public ExtensionEntry(SerializationInfo info, StreamingContext context)
        {
            if (info == null)
                throw new ArgumentNullException("info");

            // Reading entries by name tolerates absent or extra fields, leaving any absent one at
            // its default.
            SerializationInfoEnumerator enumerator = info.GetEnumerator();
            while (enumerator.MoveNext())
            {
                if ("Key" == enumerator.Name)
                {
                    // Unboxing throws if the "Key" entry is null or is not a Guid.
                    this.key = (Guid)enumerator.Value;
                    continue;
                }
                
                if ("ExtensionData" == enumerator.Name)
                {
                    // A null stored here casts to null and is kept as null.
                    this.extensionData = (byte[])enumerator.Value;
                    continue;
                }
            }
        }

        /// <summary>
        /// Called when the object is being serialized
        /// </summary>
        /// <param name="info">SerializationInfo instance for serializing the object.</param>
        /// <param name="context">StreamingContext instance</param>
        [SecurityPermissionAttribute(SecurityAction.Demand, SerializationFormatter=true)]
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context) 
        {
            if (info == null)
                throw new ArgumentNullException("info");

            // These names must match the strings the deserializing constructor compares against.
            info.AddValue("Key", this.key);
            info.AddValue("ExtensionData", this.extensionData);
        }

        /// <summary>
        /// The standard constructor.
        /// </summary>
        public ExtensionEntry()
        {
        }
        
        /// <summary>
        /// A parameter constructor that sets all properties.
        /// </summary>
        public ExtensionEntry(
            Guid key, 
            byte[] extensionData)
        {
            this.key = key;
            // The byte array is kept by reference, not copied, so later changes to the caller's
            // array show up in this entry.
            this.extensionData = extensionData;
        }

        /// <summary>
        /// The key.
        /// </summary>
        public Guid Key
        {
            get { return this.key; }
            set { this.key = value; }
        }
            
        /// <summary>
        /// The extension data.
        /// </summary>
        public byte[] ExtensionData
        {
            get { return this.extensionData; }
            set { this.extensionData = value; }
        }
    }
}
