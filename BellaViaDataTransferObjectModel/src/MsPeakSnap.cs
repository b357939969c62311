/*
 * Holds one mass peak, made of the base peak values plus fifteen optional detail values, and
 * carries it through .NET runtime serialization. GetObjectData adds each detail under a fixed
 * string key and then passes info on to the base class. The deserializing constructor lets the
 * base class read first, then walks every entry in info and copies only the entries whose names
 * match those keys. The writer and the reader share the key strings and field types, so renaming a
 * key on one side alone drops that value on reading, and changing a field type on one side alone
 * makes the cast fail.
 */
namespace BellaVia.Data.Transfer.ObjectModel {
    using System;
    using System.Runtime.InteropServices;
    using System.Runtime.Serialization;
    using System.Security.Permissions;
    using System.Xml.Serialization;
    using BellaVia.Data.Transfer.ObjectModel;
    
    
    /// <summary>
    /// Detailed mass peak object
    /// </summary>
    [Serializable()]
	[Guid("ECF05CC1-D134-4095-B86C-841A2BDA160E")]
    public class MsPeakSnap : MsPeakBase, ISerializable {
        
        /// <summary>
        /// Type GUID for all serializable objects
        /// </summary>
        private static readonly System.Guid s_TypeGuid = new System.Guid("ECF05CC1-D134-4095-B86C-841A2BDA160E");
        
        /// <summary>
        /// Every peak detail is nullable so that a value never set stays distinct from zero across
        /// serialization.
        /// </summary>
        private System.Nullable<int> peakType;
        
        /// <summary>
        /// Each double detail is stored under the key spelled like its property, for example
        /// peakArea under "PeakArea"; the int peakType follows the same pattern under "PeakType".
        /// </summary>
        private System.Nullable<double> peakArea;
        
        private System.Nullable<double> peakWidth;
        
        private System.Nullable<double> signalToNoise;
        
        private System.Nullable<double> resolution;
        
        private System.Nullable<double> startMass;
        
        private System.Nullable<double> endMass;
        
        private System.Nullable<double> baselineHeight;
        
        private System.Nullable<double> goodness;
        
        private System.Nullable<double> chiSquare;
        
        private System.Nullable<double> massEmg;
        
        private System.Nullable<double> massGaussian;
        
        private System.Nullable<double> sigmaEmg;
        
        private System.Nullable<double> tauEmg;
        
        private System.Nullable<double> normalizedQuality;
        
        /// <summary>
        /// Type GUID
        /// </summary>
        public override System.Guid TypeGuid {
            // Returns the GUID parsed from the same string that the Guid attribute on the class
            // holds. It differs from the value MsPeakStandard returns, so the two peak kinds can
            // be told apart by TypeGuid.
            get {
                return s_TypeGuid;
            }
        }
        
        /// <summary>
        /// Base fields are read first by the base constructor; this loop then picks out only its
        /// own names and skips the rest.
        /// </summary>
        public MsPeakSnap(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : 
                base(info, context) {
// Runs after base(info, context), so a null info reaches the base constructor before this check.
if ((info == null)) {
                throw new System.ArgumentNullException("info");
            }
            // The enumeration also yields the base class entries. A name that matches none of the
            // branches below is passed over, and a key not present at all leaves its field null,
            // so data written without some detail still loads.
            System.Runtime.Serialization.SerializationInfoEnumerator enumerator = info.GetEnumerator();
            // String == compares ordinally and with case, so an entry named "peaktype" would match
            // nothing and be ignored.
            while (enumerator.MoveNext()) {
if ((("PeakType" == enumerator.Name) 
                            == true)) {
                    // Nullable boxing: a stored null unboxes to an empty Nullable, while a value
                    // of another numeric type throws InvalidCastException.
                    this.peakType = ((System.Nullable<int>)(enumerator.Value));
                }
else if ((("PeakArea" == enumerator.Name) 
                            == true)) {
                    // For the double keys, a stored boxed 12.5 unboxes to a Nullable<double>
                    // holding 12.5.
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
                    this.baselineHeight = ((System.Nullable<double>)(enumerator.Value));
                }
else if ((("Goodness" == enumerator.Name) 
                            == true)) {
                    // Goodness through NormalizedQuality are the seven keys that MsPeakStandard
                    // does not have; the eight names before them use the same spelling and types
                    // there.
                    this.goodness = ((System.Nullable<double>)(enumerator.Value));
                }
else if ((("ChiSquare" == enumerator.Name) 
                            == true)) {
                    this.chiSquare = ((System.Nullable<double>)(enumerator.Value));
                }
else if ((("MassEmg" == enumerator.Name) 
                            == true)) {
                    this.massEmg = ((System.Nullable<double>)(enumerator.Value));
                }
else if ((("MassGaussian" == enumerator.Name) 
                            == true)) {
                    this.massGaussian = ((System.Nullable<double>)(enumerator.Value));
                }
else if ((("SigmaEmg" == enumerator.Name) 
                            == true)) {
                    this.sigmaEmg = ((System.Nullable<double>)(enumerator.Value));
                }
else if ((("TauEmg" == enumerator.Name) 
                            == true)) {
                    this.tauEmg = ((System.Nullable<double>)(enumerator.Value));
                }
else if ((("NormalizedQuality" == enumerator.Name) 
                            == true)) {
                    // This is the final branch. A key added to GetObjectData needs its own branch
                    // here, or that value is written but never read back.
                    this.normalizedQuality = ((System.Nullable<double>)(enumerator.Value));
                }
            }
        }

        /// <summary>
        /// Writes this class's fields, then lets the base class add its own; names must not clash
        /// with the base class keys.
        /// </summary>
        [System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.Demand, SerializationFormatter=true)]
        public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) {
// Checked before any AddValue call, so a null info fails with ArgumentNullException rather than
// with a NullReferenceException on the first write.
if ((info == null)) {
                throw new System.ArgumentNullException("info");
            }
            // These fifteen key names must match the strings in the deserializing constructor
            // exactly.
            info.AddValue("PeakType", this.peakType);
            // A null field is still added, as a null value, so every key is written each time; the
            // reader then unboxes that null into an empty Nullable again.
            info.AddValue("PeakArea", this.peakArea);
            info.AddValue("PeakWidth", this.peakWidth);
            info.AddValue("SignalToNoise", this.signalToNoise);
            info.AddValue("Resolution", this.resolution);
            info.AddValue("StartMass", this.startMass);
            info.AddValue("EndMass", this.endMass);
            info.AddValue("BaselineHeight", this.baselineHeight);
            info.AddValue("Goodness", this.goodness);
            info.AddValue("ChiSquare", this.chiSquare);
            info.AddValue("MassEmg", this.massEmg);
            info.AddValue("MassGaussian", this.massGaussian);
            info.AddValue("SigmaEmg", this.sigmaEmg);
            info.AddValue("TauEmg", this.tauEmg);
            // This is the last of this class's own keys. The order of the AddValue calls does not
            // matter to the reader, which matches by name while walking all entries.
            info.AddValue("NormalizedQuality", this.normalizedQuality);
            // Needed so the base class fields are included; leaving it out would lose them on a
            // round trip.
            base.GetObjectData(info, context);
        }

        /// <summary>
        /// All detail fields stay null; base fields keep their defaults.
        /// </summary>
        public MsPeakSnap() {
        }
        
        /// <summary>
        /// Sets only the base peak values; every detail field stays null.
        /// </summary>
        public MsPeakSnap(PeakFinderType peakFinder, double mass, double intensity) : 
                base(peakFinder, mass, intensity) {
        }
        
        /// <summary>
        /// Extends the MsPeakStandard field set with fit and quality values; all details may be
        /// null.
        /// </summary>
        public MsPeakSnap(PeakFinderType peakFinder, double mass, double intensity, System.Nullable<int> peakType, System.Nullable<double> peakArea, System.Nullable<double> peakWidth, System.Nullable<double> signalToNoise, System.Nullable<double> resolution, System.Nullable<double> startMass, System.Nullable<double> endMass, System.Nullable<double> baselineHeight, System.Nullable<double> goodness, System.Nullable<double> chiSquare, System.Nullable<double> massEmg, System.Nullable<double> massGaussian, System.Nullable<double> sigmaEmg, System.Nullable<double> tauEmg, System.Nullable<double> normalizedQuality) : 
                base(peakFinder, mass, intensity) {
            // Each argument is copied as given, with no range or order check; for example,
            // startMass 500.2 with endMass 499.8, or a negative peakWidth, is kept as is.
            this.peakType = peakType;
            this.peakArea = peakArea;
            this.peakWidth = peakWidth;
            this.signalToNoise = signalToNoise;
            this.resolution = resolution;
            this.startMass = startMass;
            this.endMass = endMass;
            this.baselineHeight = baselineHeight;
            this.goodness = goodness;
            this.chiSquare = chiSquare;
            this.massEmg = massEmg;
            this.massGaussian = massGaussian;
            this.sigmaEmg = sigmaEmg;
            this.tauEmg = tauEmg;
            this.normalizedQuality = normalizedQuality;
        }
        
        /// <summary>
        /// Assigning null marks the detail as unknown again, and GetObjectData then writes a null
        /// under "PeakType"; every other detail property behaves the same way with its own key.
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
        
        public System.Nullable<double> Goodness {
            get {
                return this.goodness;
            }
            set {
                this.goodness = value;
            }
        }
        
        public System.Nullable<double> ChiSquare {
            get {
                return this.chiSquare;
            }
            set {
                this.chiSquare = value;
            }
        }
        
        public System.Nullable<double> MassEmg {
            get {
                return this.massEmg;
            }
            set {
                this.massEmg = value;
            }
        }
        
        public System.Nullable<double> MassGaussian {
            get {
                return this.massGaussian;
            }
            set {
                this.massGaussian = value;
            }
        }
        
        public System.Nullable<double> SigmaEmg {
            get {
                return this.sigmaEmg;
            }
            set {
                this.sigmaEmg = value;
            }
        }
        
        public System.Nullable<double> TauEmg {
            get {
                return this.tauEmg;
            }
            set {
                this.tauEmg = value;
            }
        }
        
        public System.Nullable<double> NormalizedQuality {
            get {
                return this.normalizedQuality;
            }
            set {
                this.normalizedQuality = value;
            }
        }
    }
}
