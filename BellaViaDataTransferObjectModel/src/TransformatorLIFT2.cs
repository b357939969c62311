/*
 * Extends TransformatorLIFTBase with an interpolation mode, a calibration mode, a c0 coefficient
 * array, one global TransformatorPolynomial and an optional array of per-parent
 * TransformatorPolynomial objects. Two value constructors differ only in whether the parent
 * polynomial array is supplied; both pass the first seven arguments to TransformatorLIFTBase.
 * GetObjectData writes five keys and then runs the base chain, and the serialization constructor
 * reads the base chain first and then picks out the same five keys, so the nested polynomials are
 * rebuilt within the same object graph.
 */
using System;
using System.Security.Permissions;
using System.Runtime.Serialization;
using System.Runtime.InteropServices;

namespace BellaVia.Data.Transfer.ObjectModel
{
    [Serializable, Guid("8649F09A-9C10-4a1b-8087-2AFEB8C62EC8")]
    public class TransformatorLIFT2 : TransformatorLIFTBase, ISerializable
    {
        private int interpolationMode;
        private uint calibMode;
        private double[] c0Coeffs;
        private TransformatorPolynomial globalPolynomial;
        /// <summary>
        /// Stays null when the shorter value constructor is used, so code reading ParentPolynomials
        /// must handle a null array.
        /// </summary>
        private TransformatorPolynomial[] parentPolynomials;

        private static readonly Guid s_TypeGuid =
            new Guid("8649F09A-9C10-4a1b-8087-2AFEB8C62EC8");

        public override Guid TypeGuid
        {
            get { return s_TypeGuid; }
        }

        public TransformatorLIFT2(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            if (info == null)
                throw new ArgumentNullException("info");
            
            SerializationInfoEnumerator e = info.GetEnumerator();
            while (e.MoveNext())
            {
                // Unboxing needs the exact stored type: a boxed int 3 under "calibMode" throws
                // InvalidCastException although 3 fits a uint, and a uint under
                // "interpolationMode" fails the same way. Names not listed here are left to the
                // base constructors, and absent keys leave fields at 0 or null.
                if ("parentPolynomials" == e.Name)
                    this.parentPolynomials = (TransformatorPolynomial[]) e.Value;
                else if ("globalPolynomial" == e.Name)
                    this.globalPolynomial = (TransformatorPolynomial) e.Value;
                else if ("interpolationMode" == e.Name)
                    this.interpolationMode = (int) e.Value;
                else if ("calibMode" == e.Name)
                    this.calibMode = (uint) e.Value;
                else if ("c0Coeffs" == e.Name)
                    this.c0Coeffs = (double[]) e.Value;
            }
        }

        [SecurityPermissionAttribute(SecurityAction.Demand, SerializationFormatter = true)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            if (info == null)
                throw new ArgumentNullException("info");
            // A null parentPolynomials is written as a null entry and read back as null, since
            // casting null to an array type succeeds.
            info.AddValue("parentPolynomials", this.parentPolynomials);
            info.AddValue("globalPolynomial", this.globalPolynomial);
            info.AddValue("interpolationMode", this.interpolationMode);
            info.AddValue("calibMode", this.calibMode);
            info.AddValue("c0Coeffs", this.c0Coeffs);
            base.GetObjectData(info, context);
        }

        public TransformatorLIFT2() : base() { }

        /// <summary>
        /// Omits parentPolynomials, leaving that field null; the other array and the polynomial are
        /// stored by reference, not copied.
        /// </summary>
        public TransformatorLIFT2(double parentMassMeas, double timeLift, double timeCorr, double minArg, double maxArg, bool ignoreIndexBounds, TransformatorTOF internalTransformer, int interpolationMode, uint calibMode, double[] c0Coeffs, TransformatorPolynomial globalPolynomial) :
            base(parentMassMeas, timeLift, timeCorr, minArg, maxArg, ignoreIndexBounds, internalTransformer)
        {
            this.interpolationMode = interpolationMode;
            this.calibMode = calibMode;
            this.c0Coeffs = c0Coeffs;
            this.globalPolynomial = globalPolynomial;
        }

        /// <summary>
        /// Same as the constructor above but also stores the given parentPolynomials array by
        /// reference.
        /// </summary>
        public TransformatorLIFT2(double parentMassMeas, double timeLift, double timeCorr, double minArg, double maxArg, bool ignoreIndexBounds, TransformatorTOF internalTransformer, int interpolationMode, uint calibMode, double[] c0Coeffs, TransformatorPolynomial[] parentPolynomials, TransformatorPolynomial globalPolynomial) :
            base(parentMassMeas, timeLift, timeCorr, minArg, maxArg, ignoreIndexBounds, internalTransformer)
        {
            this.interpolationMode = interpolationMode;
            this.calibMode = calibMode;
            this.c0Coeffs = c0Coeffs;
            this.parentPolynomials = parentPolynomials;
            this.globalPolynomial = globalPolynomial;
        }

        public int InterpolationMode
        {
            set { this.interpolationMode = value; }
            get { return this.interpolationMode; }
        }

        public uint CalibMode
        {
            set { this.calibMode = value; }
            get { return this.calibMode; }
        }

        public double[] C0Coeffs
        {
            set { this.c0Coeffs = value; }
            get { return this.c0Coeffs; }
        }

        public TransformatorPolynomial[] ParentPolynomials
        {
            set { this.parentPolynomials = value; }
            get { return this.parentPolynomials; }
        }

        public TransformatorPolynomial GlobalPolynomial
        {
            set { this.globalPolynomial = value; }
            get { return this.globalPolynomial; }
        }
    }
}
