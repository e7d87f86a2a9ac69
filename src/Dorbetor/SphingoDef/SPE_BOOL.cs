/*
 * Native boolean with false as 0 and true as -1, so a plain 1 matches neither member.
 */
namespace Dorbetor.SphingoDef
{
	public enum SPE_BOOL
	{
		SPE_FALSE = 0,
		SPE_TRUE = -1,
	}
}
