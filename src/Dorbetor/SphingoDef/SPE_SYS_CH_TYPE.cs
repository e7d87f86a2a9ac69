/*
 * Channel reliability choice; reliable is 0, so it is what a zeroed field holds.
 */
namespace Dorbetor.SphingoDef
{
	public enum SPE_SYS_CH_TYPE
	{
		SPE_USE_RELIABLE = 0x0,
		SPE_USE_UNRELIABLE = 0x1,
	}
}
