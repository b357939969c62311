/*
 * Creates a DTO writer over the given sandbox, paired with the formatter passed in.
 */
using System.Runtime.Serialization;
using BellaVia.Storage;

namespace BellaVia.Data.ObjectModel
{
	public interface ISandboxWriterFactory
	{
		ISandboxDtoWriter Create(ISandbox sandbox, IFormatter formatter);
	}
}
