/*
 * Carries a calibration state whose extra data is an array of CalibrationPointInformation items
 * and an array of parent masses, on top of the fields kept by the shared calibration base class.
 * GetObjectData writes the two arrays under the keys calibrationData and parentMasses before
 * handing info to the base. The serialization constructor reads them back by those names after the
 * base constructor has run. The value constructors follow the same pattern as the common
 * calibration state and differ only in these two arrays.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace BellaVia.Data.Transfer.ObjectModel
{
    [GuidAttribute("67D03365-1402-49a2-8F5F-3D3C49A967A1")]
    [Serializable()]
    public class CalibrationStateLift
        : CalibrationStateCommonBase, ISerializable
    {

        #region Ctor
        /// <summary>
        /// Matches the lower-camel-case keys calibrationData and parentMasses with case-sensitive
        /// string equality, so entries stored under differently cased names are ignored and the
        /// fields stay null. The CalibrationPointInformation array is cast back as a whole, and
        /// each of its elements must itself be serializable by the formatter in use.
        /// </summary>
        public CalibrationStateLift(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            if (info == null)
            {
                throw new ArgumentNullException("info");
            }
            foreach (SerializationEntry entry in info)
            {
                if ("calibrationData" == entry.Name)
                {
                    this.calibrationData=(CalibrationPointInformation[])entry.Value;
                    continue;
                }
                if ("parentMasses" == entry.Name)
                {
                    this.parentMasses=(double[])entry.Value;
                    continue;
                }
            }
        }

        /// <summary>
        /// Writes both arrays and then lets the base add its part. No key may repeat across the two
        /// levels, since AddValue rejects a name already present.
        /// </summary>
        [SecurityPermissionAttribute(System.Security.Permissions.SecurityAction.Demand, SerializationFormatter=true)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            if (info == null)
            {
                throw new ArgumentNullException("info");
            }
            info.AddValue("calibrationData", this.calibrationData);
            info.AddValue("parentMasses", this.parentMasses);
            base.GetObjectData(info, context);
        }
        /// <summary>
        /// Leaves both arrays null until set through the properties.
        /// </summary>
        public CalibrationStateLift()
            :
        base()
        {
        }

        /// <summary>
        /// Forwards the shared calibration details to the base and keeps the two array references
        /// as given, without copying them or checking their lengths.
        /// </summary>
        public CalibrationStateLift(TransformatorBase transformator, System.String calibrationDate, System.String user, System.String comment, System.Int32 calibrationAlgorithmId, System.Int32 calibrationModeId, System.String sourceSpectrumDescription, System.String referenceMassListName, System.String programName, System.String programVersion, System.String calibrationResult, TransformatorBase previousTransformator, CalibrationPointInformation[] calibrationData, System.Double[] parentMasses)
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

            this.calibrationData = calibrationData;
            this.parentMasses = parentMasses;
        }

        /// <summary>
        /// Adds the quality values, coverage, spectrum ids and nullable acquisition values to the
        /// base call. The two arrays are stored the same way as in the shorter constructor.
        /// </summary>
        public CalibrationStateLift(TransformatorBase transformator, System.String calibrationDate, System.String user, System.String comment, System.Int32 calibrationAlgorithmId, System.Int32 calibrationModeId, System.String sourceSpectrumDescription, System.String referenceMassListName, Nullable<System.Double> qualityValueBeforeReCalibration, Nullable<System.Double> qualityValueAfterReCalibration, Nullable<System.Double> coverage, System.String programName, System.String programVersion, System.String calibrationResult, System.Guid sourceSpectrumId, System.Guid rootSpectrumId, Nullable<System.Int32> polarity, Nullable<System.Int32> msScanMode, Nullable<System.Int32> msAcquisitionMode, Nullable<System.Int32> msLevel, TransformatorBase previousTransformator, CalibrationPointInformation[] calibrationData, System.Double[] parentMasses)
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

            this.calibrationData = calibrationData;
            this.parentMasses = parentMasses;
        }


        #endregion
        #region Properties
        /// <summary>
        /// Hands out the stored array itself, so element changes a caller makes alter this object.
        /// </summary>
        public CalibrationPointInformation[] CalibrationData
        {
            get
            {
                return this.calibrationData;
            }
            set
            {
                this.calibrationData = value;
            }
        }
        public System.Double[] ParentMasses
        {
            get
            {
                return this.parentMasses;
            }
            set
            {
                this.parentMasses = value;
            }
        }
        #endregion
        #region Fields
    private CalibrationPointInformation[] calibrationData;
    private System.Double[] parentMasses;
        #endregion
        /// <summary>
        /// Same GUID literal as the GuidAttribute on the class; keep the two equal when editing
        /// either.
        /// </summary>
        public override Guid TypeGuid
        {
            get { return s_TypeGuid; }
        }
        private static readonly System.Guid s_TypeGuid = new Guid("67D03365-1402-49a2-8F5F-3D3C49A967A1");
    }
}
