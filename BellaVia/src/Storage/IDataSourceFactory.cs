/*
 * Builds a data source from six strings, given in the same order as IDataSource declares its
 * properties.
 */
namespace BellaVia.Storage
{
	public interface IDataSourceFactory
	{
		IDataSource Create(string programName, string programVersion, string registeredUser, string registeredOrganization, string serialNumber, string licenseNumber);
	}
}
