/*
 * Names four sandbox kinds numbered 0 to 3, so RawData is also the default zero value.
 */
namespace BellaVia.Data.Access.StorageManagement
{
	public enum SandboxType
	{
		RawData = 0,
		ResultData = 1,
		Normal = 2,
		Tip = 3,
	}
}
