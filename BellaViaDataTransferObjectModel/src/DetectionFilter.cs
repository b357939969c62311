/*
 * Carries a low and a high mass bound, a DetectionType mode and an unsigned MS level as a
 * serializable data transfer object. The four values are written under LowMass, HighMass, Mode and
 * MsLevel and read back by the same keys, with Mode stored as an int. Nothing here applies the
 * filter or compares the bounds.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace BellaVia.Data.Transfer.ObjectModel
{
    [GuidAttribute("B54BEDFE-6E7F-4b6d-84D4-6CFAEB894120")]
    [Serializable()]
    public class DetectionFilter
        : DtoBase, ISerializable
    {

        #region Ctor
        /// <summary>
        /// Skips unknown entries and leaves absent values at their defaults, so info without a
        /// HighMass entry yields a filter whose high bound is 0.0. The casts must match the stored
        /// types, which the AddValue overloads in GetObjectData produce for data written by this
        /// class.
        /// </summary>
        public DetectionFilter(SerializationInfo info, StreamingContext context)
        {
            if (info == null)
            {
                throw new ArgumentNullException("info");
            }
            foreach (SerializationEntry entry in info)
            {
                if ("LowMass" == entry.Name)
                {
                    this.lowMass=(double)entry.Value;
                    continue;
                }
                if ("HighMass" == entry.Name)
                {
                    this.highMass=(double)entry.Value;
                    continue;
                }
                if ("Mode" == entry.Name)
                {
                    // Converts the int written by GetObjectData back into the enum.
                    this.mode=(DetectionType)entry.Value;
                    continue;
                }
                if ("MsLevel" == entry.Name)
                {
                    this.msLevel=(uint)entry.Value;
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
            info.AddValue("LowMass", this.lowMass);
            info.AddValue("HighMass", this.highMass);
            // Mode is written as its int value; the deserialization constructor casts it back, so
            // the two sides must change together.
            info.AddValue("Mode", (int)mode);
            info.AddValue("MsLevel", this.msLevel);
        }
        public DetectionFilter()
            :
        base()
        {
        }

        /// <summary>
        /// Accepts the bounds in any order; a lowMass above highMass is stored as given.
        /// </summary>
        public DetectionFilter( System.Double lowMass,  System.Double highMass,  BellaVia.Data.Transfer.ObjectModel.DetectionType mode,  System.UInt32 msLevel)
        {

            this.lowMass = lowMass;
            this.highMass = highMass;
            this.mode = mode;
            this.msLevel = msLevel;
        }

        #endregion
        #region Properties
        public System.Double LowMass
        {
            get {
                return this.lowMass; }
            set {
                this.lowMass = value; }
        }
        public System.Double HighMass
        {
            get {
                return this.highMass; }
            set {
                this.highMass = value; }
        }
        public BellaVia.Data.Transfer.ObjectModel.DetectionType Mode
        {
            get {
                return this.mode; }
            set {
                this.mode = value; }
        }
        public System.UInt32 MsLevel
        {
            get {
                return this.msLevel; }
            set {
                this.msLevel = value; }
        }
        #endregion
        #region Fields
    private System.Double lowMass;
    private System.Double highMass;
    private BellaVia.Data.Transfer.ObjectModel.DetectionType mode;
    private System.UInt32 msLevel;
        #endregion
        /// <summary>
        /// Returns the GUID that also appears in the GuidAttribute on this class.
        /// </summary>
        public override Guid TypeGuid
        {
            get { return s_TypeGuid; }
        }
        private static readonly System.Guid s_TypeGuid = new Guid("B54BEDFE-6E7F-4b6d-84D4-6CFAEB894120");
    }
}
