namespace Rpg.Battle.Data
{
	/// <summary>
	/// アビリティの条件
	/// </summary>
	public static class AbilityData
	{
		/// <summary>
		/// ハンマーのアビリティ条件ID（HunterAbilitySet.Affect の condId）。
		/// 番号は NeoHammerAttackState が同じ計算に使う値
		/// </summary>
		public enum GearType
		{
			GEAR_PREMIUM_HAMMER_FM = 127,
			GEAR_PREMIUM_HAMMER = 139,
			GEAR_PREMIUM_HAMMER_BUILDUP = 141,
		}
	}
}
