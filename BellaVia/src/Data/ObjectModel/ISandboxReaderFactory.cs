/*
 * Creates a DTO reader over the given sandbox, paired with the formatter passed in.
 */
using System.Runtime.Serialization;
using BellaVia.Storage;

namespace BellaVia.Data.ObjectModel
{
	public interface ISandboxReaderFactory
	{
		ISandboxDtoReader Create(ISandbox sandbox, IFormatter formatter);
	}
}
