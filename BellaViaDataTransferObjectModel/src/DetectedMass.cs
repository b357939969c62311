/*
 * Holds one detected mass value, the DetectionType mode it belongs to and an unsigned processing
 * step index, in a form .NET serialization can round-trip. GetObjectData writes the three values
 * under the keys Mass, Mode and ProcessingStepIndex, and the serialization constructor reads them
 * back by name. A field whose key is missing keeps its default: 0.0, default(DetectionType) or 0.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace BellaVia.Data.Transfer.ObjectModel
{
    [GuidAttribute("3AF916E3-50AA-4562-AC25-F2EEB403DDDD")]
    [Serializable()]
    public class DetectedMass
        : DtoBase, ISerializable
    {

        #region Ctor
        /// <summary>
        /// Each cast unboxes and does not convert, so it must match the stored type exactly. The
        /// AddValue overloads store Mass as a double and ProcessingStepIndex as a uint, so both
        /// casts fit data this class wrote.
        /// </summary>
        public DetectedMass(SerializationInfo info, StreamingContext context)
        {
            if (info == null)
            {
                throw new ArgumentNullException("info");
            }
            foreach (SerializationEntry entry in info)
            {
                if ("Mass" == entry.Name)
                {
                    this.mass=(double)entry.Value;
                    continue;
                }
                if ("Mode" == entry.Name)
                {
                    // Mode arrives as the int written by GetObjectData, and this cast turns it
                    // back into DetectionType. For example, a mode whose numeric value is 2 is
                    // stored as the int 2 and read back as (DetectionType)2.
                    this.mode=(DetectionType)entry.Value;
                    continue;
                }
                if ("ProcessingStepIndex" == entry.Name)
                {
                    this.processingStepIndex=(uint)entry.Value;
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
            info.AddValue("Mass", this.mass);
            // Stored as its int value rather than the enum, so this line and the cast in the
            // deserialization constructor must change together.
            info.AddValue("Mode", (int)mode);
            info.AddValue("ProcessingStepIndex", this.processingStepIndex);
        }
        public DetectedMass()
            :
        base()
        {
        }

        /// <summary>
        /// Sets all three fields directly with no range checks; any uint is accepted as the step
        /// index.
        /// </summary>
        public DetectedMass( System.Double mass,  BellaVia.Data.Transfer.ObjectModel.DetectionType mode,  System.UInt32 processingStepIndex)
        {

            this.mass = mass;
            this.mode = mode;
            this.processingStepIndex = processingStepIndex;
        }

        #endregion
        #region Properties
        public System.Double Mass
        {
            get {
                return this.mass; }
            set {
                this.mass = value; }
        }
        public BellaVia.Data.Transfer.ObjectModel.DetectionType Mode
        {
            get {
                return this.mode; }
            set {
                this.mode = value; }
        }
        public System.UInt32 ProcessingStepIndex
        {
            get {
                return this.processingStepIndex; }
            set {
                this.processingStepIndex = value; }
        }
        #endregion
        #region Fields
    private System.Double mass;
    private BellaVia.Data.Transfer.ObjectModel.DetectionType mode;
    private System.UInt32 processingStepIndex;
        #endregion
        public override Guid TypeGuid
        {
            get { return s_TypeGuid; }
        }
        private static readonly System.Guid s_TypeGuid = new Guid("3AF916E3-50AA-4562-AC25-F2EEB403DDDD");
    }
}
