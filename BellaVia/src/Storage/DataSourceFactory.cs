/*
 * Creates a DataSource from the program's name and version, the registered user and organization,
 * and the serial and license numbers, passed through unchanged.
 */
namespace BellaVia.Storage
{
	/// <summary>
	/// Creates <see cref="DataSource"/> objects.
	/// </summary>
	public class DataSourceFactory : IDataSourceFactory
	{
		public IDataSource Create(string programName, string programVersion, string registeredUser, string registeredOrganization, string serialNumber, string licenseNumber)
		{
			return new DataSource(programName, programVersion, registeredUser, registeredOrganization, serialNumber, licenseNumber);
		}
	}
}
