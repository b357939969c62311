/*
 * Groups MS/MS processing steps, detection filters and detected masses into one DtoBase that
 * serializes as three arrays under fixed names. The deserialization constructor assigns whichever
 * of the three names it finds and ignores any other entries. GetObjectData writes all three
 * arrays, including any that are null. The arrays are held by reference, so the sequence shares
 * them with whoever supplied or read them.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace BellaVia.Data.Transfer.ObjectModel
{
    [Serializable]
    [Guid("17ADB147-DA07-45e4-90EC-17F6C5E23716")]
    public class MsMsProcessingSequence : DtoBase, ISerializable
    {
        /// <summary>
        /// Must stay equal to the Guid attribute on the class; TypeGuid returns it.
        /// </summary>
        private static readonly Guid s_TypeGuid = new Guid("17ADB147-DA07-45e4-90EC-17F6C5E23716");
        public override Guid TypeGuid
        {
            get
            {
                return s_TypeGuid;
            }
        }

        #region ISerializable implementation

        public MsMsProcessingSequence(SerializationInfo info, StreamingContext context)
        {
            if (info == null) throw new ArgumentNullException("info");

            SerializationInfoEnumerator enumerator;
            enumerator = info.GetEnumerator();

            while (enumerator.MoveNext())
            {
                if ("Steps" == enumerator.Name)
                {
                    // Under the ISerializable pattern, objects nested in the stream may not be
                    // fully populated yet when this constructor runs. Keep only the array
                    // reference here, and do not read the steps' values.
                    steps = (MsMsProcessingStep[])enumerator.Value;
                }
                else if ("Filters" == enumerator.Name)
                {
                    filters = (DetectionFilter[])enumerator.Value;
                }
                else if ("Detections" == enumerator.Name)
                {
                    detections = (DetectedMass[])enumerator.Value;
                }
            }
        }

        #region ISerializable Members

        [SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            if (info == null) throw new ArgumentNullException("info");
            // Every element in these arrays must itself be serializable; MsMsProcessingStep writes
            // its own fields through its GetObjectData.
            info.AddValue("Steps", steps);
            info.AddValue("Filters", filters);
            info.AddValue("Detections", detections);
        }

        #endregion ISerializable Members

        #endregion ISerializable implementation

        /// <summary>
        /// All three arrays stay null until they are set.
        /// </summary>
        public MsMsProcessingSequence()
        {
        }

        /// <summary>
        /// Takes the three arrays by reference, without copying them or checking their contents.
        /// </summary>
        public MsMsProcessingSequence(
            MsMsProcessingStep[] steps,
            DetectionFilter[] filters,
            DetectedMass[] detections
        )
        {
            this.steps = steps;
            this.filters = filters;
            this.detections = detections;
        }

        private MsMsProcessingStep[] steps;
        public MsMsProcessingStep[] Steps
        {
            get { return steps; }
            set { steps = value; }
        }

        private DetectionFilter[] filters;
        public DetectionFilter[] Filters
        {
            get { return filters; }
            set { filters = value; }
        }

        private DetectedMass[] detections;
        public DetectedMass[] Detections
        {
            get { return detections; }
            set { detections = value; }
        }
    }
}
