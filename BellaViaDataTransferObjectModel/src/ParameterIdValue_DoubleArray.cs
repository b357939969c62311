/*
 * Couples a long key with an array of doubles and serializes both as the "Key" and "Value"
 * entries. Reading and writing must use the same two names, because the SerializationInfo
 * constructor matches entries by name and drops anything else.
 */
namespace BellaVia.Data.Transfer.ObjectModel {
    using System;
    using System.Runtime.InteropServices;
    using System.Runtime.Serialization;
    using System.Security.Permissions;
    using System.Xml.Serialization;
    using BellaVia.Data.Transfer.ObjectModel;
    
    
    /// <summary>
    /// Double array property value key pair
    /// </summary>
    [Serializable()]
	[Guid("0B8A5003-025D-4b42-965D-4166E4A36420")]
    public class ParameterIdValue_DoubleArray : DtoBase, ISerializable {
        
        /// <summary>
        /// Type GUID for all serializable objects
        /// </summary>
        private static readonly System.Guid s_TypeGuid = new System.Guid("0B8A5003-025D-4b42-965D-4166E4A36420");
        
        private long key;
        
        private double[] value;
        
        /// <summary>
        /// Type GUID
        /// </summary>
        public override System.Guid TypeGuid {
            get {
                return s_TypeGuid;
            }
        }
        
        public ParameterIdValue_DoubleArray(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) {
if ((info == null)) {
                throw new System.ArgumentNullException("info");
            }
            System.Runtime.Serialization.SerializationInfoEnumerator enumerator = info.GetEnumerator();
            // Each entry is visited once; a missing "Key" leaves key at 0 and a missing "Value"
            // leaves value null, with no exception.
            while (enumerator.MoveNext()) {
if ((("Key" == enumerator.Name) 
                            == true)) {
                    // Only a boxed long unboxes here; for example, a Key written as the int 7
                    // throws InvalidCastException instead of becoming 7L.
                    this.key = ((long)(enumerator.Value));
                }
else if ((("Value" == enumerator.Name) 
                            == true)) {
                    // A stored float[] or int[] would also fail this cast, since array casts do
                    // not convert element types.
                    this.value = ((double[])(enumerator.Value));
                }
            }
        }

        /// <summary>
        /// Demands the SerializationFormatter permission before handing out state.
        /// </summary>
        [System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.Demand, SerializationFormatter=true)]
        public virtual void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) {
if ((info == null)) {
                throw new System.ArgumentNullException("info");
            }
            // Key is stored as a long, which is what the reading constructor's cast expects.
            info.AddValue("Key", this.key);
            info.AddValue("Value", this.value);
        }

        public ParameterIdValue_DoubleArray() {
        }
        
        public ParameterIdValue_DoubleArray(long key, double[] value) {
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
        /// The array is shared, not copied, so edits made through the getter show up in later
        /// serialization.
        /// </summary>
        public double[] Value {
            get {
                return this.value;
            }
            set {
                this.value = value;
            }
        }
    }
}
