/*
 * Carries the settings of an FTMS transformator on top of TransformatorSimple: a raw mode, a low
 * frequency and a frequency width, tilt, size, and a space-charge information object.
 * Deserialization runs the TransformatorSimple constructor on the same SerializationInfo, then
 * picks out this class's six entries by exact, case-sensitive name; GetObjectData writes the six
 * entries and then calls the base writer. The entry names here are lowerCamel, so reader and
 * writer must use the same spelling for a value to round-trip. TransformatorFTMS04 derives from
 * this class and chains both paths the same way.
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
    [Guid("10C90591-DBA1-44e7-882F-C9EF57693391")]
    [Serializable]
    public class TransformatorFTMS : TransformatorSimple, ISerializable
    {
        /// <summary> GUID класса. </summary>
        private static readonly Guid s_TypeGuid = new Guid("10C90591-DBA1-44e7-882F-C9EF57693391");

        /// <summary> Unsigned. FTMS mode. </summary>
        private uint ftmsRawMode;

        /// <summary> Nominal low frequency. </summary>
        private double frequencyLow;

        /// <summary> Nominal frequency width. </summary>
        private double frequencyWidth;

        /// <summary> Unsigned. FTMS forming error. </summary>
        private uint tilt;

        /// <summary> Unsigned. FTMS size. </summary>
        private uint size;

        /// <summary>
        /// Holds a TransformatorFTMSSpaceChargeInformation, which is written and read as a single
        /// serialization entry named spaceChargeInformation.
        /// </summary>
        private TransformatorFTMSSpaceChargeInformation spaceChargeInformation;

        /// <summary>
        /// Returns this class's own GUID, the same value as its Guid attribute; TransformatorFTMS04
        /// overrides it again with its own.
        /// </summary>
        public override Guid TypeGuid
        {
            get { return s_TypeGuid; }
        }

        /// <summary> Конструктор десериализации </summary>
        public TransformatorFTMS(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // check arguments
            if (info == null)
                throw new ArgumentNullException("info");

            SerializationInfoEnumerator iter = info.GetEnumerator();
            while (iter.MoveNext())
            {
                // Each uint field must have been stored as a boxed uint, because unboxing with
                // (uint) throws InvalidCastException for any other boxed type, such as int.
                // Entries absent from info leave their field at its default of 0 or 0.0.
                if ("spaceChargeInformation" == iter.Name)
                    this.spaceChargeInformation = (TransformatorFTMSSpaceChargeInformation)iter.Value;
                else if ("ftmsRawMode" == iter.Name)
                    this.ftmsRawMode = (uint)iter.Value;
                else if ("frequencyLow" == iter.Name)
                    this.frequencyLow = (double)iter.Value;
                else if ("frequencyWidth" == iter.Name)
                    this.frequencyWidth = (double)iter.Value;
                else if ("tilt" == iter.Name)
                    this.tilt = (uint)iter.Value;
                else if ("size" == iter.Name)
                    this.size = (uint)iter.Value;
            } // while
        } // TransformatorFTMS

        /// <summary>
        /// Сериализатор класса
        /// </summary>
        [SecurityPermissionAttribute(SecurityAction.Demand, SerializationFormatter = true)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // check arguments
            if (info == null)
                throw new ArgumentNullException("info");

            info.AddValue("spaceChargeInformation", spaceChargeInformation);
            info.AddValue("ftmsRawMode", ftmsRawMode);
            info.AddValue("frequencyLow", frequencyLow);
            info.AddValue("frequencyWidth", frequencyWidth);
            info.AddValue("tilt", tilt);
            info.AddValue("size", size);
            // Base values are added after this class's six; AddValue throws SerializationException
            // on a repeated name, so these names must not clash with those of TransformatorSimple
            // or TransformatorFTMS04.
            base.GetObjectData(info, context);
        } // GetObjectData

        public TransformatorFTMS()
        { }

        /// <summary>
        /// Passes calibMode to the TransformatorSimple constructor and stores the other six
        /// arguments as given.
        /// </summary>
        public TransformatorFTMS(
            int calibMode,
            uint ftmsRawMode,
            double frequencyLow,
            double frequencyWidth,
            uint tilt,
            uint size,
            TransformatorFTMSSpaceChargeInformation spaceChargeInformation)
            : base(calibMode)
        {
            this.ftmsRawMode = ftmsRawMode;
            this.frequencyLow = frequencyLow;
            this.frequencyWidth = frequencyWidth;
            this.tilt = tilt;
            this.size = size;
            this.spaceChargeInformation = spaceChargeInformation;
        } // TransformatorFTMS

        public uint FtmsRawMode
        {
            get { return ftmsRawMode; }
            set { this.ftmsRawMode = value; }
        } // FtmsRawMode

        public double FrequencyLow
        {
            get { return frequencyLow; }
            set { this.frequencyLow = value; }
        } // FrequencyLow

        public double FrequencyWidth
        {
            get { return frequencyWidth; }
            set { this.frequencyWidth = value; }
        } // FrequencyWidth

        /// <summary>
        /// Tilt and Size are unsigned, so they cannot hold negative values.
        /// </summary>
        public uint Tilt
        {
            get { return tilt; }
            set { this.tilt = value; }
        } // Tilt

        public uint Size
        {
            get { return size; }
            set { this.size = value; }
        } // Size

        /// <summary>
        /// Информация о пространственном заряде для ADC/ASMS.
        /// </summary>
        public TransformatorFTMSSpaceChargeInformation SpaceChargeInformation
        {
            get { return spaceChargeInformation; }
            set { this.spaceChargeInformation = value; }
        }
    } // TransformatorFTMS
} // BellaVia.Data.Transfer.ObjectModel
