/*
 * Hunter condition that, once a second while active, damages the hunter by effectValue and heals
 * the monster side by an amount from GetMaxLifeWithRate with optionValue. intervalTime gathers
 * frame time and restarts at zero on activation and when base.Check is true during an update
 * check.
 */
using UnityEngine;

namespace Rpg.Battle.Condition
{
	public class HunterAbsorb : HunterBase
	{
		private float intervalTime;

		public HunterAbsorb() : base(Hunter.ConditionFactor.Absorb, true, "CONDITION_ABSORB")
		{
		}

		protected override void OnUpdateCheckSelf(BattleMaster battleMaster, Hunter hunter, ConditionSet<Hunter.ConditionFactor>.FactorInfo info)
		{
			if (base.Check)
			{
				this.UpdateParam(battleMaster, hunter, info);
			}
		}

		protected override void OnActivateSelf(BattleMaster battleMaster, Hunter hunter, ConditionSet<Hunter.ConditionFactor>.FactorInfo info)
		{
			this.UpdateParam(battleMaster, hunter, info);
		}

		protected override bool OnActiveSelf(BattleMaster battleMaster, Hunter hunter, ConditionSet<Hunter.ConditionFactor>.FactorInfo info)
		{
			this.intervalTime += Time.deltaTime;
			if (this.intervalTime >= 1f)
			{
				battleMaster.JudgeHunterDamage(null, hunter, DamageType.Normal, info.effectValue);
				long maxLifeWithRate = battleMaster.MonsterCommon.GetMaxLifeWithRate(info.optionValue, 10000L);
				battleMaster.JudgeMonsterHeal(null, maxLifeWithRate);
				// Subtracting keeps the overshoot, so 1.02 s leaves 0.02 toward the next tick;
				// only one tick runs per frame.
				this.intervalTime -= 1f;
			}
			return false;
		}

		private void UpdateParam(BattleMaster battleMaster, Hunter hunter, ConditionSet<Hunter.ConditionFactor>.FactorInfo info)
		{
			this.intervalTime = 0f;
		}
	}
}
