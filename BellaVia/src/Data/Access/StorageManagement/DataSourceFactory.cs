/*
 * Each Create call returns a new DataSource whose properties are all still null.
 */
using BellaVia.Data;


namespace BellaVia.Data.Access.StorageManagement {
  public class DataSourceFactory : IDataSourceFactory {
    public IDataSource Create() {
      return new DataSource();
    }
  }
}
