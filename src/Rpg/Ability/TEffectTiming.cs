namespace Rpg.Ability
{
	/// <summary>
	/// When a hunter ability fires (the condition id of HunterAbilitySet.AffectAny / Affect).
	/// HitCombo, HitSpAttack and HitCritical are the conditions BattleJudgment's damage cap reads
	/// for a normal, an SP and a critical hit.
	/// </summary>
	public static class TEffectTiming
	{
		// The others are numbered in order from -1, which no ability data holds; their numbers are not known from the code.
		public const int EffectTiming_HitPowerShot = -1;		// パワーショット当たり時
		public const int EffectTiming_HitBulkAttack = -2;	// 乱舞当たり時
		public const int EffectTiming_HitCombo = 103;		// コンボ当たり時
		public const int EffectTiming_HitSpAttack = 64;		// SP攻撃当たり時
		public const int EffectTiming_HitCritical = 120;	// クリティカル当たり時
		public const int EffectTiming_HitNormal = -3;		// 通常当たり時
		public const int EffectTiming_KillMonster = -4;		// モンスター討伐時
	}
}
