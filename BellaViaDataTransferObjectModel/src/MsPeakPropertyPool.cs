/*
 * Holds three arrays of per-peak properties, split by value type into int, double and string
 * entries, and moves them through .NET serialization. GetObjectData writes each array under a
 * fixed name, and the SerializationInfo constructor reads it back by the same name, so the two
 * sides must keep those names in step. The constructors and setters keep the arrays by reference
 * and never copy them.
 */
namespace BellaVia.Data.Transfer.ObjectModel {
    using System;
    using System.Runtime.InteropServices;
    using System.Runtime.Serialization;
    using System.Security.Permissions;
    using System.Xml.Serialization;
    using BellaVia.Data.Transfer.ObjectModel;
    
    
    /// <summary>
    /// Single peak properties pool data transfer object
    /// </summary>
    [Serializable()]
	[Guid("6153E96B-A00D-4e7d-90FD-CAAEB9FDA6B7")]
    public class MsPeakPropertyPool : DtoBase, ISerializable {
        
        /// <summary>
        /// Type GUID for all serializable objects
        /// </summary>
        private static readonly System.Guid s_TypeGuid = new System.Guid("6153E96B-A00D-4e7d-90FD-CAAEB9FDA6B7");
        
        /// <summary>
        /// Stays null until a constructor or property sets it; a missing serialized entry also
        /// leaves it null.
        /// </summary>
        private MsPeakProperty_Int[] intProperties;
        
        private MsPeakProperty_Double[] doubleProperties;
        
        private MsPeakProperty_String[] stringProperties;
        
        /// <summary>
        /// Type GUID
        /// </summary>
        public override System.Guid TypeGuid {
            get {
                return s_TypeGuid;
            }
        }
        
        public MsPeakPropertyPool(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) {
if ((info == null)) {
                throw new System.ArgumentNullException("info");
            }
            System.Runtime.Serialization.SerializationInfoEnumerator enumerator = info.GetEnumerator();
            // Walks every stored entry instead of asking for each name, so unknown names are
            // skipped and absent names leave their field null instead of throwing.
            while (enumerator.MoveNext()) {
if ((("IntProperties" == enumerator.Name) 
                            == true)) {
                    // The cast throws InvalidCastException if the stored value is not exactly this
                    // array type; a stored null comes through as null.
                    this.intProperties = ((MsPeakProperty_Int[])(enumerator.Value));
                }
else if ((("DoubleProperties" == enumerator.Name) 
                            == true)) {
                    this.doubleProperties = ((MsPeakProperty_Double[])(enumerator.Value));
                }
else if ((("StringProperties" == enumerator.Name) 
                            == true)) {
                    this.stringProperties = ((MsPeakProperty_String[])(enumerator.Value));
                }
            }
        }

        /// <summary>
        /// Demands the SerializationFormatter security permission from callers before the object's
        /// state is handed out.
        /// </summary>
        [System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.Demand, SerializationFormatter=true)]
        public virtual void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) {
if ((info == null)) {
                throw new System.ArgumentNullException("info");
            }
            // Null arrays are written as null entries, so an unset pool round-trips with all three
            // arrays still null.
            info.AddValue("IntProperties", this.intProperties);
            info.AddValue("DoubleProperties", this.doubleProperties);
            info.AddValue("StringProperties", this.stringProperties);
        }

        /// <summary>
        /// Leaves all three arrays null; callers fill them through the properties.
        /// </summary>
        public MsPeakPropertyPool() {
        }
        
        public MsPeakPropertyPool(MsPeakProperty_Int[] intProperties, MsPeakProperty_Double[] doubleProperties, MsPeakProperty_String[] stringProperties) {
            this.intProperties = intProperties;
            this.doubleProperties = doubleProperties;
            this.stringProperties = stringProperties;
        }
        
        /// <summary>
        /// Returns the stored array itself, so changing its elements changes this pool.
        /// </summary>
        public MsPeakProperty_Int[] IntProperties {
            get {
                return this.intProperties;
            }
            set {
                this.intProperties = value;
            }
        }
        
        public MsPeakProperty_Double[] DoubleProperties {
            get {
                return this.doubleProperties;
            }
            set {
                this.doubleProperties = value;
            }
        }
        
        public MsPeakProperty_String[] StringProperties {
            get {
                return this.stringProperties;
            }
            set {
                this.stringProperties = value;
            }
        }
    }
}
