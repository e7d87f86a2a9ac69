using System;
using Rpg.Battle.Data;

namespace Rpg.Battle.Condition
{
	/// <summary>
	/// 毒.
	/// </summary>
	public class HunterPoison : HunterBase
	{
		/// <summary>
		/// 効果時間.
		/// </summary>
		private float intervalTime;
		/// <summary>
		/// 毎ターンのダメージ.
		/// </summary>
		private long damage;

		/// <summary>
		/// Initializes a new instance of the <see cref="HunterPoison"/> class.
		/// </summary>
		public HunterPoison()
			: base(Hunter.ConditionFactor.Poison, true, "CONDITION_POISON")
		{
		}
		
		/// <summary>
		/// Update check.
		/// </summary>
		/// <param name="battleMaster">Battle master.</param>
		/// <param name="hunter">Hunter.</param>
		/// <param name="info">Info.</param>
		protected override void OnUpdateCheckSelf(BattleMaster battleMaster, Hunter hunter, ConditionSet<Hunter.ConditionFactor>.FactorInfo info)
		{
			// A refresh recalculates the damage from the current max life and restarts the
			// one-second tick.
			if (Check) {
				this.UpdateParam(battleMaster, hunter, info);
			}
		}

		/// <summary>
		/// Action for Activate.
		/// </summary>
		/// <param name="battleMaster">Battle master.</param>
		/// <param name="hunter">Hunter.</param>
		/// <param name="info">Info.</param>
		protected override void OnActivateSelf(BattleMaster battleMaster, Hunter hunter, ConditionSet<Hunter.ConditionFactor>.FactorInfo info)
		{
			this.UpdateParam(battleMaster, hunter, info);
		}
		
		/// <summary>
		/// Action for Active.
		/// </summary>
		/// <param name="battleMaster">Battle master.</param>
		/// <param name="hunter">Hunter.</param>
		/// <param name="info">Info.</param>
		protected override bool OnActiveSelf(BattleMaster battleMaster, Hunter hunter, ConditionSet<Hunter.ConditionFactor>.FactorInfo info)
		{
			// Time carries over between ticks. At most one tick happens per frame, even if
			// deltaTime is over 1.
			this.intervalTime += UnityEngine.Time.deltaTime;
			if (this.intervalTime >= 1) {
				// The damage has no source attacker and uses the Poison damage type.
				battleMaster.JudgeHunterDamage(null, hunter, Rpg.Battle.DamageType.Poison, this.damage);
				this.intervalTime -= 1;
			}

			// Returning false leaves how long poison lasts to the shared effectTime handling.
			return false;
		}
		
		/// <summary>
		/// Updates the parameter.
		/// </summary>
		/// <param name="battleMaster">Battle master.</param>
		/// <param name="hunter">Hunter.</param>
		/// <param name="info">Info.</param>
		private void UpdateParam(BattleMaster battleMaster, Hunter hunter, ConditionSet<Hunter.ConditionFactor>.FactorInfo info)
		{
			// Resetting the timer puts the first tick one second after each activation or refresh.
			this.intervalTime = 0;
			// effectValue is in hundredths of a percent of max life. For example, 250 on 20000 max
			// life gives 500 damage each second.
			this.damage = hunter.Status.GetMaxLifeWithRate(info.effectValue, 10000);
		}
	}
}
