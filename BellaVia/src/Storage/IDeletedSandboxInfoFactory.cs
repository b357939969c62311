/*
 * Creates a deletion record without arguments, so the settable User and Reason are filled in
 * afterwards.
 */
namespace BellaVia.Storage
{
	public interface IDeletedSandboxInfoFactory
	{
		IDeletedSandboxInfo Create();
	}
}
