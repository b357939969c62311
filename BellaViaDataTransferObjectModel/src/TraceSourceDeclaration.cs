using System;
using System.Runtime.Serialization;
using System.Runtime.InteropServices;
using System.Security.Permissions;

namespace BellaVia.Data.Transfer.ObjectModel
{
    /// <summary>
    /// DTO для объявления описателя потока сырых данных.
    /// </summary>
    [Guid("692D29F2-08CF-4785-8CE4-DC5606C0507F")]
    [Serializable]
    public class TraceSourceDeclaration : DtoBase, ISerializable
    {
        /// <summary> GUID класса. </summary>
        private static readonly Guid s_TypeGuid = new Guid("692D29F2-08CF-4785-8CE4-DC5606C0507F");

        /// <summary> Описание трассы. </summary>
        private string description;
        /// <summary> Инструмент, вор которого создалась трасса. </summary>
        private string instrument;
        /// <summary> Идентификатор трассы источника данных. </summary>
        private string instrumentId;
        /// <summary> Тип трассы. </summary>
        private int type;
        /// <summary> Единицы измерений трассы. </summary>
        private int unit;
        /// <summary> Временной сдвиг. </summary>
        private double timeOffset;
        /// <summary> Предподчительный цвет трассы. </summary>
        private int suggestedTraceColorRGB;

        /// <summary>
        /// The returned GUID must match the Guid attribute on the class; it identifies this DTO
        /// type, so changing either breaks the link between stored data and this class.
        /// </summary>
        public override Guid TypeGuid
        {
            get { return s_TypeGuid; }
        }

        /// <summary> Конструктор десериализации </summary>
        public TraceSourceDeclaration(SerializationInfo info, StreamingContext context)
        {
            // check arguments
            if (info == null)
                throw new ArgumentNullException("info");

            // Entries are matched by name and unknown names are skipped, so stored data with extra
            // or missing entries still loads; a missing entry leaves the field at null or zero.
            SerializationInfoEnumerator iter = info.GetEnumerator();
            while (iter.MoveNext())
            {
                // Each cast is unboxing, so a stored value of a different type, for example a long
                // stored under "Type", throws InvalidCastException instead of converting.
                if ("Description" == iter.Name)
                    this.description = (string)iter.Value;
                else if ("Instrument" == iter.Name)
                    this.instrument = (string)iter.Value;
                else if ("InstrumentId" == iter.Name)
                    this.instrumentId = (string)iter.Value;
                else if ("Type" == iter.Name)
                    this.type = (int)iter.Value;
                else if ("Unit" == iter.Name)
                    this.unit = (int)iter.Value;
                else if ("TimeOffset" == iter.Name)
                    this.timeOffset = (double)iter.Value;
                else if ("SuggestedTraceColorRGB" == iter.Name)
                    this.suggestedTraceColorRGB = (int)iter.Value;
            } // while
        } // TraceSourceDeclaration


        /// <summary>
        /// Сериализатор класса
        /// </summary>
        [SecurityPermissionAttribute(SecurityAction.Demand, SerializationFormatter = true)]
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // check arguments
            if (info == null)
                throw new ArgumentNullException("info");

            // These entry names are the stored format and must stay equal to the names the
            // deserialization constructor looks for; renaming one silently drops that value on the
            // next load.
            info.AddValue("Description", description);
            info.AddValue("Instrument", instrument);
            info.AddValue("InstrumentId", instrumentId);
            info.AddValue("Type", type);
            info.AddValue("Unit", unit);
            info.AddValue("TimeOffset", timeOffset);
            info.AddValue("SuggestedTraceColorRGB", suggestedTraceColorRGB);
        } // GetObjectData

        /// <summary>
        /// An empty instance has null strings and zero numbers; the factories use this for creating
        /// a blank object.
        /// </summary>
        public TraceSourceDeclaration()
        { }

        /// <summary>
        /// Конструктор установки всех атрибутов объекта
        /// </summary>
        public TraceSourceDeclaration(
            string description,
            string instrument,
            string instrumentId,
            int type,
            int unit,
            double timeOffset,
            int suggestedTraceColorRGB)
        {
            // Values are stored as given, with no range or null check; a type or unit outside the
            // listed codes is kept as is.
            this.description = description;
            this.instrument = instrument;
            this.instrumentId = instrumentId;
            this.type = type;
            this.unit = unit;
            this.timeOffset = timeOffset;
            this.suggestedTraceColorRGB = suggestedTraceColorRGB;
        } // TraceSourceDeclaration

        /// <summary>
        /// Описание трассы. Целевая аудитория - пользователи.
        /// </summary>
        public string Description
        {
            get { return description; }
            set { this.description = value; }
        } // Description

        /// <summary>
        /// Инструмент, для которого создалась трасса. НПРИМЕР ASMS, ADC, ACD, DAD
        /// </summary>
        public string Instrument
        {
            get { return instrument; }
            set { this.instrument = value; }
        } // Instrument

        /// <summary>
        /// Идентификатор трассы источника данных. 
        /// Как правило, означает пару номеров - номер аквизиции и номер трассы
        /// в формате AAAAAA-TT.
        /// </summary>
        public string InstrumentId
        {
            get { return instrumentId; }
            set { this.instrumentId = value; }
        } // InstrumentId

        /// <summary>
        /// Type of trace: SPECTRUM=1, INDICATOR_TEXT=2, INDICATOR_NUMERIC=3, INDICATOR_BOOLEAN=4
        /// </summary>
        public int Type
        {
            get { return type; }
            set { this.type = value; }
        } // Type

        /// <summary>
        /// Unit of chromatogramm: MICROVOLT=1, MILLIVOLT=2, VOLT=3, NOUNIT=4
        /// </summary>
        public int Unit
        {
            get { return unit; }
            set { this.unit = value; }
        }

        /// <summary>
        /// Time offset for trace representation
        /// </summary>
        public double TimeOffset
        {
            get { return timeOffset; }
            set { this.timeOffset = value; }
        }

        /// <summary>
        /// Recommended RGB color value that can be used when UI for trace representation
        /// is built.
        /// </summary>
        public int SuggestedTraceColorRGB
        {
            get { return suggestedTraceColorRGB; }
            set { this.suggestedTraceColorRGB = value; }
        }

    } // TraceSourceDeclaration
} // BellaVia.Data.Transfer.ObjectModel
