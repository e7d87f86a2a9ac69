namespace Rpg
{
	/// <summary>
	/// 武器の属性 (set on RpgWeaponParam in the scene)
	/// </summary>
	public enum RpgAttribution
	{
	}
}
