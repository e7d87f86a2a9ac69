using System;
using Rpg.Battle.Data;

namespace Rpg.Battle.Condition
{
	/// <summary>
	/// 発熱.
	/// </summary>
	public class HunterFever : HunterBase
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
		/// Initializes a new instance of the <see cref="HunterFever"/> class.
		/// </summary>
		public HunterFever()
			: base(Hunter.ConditionFactor.Fever, true, "CONDITION_CONTRARINESS")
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
			// A refresh recalculates the damage and restarts the one-second tick.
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
			// Activation uses the same setup as a refresh, including setting the fever state.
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
			// Time carries over, so a long frame keeps its remainder. At most one tick happens per
			// frame, even when deltaTime is over 1.
			this.intervalTime += UnityEngine.Time.deltaTime;
			if (this.intervalTime >= 1) {
				// There is no source attacker; the damage is Normal type, not Poison.
				battleMaster.JudgeHunterDamage(null, hunter, Rpg.Battle.DamageType.Normal, this.damage);
				this.intervalTime -= 1;
			}

			// Returning false leaves the condition's life to the shared effectTime handling.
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
			// Resetting the timer makes the first damage tick land one full second after each
			// activation or refresh.
			this.intervalTime = 0;
			// effectValue is per-mille of max life. For example, 50 on 20000 max life gives 1000
			// damage each second.
			this.damage = hunter.Status.GetMaxLifeWithRate(info.effectValue, 1000);
			// The fever state is reapplied on every refresh as well as on activation.
			hunter.SetState(battleMaster, "OnFever");
		}
	}
}
