/*
 * Holds a polynomial coefficient array, two scalar coefficients c0 and c2, a global mass range and
 * a nested TransformatorBase, and serializes them through ISerializable. GetObjectData adds six
 * keyed entries and then the base entries; the serialization constructor reads the base part, then
 * scans every entry for the six keys. AddValue receives the nested transformer as an object and
 * reading casts it back to TransformatorBase, so an instance of any subclass fits that slot.
 */
using System;
using System.Security.Permissions;
using System.Runtime.Serialization;
using System.Runtime.InteropServices;

namespace BellaVia.Data.Transfer.ObjectModel
{
    [Serializable, Guid("24AF4C1E-0C91-4870-9689-3121005D0367")]
    public class TransformatorHPC : TransformatorBase, ISerializable
    {
        private double[] polyCoeffs;
        private double c0;
        private double c2;
        private double globalMinMass;
        private double globalMaxMass;
        /// <summary>
        /// May hold any TransformatorBase subclass, including another TransformatorHPC; the
        /// constructors store it as given without a null check.
        /// </summary>
        private TransformatorBase internalTransformer;

        private static readonly Guid s_TypeGuid =
            new Guid("24AF4C1E-0C91-4870-9689-3121005D0367");

        public override Guid TypeGuid
        {
            get { return s_TypeGuid; }
        }

        public TransformatorHPC(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            if (info == null)
                throw new ArgumentNullException("info");
            
            SerializationInfoEnumerator e = info.GetEnumerator();
            while (e.MoveNext())
            {
                // Each recognised name fills one field; others, including base entries, are passed
                // over. A missing "internalTransformer" leaves the reference null, and a value
                // that is not a TransformatorBase makes the cast throw InvalidCastException.
                if ("polyCoeffs" == e.Name)
                    this.polyCoeffs = (double[]) e.Value;
                else if ("c0" == e.Name)
                    this.c0 = (double) e.Value;
                else if ("c2" == e.Name)
                    this.c2 = (double) e.Value;
                else if ("globalMinMass" == e.Name)
                    this.globalMinMass = (double) e.Value;
                else if ("globalMaxMass" == e.Name)
                    this.globalMaxMass = (double) e.Value;
                else if ("internalTransformer" == e.Name)
                    this.internalTransformer = (TransformatorBase) e.Value;
            }
        }

        [SecurityPermissionAttribute(SecurityAction.Demand, SerializationFormatter = true)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            if (info == null)
                throw new ArgumentNullException("info");
            info.AddValue("polyCoeffs", this.polyCoeffs);
            info.AddValue("c0", this.c0);
            info.AddValue("c2", this.c2);
            info.AddValue("globalMinMass", this.globalMinMass);
            info.AddValue("globalMaxMass", this.globalMaxMass);
            // Adds the nested transformer as an object, so the formatter serializes it along with
            // this one in the same graph.
            info.AddValue("internalTransformer", this.internalTransformer);
            base.GetObjectData(info, context);
        }

        public TransformatorHPC() : base() { }

        /// <summary>
        /// Runs the parameterless base constructor implicitly; the array and the nested transformer
        /// are stored by reference, so the caller still shares them.
        /// </summary>
        public TransformatorHPC(double[] polyCoeffs, double c0, double c2, double globalMinMass, double globalMaxMass, TransformatorBase internalTransformer)
        {
            this.polyCoeffs = polyCoeffs;
            this.c0 = c0;
            this.c2 = c2;
            this.globalMinMass = globalMinMass;
            this.globalMaxMass = globalMaxMass;
            this.internalTransformer = internalTransformer;
        }

        public double[] PolyCoeffs
        {
            set { this.polyCoeffs = value; }
            get { return this.polyCoeffs; }
        }

        public double C0
        {
            set { this.c0 = value; }
            get { return this.c0; }
        }

        public double C2
        {
            set { this.c2 = value; }
            get { return this.c2; }
        }

        public double GlobalMinMass
        {
            set { this.globalMinMass = value; }
            get { return this.globalMinMass; }
        }

        public double GlobalMaxMass
        {
            set { this.globalMaxMass = value; }
            get { return this.globalMaxMass; }
        }

        public TransformatorBase InternalTransformer
        {
            set { this.internalTransformer = value; }
            get { return this.internalTransformer; }
        }
    }
}
