/*
 * Maps 42 named metadata fields, plus one schema marker, to numeric ids obtained from an
 * IMetadataIdProvider. For each field it records whether an id was found. The constructor either
 * registers every field's permanent key and display name, or only looks up keys that already
 * exist, depending on the RegistrationMode. HasSchema and SetSchema use the marker id to read or
 * write a string entry holding a fixed GUID text in an IMetadata object. The long and Has
 * properties expose the resolved ids to callers. Create sorts the resolved ids into int, double,
 * string and blob tables with mandatory flags and hands them to a MetadataValidatorAida, and the
 * internal factory class builds a new schema from a provider and mode on each call.
 */
namespace BellaVia.Data.Schema
{
    using System;
    using System.Collections.Generic;
    using BellaVia.Data.Access.StorageManagement;

    /// <summary>
    /// Holds one id and one found flag per field. Only the constructor assigns these fields, so an
    /// instance keeps the provider's state as it was when the instance was built, and later
    /// registrations through the provider do not change it.
    /// </summary>
    public class MetadataSchemaAida : IMetadataSchemaAida, ISchemaBase, ISchemaValidatorFactory
    {
        /// <summary>
        /// Key of the schema marker entry in metadata. HasSchema and SetSchema use it, and Create
        /// never adds it to any validator table.
        /// </summary>
        private System.Int64 m_SchemaGuidIdInternal;
        /// <summary>
        /// When false, HasSchema always returns false and SetSchema returns false without reading
        /// or writing the metadata.
        /// </summary>
        private bool m_HasSchemaGuidInternal;

        /// <summary>
        /// Each pair below follows one rule: when the flag is false, the id keeps the default value
        /// 0 and Create leaves that field out of its tables.
        /// </summary>
        private System.Int64 m_PolarityId;
        private bool m_HasPolarity;

        /// <summary>
        /// The pairs from here down to m_PeakListParentCharge are the 17 fields that Create places
        /// in the int table.
        /// </summary>
        private System.Int64 m_MsScanModeId;
        private bool m_HasMsScanMode;

        private System.Int64 m_MsAcquisitionModeId;
        private bool m_HasMsAcquisitionMode;

        private System.Int64 m_MsLevelId;
        private bool m_HasMsLevel;

        private System.Int64 m_SpectrumIdId;
        private bool m_HasSpectrumId;

        private System.Int64 m_SegmentIdId;
        private bool m_HasSegmentId;

        private System.Int64 m_TimeStampBaseId;
        private bool m_HasTimeStampBase;

        private System.Int64 m_SystemIdId;
        private bool m_HasSystemId;

        private System.Int64 m_ProcessModeId;
        private bool m_HasProcessMode;

        private System.Int64 m_UserLevelId;
        private bool m_HasUserLevel;

        private System.Int64 m_SourceTypeId;
        private bool m_HasSourceType;

        private System.Int64 m_InstrFamilyId;
        private bool m_HasInstrFamily;

        private System.Int64 m_AutoMSnTreeIdId;
        private bool m_HasAutoMSnTreeId;

        private System.Int64 m_AutoMSnNodeIdId;
        private bool m_HasAutoMSnNodeId;

        private System.Int64 m_AutoMSnParentNodeIdId;
        private bool m_HasAutoMSnParentNodeId;

        private System.Int64 m_PeakListSummedSpectraId;
        private bool m_HasPeakListSummedSpectra;

        private System.Int64 m_PeakListParentChargeId;
        private bool m_HasPeakListParentCharge;

        /// <summary>
        /// The nine pairs from m_RetentionTime to m_ParentMass_2 go to the double table in Create.
        /// The first five are mandatory and the last four are optional.
        /// </summary>
        private System.Int64 m_RetentionTimeId;
        private bool m_HasRetentionTime;

        private System.Int64 m_TicId;
        private bool m_HasTic;

        private System.Int64 m_IntFirstLineId;
        private bool m_HasIntFirstLine;

        private System.Int64 m_IntMaxId;
        private bool m_HasIntMax;

        private System.Int64 m_IntMinId;
        private bool m_HasIntMin;

        private System.Int64 m_HighResMassId;
        private bool m_HasHighResMass;

        private System.Int64 m_MeasurementLowId;
        private bool m_HasMeasurementLow;

        private System.Int64 m_MeasurementUpId;
        private bool m_HasMeasurementUp;

        private System.Int64 m_ParentMass_2Id;
        private bool m_HasParentMass_2;

        /// <summary>
        /// The sixteen pairs from here to the end of the list go to the string table in Create.
        /// </summary>
        private System.Int64 m_SpectrumTypeKeyGuidId;
        private bool m_HasSpectrumTypeKeyGuid;

        private System.Int64 m_AnalysisNameId;
        private bool m_HasAnalysisName;

        private System.Int64 m_DateTimeId;
        private bool m_HasDateTime;

        private System.Int64 m_OperatorId;
        private bool m_HasOperator;

        private System.Int64 m_InstrDescriptionId;
        private bool m_HasInstrDescription;

        private System.Int64 m_InstrProgVersionId;
        private bool m_HasInstrProgVersion;

        private System.Int64 m_InstrSerNumberId;
        private bool m_HasInstrSerNumber;

        private System.Int64 m_AcqProgNameId;
        private bool m_HasAcqProgName;

        private System.Int64 m_AcqProgVersionId;
        private bool m_HasAcqProgVersion;

        private System.Int64 m_AcqMethodId;
        private bool m_HasAcqMethod;

        private System.Int64 m_SampleIdId;
        private bool m_HasSampleId;

        private System.Int64 m_SampleDescId;
        private bool m_HasSampleDesc;

        private System.Int64 m_UserLevelDescId;
        private bool m_HasUserLevelDesc;

        private System.Int64 m_ProcAppDescriptionId;
        private bool m_HasProcAppDescription;

        private System.Int64 m_ProcMethodId;
        private bool m_HasProcMethod;

        /// <summary>
        /// The only string-table field that Create marks as optional.
        /// </summary>
        private System.Int64 m_MSMSParentGuidId;
        private bool m_HasMSMSParentGuid;

        /// <summary>
        /// Text returned by Description.
        /// </summary>
        private static string g_SchemaDescription = "Aida meta data";
        /// <summary>
        /// Fixed GUID text. SetSchema writes it as the marker value, HasSchema compares against it,
        /// and SchemaGuid parses it.
        /// </summary>
        private static string g_SchemaGuid = "1182af04-e6f4-4006-9605-2762abe290fc";

        /// <summary>
        /// Registriert die notwendigen Strings in der DML.
        /// Bei <see cref="BellaVia.Data.Access.StorageManagement.RegistrationMode.RegisterOnDemand"/>
        /// wird der String angelegt, wenn er noch nicht existiert.
        /// Bei <see cref="BellaVia.Data.Access.StorageManagement.RegistrationMode.ReadOnly"/>
        /// wird nur versucht, die Id des Strings zu ermitteln. Falls er noch nicht in der DML
        /// existiert, bleibt das zugehoerige Has-Flag auf false.
        /// </summary>
        /// <param name="idProvider"></param>
        /// <param name="regMode"></param>
        public MetadataSchemaAida(IMetadataIdProvider idProvider, RegistrationMode regMode)
        {
            // Only RegisterOnDemand takes this branch. Every other RegistrationMode value falls
            // through to the else branch, which only looks keys up.
            if (regMode == RegistrationMode.RegisterOnDemand)
            {
                // The marker is registered with the SchemaConstants names, and the else branch
                // looks it up by the same permanent name.
                m_SchemaGuidIdInternal = idProvider.RegisterString(SchemaConstants.SchemaPermanentName, SchemaConstants.SchemaDisplayName);
                // Each flag in this branch is set true without checking the returned id, so after
                // register mode every field counts as present and Create adds all 42.
                m_HasSchemaGuidInternal = true;

                // The first argument is the key that the else branch passes to HasMetadataStringId
                // and GetMetadataStringId, and the second is a display name. Changing a key here
                // without changing the matching lookup below would make the two modes resolve
                // different strings.
                m_PolarityId = idProvider.RegisterString("pPolarity", "Polarity");
                m_HasPolarity = true;

                m_MsScanModeId = idProvider.RegisterString("pScanMode", "ScanMode");
                m_HasMsScanMode = true;

                m_MsAcquisitionModeId = idProvider.RegisterString("pAcquMode", "AcquisitionMode");
                m_HasMsAcquisitionMode = true;

                m_MsLevelId = idProvider.RegisterString("pMSLevel", "MS-Level");
                m_HasMsLevel = true;

                m_SpectrumIdId = idProvider.RegisterString("pSpectrumId", "Spectrum Number");
                m_HasSpectrumId = true;

                m_SegmentIdId = idProvider.RegisterString("pSegmentId", "Segment Number");
                m_HasSegmentId = true;

                m_TimeStampBaseId = idProvider.RegisterString("pTimeStampBase", "Time stamp base");
                m_HasTimeStampBase = true;

                m_SystemIdId = idProvider.RegisterString("pSysId", "System identifier");
                m_HasSystemId = true;

                m_ProcessModeId = idProvider.RegisterString("pProcessMode", "Processing mode");
                m_HasProcessMode = true;

                m_UserLevelId = idProvider.RegisterString("pUserLevel", "User level");
                m_HasUserLevel = true;

                m_SourceTypeId = idProvider.RegisterString("pSourceType", "Source type");
                m_HasSourceType = true;

                m_InstrFamilyId = idProvider.RegisterString("pInstrFamily", "Instrument family");
                m_HasInstrFamily = true;

                m_AutoMSnTreeIdId = idProvider.RegisterString("pMSTree", "Auto MSMS tree id");
                m_HasAutoMSnTreeId = true;

                m_AutoMSnNodeIdId = idProvider.RegisterString("pMSNode", "Auto MSMS node id");
                m_HasAutoMSnNodeId = true;

                m_AutoMSnParentNodeIdId = idProvider.RegisterString("pMSParentNode", "Auto MSMS parent node id");
                m_HasAutoMSnParentNodeId = true;

                // Display names can be whole sentences, and only the first argument takes part in
                // lookups.
                m_PeakListSummedSpectraId = idProvider.RegisterString("pPLSummed", "Number of summed spectra of the peak list parent spectrum");
                m_HasPeakListSummedSpectra = true;

                m_PeakListParentChargeId = idProvider.RegisterString("pPLParentCharge", "Charge state of the parent mass of a peak list");
                m_HasPeakListParentCharge = true;

                // Key pRT starts the nine double-table fields. The ordering of registrations has
                // no effect on Create, which names each field explicitly.
                m_RetentionTimeId = idProvider.RegisterString("pRT", "Retention time");
                m_HasRetentionTime = true;

                m_TicId = idProvider.RegisterString("pTic", "Total Ion Current");
                m_HasTic = true;

                m_IntFirstLineId = idProvider.RegisterString("pIntFirstLine", "Intensity of the first line");
                m_HasIntFirstLine = true;

                m_IntMaxId = idProvider.RegisterString("pIntMax", "Maximum intensity");
                m_HasIntMax = true;

                m_IntMinId = idProvider.RegisterString("pIntMin", "Minimum intensity");
                m_HasIntMin = true;

                m_HighResMassId = idProvider.RegisterString("pHighResMass", "High resolution mass");
                m_HasHighResMass = true;

                m_MeasurementLowId = idProvider.RegisterString("pMeasLow", "Lower bound of measurement range");
                m_HasMeasurementLow = true;

                m_MeasurementUpId = idProvider.RegisterString("pMeasUp", "Upper bound of measurement range");
                m_HasMeasurementUp = true;

                m_ParentMass_2Id = idProvider.RegisterString("pParentMZ2", "Parent mass of a ms-level 2");
                m_HasParentMass_2 = true;

                // The display name here differs from the property name, but the key
                // pSpectrumTypeKeyGuid is what the lookup branch uses.
                m_SpectrumTypeKeyGuidId = idProvider.RegisterString("pSpectrumTypeKeyGuid", "SpectrumClassKeyGuid");
                m_HasSpectrumTypeKeyGuid = true;

                m_AnalysisNameId = idProvider.RegisterString("pAnalysisName", "Analysis name");
                m_HasAnalysisName = true;

                m_DateTimeId = idProvider.RegisterString("pDateTime", "date and time");
                m_HasDateTime = true;

                m_OperatorId = idProvider.RegisterString("pOperator", "Operator name");
                m_HasOperator = true;

                m_InstrDescriptionId = idProvider.RegisterString("pInstrDesc", "Instrument description");
                m_HasInstrDescription = true;

                m_InstrProgVersionId = idProvider.RegisterString("pInstrProgVersion", "Instrument program version");
                m_HasInstrProgVersion = true;

                m_InstrSerNumberId = idProvider.RegisterString("pInstrSerNum", "Instrument serial number");
                m_HasInstrSerNumber = true;

                m_AcqProgNameId = idProvider.RegisterString("pAcqProgName", "Acquisition program name");
                m_HasAcqProgName = true;

                m_AcqProgVersionId = idProvider.RegisterString("pAcqProgVer", "Acquisition program version");
                m_HasAcqProgVersion = true;

                m_AcqMethodId = idProvider.RegisterString("pAcqMethod", "Acquisition method name");
                m_HasAcqMethod = true;

                // Property SampleId is backed by the key pSampleId, with display name Sample name.
                m_SampleIdId = idProvider.RegisterString("pSampleId", "Sample name");
                m_HasSampleId = true;

                m_SampleDescId = idProvider.RegisterString("pSampleDesc", "Sample description");
                m_HasSampleDesc = true;

                m_UserLevelDescId = idProvider.RegisterString("pUserLevelDesc", "User level description");
                m_HasUserLevelDesc = true;

                m_ProcAppDescriptionId = idProvider.RegisterString("pProcAppDesc", "Processing application description");
                m_HasProcAppDescription = true;

                m_ProcMethodId = idProvider.RegisterString("pProcMethod", "Processing method name");
                m_HasProcMethod = true;

                // This is the last registration. In total this branch makes 43 RegisterString
                // calls: the marker plus 42 fields.
                m_MSMSParentGuidId = idProvider.RegisterString("pMSMSParentGuid", "Guid of MS-parent-spectrum of MSMS-spectrum");
                m_HasMSMSParentGuid = true;
            }
            else
            {
                // This branch never creates strings. For each key the Has call runs first and Get
                // is called only when it returned true, so an unknown key leaves the id at 0 and
                // the flag false.
                m_HasSchemaGuidInternal = idProvider.HasMetadataStringId(SchemaConstants.SchemaPermanentName);
                if (m_HasSchemaGuidInternal)
                {
                    m_SchemaGuidIdInternal = idProvider.GetMetadataStringId(SchemaConstants.SchemaPermanentName);
                }

                // Example: if the provider knows pPolarity but not pScanMode, HasPolarity becomes
                // true with the stored id, while HasMsScanMode stays false and MsScanMode reads 0.
                m_HasPolarity = idProvider.HasMetadataStringId("pPolarity");
                if (m_HasPolarity)
                {
                    m_PolarityId = idProvider.GetMetadataStringId("pPolarity");
                }

                m_HasMsScanMode = idProvider.HasMetadataStringId("pScanMode");
                if (m_HasMsScanMode)
                {
                    m_MsScanModeId = idProvider.GetMetadataStringId("pScanMode");
                }

                m_HasMsAcquisitionMode = idProvider.HasMetadataStringId("pAcquMode");
                if (m_HasMsAcquisitionMode)
                {
                    m_MsAcquisitionModeId = idProvider.GetMetadataStringId("pAcquMode");
                }

                m_HasMsLevel = idProvider.HasMetadataStringId("pMSLevel");
                if (m_HasMsLevel)
                {
                    m_MsLevelId = idProvider.GetMetadataStringId("pMSLevel");
                }

                m_HasSpectrumId = idProvider.HasMetadataStringId("pSpectrumId");
                if (m_HasSpectrumId)
                {
                    m_SpectrumIdId = idProvider.GetMetadataStringId("pSpectrumId");
                }

                m_HasSegmentId = idProvider.HasMetadataStringId("pSegmentId");
                if (m_HasSegmentId)
                {
                    m_SegmentIdId = idProvider.GetMetadataStringId("pSegmentId");
                }

                m_HasTimeStampBase = idProvider.HasMetadataStringId("pTimeStampBase");
                if (m_HasTimeStampBase)
                {
                    m_TimeStampBaseId = idProvider.GetMetadataStringId("pTimeStampBase");
                }

                m_HasSystemId = idProvider.HasMetadataStringId("pSysId");
                if (m_HasSystemId)
                {
                    m_SystemIdId = idProvider.GetMetadataStringId("pSysId");
                }

                m_HasProcessMode = idProvider.HasMetadataStringId("pProcessMode");
                if (m_HasProcessMode)
                {
                    m_ProcessModeId = idProvider.GetMetadataStringId("pProcessMode");
                }

                m_HasUserLevel = idProvider.HasMetadataStringId("pUserLevel");
                if (m_HasUserLevel)
                {
                    m_UserLevelId = idProvider.GetMetadataStringId("pUserLevel");
                }

                m_HasSourceType = idProvider.HasMetadataStringId("pSourceType");
                if (m_HasSourceType)
                {
                    m_SourceTypeId = idProvider.GetMetadataStringId("pSourceType");
                }

                m_HasInstrFamily = idProvider.HasMetadataStringId("pInstrFamily");
                if (m_HasInstrFamily)
                {
                    m_InstrFamilyId = idProvider.GetMetadataStringId("pInstrFamily");
                }

                m_HasAutoMSnTreeId = idProvider.HasMetadataStringId("pMSTree");
                if (m_HasAutoMSnTreeId)
                {
                    m_AutoMSnTreeIdId = idProvider.GetMetadataStringId("pMSTree");
                }

                m_HasAutoMSnNodeId = idProvider.HasMetadataStringId("pMSNode");
                if (m_HasAutoMSnNodeId)
                {
                    m_AutoMSnNodeIdId = idProvider.GetMetadataStringId("pMSNode");
                }

                m_HasAutoMSnParentNodeId = idProvider.HasMetadataStringId("pMSParentNode");
                if (m_HasAutoMSnParentNodeId)
                {
                    m_AutoMSnParentNodeIdId = idProvider.GetMetadataStringId("pMSParentNode");
                }

                m_HasPeakListSummedSpectra = idProvider.HasMetadataStringId("pPLSummed");
                if (m_HasPeakListSummedSpectra)
                {
                    m_PeakListSummedSpectraId = idProvider.GetMetadataStringId("pPLSummed");
                }

                m_HasPeakListParentCharge = idProvider.HasMetadataStringId("pPLParentCharge");
                if (m_HasPeakListParentCharge)
                {
                    m_PeakListParentChargeId = idProvider.GetMetadataStringId("pPLParentCharge");
                }

                // These keys must equal the first RegisterString arguments above, e.g. pRT for
                // RetentionTime. Otherwise strings registered in register mode would not be found
                // in this mode.
                m_HasRetentionTime = idProvider.HasMetadataStringId("pRT");
                if (m_HasRetentionTime)
                {
                    m_RetentionTimeId = idProvider.GetMetadataStringId("pRT");
                }

                m_HasTic = idProvider.HasMetadataStringId("pTic");
                if (m_HasTic)
                {
                    m_TicId = idProvider.GetMetadataStringId("pTic");
                }

                m_HasIntFirstLine = idProvider.HasMetadataStringId("pIntFirstLine");
                if (m_HasIntFirstLine)
                {
                    m_IntFirstLineId = idProvider.GetMetadataStringId("pIntFirstLine");
                }

                m_HasIntMax = idProvider.HasMetadataStringId("pIntMax");
                if (m_HasIntMax)
                {
                    m_IntMaxId = idProvider.GetMetadataStringId("pIntMax");
                }

                m_HasIntMin = idProvider.HasMetadataStringId("pIntMin");
                if (m_HasIntMin)
                {
                    m_IntMinId = idProvider.GetMetadataStringId("pIntMin");
                }

                m_HasHighResMass = idProvider.HasMetadataStringId("pHighResMass");
                if (m_HasHighResMass)
                {
                    m_HighResMassId = idProvider.GetMetadataStringId("pHighResMass");
                }

                m_HasMeasurementLow = idProvider.HasMetadataStringId("pMeasLow");
                if (m_HasMeasurementLow)
                {
                    m_MeasurementLowId = idProvider.GetMetadataStringId("pMeasLow");
                }

                m_HasMeasurementUp = idProvider.HasMetadataStringId("pMeasUp");
                if (m_HasMeasurementUp)
                {
                    m_MeasurementUpId = idProvider.GetMetadataStringId("pMeasUp");
                }

                m_HasParentMass_2 = idProvider.HasMetadataStringId("pParentMZ2");
                if (m_HasParentMass_2)
                {
                    m_ParentMass_2Id = idProvider.GetMetadataStringId("pParentMZ2");
                }

                m_HasSpectrumTypeKeyGuid = idProvider.HasMetadataStringId("pSpectrumTypeKeyGuid");
                if (m_HasSpectrumTypeKeyGuid)
                {
                    m_SpectrumTypeKeyGuidId = idProvider.GetMetadataStringId("pSpectrumTypeKeyGuid");
                }

                m_HasAnalysisName = idProvider.HasMetadataStringId("pAnalysisName");
                if (m_HasAnalysisName)
                {
                    m_AnalysisNameId = idProvider.GetMetadataStringId("pAnalysisName");
                }

                m_HasDateTime = idProvider.HasMetadataStringId("pDateTime");
                if (m_HasDateTime)
                {
                    m_DateTimeId = idProvider.GetMetadataStringId("pDateTime");
                }

                m_HasOperator = idProvider.HasMetadataStringId("pOperator");
                if (m_HasOperator)
                {
                    m_OperatorId = idProvider.GetMetadataStringId("pOperator");
                }

                m_HasInstrDescription = idProvider.HasMetadataStringId("pInstrDesc");
                if (m_HasInstrDescription)
                {
                    m_InstrDescriptionId = idProvider.GetMetadataStringId("pInstrDesc");
                }

                m_HasInstrProgVersion = idProvider.HasMetadataStringId("pInstrProgVersion");
                if (m_HasInstrProgVersion)
                {
                    m_InstrProgVersionId = idProvider.GetMetadataStringId("pInstrProgVersion");
                }

                m_HasInstrSerNumber = idProvider.HasMetadataStringId("pInstrSerNum");
                if (m_HasInstrSerNumber)
                {
                    m_InstrSerNumberId = idProvider.GetMetadataStringId("pInstrSerNum");
                }

                m_HasAcqProgName = idProvider.HasMetadataStringId("pAcqProgName");
                if (m_HasAcqProgName)
                {
                    m_AcqProgNameId = idProvider.GetMetadataStringId("pAcqProgName");
                }

                m_HasAcqProgVersion = idProvider.HasMetadataStringId("pAcqProgVer");
                if (m_HasAcqProgVersion)
                {
                    m_AcqProgVersionId = idProvider.GetMetadataStringId("pAcqProgVer");
                }

                m_HasAcqMethod = idProvider.HasMetadataStringId("pAcqMethod");
                if (m_HasAcqMethod)
                {
                    m_AcqMethodId = idProvider.GetMetadataStringId("pAcqMethod");
                }

                m_HasSampleId = idProvider.HasMetadataStringId("pSampleId");
                if (m_HasSampleId)
                {
                    m_SampleIdId = idProvider.GetMetadataStringId("pSampleId");
                }

                m_HasSampleDesc = idProvider.HasMetadataStringId("pSampleDesc");
                if (m_HasSampleDesc)
                {
                    m_SampleDescId = idProvider.GetMetadataStringId("pSampleDesc");
                }

                m_HasUserLevelDesc = idProvider.HasMetadataStringId("pUserLevelDesc");
                if (m_HasUserLevelDesc)
                {
                    m_UserLevelDescId = idProvider.GetMetadataStringId("pUserLevelDesc");
                }

                m_HasProcAppDescription = idProvider.HasMetadataStringId("pProcAppDesc");
                if (m_HasProcAppDescription)
                {
                    m_ProcAppDescriptionId = idProvider.GetMetadataStringId("pProcAppDesc");
                }

                m_HasProcMethod = idProvider.HasMetadataStringId("pProcMethod");
                if (m_HasProcMethod)
                {
                    m_ProcMethodId = idProvider.GetMetadataStringId("pProcMethod");
                }

                // Fields are resolved independently, so any subset of the 42 may end up present.
                // The marker flag is independent of them too.
                m_HasMSMSParentGuid = idProvider.HasMetadataStringId("pMSMSParentGuid");
                if (m_HasMSMSParentGuid)
                {
                    m_MSMSParentGuidId = idProvider.GetMetadataStringId("pMSMSParentGuid");
                }
            }
        }

        /// <summary>
        /// Returns true only when three conditions hold: the marker id was resolved, the metadata
        /// has a string entry under that id, and the entry equals the GUID text. C# string ==
        /// compares ordinally and is case-sensitive, so the same GUID written in upper case does
        /// not match.
        /// </summary>
        public bool HasSchema(BellaVia.Data.IMetadata metadata)
        {
            bool result = false;
            // With no marker id there is no key to look under, so the result stays false.
            if (m_HasSchemaGuidInternal)
            {
                // A missing entry also leaves the result false, so metadata without a marker is
                // reported as not belonging to this schema.
                if (metadata.StringEntries.ContainsKey(m_SchemaGuidIdInternal))
                {
                    string schemaGuid = metadata.StringEntries[m_SchemaGuidIdInternal];
                    result = g_SchemaGuid == schemaGuid;
                }
            }
            return result;
        }

        /// <summary>
        /// Writes the marker only when no entry exists under the marker id, and never overwrites an
        /// existing entry. In lookup mode it returns false and writes nothing if the provider did
        /// not know the marker key.
        /// </summary>
        public bool SetSchema(BellaVia.Data.IMetadata metadata)
        {
            bool result = false;
            if (m_HasSchemaGuidInternal)
            {
                // When an entry already exists, the result comes from HasSchema. An entry with
                // other text yields false, and that text is left unchanged.
                if (metadata.StringEntries.ContainsKey(m_SchemaGuidIdInternal))
                {
                    result = HasSchema(metadata);
                }
                else
                {
                    // Adds the marker through metadata.Add, then reports success without checking
                    // the result.
                    metadata.Add(m_SchemaGuidIdInternal, g_SchemaGuid);
                    result = true;
                }
            }

            return result;
        }

        #region IMetadataSchemaAIDA Members

        /// <summary>
        /// Each long property returns the provider's id for its field, not a metadata value. Check
        /// the matching Has property first, because an unresolved id reads as 0.
        /// </summary>
        public long Polarity
        {
            get { return m_PolarityId; }
        }

        /// <summary>
        /// Each Has property reports whether the constructor obtained an id. In RegisterOnDemand
        /// mode every one of them is true.
        /// </summary>
        public bool HasPolarity
        {
            get { return m_HasPolarity; }
        }

        public long MsScanMode
        {
            get { return m_MsScanModeId; }
        }

        public bool HasMsScanMode
        {
            get { return m_HasMsScanMode; }
        }

        public long MsAcquisitionMode
        {
            get { return m_MsAcquisitionModeId; }
        }

        public bool HasMsAcquisitionMode
        {
            get { return m_HasMsAcquisitionMode; }
        }

        /// <summary>
        /// Key pMSLevel. It is a mandatory field in the int table.
        /// </summary>
        public long MsLevel
        {
            get { return m_MsLevelId; }
        }

        public bool HasMsLevel
        {
            get { return m_HasMsLevel; }
        }

        public long SpectrumId
        {
            get { return m_SpectrumIdId; }
        }

        public bool HasSpectrumId
        {
            get { return m_HasSpectrumId; }
        }

        public long SegmentId
        {
            get { return m_SegmentIdId; }
        }

        public bool HasSegmentId
        {
            get { return m_HasSegmentId; }
        }

        public long TimeStampBase
        {
            get { return m_TimeStampBaseId; }
        }

        public bool HasTimeStampBase
        {
            get { return m_HasTimeStampBase; }
        }

        public long SystemId
        {
            get { return m_SystemIdId; }
        }

        public bool HasSystemId
        {
            get { return m_HasSystemId; }
        }

        public long ProcessMode
        {
            get { return m_ProcessModeId; }
        }

        public bool HasProcessMode
        {
            get { return m_HasProcessMode; }
        }

        public long UserLevel
        {
            get { return m_UserLevelId; }
        }

        public bool HasUserLevel
        {
            get { return m_HasUserLevel; }
        }

        public long SourceType
        {
            get { return m_SourceTypeId; }
        }

        public bool HasSourceType
        {
            get { return m_HasSourceType; }
        }

        public long InstrFamily
        {
            get { return m_InstrFamilyId; }
        }

        public bool HasInstrFamily
        {
            get { return m_HasInstrFamily; }
        }

        /// <summary>
        /// The three AutoMSn ids use keys pMSTree, pMSNode and pMSParentNode, and all three are
        /// mandatory in the int table.
        /// </summary>
        public long AutoMSnTreeId
        {
            get { return m_AutoMSnTreeIdId; }
        }

        public bool HasAutoMSnTreeId
        {
            get { return m_HasAutoMSnTreeId; }
        }

        public long AutoMSnNodeId
        {
            get { return m_AutoMSnNodeIdId; }
        }

        public bool HasAutoMSnNodeId
        {
            get { return m_HasAutoMSnNodeId; }
        }

        public long AutoMSnParentNodeId
        {
            get { return m_AutoMSnParentNodeIdId; }
        }

        public bool HasAutoMSnParentNodeId
        {
            get { return m_HasAutoMSnParentNodeId; }
        }

        public long PeakListSummedSpectra
        {
            get { return m_PeakListSummedSpectraId; }
        }

        public bool HasPeakListSummedSpectra
        {
            get { return m_HasPeakListSummedSpectra; }
        }

        /// <summary>
        /// This is the last of the 17 mandatory int-table fields.
        /// </summary>
        public long PeakListParentCharge
        {
            get { return m_PeakListParentChargeId; }
        }

        public bool HasPeakListParentCharge
        {
            get { return m_HasPeakListParentCharge; }
        }

        /// <summary>
        /// First of the five mandatory double-table fields: RetentionTime, Tic, IntFirstLine,
        /// IntMax and IntMin.
        /// </summary>
        public long RetentionTime
        {
            get { return m_RetentionTimeId; }
        }

        public bool HasRetentionTime
        {
            get { return m_HasRetentionTime; }
        }

        public long Tic
        {
            get { return m_TicId; }
        }

        public bool HasTic
        {
            get { return m_HasTic; }
        }

        public long IntFirstLine
        {
            get { return m_IntFirstLineId; }
        }

        public bool HasIntFirstLine
        {
            get { return m_HasIntFirstLine; }
        }

        public long IntMax
        {
            get { return m_IntMaxId; }
        }

        public bool HasIntMax
        {
            get { return m_HasIntMax; }
        }

        public long IntMin
        {
            get { return m_IntMinId; }
        }

        public bool HasIntMin
        {
            get { return m_HasIntMin; }
        }

        /// <summary>
        /// First of the four optional double-table fields. The validator receives it with the value
        /// false.
        /// </summary>
        public long HighResMass
        {
            get { return m_HighResMassId; }
        }

        public bool HasHighResMass
        {
            get { return m_HasHighResMass; }
        }

        public long MeasurementLow
        {
            get { return m_MeasurementLowId; }
        }

        public bool HasMeasurementLow
        {
            get { return m_HasMeasurementLow; }
        }

        public long MeasurementUp
        {
            get { return m_MeasurementUpId; }
        }

        public bool HasMeasurementUp
        {
            get { return m_HasMeasurementUp; }
        }

        /// <summary>
        /// Key pParentMZ2. It is optional in the double table.
        /// </summary>
        public long ParentMass_2
        {
            get { return m_ParentMass_2Id; }
        }

        public bool HasParentMass_2
        {
            get { return m_HasParentMass_2; }
        }

        /// <summary>
        /// Although its name contains Guid, Create puts this field in the string table as
        /// mandatory.
        /// </summary>
        public long SpectrumTypeKeyGuid
        {
            get { return m_SpectrumTypeKeyGuidId; }
        }

        public bool HasSpectrumTypeKeyGuid
        {
            get { return m_HasSpectrumTypeKeyGuid; }
        }

        public long AnalysisName
        {
            get { return m_AnalysisNameId; }
        }

        public bool HasAnalysisName
        {
            get { return m_HasAnalysisName; }
        }

        /// <summary>
        /// Returns a long id. Inside this class the simple name DateTime resolves to this member
        /// before System.DateTime, so code here that needs the type must qualify it.
        /// </summary>
        public long DateTime
        {
            get { return m_DateTimeId; }
        }

        public bool HasDateTime
        {
            get { return m_HasDateTime; }
        }

        public long Operator
        {
            get { return m_OperatorId; }
        }

        public bool HasOperator
        {
            get { return m_HasOperator; }
        }

        public long InstrDescription
        {
            get { return m_InstrDescriptionId; }
        }

        public bool HasInstrDescription
        {
            get { return m_HasInstrDescription; }
        }

        public long InstrProgVersion
        {
            get { return m_InstrProgVersionId; }
        }

        public bool HasInstrProgVersion
        {
            get { return m_HasInstrProgVersion; }
        }

        public long InstrSerNumber
        {
            get { return m_InstrSerNumberId; }
        }

        public bool HasInstrSerNumber
        {
            get { return m_HasInstrSerNumber; }
        }

        public long AcqProgName
        {
            get { return m_AcqProgNameId; }
        }

        public bool HasAcqProgName
        {
            get { return m_HasAcqProgName; }
        }

        public long AcqProgVersion
        {
            get { return m_AcqProgVersionId; }
        }

        public bool HasAcqProgVersion
        {
            get { return m_HasAcqProgVersion; }
        }

        public long AcqMethod
        {
            get { return m_AcqMethodId; }
        }

        public bool HasAcqMethod
        {
            get { return m_HasAcqMethod; }
        }

        /// <summary>
        /// A mandatory string-table field. It identifies a sample name and is unrelated to the
        /// numeric SpectrumId in the int table.
        /// </summary>
        public long SampleId
        {
            get { return m_SampleIdId; }
        }

        public bool HasSampleId
        {
            get { return m_HasSampleId; }
        }

        public long SampleDesc
        {
            get { return m_SampleDescId; }
        }

        public bool HasSampleDesc
        {
            get { return m_HasSampleDesc; }
        }

        public long UserLevelDesc
        {
            get { return m_UserLevelDescId; }
        }

        public bool HasUserLevelDesc
        {
            get { return m_HasUserLevelDesc; }
        }

        public long ProcAppDescription
        {
            get { return m_ProcAppDescriptionId; }
        }

        public bool HasProcAppDescription
        {
            get { return m_HasProcAppDescription; }
        }

        public long ProcMethod
        {
            get { return m_ProcMethodId; }
        }

        public bool HasProcMethod
        {
            get { return m_HasProcMethod; }
        }

        /// <summary>
        /// The only optional entry in the string table.
        /// </summary>
        public long MSMSParentGuid
        {
            get { return m_MSMSParentGuidId; }
        }

        public bool HasMSMSParentGuid
        {
            get { return m_HasMSMSParentGuid; }
        }

        #endregion
        #region ISchemaBase Members

        /// <summary>
        /// Parses the constant text on every read. Guid is a value type, so each call yields an
        /// equal, independent value.
        /// </summary>
        public Guid SchemaGuid
        {
            get { return new System.Guid(g_SchemaGuid); }
        }

        /// <summary>
        /// Returns the same static text for every instance.
        /// </summary>
        public string Description
        {
            get { return g_SchemaDescription; }
        }

        #endregion
        #region ISchemaValidatorFactory Members

        /// <summary>
        /// Builds a validator from the ids resolved in the constructor, grouped into four tables.
        /// The bool in each table marks whether the field is mandatory (true) or optional (false).
        /// Dictionary.Add throws ArgumentException if a key is repeated. Every id passed in a table
        /// must therefore be distinct. With TryGetStrings, each field whose string was not found
        /// keeps the default id 0 and is left out of the tables.
        /// </summary>
        public ISchemaValidator Create()
        {
            // The tables are created fresh on each call, so validators from separate calls never
            // share dictionaries, and the schema keeps no reference to them.
            Dictionary<long, bool> mandatoryIntFields = new Dictionary<long, bool>();
            Dictionary<long, bool> mandatoryStringFields = new Dictionary<long, bool>();
            Dictionary<long, bool> mandatoryDoubleFields = new Dictionary<long, bool>();
            // No blob fields are added, so the validator always receives an empty blob table.
            Dictionary<long, bool> mandatoryBlobFields = new Dictionary<long, bool>();

            // The arguments are table, found flag, id and mandatory flag. Fields with a false flag
            // are skipped, so in lookup mode the int table holds anywhere from 0 to 17 entries.
            AddField(mandatoryIntFields, m_HasPolarity, m_PolarityId, true);
            AddField(mandatoryIntFields, m_HasMsScanMode, m_MsScanModeId, true);
            AddField(mandatoryIntFields, m_HasMsAcquisitionMode, m_MsAcquisitionModeId, true);
            AddField(mandatoryIntFields, m_HasMsLevel, m_MsLevelId, true);
            AddField(mandatoryIntFields, m_HasSpectrumId, m_SpectrumIdId, true);
            AddField(mandatoryIntFields, m_HasSegmentId, m_SegmentIdId, true);
            AddField(mandatoryIntFields, m_HasTimeStampBase, m_TimeStampBaseId, true);
            AddField(mandatoryIntFields, m_HasSystemId, m_SystemIdId, true);
            AddField(mandatoryIntFields, m_HasProcessMode, m_ProcessModeId, true);
            AddField(mandatoryIntFields, m_HasUserLevel, m_UserLevelId, true);
            AddField(mandatoryIntFields, m_HasSourceType, m_SourceTypeId, true);
            AddField(mandatoryIntFields, m_HasInstrFamily, m_InstrFamilyId, true);
            AddField(mandatoryIntFields, m_HasAutoMSnTreeId, m_AutoMSnTreeIdId, true);
            AddField(mandatoryIntFields, m_HasAutoMSnNodeId, m_AutoMSnNodeIdId, true);
            AddField(mandatoryIntFields, m_HasAutoMSnParentNodeId, m_AutoMSnParentNodeIdId, true);
            AddField(mandatoryIntFields, m_HasPeakListSummedSpectra, m_PeakListSummedSpectraId, true);
            AddField(mandatoryIntFields, m_HasPeakListParentCharge, m_PeakListParentChargeId, true);

            // Example: in lookup mode with only pRT and pHighResMass known, this table ends as
            // {RetentionTime id: true, HighResMass id: false}, and the int and string tables stay
            // empty.
            AddField(mandatoryDoubleFields, m_HasRetentionTime, m_RetentionTimeId, true);
            AddField(mandatoryDoubleFields, m_HasTic, m_TicId, true);
            AddField(mandatoryDoubleFields, m_HasIntFirstLine, m_IntFirstLineId, true);
            AddField(mandatoryDoubleFields, m_HasIntMax, m_IntMaxId, true);
            AddField(mandatoryDoubleFields, m_HasIntMin, m_IntMinId, true);
            // From here on the entries are added with false, so these double fields are optional
            // while the five above are mandatory.
            AddField(mandatoryDoubleFields, m_HasHighResMass, m_HighResMassId, false);
            AddField(mandatoryDoubleFields, m_HasMeasurementLow, m_MeasurementLowId, false);
            AddField(mandatoryDoubleFields, m_HasMeasurementUp, m_MeasurementUpId, false);
            AddField(mandatoryDoubleFields, m_HasParentMass_2, m_ParentMass_2Id, false);

            // The group below is placed in the string table; its entries are passed to
            // the validator's second argument.
            AddField(mandatoryStringFields, m_HasSpectrumTypeKeyGuid, m_SpectrumTypeKeyGuidId, true);
            AddField(mandatoryStringFields, m_HasAnalysisName, m_AnalysisNameId, true);
            AddField(mandatoryStringFields, m_HasDateTime, m_DateTimeId, true);
            AddField(mandatoryStringFields, m_HasOperator, m_OperatorId, true);
            AddField(mandatoryStringFields, m_HasInstrDescription, m_InstrDescriptionId, true);
            AddField(mandatoryStringFields, m_HasInstrProgVersion, m_InstrProgVersionId, true);
            AddField(mandatoryStringFields, m_HasInstrSerNumber, m_InstrSerNumberId, true);
            AddField(mandatoryStringFields, m_HasAcqProgName, m_AcqProgNameId, true);
            AddField(mandatoryStringFields, m_HasAcqProgVersion, m_AcqProgVersionId, true);
            AddField(mandatoryStringFields, m_HasAcqMethod, m_AcqMethodId, true);
            AddField(mandatoryStringFields, m_HasSampleId, m_SampleIdId, true);
            AddField(mandatoryStringFields, m_HasSampleDesc, m_SampleDescId, true);
            AddField(mandatoryStringFields, m_HasUserLevelDesc, m_UserLevelDescId, true);
            AddField(mandatoryStringFields, m_HasProcAppDescription, m_ProcAppDescriptionId, true);
            AddField(mandatoryStringFields, m_HasProcMethod, m_ProcMethodId, true);
            AddField(mandatoryStringFields, m_HasMSMSParentGuid, m_MSMSParentGuidId, false);

            // Passes the tables in int, string, double, blob order. The double table is filled
            // before the string table above, but it is the third argument here.
            return new MetadataValidatorAida(mandatoryIntFields, mandatoryStringFields, mandatoryDoubleFields, mandatoryBlobFields);
        }

        /// <summary>
        /// Skipping absent fields keeps the default id 0 out of every table, so two missing fields
        /// can never collide on key 0.
        /// </summary>
        private static void AddField(Dictionary<long, bool> table, bool has, long id, bool mandatory)
        {
            if (has)
            {
                table.Add(id, mandatory);
            }
        }

        #endregion
    }

    /// <summary>
    /// Factory class to create instances of the 
    /// <see cref="MetadataSchemaAida"/>.
    /// This class is used by the plugin framework.
    /// </summary>
    internal class MetadataSchemaAidaFactory : IMetadataSchemaFactory
    {
        #region IMetadataSchemaFactory Members

        /// <summary>
        /// Each call builds a new schema. With RegisterOnDemand that sends all 43 RegisterString
        /// calls to the provider again, and with other modes every lookup runs again.
        /// </summary>
        public ISchemaBase Create(IMetadataIdProvider idProvider, RegistrationMode regMode)
        {
            return new MetadataSchemaAida(idProvider, regMode);
        }

        #endregion
    }
}
