/*
 * Multicast modes that work as bit flags: 0x1 adds ALL and 0x2 adds GS, so ALL_GS is 0x1 | 0x2 =
 * 0x3.
 */
namespace Dorbetor.SphingoDef
{
	public enum SPE_MULTICAST_MODE
	{
		SPE_MULTICAST_OTHERS = 0x0,
		SPE_MULTICAST_ALL = 0x1,
		SPE_MULTICAST_OTHERS_GS = 0x2,
		SPE_MULTICAST_ALL_GS = 0x3,
	}
}
