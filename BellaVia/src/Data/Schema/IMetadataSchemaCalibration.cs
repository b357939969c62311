/*
 * Calibration metadata schema made of six long ids, each paired with a Has flag to test before the
 * id is trusted. DateTime and CalibDateTime are ids, not timestamps.
 */
using BellaVia.Data.Access.StorageManagement;

namespace BellaVia.Data.Schema
{
	/// <summary>
	/// Represents AIDA calibration meatadata schema.
	/// </summary>
	public interface IMetadataSchemaCalibration : ISchemaBase
	{
        long DateTime { get;}
        bool HasDateTime { get;}

        long Operator { get;}
        bool HasOperator { get;}

        long RootSpectrumId { get;}
        bool HasRootSpectrumId { get;}

        long CalibDateTime { get;}
        bool HasCalibDateTime { get;}

        long CalibUseCase { get;}
        bool HasCalibUseCase { get;}

        long CalibResult { get;}
        bool HasCalibResult { get;}
    }
}
