/*
 * Hunter condition that damages the hunter by effectValue once per second while active. Its
 * duration comes only from HunterBase's effectTime countdown, since OnActiveSelf always returns
 * false.
 */
using UnityEngine;

namespace Rpg.Battle.Condition
{
	public class HunterBleed : HunterBase
	{
		private float intervalTime;

		public HunterBleed() : base(Hunter.ConditionFactor.Bleed, true, "CONDITION_BLEED")
		{
		}

		protected override void OnUpdateCheckSelf(BattleMaster battleMaster, Hunter hunter, ConditionSet<Hunter.ConditionFactor>.FactorInfo info)
		{
			if (base.Check)
			{
				this.UpdateParam();
			}
		}

		protected override void OnActivateSelf(BattleMaster battleMaster, Hunter hunter, ConditionSet<Hunter.ConditionFactor>.FactorInfo info)
		{
			this.UpdateParam();
		}

		protected override bool OnActiveSelf(BattleMaster battleMaster, Hunter hunter, ConditionSet<Hunter.ConditionFactor>.FactorInfo info)
		{
			this.intervalTime += Time.deltaTime;
			if (this.intervalTime >= 1f)
			{
				battleMaster.JudgeHunterDamage(null, hunter, DamageType.Normal, info.effectValue);
				// Subtracting rather than resetting carries the overshoot into the next second;
				// UpdateParam zeroes it on activation or re-check.
				this.intervalTime -= 1f;
			}
			return false;
		}

		private void UpdateParam()
		{
			this.intervalTime = 0f;
		}
	}
}
