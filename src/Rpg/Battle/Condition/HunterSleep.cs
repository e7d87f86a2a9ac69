using System;
using Rpg.Battle.Condition;
using Rpg.Battle;

namespace Rpg.Battle.Condition
{
	/// <summary>
	/// 睡眠.
	/// </summary>
	public class HunterSleep : HunterBase
	{
		/// <summary>
		/// 制限ダメージ.
		/// </summary>
		private long limitDamage;
		/// <summary>
		/// 効果時間.
		/// </summary>
		private float intervalTime;

		/// <summary>
		/// Initializes a new instance of the <see cref="HunterSleep"/> class.
		/// </summary>
		public HunterSleep()
			: base(Hunter.ConditionFactor.Sleep, true, "CONDITION_SLEEP")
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
			// A refresh clears the damage counter, so the wake-up threshold counts only damage
			// taken since this refresh.
			if (Check) {
				this.intervalTime = 0;
				HunterStatus status = hunter.Status;
				status.DamageCount = 0;
				// optionValue is the percent of max life the hunter can take before waking. For
				// example, 10 on 20000 max life means 2000.
				this.limitDamage = status.GetMaxLifeWithRate(info.optionValue, 100);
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
			hunter.SetState(battleMaster, "OnSleep");
		}

		/// <summary>
		/// Action for Active.
		/// </summary>
		/// <param name="battleMaster">Battle master.</param>
		/// <param name="hunter">Hunter.</param>
		/// <param name="info">Info.</param>
		protected override bool OnActiveSelf(BattleMaster battleMaster, Hunter hunter, ConditionSet<Hunter.ConditionFactor>.FactorInfo info)
		{
			HunterStatus status = hunter.Status;
			this.intervalTime += UnityEngine.Time.deltaTime;
			if (this.intervalTime >= 1) {
				// effectValue is percent of max life healed each second while asleep.
				long life = status.GetMaxLifeWithRate(info.effectValue, 100);
				battleMaster.JudgeHunterHeal(null, hunter, life);
				this.intervalTime -= 1;
			}
			
			// Sleep lasts while time remains and the damage taken is still under the limit.
			if (info.effectTime > 0 && status.DamageCount < this.limitDamage) {
				return true;
			}
			
			// Zeroing effectTime makes waking early from damage end the condition the same way as
			// running out of time.
			info.effectTime = 0;
			return false;
		}
	}
}
