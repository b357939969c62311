/*
 * Bundles five space-charge values (two scalars, two coefficient arrays and a mode held as a
 * double) directly on TransformatorBase; it is the type the FTMS1356 and FTMS2 constructors accept
 * for their space-charge argument. Serialization writes them under capitalized keys such as
 * "TICFactor" that differ from the field names, then calls the base; the serialization constructor
 * reads the base part first and then matches those same keys while scanning all entries.
 */
using System;
using System.Security.Permissions;
using System.Runtime.Serialization;
using System.Runtime.InteropServices;

namespace BellaVia.Data.Transfer.ObjectModel
{
    [Serializable, Guid("5B38997F-CC98-4ed0-BC4E-0E821AB01BEE")]
    public class TransformatorFTMSSpaceChargeInformation : TransformatorBase, ISerializable
    {
        private double tICFactor;
        private double tIC;
        private double[] tICIntCoeff;
        private double[] addCalibCoeff;
        private double scMode;

        private static readonly Guid s_TypeGuid =
            new Guid("5B38997F-CC98-4ed0-BC4E-0E821AB01BEE");

        public override Guid TypeGuid
        {
            get { return s_TypeGuid; }
        }

        public TransformatorFTMSSpaceChargeInformation(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            if (info == null)
                throw new ArgumentNullException("info");
            
            SerializationInfoEnumerator e = info.GetEnumerator();
            while (e.MoveNext())
            {
                // Keys are the capitalized names written by GetObjectData, not the field names; a
                // renamed key on either side leaves the field at 0 or null without error. An array
                // stored as null comes back as null, since casting null to double[] succeeds.
                if ("TICFactor" == e.Name)
                    this.tICFactor = (double) e.Value;
                else if ("TIC" == e.Name)
                    this.tIC = (double) e.Value;
                else if ("TICIntCoeff" == e.Name)
                    this.tICIntCoeff = (double[]) e.Value;
                else if ("AddCalibCoeff" == e.Name)
                    this.addCalibCoeff = (double[]) e.Value;
                else if ("ScMode" == e.Name)
                    this.scMode = (double) e.Value;
            }
        }

        [SecurityPermissionAttribute(SecurityAction.Demand, SerializationFormatter = true)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            if (info == null)
                throw new ArgumentNullException("info");
            info.AddValue("TICFactor", this.tICFactor);
            info.AddValue("TIC", this.tIC);
            // The arrays are added as object references for the formatter to serialize; a null
            // array is stored as a null entry.
            info.AddValue("TICIntCoeff", this.tICIntCoeff);
            info.AddValue("AddCalibCoeff", this.addCalibCoeff);
            info.AddValue("ScMode", this.scMode);
            base.GetObjectData(info, context);
        }

        public TransformatorFTMSSpaceChargeInformation() : base() { }

        /// <summary>
        /// Implicitly calls the parameterless base constructor; the arrays are kept by reference,
        /// not copied, so later changes to the caller's arrays show through here.
        /// </summary>
        public TransformatorFTMSSpaceChargeInformation(double tICFactor, double tIC, double[] tICIntCoeff, double[] addCalibCoeff, double scMode)
        {
            this.tICFactor = tICFactor;
            this.tIC = tIC;
            this.tICIntCoeff = tICIntCoeff;
            this.addCalibCoeff = addCalibCoeff;
            this.scMode = scMode;                   
        }

        public double TICFactor
        {
            set { this.tICFactor = value; }
            get { return this.tICFactor; }
        }

        public double TIC
        {
            set { this.tIC = value; }
            get { return this.tIC; }
        }

        public double[] TICIntCoeff
        {
            set { this.tICIntCoeff= value; }
            get { return this.tICIntCoeff;}
        }

        public double[] AddCalibCoeff
        {
            set { this.addCalibCoeff = value; }
            get { return this.addCalibCoeff; }
        }

        public double ScMode
        {
            set { this.scMode = value; }
            get { return this.scMode; }
        }
    }
}
