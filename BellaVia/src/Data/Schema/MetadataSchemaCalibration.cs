using System;
using System.Collections.Generic;
using BellaVia.Data.Access.StorageManagement;
using Common.Logging;

namespace BellaVia.Data.Schema
{
    /// <summary>
    /// Schema for calibration data
    /// </summary>
    public class MetadataSchemaCalibration : IMetadataSchemaCalibration, ISchemaValidatorFactory
    {
        #region Construction
        /// <summary>
        /// Registers or looks up the identifiers of the schema.
        /// </summary>
        public MetadataSchemaCalibration(IMetadataIdProvider idProvider, RegistrationMode regMode)
        {
            // Register mode creates or fetches every key, so all Has* flags become true.
            if (regMode == RegistrationMode.RegisterOnDemand)
            {
                m_SchemaGuidIdInternal = idProvider.RegisterString(
                    SchemaConstants.SchemaPermanentName, SchemaConstants.SchemaDisplayName);
                m_HasSchemaGuidInternal = true;

                // Registering the same permanent name from several schemas relies on the provider
                // returning one id for one name.
                m_DateTimeId = idProvider.RegisterString(
                "pDateTime", "date and time");
                m_HasDateTime = true;

                m_OperatorId = idProvider.RegisterString(
                    "pOperator", "Operator name");
                m_HasOperator = true;

                m_RootSpectrumIdId = idProvider.RegisterString(
                    "pRootSpecId",
                    "guid of root (raw) spectrum the calibration corresponds to");
                m_HasRootSpectrumId = true;

                m_CalibDateTimeId = idProvider.RegisterString(
                    "pCLDate",
                    "date and time of calibration");
                m_HasCalibDateTime = true;

                m_CalibUseCaseId = idProvider.RegisterString(
                    "pWorkflow",
                    "used calibration workflow");
                m_HasCalibUseCase = true;

                m_CalibResultId = idProvider.RegisterString(
                    "pResult",
                    "result of calibration");
                m_HasCalibResult = true;
            }
            else
            {
                // check registration of the schema identifier
                m_HasSchemaGuidInternal = idProvider.HasMetadataStringId(SchemaConstants.SchemaPermanentName);
                // Lookup mode checks each key on its own; any subset may be missing, and each
                // missing id stays 0.
                if (m_HasSchemaGuidInternal)
                {
                    m_SchemaGuidIdInternal = idProvider.GetMetadataStringId(SchemaConstants.SchemaPermanentName);
                }

                // check registration of the date and time identifier
                m_HasDateTime = idProvider.HasMetadataStringId("pDateTime");
                if (m_HasDateTime)
                {
                    m_DateTimeId = idProvider.GetMetadataStringId("pDateTime");
                }

                // check registration of the operator identifier
                m_HasOperator = idProvider.HasMetadataStringId("pOperator");
                if (m_HasOperator)
                {
                    m_OperatorId =
                        idProvider.GetMetadataStringId("pOperator");
                }

                // check registration of the root spectrum identifier
                m_HasRootSpectrumId = idProvider.HasMetadataStringId("pRootSpecId");
                if (m_HasRootSpectrumId)
                {
                    m_RootSpectrumIdId =
                        idProvider.GetMetadataStringId("pRootSpecId");
                }

                // check registration of the calibration date identifier
                m_HasCalibDateTime = idProvider.HasMetadataStringId("pCLDate");
                if (m_HasCalibDateTime)
                {
                    m_CalibDateTimeId =
                        idProvider.GetMetadataStringId("pCLDate");
                }

                // check registration of the calibration workflow identifier
                m_HasCalibUseCase = idProvider.HasMetadataStringId("pWorkflow");
                if (m_HasCalibUseCase)
                {
                    m_CalibUseCaseId =
                        idProvider.GetMetadataStringId("pWorkflow");
                }

                // check registration of the calibration result identifier
                m_HasCalibResult = idProvider.HasMetadataStringId("pResult");
                if (m_HasCalibResult)
                {
                    m_CalibResultId =
                        idProvider.GetMetadataStringId("pResult");
                }
            }
        }
        #endregion

        #region IMetadataSchemaCalibration Members
        /// <summary>
        /// Determines whether the specified metadata has schema.
        /// </summary>
        /// <param name="metadata">The metadata.</param>
        /// <returns>
        /// 	<c>true</c> if the specified metadata has schema; otherwise, <c>false</c>.
        /// </returns>
        public bool HasSchema(IMetadata metadata)
        {
            bool bHasSchema = false;
            if (m_HasSchemaGuidInternal)
            {
                if (metadata.StringEntries.ContainsKey(m_SchemaGuidIdInternal))
                {
                    string schemaGuid = metadata.StringEntries[m_SchemaGuidIdInternal];
                    // Exact ordinal comparison against the stored tag text.
                    bHasSchema = (g_SchemaGuid == schemaGuid);
                }
            }
            return bHasSchema;
        }

        /// <summary>
        /// Sets the schema.
        /// </summary>
        /// <param name="metadata">The metadata.</param>
        /// <returns></returns>
        public bool SetSchema(IMetadata metadata)
        {
            bool bHasSchema = false;
            if (m_HasSchemaGuidInternal)
            {
                // An existing tag is left in place, even one from another schema; the call then
                // returns false.
                if (metadata.StringEntries.ContainsKey(m_SchemaGuidIdInternal))
                {
                    bHasSchema = HasSchema(metadata);
                }
                else
                {
                    // Only the tag is added; the calibration properties are not written here.
                    metadata.Add(m_SchemaGuidIdInternal, g_SchemaGuid);
                    bHasSchema = true;
                }
            }
            return bHasSchema;
        }

        /// <summary>
        /// Gets the date and time id.
        /// </summary>
        /// <value>The date and time id.</value>
        public Int64 DateTime
        {
            // Returns 0 when HasDateTime is false; check the flag before using the id.
            get { return m_DateTimeId; }
        }

        /// <summary>
        /// Gets a value indicating whether this instance has date and time.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance has date and time; otherwise, <c>false</c>.
        /// </value>
        public bool HasDateTime
        {
            get { return m_HasDateTime; }
        }

        /// <summary>
        /// Gets the operator id.
        /// </summary>
        /// <value>The operator id.</value>
        public Int64 Operator
        {
            get { return m_OperatorId; }
        }

        /// <summary>
        /// Gets a value indicating whether this instance has operator id.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance has operator id; otherwise, <c>false</c>.
        /// </value>
        public bool HasOperator
        {
            get { return m_HasOperator; }
        }

        /// <summary>
        /// Gets the root spectrum id.
        /// </summary>
        /// <value>The root spectrum id.</value>
        public Int64 RootSpectrumId
        {
            get { return m_RootSpectrumIdId; }
        }


        /// <summary>
        /// Gets a value indicating whether this instance has root spectrum id.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance has root spectrum id; otherwise, <c>false</c>.
        /// </value>
        public bool HasRootSpectrumId
        {
            get { return m_HasRootSpectrumId; }
        }

        /// <summary>
        /// Gets the calibration date and time id.
        /// </summary>
        /// <value>The calibration date and time id.</value>
        public Int64 CalibDateTime
        {
            get { return m_CalibDateTimeId; }
        }

        /// <summary>
        /// Gets a value indicating whether this instance has calibration date and time.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance has calibration date and time; otherwise, <c>false</c>.
        /// </value>
        public bool HasCalibDateTime
        {
            get { return m_HasCalibDateTime; }
        }

        /// <summary>
        /// Gets the calibration workflow id.
        /// </summary>
        /// <value>The calibration workflow id.</value>
        public Int64 CalibUseCase
        {
            get { return m_CalibUseCaseId; }
        }

        /// <summary>
        /// Gets a value indicating whether this instance has calibration workflow.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance has calibration workflow; otherwise, <c>false</c>.
        /// </value>
        public bool HasCalibUseCase
        {
            get { return m_HasCalibUseCase; }
        }

        /// <summary>
        /// Gets the calibration result id.
        /// </summary>
        /// <value>The calibration result id.</value>
        public Int64 CalibResult
        {
            get { return m_CalibResultId; }
        }

        /// <summary>
        /// Gets a value indicating whether this instance has calibration result.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance has calibration result; otherwise, <c>false</c>.
        /// </value>
        public bool HasCalibResult
        {
            get { return m_HasCalibResult; }
        }

        /// <summary>
        /// Gets the schema GUID.
        /// </summary>
        /// <value>The schema GUID.</value>
        public Guid SchemaGuid
        {
            get { return new Guid(g_SchemaGuid); }
        }
        
        /// <summary>
        /// Gets the description.
        /// </summary>
        /// <value>The description.</value>
        public string Description
        {
            get { return g_SchemaDescription; }
        }

        /// <summary>
        /// Creates schema validator for this schema name space
        /// </summary>
        /// <returns></returns>
        public ISchemaValidator Create()
        {
            Dictionary<long, bool> allowedSampleProperties =
                new Dictionary<long, bool>();

            Dictionary<long, bool> requiredDataProperties =
                new Dictionary<long, bool>();

            // Dictionary.Add throws if two ids are equal. In lookup mode every missing key leaves
            // its id at 0, so only ids whose Has* flag is true are added.
            if (m_HasDateTime) requiredDataProperties.Add(m_DateTimeId, true);
            if (m_HasOperator) requiredDataProperties.Add(m_OperatorId, true);
            if (m_HasRootSpectrumId) requiredDataProperties.Add(m_RootSpectrumIdId, true);
            if (m_HasCalibDateTime) requiredDataProperties.Add(m_CalibDateTimeId, true);
            if (m_HasCalibUseCase) requiredDataProperties.Add(m_CalibUseCaseId, true);
            if (m_HasCalibResult) requiredDataProperties.Add(m_CalibResultId, true);

            Dictionary<long, bool> allowedDataProperties =
                new Dictionary<long, bool>();

            Dictionary<long, bool> allowedSourceProperties =
                new Dictionary<long, bool>();

            // Up to six required data properties and no allowed ones; the sample and source sets stay
            // empty.
            return new MetadataValidatorCalibration(
                allowedSampleProperties, requiredDataProperties, allowedDataProperties, allowedSourceProperties);
        }
        #endregion
        #region Data
        readonly Int64 m_SchemaGuidIdInternal;
        readonly bool m_HasSchemaGuidInternal;

        readonly Int64 m_DateTimeId;
        /// <summary>
        /// Explicit false matches the default; both constructor branches assign the flag anyway.
        /// </summary>
        readonly bool m_HasDateTime = false;

        readonly Int64 m_OperatorId;
        readonly bool m_HasOperator = false;

        readonly Int64 m_RootSpectrumIdId;
        readonly bool m_HasRootSpectrumId = false;

        readonly Int64 m_CalibDateTimeId;
        readonly bool m_HasCalibDateTime = false;

        readonly Int64 m_CalibUseCaseId;
        readonly bool m_HasCalibUseCase = false;

        readonly Int64 m_CalibResultId;
        readonly bool m_HasCalibResult = false; 
        #endregion

        /// <summary>
        /// Metadata description of the schema
        /// </summary>
        private static string g_SchemaDescription = "Calibration meta data";
        /// <summary>
        /// Must match the GUID registered for this schema in SchemaFactory.
        /// </summary>
        private static string g_SchemaGuid = "C7CFE237-2AB2-4DFF-A2CC-1C34F0360E1A";
    }
    /// <summary>
    /// Registered in SchemaFactory's static table; builds a fresh schema object on every call.
    /// </summary>
    internal class MetadataSchemaCalibrationFactory : IMetadataSchemaFactory
    {
        public ISchemaBase Create(IMetadataIdProvider idProvider, RegistrationMode regMode)
        {
            return new MetadataSchemaCalibration(idProvider, regMode);
        }
    }
}
