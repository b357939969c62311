/*
 * Maps MALDI metadata items to long ids, each paired with a Has flag telling whether the schema
 * holds it. It shares names such as Polarity, MsLevel, Tic and ParentMass_2 with the AIDA schema
 * but differs elsewhere. It has no MsScanMode, and the peak list program and parent mass items,
 * plus the laser, chip, spot and target ids, appear only here.
 */
using BellaVia.Data.Access.StorageManagement;

namespace BellaVia.Data.Schema
{
	/// <summary>
	/// Represents MALDI meatadata schema.
	/// </summary>
	public interface IMetadataSchemaMaldi : ISchemaBase
	{
        long Polarity {get;}
        bool HasPolarity {get;}

        long MsAcquisitionMode { get;}
        bool HasMsAcquisitionMode {get;}

        long MsLevel { get;}
        bool HasMsLevel { get;}

        long InstrFamily { get;}
        bool HasInstrFamily { get;}

        long PeakListSummedSpectra { get;}
        bool HasPeakListSummedSpectra { get;}

        long PeakListParentCharge { get;}
        bool HasPeakListParentCharge { get;}

        /// <summary>
        /// PeakListParentMass and ParentMass_2 are separate members with their own Has flags, so
        /// test each one independently.
        /// </summary>
        long PeakListParentMass { get;}
        bool HasPeakListParentMass { get;}

        long PeakListProgramName { get;}
        bool HasPeakListProgramName {get;}

        long PeakListProgramVersion { get;}
        bool HasPeakListProgramVersion {get;}

        long PeakListRootSpectrumId {get;}
        bool HasPeakListRootSpectrumId { get;}

        long ExpNumber { get;}
        bool HasExpNumber { get;}

        long ShotCount { get;}
        bool HasShotCount { get;}

        long LaserFocus { get;}
        bool HasLaserFocus { get;}

        /// <summary>
        /// IsCalibrant is a long id like the rest, even though IMsSpectrumMetadataMaldi exposes the
        /// matching value as a nullable bool.
        /// </summary>
        long IsCalibrant { get;}
        bool HasIsCalibrant { get;}

        long Tic {get;}
        bool HasTic {get;}

        long ParentMass_2 { get;}
        bool HasParentMass_2 {get;}

        long LaserAtten { get;}
        bool HasLaserAtten {get;}

        long LaserRepRate {get;}
        bool HasLaserRepRate { get;}

        long RetentionTime { get;}
        bool HasRetentionTime { get;}

        long MsSpectrumType { get;}
        bool HasMsSpectrumType { get;}

        /// <summary>
        /// DateTime and CalibDateTime are separate ids, and IMsSpectrumMetadataMaldi holds both
        /// values as strings.
        /// </summary>
        long DateTime {get;}
        bool HasDateTime {get;}

        long CalibDateTime {get;}
        bool HasCalibDateTime {get;}

        long Operator { get;}
        bool HasOperator {get;}

        long InstrSerNumber { get;}
        bool HasInstrSerNumber { get;}

        long AcqProgName { get;}
        bool HasAcqProgName { get;}

        long AcqProgVersion {get;}
        bool HasAcqProgVersion { get;}

        long AcqMethod {get;}
        bool HasAcqMethod {get;}

        long SampleId {get;}
        bool HasSampleId { get;}

        long SampleDesc { get;}
        bool HasSampleDesc { get;}

        long MSMSParentGuid {get;}
        bool HasMSMSParentGuid { get;}

        long ChipNumber { get;}
        bool HasChipNumber {get;}

        long SpotNumber { get;}
        bool HasSpotNumber { get;}

        long TargetId { get;}
        bool HasTargetId { get;}

        long RunId { get;}
        bool HasRunId { get;}

        long AbsSampleCarrierPosition { get;}
        bool HasAbsSampleCarrierPosition { get;}

        long UserComment1 {get;}
        bool HasUserComment1 { get;}

        long UserComment2 { get;}
        bool HasUserComment2 { get;}
	}
}
