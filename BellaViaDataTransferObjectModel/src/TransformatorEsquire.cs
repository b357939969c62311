using System;
using System.Runtime.Serialization;
using System.Runtime.InteropServices;
using System.Security.Permissions;

namespace BellaVia.Data.Transfer.ObjectModel
{
    /// <summary>
    /// Класс для представления информации о преобразователе всех типов квадруполей (не FTMS).
    /// </summary>
    [Guid("97534B5B-6DF8-4889-978A-3B15CEABAF3B")]
    [Serializable]
    public class TransformatorEsquire : TransformatorSimple, ISerializable
    {
        /// <summary> GUID класса. </summary>
        private static readonly Guid s_TypeGuid = new Guid("97534B5B-6DF8-4889-978A-3B15CEABAF3B");

        /// <summary> Raw mass from the specter (mass in terms of measurement unit). </summary>
        private double beginRawMass;
        /// <summary> Relation between sizes of raw mass and mass. Measurement unit / mass. </summary>
        private double measPerMass;

        public override Guid TypeGuid
        {
            get { return s_TypeGuid; }
        }

        /// <summary> Конструктор десериализации </summary>
        public TransformatorEsquire(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // check arguments
            if (info == null)
                throw new ArgumentNullException("info");

            // The base constructor reads the calibration mode; here only the two mass entries are
            // taken, and an absent entry stays 0.
            SerializationInfoEnumerator iter = info.GetEnumerator();
            while (iter.MoveNext())
            {
                if ("BeginRawMass" == iter.Name)
                    this.beginRawMass = (double)iter.Value;
                else if ("MeasPerMass" == iter.Name)
                    this.measPerMass = (double)iter.Value;
            } // while
        } // TransformatorEsquire

        /// <summary>
        /// Сериализатор класса
        /// </summary>
        [SecurityPermissionAttribute(SecurityAction.Demand, SerializationFormatter = true)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // check arguments
            if (info == null)
                throw new ArgumentNullException("info");

            // Entry names here must not repeat names written by a base class, because AddValue
            // throws on a duplicate name in one info.
            info.AddValue("BeginRawMass", beginRawMass);
            info.AddValue("MeasPerMass", measPerMass);
            base.GetObjectData(info, context);
        } // GetObjectData

        public TransformatorEsquire()
        { }

        /// <summary>
        /// calibMode goes to the base; the mass origin and the measurement-per-mass ratio are
        /// stored without checks, so a zero ratio is accepted.
        /// </summary>
        public TransformatorEsquire(
            int calibMode,
            double beginRawMass,
            double measPerMass)
            : base(calibMode)
        {
            this.beginRawMass = beginRawMass;
            this.measPerMass = measPerMass;
        } // TransformatorEsquire

        public double BeginRawMass
        {
            get { return beginRawMass; }
            set { this.beginRawMass = value; }
        } // BeginRawMass

        public double MeasPerMass
        {
            get { return measPerMass; }
            set { this.measPerMass = value; }
        } // MeasPerMass

    } // TransformatorEsquire
} // BellaVia.Data.Transfer.ObjectModel
