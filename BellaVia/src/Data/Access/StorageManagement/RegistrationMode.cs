/*
 * Chooses the schema registration behavior. The values start at 1, so default(RegistrationMode)
 * matches neither member.
 */
namespace BellaVia.Data.Access.StorageManagement
{
	public enum RegistrationMode
	{
		RegisterOnDemand = 1,
		ReadOnly = 2
	}
}
