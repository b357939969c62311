/*
 * Holds a line spectrum as a DtoBase: a peak finder kind, five arrays (Double indexes plus Single
 * intensities, widths, areas and signal-to-noise values), and four scalar bounds. GetObjectData
 * writes these under fixed names, and the deserialization constructor matches the same names one
 * by one. Arrays are kept by reference throughout: the constructors and setters store the caller's
 * array, and the getters return it. As a result, changing an element after handing an array over
 * also changes this object. No code here compares the lengths of the five arrays.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace BellaVia.Data.Transfer.ObjectModel
{
    [Serializable]
    [Guid("5BC11F89-5F37-4cc4-9294-484DDB9788D8")]
    public class LineSpectrum : DtoBase, ISerializable
    {
        /// <summary>
        /// Must match the Guid attribute on the class; TypeGuid reports this value.
        /// </summary>
        private static readonly Guid s_TypeGuid = new Guid("5BC11F89-5F37-4cc4-9294-484DDB9788D8");
        public override Guid TypeGuid
        {
            get
            {
                return s_TypeGuid;
            }
        }

        #region ISerializable implementation

        /// <summary>
        /// Deserialization constructor. It assigns each field whose name it recognises and skips
        /// all other entries. Missing entries leave arrays null and numbers at 0, so code reading a
        /// deserialized spectrum must allow for null arrays.
        /// </summary>
        public LineSpectrum(SerializationInfo info, StreamingContext context)
        {
            if (info == null) throw new ArgumentNullException("info");

            SerializationInfoEnumerator enumerator;
            enumerator = info.GetEnumerator();

            while (enumerator.MoveNext())
            {
                if ("PeakFinderType" == enumerator.Name)
                {
                    // GetObjectData stores the enum as Int32. Unboxing a boxed Int32 straight to
                    // the enum works only while PeakFinderType's underlying type is Int32;
                    // otherwise this cast throws InvalidCastException.
                    peakFinderType = (PeakFinderType)enumerator.Value;
                }
                else if ("Indexes" == enumerator.Name)
                {
                    // The array the formatter rebuilt is taken as is, with no copy and no length
                    // check against the other arrays.
                    indexes = (System.Double[])enumerator.Value;
                }
                else if ("Intensities" == enumerator.Name)
                {
                    intensities = (System.Single[])enumerator.Value;
                }
                else if ("PeakWidths" == enumerator.Name)
                {
                    peakWidths = (System.Single[])enumerator.Value;
                }
                else if ("PeakAreas" == enumerator.Name)
                {
                    peakAreas = (System.Single[])enumerator.Value;
                }
                else if ("SignalToNoises" == enumerator.Name)
                {
                    signalToNoises = (System.Single[])enumerator.Value;
                }
                else if ("IndexFirstMeasurementMass" == enumerator.Name)
                {
                    // Each cast must match the type passed to AddValue on the write side. For
                    // example, IndexFirstMeasurementMass is written as Double and unboxes only as
                    // Double, while MinIntensity is written as Single and unboxes only as Single.
                    indexFirstMeasurementMass = (System.Double)enumerator.Value;
                }
                else if ("IndexLastMeasurementMass" == enumerator.Name)
                {
                    indexLastMeasurementMass = (System.Double)enumerator.Value;
                }
                else if ("MinIntensity" == enumerator.Name)
                {
                    minIntensity = (System.Single)enumerator.Value;
                }
                else if ("MaxIntensity" == enumerator.Name)
                {
                    maxIntensity = (System.Single)enumerator.Value;
                }
            }
        }

        #region ISerializable Members

        [SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            if (info == null) throw new ArgumentNullException("info");
            // The enum is cast to Int32 before AddValue, so the stream holds a plain integer and
            // the constructor casts it back to the enum.
            info.AddValue("PeakFinderType", (System.Int32)peakFinderType);
            info.AddValue("Indexes", indexes);
            info.AddValue("Intensities", intensities);
            info.AddValue("PeakWidths", peakWidths);
            info.AddValue("PeakAreas", peakAreas);
            info.AddValue("SignalToNoises", signalToNoises);
            info.AddValue("IndexFirstMeasurementMass", indexFirstMeasurementMass);
            info.AddValue("IndexLastMeasurementMass", indexLastMeasurementMass);
            info.AddValue("MinIntensity", minIntensity);
            info.AddValue("MaxIntensity", maxIntensity);
        }

        #endregion ISerializable Members

        #endregion ISerializable implementation

        /// <summary>
        /// All arrays start null and all scalars start at 0; LineSpectrumFactory's Create(Guid)
        /// returns an object built this way.
        /// </summary>
        public LineSpectrum()
        {
        }

        /// <summary>
        /// Stores all five arrays by reference, without copying them or checking that their lengths
        /// agree.
        /// </summary>
        public LineSpectrum(
            PeakFinderType peakFinderType,
            System.Double[] indexes,
            System.Single[] intensities,
            System.Single[] peakWidths,
            System.Single[] peakAreas,
            System.Single[] signalToNoises,
            System.Double indexFirstMeasurementMass,
            System.Double indexLastMeasurementMass,
            System.Single minIntensity,
            System.Single maxIntensity
        )
        {
            this.peakFinderType = peakFinderType;
            this.indexes = indexes;
            this.intensities = intensities;
            this.peakWidths = peakWidths;
            this.peakAreas = peakAreas;
            this.signalToNoises = signalToNoises;
            this.indexFirstMeasurementMass = indexFirstMeasurementMass;
            this.indexLastMeasurementMass = indexLastMeasurementMass;
            this.minIntensity = minIntensity;
            this.maxIntensity = maxIntensity;
        }

        private PeakFinderType peakFinderType;
        public PeakFinderType PeakFinderType
        {
            get { return peakFinderType; }
            set { peakFinderType = value; }
        }

        private System.Double[] indexes;
        public System.Double[] Indexes
        {
            get { return indexes; }
            set { indexes = value; }
        }

        private System.Single[] intensities;
        public System.Single[] Intensities
        {
            get { return intensities; }
            set { intensities = value; }
        }

        private System.Single[] peakWidths;
        public System.Single[] PeakWidths
        {
            get { return peakWidths; }
            set { peakWidths = value; }
        }

        private System.Single[] peakAreas;
        public System.Single[] PeakAreas
        {
            get { return peakAreas; }
            set { peakAreas = value; }
        }

        private System.Single[] signalToNoises;
        public System.Single[] SignalToNoises
        {
            get { return signalToNoises; }
            set { signalToNoises = value; }
        }

        private System.Double indexFirstMeasurementMass;
        public System.Double IndexFirstMeasurementMass
        {
            get { return indexFirstMeasurementMass; }
            set { indexFirstMeasurementMass = value; }
        }

        private System.Double indexLastMeasurementMass;
        public System.Double IndexLastMeasurementMass
        {
            get { return indexLastMeasurementMass; }
            set { indexLastMeasurementMass = value; }
        }

        private System.Single minIntensity;
        public System.Single MinIntensity
        {
            get { return minIntensity; }
            set { minIntensity = value; }
        }

        private System.Single maxIntensity;
        public System.Single MaxIntensity
        {
            get { return maxIntensity; }
            set { maxIntensity = value; }
        }
    }
}
