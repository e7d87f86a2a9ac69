namespace Rpg.Battle
{
	/// <summary>
	/// アビリティの効果ID（HunterAbilitySet.Affect の affectId）。
	/// 番号は DaggerAttackState が同じ計算に使う値（攻撃回数増加 = 21）
	/// </summary>
	public static class AbilityActTiming
	{
		public const int Attack = 21;
	}

	/// <summary>
	/// アビリティの条件ID（HunterAbilitySet.Affect の condId）。
	/// 番号は DaggerAttackState の攻撃回数の計算と同じ（52 = 武器条件：双剣）
	/// </summary>
	public static class AbilityAction
	{
		public const int AttackCountUp = 52;
		public const int AttackCountUpAAmount = 106;
		public const int AttackCountUpAmount = 205;
		public const int AttackCountUpAReinument = 228;
	}
}
