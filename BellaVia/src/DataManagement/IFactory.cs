/*
 * COM-visible access point that hands out eight factories, covering metadata, reference-counted
 * sandboxes and projects, data sources, deletion records, projects by guid or by path, and storage
 * units.
 */
using System.Runtime.InteropServices;
using BellaVia.Data;
using BellaVia.Data.Access.StorageManagement;
using BellaVia.Storage;
using IDataSourceFactory = BellaVia.Storage.IDataSourceFactory;

namespace BellaVia.DataManagement
{
	[ComVisible(true)]
	public interface IFactory
	{
		IMetadataFactory MetadataFactory { get; }
		ICountedSandboxFactory CountedSandboxFactory { get; }
		ICountedSProjectFactory CountedSProjectFactory { get; }
		IDataSourceFactory DataSourceFactory { get; }
		IDeletedSandboxInfoFactory DeletedSandboxInfoFactory { get; }
		ISProjectFactory SProjectFactory { get; }
		ISProjectInDotDDirectoryFactory SProjectInDotDDirectoryFactory { get; }
		IStorageUnitFactory StorageUnitFactory { get; }
	}
}
