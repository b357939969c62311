using System;

namespace BellaVia.Storage.Utilities
{
	/// <summary>
	/// Helper interface to convert Storage.Guid into two Int64 and vice versa.
	/// </summary>
	public interface IGuidHelper
	{
		/// <summary>
		/// Splits a Guid's 128 bits into two long values, guidA and guidB; IntToGuid joins them
		/// back.
		/// </summary>
		void GuidToInt(out long guidA, out long guidB, Guid guid);
		Guid IntToGuid(long guidA, long guidB);
	}
}
