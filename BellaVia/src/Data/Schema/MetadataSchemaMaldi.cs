using BellaVia.Data.Access.StorageManagement;
using System;
using System.Collections.Generic;
using BellaVia.Data.Access;


namespace BellaVia.Data.Schema
{
    /// <summary>
    /// The default metadata information for tagging spectra and peak lists in the
    /// database.
    /// </summary>
    /// <remarks>
    /// The metadata schema is developed with respect to the schema version 1
    /// provided in the BellaVia data layer.
    /// </remarks>
    public class MetadataSchemaMaldi : IMetadataSchemaMaldi, ISchemaBase, ISchemaValidatorFactory
    {
        /// <summary>
        /// Constructor of the metadata schema that registers all string entries
        /// used by the metadata schema or initializes all members with the
        /// already known ids if the metadata schema was loaded.
        /// </summary>
        /// <param name="idProvider">The id provider that can translate permanent
        /// strings to ids (that are persisted in the database).</param>
        /// <param name="regMode">The mode how the schema shall be established.</param>
        /// <remarks>The constructor is called only once per run time when the schema
        /// shall be initiated. After loading the schema from the database or to register
        /// the new schema data in the database, it is ensured that this class invokes
        /// the RootSchema's constructors as well as this schema's constructor only once
        /// per session as the process instantiator is placed in a singleton of the root
        /// schema.</remarks>
        public MetadataSchemaMaldi(IMetadataIdProvider idProvider,
            RegistrationMode regMode)
        {
            // Register mode assigns every id and sets every Has flag to true. Any other mode only
            // looks up strings that already exist, so a Has flag can stay false and its id then
            // keeps the default value 0.
            if (regMode == RegistrationMode.RegisterOnDemand)
            {
                // The schema tag is registered first because HasSchema and SetSchema depend on its
                // id. Every tag below is independent of the others, so their order does not
                // matter.
                m_SchemaGuidIdInternal = idProvider.RegisterString(SchemaConstants.SchemaPermanentName, SchemaConstants.SchemaDisplayName);
                m_HasSchemaGuidInternal = true;

                // The first argument is the permanent string stored in the database, and lookups
                // in the else branch use exactly this text. Renaming it in only one branch would
                // leave the loaded schema without that tag.
                m_PolarityId = idProvider.RegisterString("pPolarity", "Polarity");
                m_HasPolarity = true;

                m_MsAcquisitionModeId = idProvider.RegisterString("pAcquMode", "AcquisitionMode");
                m_HasMsAcquisitionMode = true;

                m_MsLevelId = idProvider.RegisterString("pMSLevel", "MS-Level");
                m_HasMsLevel = true;

                m_InstrFamilyId = idProvider.RegisterString("pInstrFamily", "Instrument family");
                m_HasInstrFamily = true;

                m_PeakListSummedSpectraId = idProvider.RegisterString("pPLSummed", "Number of summed spectra of the peak list parent spectrum");
                m_HasPeakListSummedSpectra = true;

                m_PeakListParentChargeId = idProvider.RegisterString("pPLParentCharge", "Charge state of the parent mass of a peak list");
                m_HasPeakListParentCharge = true;

                m_PeakListParentMassId = idProvider.RegisterString("pPLParentMass", "parent mass of a peak list");
                m_HasPeakListParentMass = true;

                m_PeakListProgramNameId = idProvider.RegisterString("pPLProgName", "program name that created the peak list");
                m_HasPeakListProgramName = true;

                m_PeakListProgramVersionId = idProvider.RegisterString("pPLProgVers", "program version of program that created the peak list");
                m_HasPeakListProgramVersion = true;

                m_PeakListRootSpectrumIdId = idProvider.RegisterString("pPLRootSpecId", "guid of root (raw) spectrum of a peak list");
                m_HasPeakListRootSpectrumId = true;

                m_ExpNumberId = idProvider.RegisterString("pExpNo", "Experiment Number");
                m_HasExpNumber = true;

                m_ShotCountId = idProvider.RegisterString("pSCount", "Number of summed shots");
                m_HasShotCount = true;

                m_LaserFocusId = idProvider.RegisterString("pLasFoc", "Laser beam focus");
                m_HasLaserFocus = true;

                m_IsCalibrantId = idProvider.RegisterString("pIsCalib", "Shows whether the spectrum is a calibrant");
                m_HasIsCalibrant = true;

                m_TicId = idProvider.RegisterString("pTic", "Total Ion Current");
                m_HasTic = true;

                m_ParentMass_2Id = idProvider.RegisterString("pParentMZ2", "Parent mass of a ms-level 2");
                m_HasParentMass_2 = true;

                // The display text says that laser power equals 100 percent minus the attenuation.
                // For example, an attenuation of 30 means a laser power of 70 percent.
                m_LaserAttenId = idProvider.RegisterString("pAtten", "LaserPower = 100 percent - Laser beam attenuation");
                m_HasLaserAtten = true;

                m_LaserRepRateId = idProvider.RegisterString("pRepHz", "Laser repetition rate in Hz");
                m_HasLaserRepRate = true;

                m_RetentionTimeId = idProvider.RegisterString("pRT", "Retention time");
                m_HasRetentionTime = true;

                m_MsSpectrumTypeId = idProvider.RegisterString("pSpType", "spectrum type");
                m_HasMsSpectrumType = true;

                m_DateTimeId = idProvider.RegisterString("pDateTime", "date and time");
                m_HasDateTime = true;

                m_CalibDateTimeId = idProvider.RegisterString("pCLDate", "date and time of calibration");
                m_HasCalibDateTime = true;

                m_OperatorId = idProvider.RegisterString("pOperator", "Operator name");
                m_HasOperator = true;

                m_InstrSerNumberId = idProvider.RegisterString("pInstrSerNum", "Instrument serial number");
                m_HasInstrSerNumber = true;

                m_AcqProgNameId = idProvider.RegisterString("pAcqProgName", "Acquisition program name");
                m_HasAcqProgName = true;

                m_AcqProgVersionId = idProvider.RegisterString("pAcqProgVer", "Acquisition program version");
                m_HasAcqProgVersion = true;

                m_AcqMethodId = idProvider.RegisterString("pAcqMethod", "Acquisition method name");
                m_HasAcqMethod = true;

                m_SampleIdId = idProvider.RegisterString("pSampleId", "Sample name");
                m_HasSampleId = true;

                m_SampleDescId = idProvider.RegisterString("pSampleDesc", "Sample description");
                m_HasSampleDesc = true;

                m_MSMSParentGuidId = idProvider.RegisterString("pMSMSParentGuid", "Guid of MS-parent-spectrum");
                m_HasMSMSParentGuid = true;

                m_ChipNumberId = idProvider.RegisterString("pChipNo", "Chip number");
                m_HasChipNumber = true;

                m_SpotNumberId = idProvider.RegisterString("pSpotNo", "Spot numbers as string");
                m_HasSpotNumber = true;

                m_TargetIdId = idProvider.RegisterString("pTgIds", "Target ID as string");
                m_HasTargetId = true;

                // Each permanent name here has to match its counterpart in the lookup branch
                // character for character.
                m_RunIdId = idProvider.RegisterString("pRunId", "autoXecute Guid string");
                m_HasRunId = true;

                m_AbsSampleCarrierPositionId = idProvider.RegisterString("pMotPos", "Motor position absolute in micro meter");
                m_HasAbsSampleCarrierPosition = true;

                m_UserComment1Id = idProvider.RegisterString("pCmt1", "User comment 1");
                m_HasUserComment1 = true;

                m_UserComment2Id = idProvider.RegisterString("pCmt2", "User comment 2");
                m_HasUserComment2 = true;
            }
            else
            {
                //
                // Otherwise we ask for the existing strings and their ids and
                // assign the returned values if any of the strings already exist.
                //
                m_HasSchemaGuidInternal = idProvider.HasMetadataStringId(SchemaConstants.SchemaPermanentName);
                // The id is fetched only when the string exists, so an unknown string never gets
                // an id. The Has flag is the only signal of whether the id field holds a real
                // value.
                if (m_HasSchemaGuidInternal)
                {
                    m_SchemaGuidIdInternal = idProvider.GetMetadataStringId(SchemaConstants.SchemaPermanentName);
                }

                // Each tag below follows the same pattern: check that the string exists, then
                // fetch its id. A missing tag leaves its id at 0 and its flag false, and
                // construction still succeeds.
                m_HasPolarity = idProvider.HasMetadataStringId("pPolarity");
                if (m_HasPolarity)
                {
                    m_PolarityId = idProvider.GetMetadataStringId("pPolarity");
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

                m_HasInstrFamily = idProvider.HasMetadataStringId("pInstrFamily");
                if (m_HasInstrFamily)
                {
                    m_InstrFamilyId = idProvider.GetMetadataStringId("pInstrFamily");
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

                m_HasPeakListParentMass = idProvider.HasMetadataStringId("pPLParentMass");
                if (m_HasPeakListParentMass)
                {
                    m_PeakListParentMassId = idProvider.GetMetadataStringId("pPLParentMass");
                }

                m_HasPeakListProgramName = idProvider.HasMetadataStringId("pPLProgName");
                if (m_HasPeakListProgramName)
                {
                    m_PeakListProgramNameId = idProvider.GetMetadataStringId("pPLProgName");
                }

                m_HasPeakListProgramVersion = idProvider.HasMetadataStringId("pPLProgVers");
                if (m_HasPeakListProgramVersion)
                {
                    m_PeakListProgramVersionId = idProvider.GetMetadataStringId("pPLProgVers");
                }

                m_HasPeakListRootSpectrumId = idProvider.HasMetadataStringId("pPLRootSpecId");
                if (m_HasPeakListRootSpectrumId)
                {
                    m_PeakListRootSpectrumIdId = idProvider.GetMetadataStringId("pPLRootSpecId");
                }

                m_HasExpNumber = idProvider.HasMetadataStringId("pExpNo");
                if (m_HasExpNumber)
                {
                    m_ExpNumberId = idProvider.GetMetadataStringId("pExpNo");
                }

                m_HasShotCount = idProvider.HasMetadataStringId("pSCount");
                if (m_HasShotCount)
                {
                    m_ShotCountId = idProvider.GetMetadataStringId("pSCount");
                }

                m_HasLaserFocus = idProvider.HasMetadataStringId("pLasFoc");
                if (m_HasLaserFocus)
                {
                    m_LaserFocusId = idProvider.GetMetadataStringId("pLasFoc");
                }

                m_HasIsCalibrant = idProvider.HasMetadataStringId("pIsCalib");
                if (m_HasIsCalibrant)
                {
                    m_IsCalibrantId = idProvider.GetMetadataStringId("pIsCalib");
                }

                m_HasTic = idProvider.HasMetadataStringId("pTic");
                if (m_HasTic)
                {
                    m_TicId = idProvider.GetMetadataStringId("pTic");
                }

                m_HasParentMass_2 = idProvider.HasMetadataStringId("pParentMZ2");
                if (m_HasParentMass_2)
                {
                    m_ParentMass_2Id = idProvider.GetMetadataStringId("pParentMZ2");
                }

                m_HasLaserAtten = idProvider.HasMetadataStringId("pAtten");
                if (m_HasLaserAtten)
                {
                    m_LaserAttenId = idProvider.GetMetadataStringId("pAtten");
                }

                m_HasLaserRepRate = idProvider.HasMetadataStringId("pRepHz");
                if (m_HasLaserRepRate)
                {
                    m_LaserRepRateId = idProvider.GetMetadataStringId("pRepHz");
                }

                m_HasRetentionTime = idProvider.HasMetadataStringId("pRT");
                if (m_HasRetentionTime)
                {
                    m_RetentionTimeId = idProvider.GetMetadataStringId("pRT");
                }

                m_HasMsSpectrumType = idProvider.HasMetadataStringId("pSpType");
                if (m_HasMsSpectrumType)
                {
                    m_MsSpectrumTypeId = idProvider.GetMetadataStringId("pSpType");
                }

                m_HasDateTime = idProvider.HasMetadataStringId("pDateTime");
                if (m_HasDateTime)
                {
                    m_DateTimeId = idProvider.GetMetadataStringId("pDateTime");
                }

                m_HasCalibDateTime = idProvider.HasMetadataStringId("pCLDate");
                if (m_HasCalibDateTime)
                {
                    m_CalibDateTimeId = idProvider.GetMetadataStringId("pCLDate");
                }

                m_HasOperator = idProvider.HasMetadataStringId("pOperator");
                if (m_HasOperator)
                {
                    m_OperatorId = idProvider.GetMetadataStringId("pOperator");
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

                m_HasMSMSParentGuid = idProvider.HasMetadataStringId("pMSMSParentGuid");
                if (m_HasMSMSParentGuid)
                {
                    m_MSMSParentGuidId = idProvider.GetMetadataStringId("pMSMSParentGuid");
                }

                m_HasChipNumber = idProvider.HasMetadataStringId("pChipNo");
                if (m_HasChipNumber)
                {
                    m_ChipNumberId = idProvider.GetMetadataStringId("pChipNo");
                }

                m_HasSpotNumber = idProvider.HasMetadataStringId("pSpotNo");
                if (m_HasSpotNumber)
                {
                    m_SpotNumberId = idProvider.GetMetadataStringId("pSpotNo");
                }

                m_HasTargetId = idProvider.HasMetadataStringId("pTgIds");
                if (m_HasTargetId)
                {
                    m_TargetIdId = idProvider.GetMetadataStringId("pTgIds");
                }

                m_HasRunId = idProvider.HasMetadataStringId("pRunId");
                if (m_HasRunId)
                {
                    m_RunIdId = idProvider.GetMetadataStringId("pRunId");
                }

                m_HasAbsSampleCarrierPosition = idProvider.HasMetadataStringId("pMotPos");
                if (m_HasAbsSampleCarrierPosition)
                {
                    m_AbsSampleCarrierPositionId = idProvider.GetMetadataStringId("pMotPos");
                }

                m_HasUserComment1 = idProvider.HasMetadataStringId("pCmt1");
                if (m_HasUserComment1)
                {
                    m_UserComment1Id = idProvider.GetMetadataStringId("pCmt1");
                }

                m_HasUserComment2 = idProvider.HasMetadataStringId("pCmt2");
                if (m_HasUserComment2)
                {
                    // After a load, the schema can be partial. Callers must check the matching Has
                    // property before they use an id.
                    m_UserComment2Id = idProvider.GetMetadataStringId("pCmt2");
                }
            }
        }

        /// <summary>
        /// Returns true if the metadata object contains the schema information.
        /// </summary>
        /// <param name="metadata">The metadata object.</param>
        /// <returns>True if the metadata object has the schema set, otherwise
        /// false.</returns>
        public bool HasSchema(IMetadata metadata)
        {
            // The schema is reported only when the schema tag id is known, the metadata carries an
            // entry under that id, and the entry's text equals this schema's guid string.
            bool hasSchema = false;

            // The ContainsKey check comes first so that the indexer on the next line never runs
            // for a missing key.
            if ( m_HasSchemaGuidInternal && metadata.StringEntries.ContainsKey(m_SchemaGuidIdInternal))
            {
                string schemaGuidCmp = metadata.StringEntries[m_SchemaGuidIdInternal];
                // This is an ordinary string comparison, so it is case- and format-sensitive. A
                // guid written in lower case or with braces would not match.
                hasSchema = (g_SchemaGuid == schemaGuidCmp);
            }

            return hasSchema;
        }

        /// <summary>
        /// Tries to set the schema.
        /// </summary>
        /// <param name="metadata">The metadata object to be tagged.</param>
        /// <returns>True if the schema could be set (i.e. if the metadata object
        /// and metadata schema are supposed to be compatibl). Otherwise false.
        /// </returns>
        public bool SetSchema(IMetadata metadata)
        {
            // The result is false whenever the schema tag id is unknown, for example when the
            // schema was loaded and the tag was never registered. In that case nothing is written
            // to the metadata.
            bool setSchema = false;

            if (m_HasSchemaGuidInternal)
            {
                // An existing entry is never overwritten. If it holds a different guid, the
                // metadata belongs to another schema and the result is false.
                if (metadata.StringEntries.ContainsKey(m_SchemaGuidIdInternal))
                {
                    setSchema = HasSchema(metadata);
                }
                else
                {
                    // The entry is added only after ContainsKey returned false, so Add cannot fail
                    // on a duplicate key.
                    metadata.Add(m_SchemaGuidIdInternal, g_SchemaGuid);
                    setSchema = true;
                }
            }

            return setSchema;
        }

        /// <summary>
        /// Property that allows to access the id of the field "polarity" (ion polarity)
        /// </summary>
        public long Polarity
        { get { return m_PolarityId; } }

        /// <summary>
        /// Checks whether the id of the schema entry is persistent and true if
        /// Polarity can be accessed.
        /// </summary>
        public bool HasPolarity
        { get { return m_HasPolarity; } }

        /// <summary>
        /// Property that allows to access the id of the field "MsAcquisitionMode" (MS acquisition mode)
        /// </summary>
        public long MsAcquisitionMode
        { get { return m_MsAcquisitionModeId; } }

        /// <summary>
        /// Checks whether the id of the schema entry is persistent and true if
        /// MsAcquisitionMode can be accessed.
        /// </summary>
        public bool HasMsAcquisitionMode
        { get { return m_HasMsAcquisitionMode; } }

        /// <summary>
        /// Property that allows to access the id of the field "MsLevel" (ms level during acquisiton)
        /// </summary>
        public long MsLevel
        { get { return m_MsLevelId; } }

        /// <summary>
        /// Checks whether the id of the schema entry is persistent and true if
        /// MsLevel can be accessed.
        /// </summary>
        public bool HasMsLevel
        { get { return m_HasMsLevel; } }

        /// <summary>
        /// Property that allows to access the id of the field "InstrFamily" (instrument family name)
        /// </summary>
        public long InstrFamily
        { get { return m_InstrFamilyId; } }

        /// <summary>
        /// Checks whether the id of the schema entry is persistent and true if
        /// InstrFamily can be accessed.
        /// </summary>
        public bool HasInstrFamily
        { get { return m_HasInstrFamily; } }

        /// <summary>
        /// Property that allows to access the id of the field "PeakListSummedSpectra" (number of summed spectra that were used to produce a peak list)
        /// </summary>
        public long PeakListSummedSpectra
        { get { return m_PeakListSummedSpectraId; } }

        /// <summary>
        /// Checks whether the id of the schema entry is persistent and true if
        /// PeakListSummedSpectra can be accessed.
        /// </summary>
        public bool HasPeakListSummedSpectra
        { get { return m_HasPeakListSummedSpectra; } }

        /// <summary>
        /// Property that allows to access the id of the field "PeakListParentCharge" (charge state of the parent mass of a peak list)
        /// </summary>
        public long PeakListParentCharge
        { get { return m_PeakListParentChargeId; } }

        /// <summary>
        /// Checks whether the id of the schema entry is persistent and true if
        /// PeakListParentCharge can be accessed.
        /// </summary>
        public bool HasPeakListParentCharge
        { get { return m_HasPeakListParentCharge; } }

        /// <summary>
        /// Property that allows to access the id of the field "PeakListParentMass" (parent mass of a peak list)
        /// </summary>
        public long PeakListParentMass
        { get { return m_PeakListParentMassId; } }

        /// <summary>
        /// Checks whether the id of the schema entry is persistent and true if
        /// PeakListParentMass can be accessed.
        /// </summary>
        public bool HasPeakListParentMass
        { get { return m_HasPeakListParentMass; } }

        /// <summary>
        /// Property that allows to access the id of the field "PeakListProgramName" (program name that created the peak list)
        /// </summary>
        public long PeakListProgramName
        { get { return m_PeakListProgramNameId; } }

        /// <summary>
        /// Checks whether the id of the schema entry is persistent and true if
        /// PeakListProgramName can be accessed.
        /// </summary>
        public bool HasPeakListProgramName
        { get { return m_HasPeakListProgramName; } }

        /// <summary>
        /// Property that allows to access the id of the field "PeakListProgramVersion" (program version of program that created the peak list)
        /// </summary>
        public long PeakListProgramVersion
        { get { return m_PeakListProgramVersionId; } }

        /// <summary>
        /// Checks whether the id of the schema entry is persistent and true if
        /// PeakListProgramVersion can be accessed.
        /// </summary>
        public bool HasPeakListProgramVersion
        { get { return m_HasPeakListProgramVersion; } }

        /// <summary>
        /// Property that allows to access the id of the field "PeakListRootSpectrumId" (guid of root (raw) spectrum of a peak list)
        /// </summary>
        public long PeakListRootSpectrumId
        { get { return m_PeakListRootSpectrumIdId; } }

        /// <summary>
        /// Checks whether the id of the schema entry is persistent and true if
        /// PeakListRootSpectrumId can be accessed.
        /// </summary>
        public bool HasPeakListRootSpectrumId
        { get { return m_HasPeakListRootSpectrumId; } }

        /// <summary>
        /// Property that allows to access the id of the field "ExpNumber" (Experiment Number)
        /// </summary>
        public long ExpNumber
        { get { return m_ExpNumberId; } }

        /// <summary>
        /// Checks whether the id of the schema entry is persistent and true if
        /// ExpNumber can be accessed.
        /// </summary>
        public bool HasExpNumber
        { get { return m_HasExpNumber; } }

        /// <summary>
        /// Property that allows to access the id of the field "ShotCount" (Number of summed shots)
        /// </summary>
        public long ShotCount
        { get { return m_ShotCountId; } }

        /// <summary>
        /// Checks whether the id of the schema entry is persistent and true if
        /// ShotCount can be accessed.
        /// </summary>
        public bool HasShotCount
        { get { return m_HasShotCount; } }

        /// <summary>
        /// Property that allows to access the id of the field "LaserFocus" (Laser beam focus)
        /// </summary>
        public long LaserFocus
        { get { return m_LaserFocusId; } }

        /// <summary>
        /// Checks whether the id of the schema entry is persistent and true if
        /// LaserFocus can be accessed.
        /// </summary>
        public bool HasLaserFocus
        { get { return m_HasLaserFocus; } }

        /// <summary>
        /// Property that allows to access the id of the field "IsCalibrant" (Shows whether the spectrum is a calibrant)
        /// </summary>
        public long IsCalibrant
        { get { return m_IsCalibrantId; } }

        /// <summary>
        /// Checks whether the id of the schema entry is persistent and true if
        /// IsCalibrant can be accessed.
        /// </summary>
        public bool HasIsCalibrant
        { get { return m_HasIsCalibrant; } }

        /// <summary>
        /// Property that allows to access the id of the field "Tic" (Total Ion Current)
        /// </summary>
        public long Tic
        { get { return m_TicId; } }

        /// <summary>
        /// Checks whether the id of the schema entry is persistent and true if
        /// Tic can be accessed.
        /// </summary>
        public bool HasTic
        { get { return m_HasTic; } }

        /// <summary>
        /// Property that allows to access the id of the field "ParentMass_2" (Parent mass of a ms-level 2)
        /// </summary>
        public long ParentMass_2
        { get { return m_ParentMass_2Id; } }

        /// <summary>
        /// Checks whether the id of the schema entry is persistent and true if
        /// ParentMass_2 can be accessed.
        /// </summary>
        public bool HasParentMass_2
        { get { return m_HasParentMass_2; } }

        /// <summary>
        /// Property that allows to access the id of the field "LaserAtten" (LaserPower = 100 percent - Laser beam attenuation)
        /// </summary>
        public long LaserAtten
        { get { return m_LaserAttenId; } }

        /// <summary>
        /// Checks whether the id of the schema entry is persistent and true if
        /// LaserAtten can be accessed.
        /// </summary>
        public bool HasLaserAtten
        { get { return m_HasLaserAtten; } }

        /// <summary>
        /// Property that allows to access the id of the field "LaserRepRate" (Laser repetition rate in Hz)
        /// </summary>
        public long LaserRepRate
        { get { return m_LaserRepRateId; } }

        /// <summary>
        /// Checks whether the id of the schema entry is persistent and true if
        /// LaserRepRate can be accessed.
        /// </summary>
        public bool HasLaserRepRate
        { get { return m_HasLaserRepRate; } }

        /// <summary>
        /// Property that allows to access the id of the field "RetentionTime" (Retention time)
        /// </summary>
        public long RetentionTime
        { get { return m_RetentionTimeId; } }

        /// <summary>
        /// Checks whether the id of the schema entry is persistent and true if
        /// RetentionTime can be accessed.
        /// </summary>
        public bool HasRetentionTime
        { get { return m_HasRetentionTime; } }

        /// <summary>
        /// Property that allows to access the id of the field "MsSpectrumType" (spectrum type)
        /// </summary>
        public long MsSpectrumType
        { get { return m_MsSpectrumTypeId; } }

        /// <summary>
        /// Checks whether the id of the schema entry is persistent and true if
        /// MsSpectrumType can be accessed.
        /// </summary>
        public bool HasMsSpectrumType
        { get { return m_HasMsSpectrumType; } }

        /// <summary>
        /// Property that allows to access the id of the field "DateTime" (date and time)
        /// </summary>
        public long DateTime
        { get { return m_DateTimeId; } }

        /// <summary>
        /// Checks whether the id of the schema entry is persistent and true if
        /// DateTime can be accessed.
        /// </summary>
        public bool HasDateTime
        { get { return m_HasDateTime; } }

        /// <summary>
        /// Property that allows to access the id of the field "CalibDateTime" (date and time of calibration)
        /// </summary>
        public long CalibDateTime
        { get { return m_CalibDateTimeId; } }

        /// <summary>
        /// Checks whether the id of the schema entry is persistent and true if
        /// CalibDateTime can be accessed.
        /// </summary>
        public bool HasCalibDateTime
        { get { return m_HasCalibDateTime; } }

        /// <summary>
        /// Property that allows to access the id of the field "Operator" (Operator name)
        /// </summary>
        public long Operator
        { get { return m_OperatorId; } }

        /// <summary>
        /// Checks whether the id of the schema entry is persistent and true if
        /// Operator can be accessed.
        /// </summary>
        public bool HasOperator
        { get { return m_HasOperator; } }

        /// <summary>
        /// Property that allows to access the id of the field "InstrSerNumber" (Instrument serial number)
        /// </summary>
        public long InstrSerNumber
        { get { return m_InstrSerNumberId; } }

        /// <summary>
        /// Checks whether the id of the schema entry is persistent and true if
        /// InstrSerNumber can be accessed.
        /// </summary>
        public bool HasInstrSerNumber
        { get { return m_HasInstrSerNumber; } }

        /// <summary>
        /// Property that allows to access the id of the field "AcqProgName" (Acquisition program name)
        /// </summary>
        public long AcqProgName
        { get { return m_AcqProgNameId; } }

        /// <summary>
        /// Checks whether the id of the schema entry is persistent and true if
        /// AcqProgName can be accessed.
        /// </summary>
        public bool HasAcqProgName
        { get { return m_HasAcqProgName; } }

        /// <summary>
        /// Property that allows to access the id of the field "AcqProgVersion" (Acquisition program version)
        /// </summary>
        public long AcqProgVersion
        { get { return m_AcqProgVersionId; } }

        /// <summary>
        /// Checks whether the id of the schema entry is persistent and true if
        /// AcqProgVersion can be accessed.
        /// </summary>
        public bool HasAcqProgVersion
        { get { return m_HasAcqProgVersion; } }

        /// <summary>
        /// Property that allows to access the id of the field "AcqMethod" (Acquisition method name)
        /// </summary>
        public long AcqMethod
        { get { return m_AcqMethodId; } }

        /// <summary>
        /// Checks whether the id of the schema entry is persistent and true if
        /// AcqMethod can be accessed.
        /// </summary>
        public bool HasAcqMethod
        { get { return m_HasAcqMethod; } }

        /// <summary>
        /// Property that allows to access the id of the field "SampleId" (Sample name)
        /// </summary>
        public long SampleId
        { get { return m_SampleIdId; } }

        /// <summary>
        /// Checks whether the id of the schema entry is persistent and true if
        /// SampleId can be accessed.
        /// </summary>
        public bool HasSampleId
        { get { return m_HasSampleId; } }

        /// <summary>
        /// Property that allows to access the id of the field "SampleDesc" (Sample description)
        /// </summary>
        public long SampleDesc
        { get { return m_SampleDescId; } }

        /// <summary>
        /// Checks whether the id of the schema entry is persistent and true if
        /// SampleDesc can be accessed.
        /// </summary>
        public bool HasSampleDesc
        { get { return m_HasSampleDesc; } }

        /// <summary>
        /// Property that allows to access the id of the field "MSMSParentGuid" (Guid of MS-parent-spectrum)
        /// </summary>
        public long MSMSParentGuid
        { get { return m_MSMSParentGuidId; } }

        /// <summary>
        /// Checks whether the id of the schema entry is persistent and true if
        /// MSMSParentGuid can be accessed.
        /// </summary>
        public bool HasMSMSParentGuid
        { get { return m_HasMSMSParentGuid; } }

        /// <summary>
        /// Property that allows to access the id of the field "ChipNumber" (Chip number)
        /// </summary>
        public long ChipNumber
        { get { return m_ChipNumberId; } }

        /// <summary>
        /// Checks whether the id of the schema entry is persistent and true if
        /// ChipNumber can be accessed.
        /// </summary>
        public bool HasChipNumber
        { get { return m_HasChipNumber; } }

        /// <summary>
        /// Property that allows to access the id of the field "SpotNumber" (Spot numbers as string)
        /// </summary>
        public long SpotNumber
        { get { return m_SpotNumberId; } }

        /// <summary>
        /// Checks whether the id of the schema entry is persistent and true if
        /// SpotNumber can be accessed.
        /// </summary>
        public bool HasSpotNumber
        { get { return m_HasSpotNumber; } }

        /// <summary>
        /// Property that allows to access the id of the field "TargetId" (TargetID as string)
        /// </summary>
        public long TargetId
        { get { return m_TargetIdId; } }

        /// <summary>
        /// Checks whether the id of the schema entry is persistent and true if
        /// TargetId can be accessed.
        /// </summary>
        public bool HasTargetId
        { get { return m_HasTargetId; } }

        /// <summary>
        /// Property that allows to access the id of the field "RunId" (autoXecute Guid string)
        /// </summary>
        public long RunId
        { get { return m_RunIdId; } }

        /// <summary>
        /// Checks whether the id of the schema entry is persistent and true if
        /// RunId can be accessed.
        /// </summary>
        public bool HasRunId
        { get { return m_HasRunId; } }

        /// <summary>
        /// Property that allows to access the id of the field "AbsSampleCarrierPosition" (Motor position absolute in micro meter)
        /// </summary>
        public long AbsSampleCarrierPosition
        { get { return m_AbsSampleCarrierPositionId; } }

        /// <summary>
        /// Checks whether the id of the schema entry is persistent and true if
        /// AbsSampleCarrierPosition can be accessed.
        /// </summary>
        public bool HasAbsSampleCarrierPosition
        { get { return m_HasAbsSampleCarrierPosition; } }

        /// <summary>
        /// Property that allows to access the id of the field "UserComment1" (User comment 1)
        /// </summary>
        public long UserComment1
        { get { return m_UserComment1Id; } }

        /// <summary>
        /// Checks whether the id of the schema entry is persistent and true if
        /// UserComment1 can be accessed.
        /// </summary>
        public bool HasUserComment1
        { get { return m_HasUserComment1; } }

        /// <summary>
        /// Property that allows to access the id of the field "UserComment2" (User comment 2)
        /// </summary>
        public long UserComment2
        { get { return m_UserComment2Id; } }

        /// <summary>
        /// Checks whether the id of the schema entry is persistent and true if
        /// UserComment2 can be accessed.
        /// </summary>
        public bool HasUserComment2
        { get { return m_HasUserComment2; } }



        /// <summary>
        /// Property for the schema guid.
        /// </summary>
        public Guid SchemaGuid
        {
            // A new Guid is parsed from the constant string on every read. The string must stay a
            // valid guid format, otherwise this getter throws.
            get { return new Guid(g_SchemaGuid); }
        }

        /// <summary>
        /// Property for the schema description.
        /// </summary>
        public string Description
        {
            get { return g_SchemaDescription; }
        }

        /// <summary>
        /// Creates a schema validator.
        /// </summary>
        /// <returns>A valid schema validator that is used for validation of
        /// spectrum access through the metadata access interface or for
        /// tagging metadata with appropriate meta information.</returns>
        public ISchemaValidator Create()
        {
            // Four key groups are passed to the validator: exposed searchable keys, top-level
            // searchable numbers, tag-only accessible keys, and tag-only inaccessible keys. The
            // fourth group is always empty here.
            Dictionary<long, bool> searchKeysExposed = new Dictionary<long, bool>();
            Dictionary<long, bool> searchKeysToTagAccessible = new Dictionary<long,bool>();
            Dictionary<long, bool> searchKeysTopFrac = new Dictionary<long, bool>();
            Dictionary<long, bool> searchKeysToTagInaccessible = new Dictionary<long,bool>();


            // Exposed searchable key names
            if (m_HasPolarity) searchKeysExposed.Add(this.m_PolarityId, true);
            // Each id is added only when its Has flag is true. In a partially loaded schema,
            // several missing tags share the default id 0, and a second Add of 0 to the same
            // dictionary would throw ArgumentException.
            if (m_HasMsAcquisitionMode) searchKeysExposed.Add(this.m_MsAcquisitionModeId, true);
            if (m_HasMsLevel) searchKeysExposed.Add(this.m_MsLevelId, true);
            if (m_HasInstrFamily) searchKeysExposed.Add(this.m_InstrFamilyId, true);
            if (m_HasPeakListSummedSpectra) searchKeysExposed.Add(this.m_PeakListSummedSpectraId, true);
            if (m_HasPeakListParentCharge) searchKeysExposed.Add(this.m_PeakListParentChargeId, true);
            if (m_HasPeakListParentMass) searchKeysExposed.Add(this.m_PeakListParentMassId, true);
            if (m_HasPeakListProgramName) searchKeysExposed.Add(this.m_PeakListProgramNameId, true);
            if (m_HasPeakListProgramVersion) searchKeysExposed.Add(this.m_PeakListProgramVersionId, true);
            if (m_HasPeakListRootSpectrumId) searchKeysExposed.Add(this.m_PeakListRootSpectrumIdId, true);
            if (m_HasExpNumber) searchKeysExposed.Add(this.m_ExpNumberId, true);
            if (m_HasShotCount) searchKeysExposed.Add(this.m_ShotCountId, true);
            if (m_HasLaserFocus) searchKeysExposed.Add(this.m_LaserFocusId, true);
            // The bool value is passed on to the validator as a per-key flag. Here IsCalibrant is
            // the only exposed key set to false.
            if (m_HasIsCalibrant) searchKeysExposed.Add(this.m_IsCalibrantId, false);

            // Top-level searchable numbers
            if (m_HasTic) searchKeysTopFrac.Add(this.m_TicId, true);
            // In this group, ParentMass_2 and RetentionTime carry false, while the other numeric
            // keys carry true.
            if (m_HasParentMass_2) searchKeysTopFrac.Add(this.m_ParentMass_2Id, false);
            if (m_HasLaserAtten) searchKeysTopFrac.Add(this.m_LaserAttenId, true);
            if (m_HasLaserRepRate) searchKeysTopFrac.Add(this.m_LaserRepRateId, true);
            if (m_HasRetentionTime) searchKeysTopFrac.Add(this.m_RetentionTimeId, false);


            // Exposed non-searchable names
            if (m_HasMsSpectrumType) searchKeysToTagAccessible.Add(this.m_MsSpectrumTypeId, true);
            if (m_HasDateTime) searchKeysToTagAccessible.Add(this.m_DateTimeId, true);
            if (m_HasCalibDateTime) searchKeysToTagAccessible.Add(this.m_CalibDateTimeId, true);
            if (m_HasOperator) searchKeysToTagAccessible.Add(this.m_OperatorId, true);
            if (m_HasInstrSerNumber) searchKeysToTagAccessible.Add(this.m_InstrSerNumberId, true);
            if (m_HasAcqProgName) searchKeysToTagAccessible.Add(this.m_AcqProgNameId, true);
            if (m_HasAcqProgVersion) searchKeysToTagAccessible.Add(this.m_AcqProgVersionId, true);
            if (m_HasAcqMethod) searchKeysToTagAccessible.Add(this.m_AcqMethodId, true);
            if (m_HasSampleId) searchKeysToTagAccessible.Add(this.m_SampleIdId, true);
            if (m_HasSampleDesc) searchKeysToTagAccessible.Add(this.m_SampleDescId, true);
            // In this group, MSMSParentGuid and both user comments carry false, while every other
            // accessible key carries true.
            if (m_HasMSMSParentGuid) searchKeysToTagAccessible.Add(this.m_MSMSParentGuidId, false);
            if (m_HasChipNumber) searchKeysToTagAccessible.Add(this.m_ChipNumberId, true);
            if (m_HasSpotNumber) searchKeysToTagAccessible.Add(this.m_SpotNumberId, true);
            if (m_HasTargetId) searchKeysToTagAccessible.Add(this.m_TargetIdId, true);
            if (m_HasRunId) searchKeysToTagAccessible.Add(this.m_RunIdId, true);
            if (m_HasAbsSampleCarrierPosition) searchKeysToTagAccessible.Add(this.m_AbsSampleCarrierPositionId, true);
            if (m_HasUserComment1) searchKeysToTagAccessible.Add(this.m_UserComment1Id, false);
            if (m_HasUserComment2) searchKeysToTagAccessible.Add(this.m_UserComment2Id, false);

            // The validator gets its own four dictionaries, built fresh on each call. Changing
            // them afterwards does not affect any other validator created by this method.
            return new MetadataValidatorMaldi(searchKeysExposed,
                                             searchKeysToTagAccessible,
                                             searchKeysTopFrac,
                                             searchKeysToTagInaccessible);
        }

        /// <summary>
        /// Each id field is meaningful only when its paired Has flag is true. Otherwise it keeps
        /// the default value 0.
        /// </summary>
        private long m_SchemaGuidIdInternal;
        private bool m_HasSchemaGuidInternal;

        private long m_PolarityId;
        private bool m_HasPolarity;

        private long m_MsAcquisitionModeId;
        private bool m_HasMsAcquisitionMode;

        private long m_MsLevelId;
        private bool m_HasMsLevel;

        private long m_InstrFamilyId;
        private bool m_HasInstrFamily;

        private long m_PeakListSummedSpectraId;
        private bool m_HasPeakListSummedSpectra;

        private long m_PeakListParentChargeId;
        private bool m_HasPeakListParentCharge;

        private long m_PeakListParentMassId;
        private bool m_HasPeakListParentMass;

        private long m_PeakListProgramNameId;
        private bool m_HasPeakListProgramName;

        private long m_PeakListProgramVersionId;
        private bool m_HasPeakListProgramVersion;

        private long m_PeakListRootSpectrumIdId;
        private bool m_HasPeakListRootSpectrumId;

        private long m_ExpNumberId;
        private bool m_HasExpNumber;

        private long m_ShotCountId;
        private bool m_HasShotCount;

        private long m_LaserFocusId;
        private bool m_HasLaserFocus;

        private long m_IsCalibrantId;
        private bool m_HasIsCalibrant;

        private long m_TicId;
        private bool m_HasTic;

        private long m_ParentMass_2Id;
        private bool m_HasParentMass_2;

        private long m_LaserAttenId;
        private bool m_HasLaserAtten;

        private long m_LaserRepRateId;
        private bool m_HasLaserRepRate;

        private long m_RetentionTimeId;
        private bool m_HasRetentionTime;

        private long m_MsSpectrumTypeId;
        private bool m_HasMsSpectrumType;

        private long m_DateTimeId;
        private bool m_HasDateTime;

        private long m_CalibDateTimeId;
        private bool m_HasCalibDateTime;

        private long m_OperatorId;
        private bool m_HasOperator;

        private long m_InstrSerNumberId;
        private bool m_HasInstrSerNumber;

        private long m_AcqProgNameId;
        private bool m_HasAcqProgName;

        private long m_AcqProgVersionId;
        private bool m_HasAcqProgVersion;

        private long m_AcqMethodId;
        private bool m_HasAcqMethod;

        private long m_SampleIdId;
        private bool m_HasSampleId;

        private long m_SampleDescId;
        private bool m_HasSampleDesc;

        private long m_MSMSParentGuidId;
        private bool m_HasMSMSParentGuid;

        private long m_ChipNumberId;
        private bool m_HasChipNumber;

        private long m_SpotNumberId;
        private bool m_HasSpotNumber;

        private long m_TargetIdId;
        private bool m_HasTargetId;

        private long m_RunIdId;
        private bool m_HasRunId;

        private long m_AbsSampleCarrierPositionId;
        private bool m_HasAbsSampleCarrierPosition;

        private long m_UserComment1Id;
        private bool m_HasUserComment1;

        private long m_UserComment2Id;
        /// <summary>
        /// Every new tag needs changes in five places: a field pair, a RegisterString call, a
        /// lookup block, a property pair, and an entry in one group of Create.
        /// </summary>
        private bool m_HasUserComment2;


        // Is the schema description string of this schema
        private static string g_SchemaDescription = "Maldi meta data";

        // Is the schema guid of this schema
        private static string g_SchemaGuid = "498F83D1-657D-4860-BDFA-62FF0806E64B";
    }
}
