namespace Rpg
{
	/// <summary>
	/// 武器選択メニューの項目. The menu index is cast to this type: index 0 (おまかせ) keeps the
	/// default weapon, so the named weapons start at 1 in menu order.
	/// </summary>
	public enum RpgTestWeaponType
	{
		Sword = 1,
		Sword2,
		Sword3,
		Lance,
		Lance2,
	}
}
