/*
 * Maps each AIDA metadata item to a numeric id through a pair of properties: the long id and a Has
 * flag telling whether the schema holds that id. The longs are keys, not values, which is why text
 * items such as AnalysisName are long as well. The id type matches the metadataId parameter of
 * ISandbox.GetMetadataValueFor.
 */
using BellaVia.Data.Access.StorageManagement;

namespace BellaVia.Data.Schema
{
	/// <summary>
	/// Represents AIDA meatadata schema.
	/// </summary>
	public interface IMetadataSchemaAida : ISchemaBase
	{
        /// <summary>
        /// Check HasPolarity before reading Polarity, because the interface does not say what the
        /// id holds when the flag is false.
        /// </summary>
        long Polarity {get;}
        bool HasPolarity {get;}

        long MsScanMode { get; }
        bool HasMsScanMode { get; }

        long MsAcquisitionMode { get; }
        bool HasMsAcquisitionMode { get; }

        long MsLevel { get; }
        bool HasMsLevel { get; }

        long SpectrumId { get; }
        bool HasSpectrumId { get; }

        long SegmentId { get; }
        bool HasSegmentId { get; }

        long TimeStampBase { get;}
        bool HasTimeStampBase { get;}

        long SystemId { get; }
        bool HasSystemId { get; }

        long ProcessMode { get; }
        bool HasProcessMode { get; }

        long UserLevel { get; }
        bool HasUserLevel { get; }

        long SourceType { get; }
        bool HasSourceType { get; }

        long InstrFamily { get; }
        bool HasInstrFamily { get; }

        long AutoMSnTreeId { get; }
        bool HasAutoMSnTreeId { get;}

        long AutoMSnNodeId { get; }
        bool HasAutoMSnNodeId { get; }

        long AutoMSnParentNodeId { get; }
        bool HasAutoMSnParentNodeId { get; }

        long PeakListSummedSpectra { get; }
        bool HasPeakListSummedSpectra { get; }

        long PeakListParentCharge { get; }
        bool HasPeakListParentCharge { get; }

        /// <summary>
        /// RetentionTime here is the id of the retention time item, not a time in any unit.
        /// </summary>
        long RetentionTime { get; }
        bool HasRetentionTime { get; }

        long Tic { get; }
        bool HasTic { get; }

        long IntFirstLine { get; }
        bool HasIntFirstLine { get; }

        long IntMax { get; }
        bool HasIntMax { get; }

        long IntMin { get; }
        bool HasIntMin { get; }

        long HighResMass { get; }
        bool HasHighResMass { get; }

        long MeasurementLow { get; }
        bool HasMeasurementLow { get; }

        long MeasurementUp { get; }
        bool HasMeasurementUp { get; }

        /// <summary>
        /// The _2 suffix is part of the item's name, and IMetadataSchemaMaldi declares the same
        /// ParentMass_2 member.
        /// </summary>
        long ParentMass_2 { get; }
        bool HasParentMass_2 { get; }

        long SpectrumTypeKeyGuid { get; }
        bool HasSpectrumTypeKeyGuid { get; }

        long AnalysisName { get; }
        bool HasAnalysisName { get; }

        long DateTime { get; }
        bool HasDateTime { get; }

        long Operator { get; }
        bool HasOperator { get; }

        long InstrDescription { get; }
        bool HasInstrDescription { get; }

        long InstrProgVersion { get; }
        bool HasInstrProgVersion { get; }

        long InstrSerNumber { get; }
        bool HasInstrSerNumber { get; }

        long AcqProgName { get; }
        bool HasAcqProgName { get; }

        long AcqProgVersion { get; }
        bool HasAcqProgVersion { get; }

        long AcqMethod { get; }
        bool HasAcqMethod { get; }

        long SampleId { get; }
        bool HasSampleId { get; }

        long SampleDesc { get; }
        bool HasSampleDesc { get; }

        long UserLevelDesc { get; }
        bool HasUserLevelDesc { get; }

        long ProcAppDescription { get; }
        bool HasProcAppDescription { get; }

        long ProcMethod { get; }
        bool HasProcMethod { get; }

        /// <summary>
        /// MSMSParentGuid is the id of that metadata item, held as a long like every other member
        /// here, not as a Guid.
        /// </summary>
        long MSMSParentGuid { get; }
        bool HasMSMSParentGuid { get; }
    }
}
