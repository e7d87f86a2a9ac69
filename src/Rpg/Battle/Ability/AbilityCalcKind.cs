namespace Rpg.Battle.Ability
{
	/// <summary>
	/// ハンマーのアビリティ効果ID（HunterAbilitySet.Affect の affectId）。
	/// 番号は NeoHammerAttackState が同じ計算に使う値
	/// </summary>
	public enum AbilityCalcKind
	{
		BuildUpValue = 93,	// 溜め増加値
		BuildUpRate = 94,	// 溜め増加率
		FMPower = 96,		// ダメージ上限
		MaxGauge = 99,		// 初期ゲージ（最大値に対する%）
	}
}
