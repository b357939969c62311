/*
 * Long-backed markers in which -1 flags an invalid data source and 0 means none.
 */
namespace BellaVia.Storage
{
	public enum DataSourceConstantValue : long
	{
		InvalidDataSource = - 1,
		None = 0,
	}
}
