/*
 * Holds one mass peak, made of the base peak values plus eight optional detail values, and carries
 * it through .NET runtime serialization. GetObjectData adds each detail under a fixed key and then
 * calls the base class. The deserializing constructor lets the base class read first, then scans
 * all entries and keeps only the eight matching ones. The key names and field types are the same
 * as the first eight details of MsPeakSnap, while TypeGuid returns a different value. The
 * remaining constructors and the properties set and read the fields directly.
 */
namespace BellaVia.Data.Transfer.ObjectModel {
    using System;
    using System.Runtime.InteropServices;
    using System.Runtime.Serialization;
    using System.Security.Permissions;
    using System.Xml.Serialization;
    using BellaVia.Data.Transfer.ObjectModel;
    
    
    /// <summary>
    /// Standard mass peak object
    /// </summary>
    [Serializable()]
	[Guid("188D214A-EAC1-45c4-8125-0D6B785CEECC")]
    public class MsPeakStandard : MsPeakBase, ISerializable {
        
        /// <summary>
        /// Type GUID for all serializable objects
        /// </summary>
        private static readonly System.Guid s_TypeGuid = new System.Guid("188D214A-EAC1-45c4-8125-0D6B785CEECC");
        
        /// <summary>
        /// Nullable so an unmeasured value stays distinct from zero after a round trip.
        /// </summary>
        private System.Nullable<int> peakType;
        
        /// <summary>
        /// Each double detail is stored under the key spelled like its property, such as peakArea
        /// under "PeakArea".
        /// </summary>
        private System.Nullable<double> peakArea;
        
        private System.Nullable<double> peakWidth;
        
        private System.Nullable<double> signalToNoise;
        
        private System.Nullable<double> resolution;
        
        private System.Nullable<double> startMass;
        
        private System.Nullable<double> endMass;
        
        private System.Nullable<double> baselineHeight;
        
        /// <summary>
        /// Type GUID
        /// </summary>
        public override System.Guid TypeGuid {
            // Returns the GUID parsed from the same string that the class's Guid attribute holds.
            get {
                return s_TypeGuid;
            }
        }
        
        /// <summary>
        /// The base constructor reads its own names first; this loop takes only the eight names
        /// below.
        /// </summary>
        public MsPeakStandard(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : 
                base(info, context) {
if ((info == null)) {
                throw new System.ArgumentNullException("info");
            }
            // The entries include the base class's own. A name that none of the branches match is
            // skipped, and a key absent from info leaves its field null, so older or partial data
            // still loads.
            System.Runtime.Serialization.SerializationInfoEnumerator enumerator = info.GetEnumerator();
            while (enumerator.MoveNext()) {
// String == is ordinal and case-sensitive, so an entry named "peakType" does not match "PeakType"
// and is ignored.
if ((("PeakType" == enumerator.Name) 
                            == true)) {
                    // A stored null gives an empty Nullable; a value of another boxed type throws
                    // InvalidCastException.
                    this.peakType = ((System.Nullable<int>)(enumerator.Value));
                }
else if ((("PeakArea" == enumerator.Name) 
                            == true)) {
                    // For example, a stored boxed 3.75 becomes a Nullable<double> holding 3.75.
                    this.peakArea = ((System.Nullable<double>)(enumerator.Value));
                }
else if ((("PeakWidth" == enumerator.Name) 
                            == true)) {
                    this.peakWidth = ((System.Nullable<double>)(enumerator.Value));
                }
else if ((("SignalToNoise" == enumerator.Name) 
                            == true)) {
                    this.signalToNoise = ((System.Nullable<double>)(enumerator.Value));
                }
else if ((("Resolution" == enumerator.Name) 
                            == true)) {
                    this.resolution = ((System.Nullable<double>)(enumerator.Value));
                }
else if ((("StartMass" == enumerator.Name) 
                            == true)) {
                    this.startMass = ((System.Nullable<double>)(enumerator.Value));
                }
else if ((("EndMass" == enumerator.Name) 
                            == true)) {
                    this.endMass = ((System.Nullable<double>)(enumerator.Value));
                }
else if ((("BaselineHeight" == enumerator.Name) 
                            == true)) {
                    // A key added to GetObjectData needs a branch here too, or its value is
                    // written but never read back.
                    this.baselineHeight = ((System.Nullable<double>)(enumerator.Value));
                }
            }
        }

        /// <summary>
        /// Adds this class's values, then the base class's; key names must not clash with the base
        /// class keys.
        /// </summary>
        [System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.Demand, SerializationFormatter=true)]
        public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) {
// Checked before any AddValue call, so a null info gives ArgumentNullException rather than a
// NullReferenceException.
if ((info == null)) {
                throw new System.ArgumentNullException("info");
            }
            // These eight key names must match the strings in the deserializing constructor
            // exactly.
            info.AddValue("PeakType", this.peakType);
            // Null fields are still added as null values, so all eight keys are present each time
            // and the reader restores them as empty Nullables.
            info.AddValue("PeakArea", this.peakArea);
            info.AddValue("PeakWidth", this.peakWidth);
            info.AddValue("SignalToNoise", this.signalToNoise);
            info.AddValue("Resolution", this.resolution);
            info.AddValue("StartMass", this.startMass);
            info.AddValue("EndMass", this.endMass);
            // The reader matches by name while walking all entries, so the order of these calls
            // does not matter to it.
            info.AddValue("BaselineHeight", this.baselineHeight);
            // Without this call the base peak values would be lost on a round trip.
            base.GetObjectData(info, context);
        }

        /// <summary>
        /// Calls MsPeakBase's parameterless constructor implicitly and leaves all eight details
        /// null.
        /// </summary>
        public MsPeakStandard() {
        }
        
        /// <summary>
        /// Sets only the base peak values; every detail field stays null.
        /// </summary>
        public MsPeakStandard(PeakFinderType peakFinder, double mass, double intensity) : 
                base(peakFinder, mass, intensity) {
        }
        
        /// <summary>
        /// Details may each be null; no relation between start and end mass is checked.
        /// </summary>
        public MsPeakStandard(PeakFinderType peakFinder, double mass, double intensity, System.Nullable<int> peakType, System.Nullable<double> peakArea, System.Nullable<double> peakWidth, System.Nullable<double> signalToNoise, System.Nullable<double> resolution, System.Nullable<double> startMass, System.Nullable<double> endMass, System.Nullable<double> baselineHeight) : 
                base(peakFinder, mass, intensity) {
            // Copies each argument as given; for example, a negative peakArea or signalToNoise is
            // kept without complaint.
            this.peakType = peakType;
            this.peakArea = peakArea;
            this.peakWidth = peakWidth;
            this.signalToNoise = signalToNoise;
            this.resolution = resolution;
            this.startMass = startMass;
            this.endMass = endMass;
            this.baselineHeight = baselineHeight;
        }
        
        /// <summary>
        /// Setting null marks the detail as unknown again, and GetObjectData then writes null under
        /// "PeakType"; the other detail properties work the same way.
        /// </summary>
        public System.Nullable<int> PeakType {
            get {
                return this.peakType;
            }
            set {
                this.peakType = value;
            }
        }
        
        public System.Nullable<double> PeakArea {
            get {
                return this.peakArea;
            }
            set {
                this.peakArea = value;
            }
        }
        
        public System.Nullable<double> PeakWidth {
            get {
                return this.peakWidth;
            }
            set {
                this.peakWidth = value;
            }
        }
        
        public System.Nullable<double> SignalToNoise {
            get {
                return this.signalToNoise;
            }
            set {
                this.signalToNoise = value;
            }
        }
        
        public System.Nullable<double> Resolution {
            get {
                return this.resolution;
            }
            set {
                this.resolution = value;
            }
        }
        
        public System.Nullable<double> StartMass {
            get {
                return this.startMass;
            }
            set {
                this.startMass = value;
            }
        }
        
        public System.Nullable<double> EndMass {
            get {
                return this.endMass;
            }
            set {
                this.endMass = value;
            }
        }
        
        public System.Nullable<double> BaselineHeight {
            get {
                return this.baselineHeight;
            }
            set {
                this.baselineHeight = value;
            }
        }
    }
}
