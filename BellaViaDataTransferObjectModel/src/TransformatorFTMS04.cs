/*
 * Adds two doubles, beta and frequencyHigh, to TransformatorFTMS. The deserialization constructor
 * lets TransformatorFTMS, and through it TransformatorSimple, read their entries from the same
 * SerializationInfo before it picks out beta and frequencyHigh. GetObjectData writes these two
 * entries before handing on to the TransformatorFTMS writer, so a single info holds the values of
 * the whole chain.
 */
using System;
using System.Runtime.Serialization;
using System.Runtime.InteropServices;
using System.Security.Permissions;

namespace BellaVia.Data.Transfer.ObjectModel
{
    /// <summary>
    /// Transformator type = TYPE_FTMS  (Для преобразователя 0402).
    /// </summary>
    [Guid("A869867B-F1E3-4449-82CA-BE749C2A100F")]
    [Serializable]
    public class TransformatorFTMS04 : TransformatorFTMS, ISerializable
    {
        /// <summary> GUID класса. </summary>
        private static readonly Guid s_TypeGuid = new Guid("A869867B-F1E3-4449-82CA-BE749C2A100F");

        /// <summary> Converter voltage. </summary>
        private double beta;

        /// <summary> Nominal high frequency. </summary>
        private double frequencyHigh;

        /// <summary>
        /// Overrides the TransformatorFTMS GUID with this class's own, which matches its Guid
        /// attribute.
        /// </summary>
        public override Guid TypeGuid
        {
            get { return s_TypeGuid; }
        }

        /// <summary> Конструктор десериализации </summary>
        public TransformatorFTMS04(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // check arguments
            if (info == null)
                throw new ArgumentNullException("info");

            SerializationInfoEnumerator iter = info.GetEnumerator();
            // Entries other than beta and frequencyHigh are skipped, and a missing one leaves its
            // field at 0.0.
            while (iter.MoveNext())
            {
                if ("beta" == iter.Name)
                    this.beta = (double)iter.Value;
                else if ("frequencyHigh" == iter.Name)
                    this.frequencyHigh = (double)iter.Value;
            } // while
        } // TransformatorFTMS04

        /// <summary>
        /// Сериализатор класса
        /// </summary>
        [SecurityPermissionAttribute(SecurityAction.Demand, SerializationFormatter = true)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // check arguments
            if (info == null)
                throw new ArgumentNullException("info");

            info.AddValue("beta", beta);
            info.AddValue("frequencyHigh", frequencyHigh);
            // The names beta and frequencyHigh differ from frequencyLow and the other base names,
            // which matters because AddValue throws SerializationException on a duplicate name.
            base.GetObjectData(info, context);
        } // GetObjectData

        /// <summary>
        /// An empty instance leaves beta and frequencyHigh at 0.0.
        /// </summary>
        public TransformatorFTMS04()
        { }

        /// <summary>
        /// The first seven arguments go to the TransformatorFTMS constructor in the same order;
        /// only the last two are stored here.
        /// </summary>
        public TransformatorFTMS04(
            int calibMode,
            uint ftmsRawMode,
            double frequencyLow,
            double frequencyWidth,
            uint tilt,
            uint size,
            TransformatorFTMSSpaceChargeInformation spaceChargeInformation,
            double beta,
            double frequencyHigh)
            : base(calibMode, ftmsRawMode, frequencyLow, frequencyWidth, tilt, size, spaceChargeInformation)
        {
            this.beta = beta;
            this.frequencyHigh = frequencyHigh;
        } // TransformatorFTMS04

        public double Beta
        {
            get { return beta; }
            set { this.beta = value; }
        } // Beta

        public double FrequencyHigh
        {
            get { return frequencyHigh; }
            set { this.frequencyHigh = value; }
        } // FrequencyHigh
    } // TransformatorFTMS04
} // BellaVia.Data.Transfer.ObjectModel
