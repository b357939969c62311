/*
 * Extends the TransformatorFTMS settings with a low mass and a mass range and serializes both
 * through ISerializable. Writing adds "lowMass" and "massRange" before handing the same
 * SerializationInfo to the base class; reading lets the base constructor take its entries first,
 * then walks all entries and copies back only these two.
 */
using System;
using System.Security.Permissions;
using System.Runtime.Serialization;
using System.Runtime.InteropServices;

namespace BellaVia.Data.Transfer.ObjectModel
{
    [Serializable, Guid("F465D7FF-89E2-472b-8DDA-42FDA4863709")]
    public class TransformatorFTMS2 : TransformatorFTMS, ISerializable
    {
        private double lowMass;
        private double massRange;

        private static readonly Guid s_TypeGuid =
            new Guid("F465D7FF-89E2-472b-8DDA-42FDA4863709");

        public override Guid TypeGuid
        {
            get { return s_TypeGuid; }
        }

        public TransformatorFTMS2(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            if (info == null)
                throw new ArgumentNullException("info");
            
            SerializationInfoEnumerator e = info.GetEnumerator();
            while (e.MoveNext())
            {
                // Matching is by exact, case-sensitive name, so these keys must equal those in
                // GetObjectData; unmatched entries are ignored and a missing key leaves the field
                // at 0.0.
                if ("lowMass" == e.Name)
                    this.lowMass = (double) e.Value;
                else if ("massRange" == e.Name)
                    this.massRange = (double) e.Value;
            }
        }

        [SecurityPermissionAttribute(SecurityAction.Demand, SerializationFormatter = true)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            if (info == null)
                throw new ArgumentNullException("info");
            // SerializationInfo.AddValue throws SerializationException on a repeated name, so
            // these keys must not collide with any key a base class adds.
            info.AddValue("lowMass", this.lowMass);
            info.AddValue("massRange", this.massRange);
            base.GetObjectData(info, context);
        }

        public TransformatorFTMS2() : base() { }

        public TransformatorFTMS2(int calibMode, uint ftmsRawMode, double frequencyLow, double frequencyWidth, uint tilt, uint size, TransformatorFTMSSpaceChargeInformation spaceChargeInformation, double lowMass, double massRange) :
            base(calibMode, ftmsRawMode, frequencyLow, frequencyWidth, tilt, size, spaceChargeInformation)
        {
            this.lowMass = lowMass;
            this.massRange = massRange;
        }

        public double LowMass 
        {
            set { this.lowMass = value; }
            get { return this.lowMass; }
        }

        public double MassRange 
        {
            set { this.massRange = value; }
            get { return this.massRange; }
        }
    }
}
