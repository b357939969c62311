/*
 * Extends TransformatorEsquire with two double coefficients, C0 and C1, and keeps them in the same
 * serialization stream as its base classes. On reading, the base constructors consume their
 * entries first, and this class then scans the info for C0 and C1. On writing, it adds its two
 * entries before handing on to TransformatorEsquire.GetObjectData, so one SerializationInfo holds
 * the values of the whole chain.
 */
using System;
using System.Runtime.Serialization;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using BellaVia.Data.Transfer.ObjectModel;

namespace BellaVia.Data.Transfer.ObjectModel
{
    /// <summary>
    /// Transformator type = TYPE_ESQIURE_LINEAR (Линейный преобразователь всех типов квадруполей (не FTMS)).
    /// </summary>
    [Guid("EE31E92A-2B24-4582-A60B-0329F73CF91C")]
    [Serializable]
    public class TransformatorEsquireLinear : TransformatorEsquire, ISerializable
    {
        /// <summary> GUID класса. </summary>
        private static readonly Guid s_TypeGuid = new Guid("EE31E92A-2B24-4582-A60B-0329F73CF91C");

        /// <summary>
        /// Both coefficients default to 0.0 when an object is made empty or when the stream lacks
        /// their entries.
        /// </summary>
        private double c0;
        private double c1;

        public override Guid TypeGuid
        {
            get { return s_TypeGuid; }
        }

        /// <summary> Конструктор десериализации </summary>
        public TransformatorEsquireLinear(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // check arguments
            if (info == null)
                throw new ArgumentNullException("info");

            SerializationInfoEnumerator iter = info.GetEnumerator();
            // The enumerator walks every entry in info, base-class entries included; names other
            // than C0 and C1 are passed over, and a value not boxed as double throws
            // InvalidCastException on unboxing.
            while (iter.MoveNext())
            {
                if ("C0" == iter.Name)
                    this.c0 = (double)iter.Value;
                else if ("C1" == iter.Name)
                    this.c1 = (double)iter.Value;
            } // while
        } // TransformatorEsquireLinear

        /// <summary>
        /// Сериализатор класса
        /// </summary>
        [SecurityPermissionAttribute(SecurityAction.Demand, SerializationFormatter = true)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // check arguments
            if (info == null)
                throw new ArgumentNullException("info");

            info.AddValue("C0", c0);
            info.AddValue("C1", c1);
            // SerializationInfo.AddValue throws on a repeated name, so C0 and C1 must stay
            // distinct from every name the base classes add.
            base.GetObjectData(info, context);
        } // GetObjectData

        public TransformatorEsquireLinear()
        { }

        public TransformatorEsquireLinear(
            int calibMode,
            double beginRawMass,
            double measPerMass,
            double c0,
            double c1)
            : base(calibMode, beginRawMass, measPerMass)
        {
            this.c0 = c0;
            this.c1 = c1;
        } // TransformatorEsquireLinear

        public double C0
        {
            get { return c0; }
            set { this.c0 = value; }
        } // C0

        public double C1
        {
            get { return c1; }
            set { this.c1 = value; }
        } // C1
    } // TransformatorEsquireLinear
} // BellaVia.Data.Transfer.ObjectModel
