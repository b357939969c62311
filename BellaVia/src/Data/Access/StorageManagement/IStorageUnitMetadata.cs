/*
 * Six settable string properties describe a storage unit, and the date is held as a string rather
 * than a typed value.
 */
namespace BellaVia.Data.Access.StorageManagement
{
	public interface IStorageUnitMetadata
	{
		string User { get; set; }
		string Date { get; set; }
		string SampleId { get; set; }
		string SampleName { get; set; }
		string Description { get; set; }
		string Comment { get; set; }
	}
}
