/*
 * Carries a calibration-state record plus seven arrays: reference peak masses, raw measured
 * values, intensities, reference peak names, and three mass columns. It moves them through .NET
 * runtime serialization. The base class holds the shared calibration fields. This class adds the
 * arrays, writing them under fixed key names in GetObjectData and reading them back by the same
 * names in the serialization constructor. The value constructors pass everything except the arrays
 * to a matching base constructor and then store the array references. TypeGuid exposes the same
 * GUID as the class attribute.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace BellaVia.Data.Transfer.ObjectModel
{
    [GuidAttribute("39190626-FF13-4a96-B378-3437E6B648C3")]
    [Serializable()]
    public class CalibrationStateCommon
        : CalibrationStateCommonBase, ISerializable
    {

        #region Ctor
        /// <summary>
        /// Deserialization constructor: the base constructor reads from info first, then this loop
        /// picks out the seven array entries by exact, case-sensitive name and casts each to its
        /// array type. An entry under any other name is skipped, and an absent key leaves its field
        /// null. For example, info holding only Intensities and MassesError sets those two fields
        /// and leaves the other five null. A stored value of another type makes the cast throw
        /// InvalidCastException.
        /// </summary>
        public CalibrationStateCommon(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            if (info == null)
            {
                throw new ArgumentNullException("info");
            }
            // The order of entries does not matter, since each entry is matched by name and
            // continue moves on after its first match.
            foreach (SerializationEntry entry in info)
            {
                if ("ReferencePeakMasses" == entry.Name)
                {
                    this.referencePeakMasses=(double[])entry.Value;
                    continue;
                }
                if ("RawValuesMeasured" == entry.Name)
                {
                    this.rawValuesMeasured=(double[])entry.Value;
                    continue;
                }
                if ("Intensities" == entry.Name)
                {
                    this.intensities=(double[])entry.Value;
                    continue;
                }
                if ("NameOfReferencePeaks" == entry.Name)
                {
                    this.nameOfReferencePeaks=(string[])entry.Value;
                    continue;
                }
                if ("MassesOldTransformator" == entry.Name)
                {
                    this.massesOldTransformator=(double[])entry.Value;
                    continue;
                }
                if ("MassesNewCalibrator" == entry.Name)
                {
                    this.massesNewCalibrator=(double[])entry.Value;
                    continue;
                }
                if ("MassesError" == entry.Name)
                {
                    this.massesError=(double[])entry.Value;
                    continue;
                }
            }
        }

        /// <summary>
        /// Writes the seven arrays under the same keys the serialization constructor looks for, so
        /// a key renamed here must be renamed there too, or the field silently comes back null. The
        /// attribute demands serialization-formatter permission from callers under code access
        /// security.
        /// </summary>
        [SecurityPermissionAttribute(System.Security.Permissions.SecurityAction.Demand, SerializationFormatter=true)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            if (info == null)
            {
                throw new ArgumentNullException("info");
            }
            // A null field is written as a null entry and read back as null through the array
            // cast.
            info.AddValue("ReferencePeakMasses", this.referencePeakMasses);
            info.AddValue("RawValuesMeasured", this.rawValuesMeasured);
            info.AddValue("Intensities", this.intensities);
            info.AddValue("NameOfReferencePeaks", this.nameOfReferencePeaks);
            info.AddValue("MassesOldTransformator", this.massesOldTransformator);
            info.AddValue("MassesNewCalibrator", this.massesNewCalibrator);
            info.AddValue("MassesError", this.massesError);
            // The base adds its part to the same info. Keys must be distinct across both levels,
            // because AddValue throws SerializationException on a name already added.
            base.GetObjectData(info, context);
        }
        /// <summary>
        /// Leaves all seven arrays null until they are set through the properties.
        /// </summary>
        public CalibrationStateCommon()
            :
        base()
        {
        }

        /// <summary>
        /// Short form: passes the shared calibration details and both transformators to the base,
        /// then stores the seven arrays. The references are kept as passed, not copied, so later
        /// changes to a caller's array show through this object. The class never compares the
        /// lengths of any of its arrays.
        /// </summary>
        public CalibrationStateCommon(TransformatorBase transformator, System.String calibrationDate, System.String user, System.String comment, System.Int32 calibrationAlgorithmId, System.Int32 calibrationModeId, System.String sourceSpectrumDescription, System.String referenceMassListName, System.String programName, System.String programVersion, System.String calibrationResult, TransformatorBase previousTransformator, System.Double[] referencePeakMasses, System.Double[] rawValuesMeasured, System.Double[] intensities, System.String[] nameOfReferencePeaks, System.Double[] massesOldTransformator, System.Double[] massesNewCalibrator, System.Double[] massesError)
             : base(transformator,
            calibrationDate,
            user,
            comment,
            calibrationAlgorithmId,
            calibrationModeId,
            sourceSpectrumDescription,
            referenceMassListName,
            programName,
            programVersion,
            calibrationResult,
            previousTransformator)
        {

            this.referencePeakMasses = referencePeakMasses;
            this.rawValuesMeasured = rawValuesMeasured;
            this.intensities = intensities;
            this.nameOfReferencePeaks = nameOfReferencePeaks;
            this.massesOldTransformator = massesOldTransformator;
            this.massesNewCalibrator = massesNewCalibrator;
            this.massesError = massesError;
        }

        /// <summary>
        /// Long form: also forwards the quality values, coverage, source and root spectrum ids, and
        /// the nullable polarity, scan mode, acquisition mode and MS level to the matching base
        /// constructor. The seven arrays are stored exactly as in the short form.
        /// </summary>
        public CalibrationStateCommon(TransformatorBase transformator, System.String calibrationDate, System.String user, System.String comment, System.Int32 calibrationAlgorithmId, System.Int32 calibrationModeId, System.String sourceSpectrumDescription, System.String referenceMassListName, Nullable<System.Double> qualityValueBeforeReCalibration, Nullable<System.Double> qualityValueAfterReCalibration, Nullable<System.Double> coverage, System.String programName, System.String programVersion, System.String calibrationResult, System.Guid sourceSpectrumId, System.Guid rootSpectrumId, Nullable<System.Int32> polarity, Nullable<System.Int32> msScanMode, Nullable<System.Int32> msAcquisitionMode, Nullable<System.Int32> msLevel, TransformatorBase previousTransformator, System.Double[] referencePeakMasses, System.Double[] rawValuesMeasured, System.Double[] intensities, System.String[] nameOfReferencePeaks, System.Double[] massesOldTransformator, System.Double[] massesNewCalibrator, System.Double[] massesError)
             : base(transformator,
            calibrationDate,
            user,
            comment,
            calibrationAlgorithmId,
            calibrationModeId,
            sourceSpectrumDescription,
            referenceMassListName,
            qualityValueBeforeReCalibration,
            qualityValueAfterReCalibration,
            coverage,
            programName,
            programVersion,
            calibrationResult,
            sourceSpectrumId,
            rootSpectrumId,
            polarity,
            msScanMode,
            msAcquisitionMode,
            msLevel,
            previousTransformator)
        {

            this.referencePeakMasses = referencePeakMasses;
            this.rawValuesMeasured = rawValuesMeasured;
            this.intensities = intensities;
            this.nameOfReferencePeaks = nameOfReferencePeaks;
            this.massesOldTransformator = massesOldTransformator;
            this.massesNewCalibrator = massesNewCalibrator;
            this.massesError = massesError;
        }


        #endregion
        #region Properties
        /// <summary>
        /// Each array property returns and replaces the stored reference directly, so a caller that
        /// edits a returned array changes this object's state.
        /// </summary>
        public System.Double[] ReferencePeakMasses
        {
            get
            {
                return this.referencePeakMasses;
            }
            set
            {
                this.referencePeakMasses = value;
            }
        }
        public System.Double[] RawValuesMeasured
        {
            get
            {
                return this.rawValuesMeasured;
            }
            set
            {
                this.rawValuesMeasured = value;
            }
        }
        public System.Double[] Intensities
        {
            get
            {
                return this.intensities;
            }
            set
            {
                this.intensities = value;
            }
        }
        public System.String[] NameOfReferencePeaks
        {
            get
            {
                return this.nameOfReferencePeaks;
            }
            set
            {
                this.nameOfReferencePeaks = value;
            }
        }
        public System.Double[] MassesOldTransformator
        {
            get
            {
                return this.massesOldTransformator;
            }
            set
            {
                this.massesOldTransformator = value;
            }
        }
        public System.Double[] MassesNewCalibrator
        {
            get
            {
                return this.massesNewCalibrator;
            }
            set
            {
                this.massesNewCalibrator = value;
            }
        }
        public System.Double[] MassesError
        {
            get
            {
                return this.massesError;
            }
            set
            {
                this.massesError = value;
            }
        }
        #endregion
        #region Fields
    private System.Double[] referencePeakMasses;
    private System.Double[] rawValuesMeasured;
    private System.Double[] intensities;
    private System.String[] nameOfReferencePeaks;
    private System.Double[] massesOldTransformator;
    private System.Double[] massesNewCalibrator;
    private System.Double[] massesError;
        #endregion
        /// <summary>
        /// Returns the same GUID as the GuidAttribute on the class. The two literals are separate,
        /// so changing one without the other makes them disagree.
        /// </summary>
        public override Guid TypeGuid
        {
            get { return s_TypeGuid; }
        }
        /// <summary>
        /// Built once when the type initializes, so TypeGuid returns the same value on every call
        /// without parsing the string again.
        /// </summary>
        private static readonly System.Guid s_TypeGuid = new Guid("39190626-FF13-4a96-B378-3437E6B648C3");
    }
}
