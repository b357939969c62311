/*
 * Exposes the storage project (ISProject) that backs a storage unit provider.
 */
using BellaVia.Storage;

namespace BellaVia.Data.Access.StorageManagement.Internal
{
	public interface IStorageUnitProviderStorage
	{
		ISProject SProject { get; }
	}
}
