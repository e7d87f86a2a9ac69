/*
 * Unit body regions; Body starts at 1, so 0 stays Invalid.
 */
namespace Rpg
{
	public enum RpgUnitRegion
	{
		Invalid = 0,

		Body = 1,
		Waist,
		Head,
		Wing,
		Leg,
		Tail
	}
}
