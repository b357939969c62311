using System;
using System.Runtime.Serialization;
using System.Runtime.InteropServices;
using System.Security.Permissions;

namespace BellaVia.Data.Transfer.ObjectModel
{
    /// <summary>
    /// DTO для заголовка с информацией о насосе НПЛЦ.
    /// </summary>
    [Guid("073C5EDD-055F-4bb3-BD1B-156AFE507F95")]
    [Serializable]
    public class TraceSourceDeclarationPumpSolvent : TraceSourceDeclarationPump, ISerializable
    {
        /// <summary> GUID класса. </summary>
        private static readonly Guid s_TypeGuid = new Guid("073C5EDD-055F-4bb3-BD1B-156AFE507F95");

        /// <summary> Какие насосы активны в этом эксперименте. </summary>
        private int solvent;

        /// <summary>
        /// Overrides the base type GUID, so the pump solvent declaration is stored and recognised
        /// as its own type.
        /// </summary>
        public override Guid TypeGuid
        {
            get { return s_TypeGuid; }
        }

        /// <summary> Конструктор десериализации </summary>
        public TraceSourceDeclarationPumpSolvent(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // check arguments
            if (info == null)
                throw new ArgumentNullException("info");

            // The base constructor has already read the shared entries from the same info; this
            // pass picks out only "Solvent" and skips the rest.
            SerializationInfoEnumerator iter = info.GetEnumerator();
            while (iter.MoveNext())
            {
                // The value is a bit set of active pumps, A=1, B=2, C=4, D=8; for example C and D
                // together give 4+8=12 and all four give 15.
                if ("Solvent" == iter.Name)
                    this.solvent = (int)iter.Value;
            } // while
        } // TraceSourceDeclarationPumpSolvent


        /// <summary>
        /// Сериализатор класса
        /// </summary>
        [SecurityPermissionAttribute(SecurityAction.Demand, SerializationFormatter = true)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // check arguments
            if (info == null)
                throw new ArgumentNullException("info");

            // Both this class and the base write into the same info, so the entry names across the
            // hierarchy must not repeat, or AddValue throws.
            info.AddValue("Solvent", solvent);
            base.GetObjectData(info, context);
        } // GetObjectData

        public TraceSourceDeclarationPumpSolvent()
        { }

        /// <summary>
        /// Конструктор установки всех атрибутов объекта
        /// </summary>
        public TraceSourceDeclarationPumpSolvent(
            string description,
            string instrument,
            string instrumentId,
            int type,
            int unit,
            double timeOffset,
            int suggestedTraceColorRGB,
            int pump,
            int solvent)
            : base(description, instrument, instrumentId, type, unit, timeOffset, suggestedTraceColorRGB, pump)
        {
            // No range check is made; zero, which the property comment treats as a faulty header,
            // is stored as well.
            this.solvent = solvent;
        } // TraceSourceDeclarationPumpSolvent

        /// <summary>
        /// Какие насосы активны в этом эксперименте.
        /// Из возможных насосов: A = 1, B = 2, C = 4, D = 8,
        /// можно составлять набор, сложением этих возможных значений.
        /// Таким образом, если активны насосы С и D, то значение этого свойства 12.
        /// Если активны АВСD, то 15 и т.д. Если 0, то это значит,
        /// что есть какая-то проблема при формирование заголовка и придется переписать
        /// файл, посчитав корректные значения активности насосов.
        /// </summary>
        public int Solvent
        {
            get { return solvent; }
            set { this.solvent = value; }
        }
    } // TraceSourceDeclarationPumpSolvent
} // BellaVia.Data.Transfer.ObjectModel
