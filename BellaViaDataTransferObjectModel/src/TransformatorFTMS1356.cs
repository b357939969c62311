/*
 * Carries three extra doubles, alpha, beta and frequencyHigh, on top of the TransformatorFTMS
 * settings and moves them through .NET ISerializable serialization. GetObjectData writes the three
 * values under fixed keys and then lets the base class add its own; the serialization constructor
 * first lets the base read its part, then scans every entry and picks out the same three keys. The
 * key strings on both sides must match exactly, or a value quietly stays at zero after reading.
 */
using System;
using System.Security.Permissions;
using System.Runtime.Serialization;
using System.Runtime.InteropServices;

namespace BellaVia.Data.Transfer.ObjectModel
{
    [Serializable, Guid("F5117BA0-C6A8-4d81-8A91-B2BD7D8DCB2A")]
    public class TransformatorFTMS1356 : TransformatorFTMS, ISerializable
    {
        private double alpha;
        private double beta;
        private double frequencyHigh;

        /// <summary>
        /// Holds the same GUID as the Guid attribute on the class; TypeGuid returns it, so the two
        /// values must be changed together.
        /// </summary>
        private static readonly Guid s_TypeGuid = 
            new Guid("F5117BA0-C6A8-4d81-8A91-B2BD7D8DCB2A");

        public override Guid TypeGuid
        {
            get { return s_TypeGuid; }
        }

        public TransformatorFTMS1356(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            if (info == null)
                throw new ArgumentNullException("info");
            
            SerializationInfoEnumerator e = info.GetEnumerator();
            while (e.MoveNext())
            {
                // Entries under other names, such as those the base classes wrote, are skipped; a
                // key absent from info leaves its field at 0. The cast needs a boxed double: a
                // boxed int 5 under "alpha" throws InvalidCastException.
                if ("alpha" == e.Name)
                    this.alpha = (double) e.Value;
                else if ("beta" == e.Name)
                    this.beta = (double) e.Value;
                else if ("frequencyHigh" == e.Name)
                    this.frequencyHigh = (double) e.Value;
            }
        }

        [SecurityPermissionAttribute(SecurityAction.Demand, SerializationFormatter = true)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            if (info == null)
                throw new ArgumentNullException("info");
            info.AddValue("alpha", this.alpha);
            info.AddValue("beta", this.beta);
            info.AddValue("frequencyHigh", this.frequencyHigh);
            base.GetObjectData(info, context);
        }

        public TransformatorFTMS1356() : base() { }

        public TransformatorFTMS1356(int calibMode, uint ftmsRawMode, double frequencyLow, double frequencyWidth, uint tilt, uint size, TransformatorFTMSSpaceChargeInformation spaceChargeInformation, double alpha, double beta, double frequencyHigh) :
            base(calibMode, ftmsRawMode, frequencyLow, frequencyWidth, tilt, size, spaceChargeInformation)
        {
            this.alpha = alpha;
            this.beta = beta;
            this.frequencyHigh = frequencyHigh;
        }

        public double Alpha
        {
            set { this.alpha = value; }
            get { return this.alpha; }
        }

        public double Beta
        {
            set { this.beta = value; }
            get { return this.beta; }
        }

        public double FrequencyHigh
        {
            set { this.frequencyHigh = value; }
            get { return this.frequencyHigh; }
        }
    }
}
