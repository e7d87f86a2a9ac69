/*
 * Server status codes 0 to 3, where 0, the default value, means unknown.
 */
namespace Dorbetor.SphingoDef
{
	public enum SPE_PING_SVSTAT
	{
		SPE_PING_SVSTAT_UNKNOWN = 0,
		SPE_PING_SVSTAT_ACCEPTING = 1,
		SPE_PING_SVSTAT_REFUSING = 2,
		SPE_PING_SVSTAT_DOWN = 3,
	}
}
