/*
 * Weapon kinds, numbered from None at 0 up to Hammer at 5.
 */
namespace Rpg
{
	public enum RpgWeaponType
	{
		None,
		Lance,
		Sword,
		Twin,
		Bow,
		Hammer
	}
}
