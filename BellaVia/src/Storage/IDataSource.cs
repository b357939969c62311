/*
 * Read-only description of the producing program, its registration and its serial and licence
 * numbers, built by IDataSourceFactory.
 */
namespace BellaVia.Storage
{
	public interface IDataSource
	{
		string ProgramName { get; }
		string ProgramVersion { get; }
		string RegisteredUser { get; }
		string RegisteredOrganization { get; }
		string SerialNumber { get; }
		string LicenseNumber { get; }
	}
}
