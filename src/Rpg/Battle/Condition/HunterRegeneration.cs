using System;
using Rpg.Battle.Data;

namespace Rpg.Battle.Condition
{
	/// <summary>
	/// 再生.
	/// </summary>
	public class HunterRegeneration : HunterBase
	{
		/// <summary>
		/// 効果時間.
		/// </summary>
		private float intervalTime;
		/// <summary>
		/// 回復量.
		/// </summary>
		private long life;

		/// <summary>
		/// Initializes a new instance of the <see cref="HunterRegeneration"/> class.
		/// </summary>
		public HunterRegeneration()
			: base(Hunter.ConditionFactor.Regeneration, true, "CONDITION_REGENERATION")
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
			// A refresh recalculates the heal amount and restarts the interval.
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
			// optionValue is the heal interval in seconds. If it is 0 or less, a heal happens
			// every frame.
			float updateTime = info.optionValue;
			this.intervalTime += UnityEngine.Time.deltaTime;
			// At most one heal happens per frame; leftover time carries into the next interval.
			if (this.intervalTime >= updateTime) {
				// The heal has no source.
				battleMaster.JudgeHunterHeal(null, hunter, this.life);
				this.intervalTime -= updateTime;
			}

			// Returning false leaves how long regeneration lasts to the shared effectTime
			// handling.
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
			this.intervalTime = 0;
			// A negative effectValue means a flat heal amount. For example, -300 heals 300 each
			// time.
			if (info.effectValue < 0) {
				this.life = -info.effectValue;
			}
			else {
				// Otherwise effectValue is in hundredths of a percent of max life. For example,
				// 500 on 20000 max life heals 1000.
				this.life = hunter.Status.GetMaxLifeWithRate(info.effectValue, 10000);
			}
		}
	}
}
