/*
 * Wraps a stream in a HashableStream and describes its hash algorithm by guid, text and size.
 */
using System;
using System.IO;

namespace BellaVia.Storage.Utilities
{
	public interface IHashableStreamFactory
	{
		HashableStream Create(Stream stream);
		Guid HashAlgorithmIdentifier
		{
			get;
		}
		string HashAlgorithmDescription
		{
			get;
		}
		int HashSizeValue
		{
			get;
		}
	}
}
