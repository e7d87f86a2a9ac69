/*
 * Unit sides: Enemy is 1, Player is 2, Invalid is 0.
 */
namespace Rpg
{
	public enum RpgUnitType
	{
		Invalid = 0,
		Enemy,
		Player,
	}
}
