using System;
using BellaVia.Storage.Utilities;

namespace BellaVia.Storage
{

	#region class GuidHelper
	/// <Summary>
	/// Internally used guid helper.
	/// </Summary>
	public class GuidHelper : IGuidHelper
	{
		#region Public
		/// <Summary>
		/// Converts the specified guid into two long values.
		/// </Summary>
		/// <Param name="guidA">First long value.</Param>
		/// <Param name="guidB">Second long value.</Param>
		/// <Param name="guid">Input guid.</Param>
		public void GuidToInt(out long guidA, out long guidB, Guid guid)
		{
			byte[] bytesFromGuid = guid.ToByteArray();
			// Bytes 0-7 and 8-15 of ToByteArray go into the two longs; IntToGuid puts them back in
			// the same places, so the round trip returns the same guid.
			guidA = BitConverter.ToInt64(bytesFromGuid, 0);
			guidB = BitConverter.ToInt64(bytesFromGuid, 8);
		}

		/// <Summary>
		/// Convert the specified long values into guid
		/// </Summary>
		/// <Param name="guidA">First long value.</Param>
		/// <Param name="guidB">Second long value.</Param>
		/// <Returns>Output guid.</Returns>
		public Guid IntToGuid(long guidA, long guidB)
		{
			byte[] g = new byte[16];
			// GetBytes and ToInt64 both use machine byte order, so the pair matches only values
			// produced by GuidToInt on a machine with the same byte order.
			byte[] longBytesA = BitConverter.GetBytes(guidA);
			byte[] longBytesB = BitConverter.GetBytes(guidB);
			longBytesA.CopyTo(g, 0);
			longBytesB.CopyTo(g, 8);
			Guid retGuid = new Guid(g);
			return retGuid;
		}
		#endregion
	}
	#endregion
}
