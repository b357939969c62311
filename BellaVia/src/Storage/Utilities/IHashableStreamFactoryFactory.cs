/*
 * Picks a hashable stream factory by its hash algorithm guid.
 */
using System;

namespace BellaVia.Storage.Utilities
{
	public interface IHashableStreamFactoryFactory
	{
		IHashableStreamFactory Create(Guid hashAlgorithmIdentifier);
	}
}
