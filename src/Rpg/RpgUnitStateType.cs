/*
 * Unit states; None is -1, so Mock is 0 and Idle is 1.
 */
namespace Rpg
{
	public enum RpgUnitStateType
	{
		None = -1,

		Mock,

		Idle,
		Attack,
		Guard,
		Dodge,
		Reflect,
		Damaged,
		Dead,
		Angry,
		Struggle,
		GearBurst,
		Counter,
		Holding,
		Capturing,
	}
}
