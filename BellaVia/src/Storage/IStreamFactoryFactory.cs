using System;

namespace BellaVia.Storage
{
	/// <summary>
	/// Interface for to create a stream factory.
	/// </summary>
	public interface IStreamFactoryFactory
	{
		/// <summary>
		/// Creates streams for one container found under the given path.
		/// </summary>
		IStreamFactory CreateStreamFactory(string path, Guid containerGuid);
	}
}
