namespace Rpg.Battle.Ability
{
	/// <summary>
	/// ダメージのアビリティ効果ID（HunterAbilitySet.Affect の affectId）。
	/// 番号は BattleMaster が同じ計算（攻撃力補正・攻撃回数）に使う値
	/// </summary>
	public enum Kind
	{
		DamageRateAbility = 1,		// 攻撃力補正（%）
		AddDamageAbility = 100,		// 攻撃回数加算
		AddRateDamageAbility = 101,	// 攻撃回数加算（%）
	}
}
