/*
 * Has one settable string naming a third party directory as its only member.
 */
namespace BellaVia.Data.Access.StorageManagement
{
	public interface IThirdPartyDirectFileAccess
	{
		string ThirdPartyDirectory { get; set; }
	}
}
