/*
 * Pairs a long key with a byte array value and carries the pair through .NET serialization under
 * the entry names "Key" and "Value". The SerializationInfo constructor reads back exactly the
 * names that GetObjectData writes, and the byte array is held by reference rather than copied.
 */
namespace BellaVia.Data.Transfer.ObjectModel {
    using System;
    using System.Runtime.InteropServices;
    using System.Runtime.Serialization;
    using System.Security.Permissions;
    using System.Xml.Serialization;
    using BellaVia.Data.Transfer.ObjectModel;
    
    
    /// <summary>
    /// Binary property value key pair
    /// </summary>
    [Serializable()]
	[Guid("150E14CF-8D53-45a7-B3AB-79E234130D4F")]
    public class ParameterIdValue_Blob : DtoBase, ISerializable {
        
        /// <summary>
        /// Type GUID for all serializable objects
        /// </summary>
        private static readonly System.Guid s_TypeGuid = new System.Guid("150E14CF-8D53-45a7-B3AB-79E234130D4F");
        
        private long key;
        
        private byte[] value;
        
        /// <summary>
        /// Type GUID
        /// </summary>
        public override System.Guid TypeGuid {
            get {
                return s_TypeGuid;
            }
        }
        
        public ParameterIdValue_Blob(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) {
if ((info == null)) {
                throw new System.ArgumentNullException("info");
            }
            System.Runtime.Serialization.SerializationInfoEnumerator enumerator = info.GetEnumerator();
            // Entries with other names are ignored; if "Key" is absent the key stays 0, and if
            // "Value" is absent the array stays null.
            while (enumerator.MoveNext()) {
if ((("Key" == enumerator.Name) 
                            == true)) {
                    // Unboxing needs a boxed long: a Key stored as an int, say 5, makes this cast
                    // throw InvalidCastException instead of widening to 5L.
                    this.key = ((long)(enumerator.Value));
                }
else if ((("Value" == enumerator.Name) 
                            == true)) {
                    this.value = ((byte[])(enumerator.Value));
                }
            }
        }

        /// <summary>
        /// Callers must hold the SerializationFormatter security permission.
        /// </summary>
        [System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.Demand, SerializationFormatter=true)]
        public virtual void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) {
if ((info == null)) {
                throw new System.ArgumentNullException("info");
            }
            info.AddValue("Key", this.key);
            info.AddValue("Value", this.value);
        }

        /// <summary>
        /// Key starts at 0 and Value starts at null.
        /// </summary>
        public ParameterIdValue_Blob() {
        }
        
        /// <summary>
        /// Stores the given array reference as is; a null value is accepted.
        /// </summary>
        public ParameterIdValue_Blob(long key, byte[] value) {
            this.key = key;
            this.value = value;
        }
        
        public long Key {
            get {
                return this.key;
            }
            set {
                this.key = value;
            }
        }
        
        /// <summary>
        /// The getter and setter share the same array instance with the caller.
        /// </summary>
        public byte[] Value {
            get {
                return this.value;
            }
            set {
                this.value = value;
            }
        }
    }
}
