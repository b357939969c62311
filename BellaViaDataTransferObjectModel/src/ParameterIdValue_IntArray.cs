/*
 * Pairs a long key with an int array and round-trips both through .NET serialization as "Key" and
 * "Value". GetObjectData and the SerializationInfo constructor rely on these same two entry names,
 * so renaming one side silently drops that data on read.
 */
namespace BellaVia.Data.Transfer.ObjectModel {
    using System;
    using System.Runtime.InteropServices;
    using System.Runtime.Serialization;
    using System.Security.Permissions;
    using System.Xml.Serialization;
    using BellaVia.Data.Transfer.ObjectModel;
    
    
    /// <summary>
    /// Int array property value key pair
    /// </summary>
    [Serializable()]
	[Guid("2F6AA551-A941-4834-9169-A60622F96EC5")]
    public class ParameterIdValue_IntArray : DtoBase, ISerializable {
        
        /// <summary>
        /// Type GUID for all serializable objects
        /// </summary>
        private static readonly System.Guid s_TypeGuid = new System.Guid("2F6AA551-A941-4834-9169-A60622F96EC5");
        
        private long key;
        
        private int[] value;
        
        /// <summary>
        /// Type GUID
        /// </summary>
        public override System.Guid TypeGuid {
            get {
                return s_TypeGuid;
            }
        }
        
        public ParameterIdValue_IntArray(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) {
if ((info == null)) {
                throw new System.ArgumentNullException("info");
            }
            System.Runtime.Serialization.SerializationInfoEnumerator enumerator = info.GetEnumerator();
            // Unknown entry names fall through both branches; absent entries leave key at 0 and
            // value null.
            while (enumerator.MoveNext()) {
if ((("Key" == enumerator.Name) 
                            == true)) {
                    // A Key boxed as anything other than long, such as the int 3, makes this
                    // unboxing throw InvalidCastException.
                    this.key = ((long)(enumerator.Value));
                }
else if ((("Value" == enumerator.Name) 
                            == true)) {
                    // A stored null comes back as a null array; a stored long[] would throw here.
                    this.value = ((int[])(enumerator.Value));
                }
            }
        }

        /// <summary>
        /// Callers need the SerializationFormatter security permission.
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
        /// Fields stay at their defaults: key 0 and value null.
        /// </summary>
        public ParameterIdValue_IntArray() {
        }
        
        /// <summary>
        /// The int array reference is kept directly, so later changes the caller makes to it affect
        /// this object.
        /// </summary>
        public ParameterIdValue_IntArray(long key, int[] value) {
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
        /// Returns and replaces the stored reference without copying.
        /// </summary>
        public int[] Value {
            get {
                return this.value;
            }
            set {
                this.value = value;
            }
        }
    }
}
