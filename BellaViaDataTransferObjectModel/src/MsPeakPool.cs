/*
 * Holds a pool of MS peaks as a DtoBase: an array of MsPeakBase peak data and an array of
 * MsPeakTagBase tags. The two arrays serialize under the names PeakData and PeakTags. The
 * deserialization constructor restores whichever of these it finds, and a missing name leaves its
 * array null. Both arrays are shared by reference with callers.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace BellaVia.Data.Transfer.ObjectModel
{
    [Serializable]
    [Guid("D4C38D2A-88E2-4af4-9BD3-4E5AB3651C20")]
    public class MsPeakPool : DtoBase, ISerializable
    {
        /// <summary>
        /// Must stay equal to the Guid attribute on the class; TypeGuid returns it.
        /// </summary>
        private static readonly Guid s_TypeGuid = new Guid("D4C38D2A-88E2-4af4-9BD3-4E5AB3651C20");
        public override Guid TypeGuid
        {
            get
            {
                return s_TypeGuid;
            }
        }

        #region ISerializable implementation

        public MsPeakPool(SerializationInfo info, StreamingContext context)
        {
            if (info == null) throw new ArgumentNullException("info");

            SerializationInfoEnumerator enumerator;
            enumerator = info.GetEnumerator();

            while (enumerator.MoveNext())
            {
                if ("PeakData" == enumerator.Name)
                {
                    // Array covariance lets an array whose element type derives from MsPeakBase
                    // pass this cast; an array of an unrelated element type throws
                    // InvalidCastException.
                    peakData = (MsPeakBase[])enumerator.Value;
                }
                else if ("PeakTags" == enumerator.Name)
                {
                    peakTags = (MsPeakTagBase[])enumerator.Value;
                }
            }
        }

        #region ISerializable Members

        [SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            if (info == null) throw new ArgumentNullException("info");
            // Each element is serialized by the formatter as its own object, so subclasses of
            // MsPeakBase and MsPeakTagBase must be serializable too.
            info.AddValue("PeakData", peakData);
            info.AddValue("PeakTags", peakTags);
        }

        #endregion ISerializable Members

        #endregion ISerializable implementation

        public MsPeakPool()
        {
        }

        /// <summary>
        /// Takes both arrays by reference; nothing checks that tags correspond to peaks.
        /// </summary>
        public MsPeakPool(
            MsPeakBase[] peakData,
            MsPeakTagBase[] peakTags
        )
        {
            this.peakData = peakData;
            this.peakTags = peakTags;
        }

        private MsPeakBase[] peakData;
        public MsPeakBase[] PeakData
        {
            get { return peakData; }
            set { peakData = value; }
        }

        private MsPeakTagBase[] peakTags;
        public MsPeakTagBase[] PeakTags
        {
            get { return peakTags; }
            set { peakTags = value; }
        }
    }
}
