/*
 * Holds the settings shared by TransformatorLIFT1 and TransformatorLIFT2: a measured parent mass,
 * two time values, an argument range, a flag for index bounds and a nested TransformatorTOF. It
 * sits in the middle of each serialization chain: subclasses call its GetObjectData after adding
 * their own keys, and it adds seven keys before passing on to TransformatorBase; on reading, its
 * serialization constructor runs after TransformatorBase's and before the subclass's. The class is
 * not abstract and has its own TypeGuid, which each subclass overrides with its own.
 */
using System;
using System.Security.Permissions;
using System.Runtime.Serialization;
using System.Runtime.InteropServices;

namespace BellaVia.Data.Transfer.ObjectModel
{
    [Serializable, Guid("091E3E7D-AFA3-4566-B5F7-B990A576F76F")]
    public class TransformatorLIFTBase : TransformatorBase, ISerializable
    {
        private double parentMassMeas;
        private double timeLift;
        private double timeCorr;
        private double minArg;
        private double maxArg;
        private bool ignoreIndexBounds;
        /// <summary>
        /// Typed as TransformatorTOF, unlike the TransformatorBase reference in TransformatorHPC,
        /// so only a TransformatorTOF or a subclass of it can be stored or read back here.
        /// </summary>
        private TransformatorTOF internalTransformer;

        private static readonly Guid s_TypeGuid =
            new Guid("091E3E7D-AFA3-4566-B5F7-B990A576F76F");

        public override Guid TypeGuid
        {
            get { return s_TypeGuid; }
        }

        public TransformatorLIFTBase(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            if (info == null)
                throw new ArgumentNullException("info");
            
            SerializationInfoEnumerator e = info.GetEnumerator();
            while (e.MoveNext())
            {
                // A stored "internalTransformer" that is not a TransformatorTOF makes the cast
                // throw InvalidCastException, and "ignoreIndexBounds" must be a boxed bool. Keys
                // of TransformatorBase and of subclasses are skipped, and absent keys leave fields
                // at 0, false or null.
                if ("internalTransformer" == e.Name)
                    this.internalTransformer = (TransformatorTOF) e.Value;
                else if ("parentMassMeas" == e.Name)
                    this.parentMassMeas = (double) e.Value;
                else if ("timeLift" == e.Name)
                    this.timeLift = (double) e.Value;
                else if ("timeCorr" == e.Name)
                    this.timeCorr = (double) e.Value;
                else if ("minArg" == e.Name)
                    this.minArg = (double) e.Value;
                else if ("maxArg" == e.Name)
                    this.maxArg = (double) e.Value;
                else if ("ignoreIndexBounds" == e.Name)
                    this.ignoreIndexBounds = (bool) e.Value;
            }
        }

        [SecurityPermissionAttribute(SecurityAction.Demand, SerializationFormatter = true)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            if (info == null)
                throw new ArgumentNullException("info");
            // These seven names are also off-limits to subclasses, because AddValue throws
            // SerializationException on a repeated name within one SerializationInfo.
            info.AddValue("internalTransformer", this.internalTransformer);
            info.AddValue("parentMassMeas", this.parentMassMeas);
            info.AddValue("timeLift", this.timeLift);
            info.AddValue("timeCorr", this.timeCorr);
            info.AddValue("minArg", this.minArg);
            info.AddValue("maxArg", this.maxArg);
            info.AddValue("ignoreIndexBounds", this.ignoreIndexBounds);
            base.GetObjectData(info, context);
        }

        public TransformatorLIFTBase() : base() { }

        /// <summary>
        /// Runs the parameterless TransformatorBase constructor implicitly; the values are stored
        /// as given with no range checks, and internalTransformer is kept by reference.
        /// </summary>
        public TransformatorLIFTBase(double parentMassMeas, double timeLift, double timeCorr, double minArg, double maxArg, bool ignoreIndexBounds, TransformatorTOF internalTransformer)
        {
            this.parentMassMeas = parentMassMeas;
            this.timeLift = timeLift;
            this.timeCorr = timeCorr;
            this.minArg = minArg;
            this.maxArg = maxArg;
            this.ignoreIndexBounds = ignoreIndexBounds;
            this.internalTransformer = internalTransformer;
        }

        public double ParentMassMeas
        {
            set { this.parentMassMeas = value; }
            get { return this.parentMassMeas; }
        }

        public double TimeLift
        {
            set { this.timeLift = value; }
            get { return this.timeLift; }
        }

        public double TimeCorr
        {
            set { this.timeCorr = value; }
            get { return this.timeCorr; }
        }

        public double MinArg
        {
            set { this.minArg = value; }
            get { return this.minArg; }
        }

        public double MaxArg
        {
            set { this.maxArg = value; }
            get { return this.maxArg; }
        }

        public bool IgnoreIndexBounds
        {
            set { this.ignoreIndexBounds = value; }
            get { return this.ignoreIndexBounds; }
        }

        public TransformatorTOF InternalTransformer
        {
            set { this.internalTransformer = value; }
            get { return this.internalTransformer; }
        }
    }
}
