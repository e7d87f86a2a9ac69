namespace Simulation
{
	/// <summary>
	/// Codes of the gear burst base data (SimJsonGearBurstBaseData.damageExp).
	/// </summary>
	public class GearBurstDef
	{
		/// <summary>
		/// The kinds that cost something are the expressions BattleJudgment.CalcConsumption prices.
		/// ATTACK's number is not known from the code (numbered -1, which no burst data holds).
		/// </summary>
		public enum BURST_TYPE
		{
			ATTACK = -1,					// 与ダメージから回復
			DIRECT_DAMAGE = 102,		// 最大体力の割合を自分に
			COMBO_CUNSUMPTION = 105,	// 連撃数を消費
			OWN_HP = 113,				// ギアゲージを消費
			COIN_HUNT = 114,			// 所持コインを消費
		}
	}
}
