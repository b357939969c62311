using System;
using System.Globalization;

namespace BellaVia.Storage
{
	/// <summary>
	/// Creates the record of a sandbox deletion, dated now.
	/// </summary>
	public class DeletedSandboxInfoFactory : IDeletedSandboxInfoFactory
	{
		public IDeletedSandboxInfo Create()
		{
			return new DeletedSandboxInfo(DateTime.Now.ToString("o", CultureInfo.InvariantCulture));
		}
	}
}
