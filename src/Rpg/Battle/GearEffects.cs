namespace Rpg.Battle
{
	/// <summary>
	/// Ability ids of the premium weapons' gimmicks (affect and condition ids of HunterAbilitySet).
	/// MAX_THROWING_STRENGTH is the damage-cap affect BattleJudgment reads (96), LOCKED_ON_UNLIMITED_SLASH
	/// the sword's full-charge condition BattleMaster and HunterHoldingState use (122).
	/// </summary>
	public enum GearEffects
	{
		// Numbered in order from -1, which no ability data holds; these numbers are not known from the code.
		GIMMICK_NUM_UP = -1,				// ギミック回数追加
		ROD_SPELL_NUM = -2,				// 魔法の発動回数
		SWORD_POTION_NUM = -3,			// ポーションの発動回数
		HOLD_TIME_DECREASE = -4,			// 溜め時間短縮
		HOLD_TIME_DECREASE_RATE = -5,	// 溜め時間短縮（千分率）

		MAX_THROWING_STRENGTH = 96,
		LOCKED_ON_UNLIMITED_SLASH = 122,
	}
}
