/*
 * Result of a stream state query, with None as the default value.
 */
namespace BellaVia.Storage
{
	public enum StreamState
	{
		None,
		DoesNotExist,
		IsNotLocked,
		IsLocked
	}
}
