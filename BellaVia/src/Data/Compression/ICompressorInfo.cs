/*
 * Lists the available compressor guids with their descriptions and names the standard one,
 * returning guids rather than compressor instances.
 */
using System;
using System.Collections.Generic;

namespace BellaVia.Data.Compression
{
	public interface ICompressorInfo
	{
		IList<Guid> GetAvailableCompressors();
		string GetCompressorDescription(Guid compressorGuid);
		Guid GetStandardCompressorGuid();
	}
}
