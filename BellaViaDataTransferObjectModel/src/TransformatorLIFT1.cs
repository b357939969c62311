/*
 * Adds LIFT calibration data (a coefficient array, a parent mass calibration value and a
 * calibration time window) to the shared settings in TransformatorLIFTBase. Construction splits
 * arguments: the first seven go to the base constructor, the last four to this class.
 * Serialization layers the same way: GetObjectData writes four keys and then calls
 * TransformatorLIFTBase.GetObjectData, which adds its seven before going on to TransformatorBase,
 * while the serialization constructor lets the base chain read first.
 */
using System;
using System.Security.Permissions;
using System.Runtime.Serialization;
using System.Runtime.InteropServices;

namespace BellaVia.Data.Transfer.ObjectModel
{
    [Serializable, Guid("6FD0264F-58CB-4e9b-8116-ACDDA513EC8D")]
    public class TransformatorLIFT1 : TransformatorLIFTBase, ISerializable
    {
        private double[] liftCoeffs;
        private double parentMassCalib;
        private double minCalibTime;
        private double maxCalibTime;

        private static readonly Guid s_TypeGuid =
            new Guid("6FD0264F-58CB-4e9b-8116-ACDDA513EC8D");

        public override Guid TypeGuid
        {
            get { return s_TypeGuid; }
        }

        public TransformatorLIFT1(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            if (info == null)
                throw new ArgumentNullException("info");
            
            SerializationInfoEnumerator e = info.GetEnumerator();
            while (e.MoveNext())
            {
                // The base constructors see the same SerializationInfo and take their own keys, so
                // this loop skips them; a missing key leaves its field at 0 or null, and a value
                // of another type throws InvalidCastException.
                if ("liftCoeffs" == e.Name)
                    this.liftCoeffs = (double[]) e.Value;
                else if ("parentMassCalib" == e.Name)
                    this.parentMassCalib = (double) e.Value;
                else if ("minCalibTime" == e.Name)
                    this.minCalibTime = (double) e.Value;
                else if ("maxCalibTime" == e.Name)
                    this.maxCalibTime = (double) e.Value;
            }
        }

        [SecurityPermissionAttribute(SecurityAction.Demand, SerializationFormatter = true)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            if (info == null)
                throw new ArgumentNullException("info");
            // Keys must not repeat any of the seven TransformatorLIFTBase keys, because AddValue
            // throws SerializationException on a duplicate name.
            info.AddValue("liftCoeffs", this.liftCoeffs);
            info.AddValue("parentMassCalib", this.parentMassCalib);
            info.AddValue("minCalibTime", this.minCalibTime);
            info.AddValue("maxCalibTime", this.maxCalibTime);
            base.GetObjectData(info, context);
        }

        public TransformatorLIFT1() : base() { }

        /// <summary>
        /// liftCoeffs is stored by reference rather than copied, so the caller and this object
        /// share one array.
        /// </summary>
        public TransformatorLIFT1(double parentMassMeas, double timeLift, double timeCorr, double minArg, double maxArg, bool ignoreIndexBounds, TransformatorTOF internalTransformer, double[] liftCoeffs, double parentMassCalib, double minCalibTime, double maxCalibTime) :
            base(parentMassMeas, timeLift, timeCorr, minArg, maxArg, ignoreIndexBounds, internalTransformer)
        {
            this.liftCoeffs = liftCoeffs;
            this.parentMassCalib = parentMassCalib;
            this.minCalibTime = minCalibTime;
            this.maxCalibTime = maxCalibTime;
        }

        public double[] LiftCoeffs
        {
            set { this.liftCoeffs = value; }
            get { return this.liftCoeffs; }
        }

        public double ParentMassCalib
        {
            set { this.parentMassCalib = value; }
            get { return this.parentMassCalib; }
        }

        public double MinCalibTime
        {
            set { this.minCalibTime = value; }
            get { return this.minCalibTime; }
        }

        public double MaxCalibTime
        {
            set { this.maxCalibTime = value; }
            get { return this.maxCalibTime; }
        }
    }
}
