namespace Rpg.Ability
{
	/// <summary>
	/// When a hunter ability fires (the condition id of HunterAbilitySet.AffectAny / Affect).
	/// </summary>
	public static class TEffectTiming
	{
		// Numbered in order from 1 (0 is an empty ability slot); the numbers are not known from the code.
		public const int EffectTiming_HitPowerShot = 1;		// パワーショット当たり時
		public const int EffectTiming_HitBulkAttack = 2;	// 乱舞当たり時
		public const int EffectTiming_HitCombo = 3;			// コンボ当たり時
		public const int EffectTiming_HitSpAttack = 4;		// SP攻撃当たり時
		public const int EffectTiming_HitCritical = 5;		// クリティカル当たり時
		public const int EffectTiming_HitNormal = 6;		// 通常当たり時
		public const int EffectTiming_KillMonster = 7;		// モンスター討伐時
	}
}
