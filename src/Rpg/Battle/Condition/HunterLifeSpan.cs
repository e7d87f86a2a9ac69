using System;
using Rpg.Battle;
using Rpg.Battle.Data;
using DRAROTEC;

namespace Rpg.Battle.Condition
{
	/// <summary>
	/// 老化.
	/// </summary>
	public class HunterLifeSpan : HunterBase
	{
		/// <summary>
		/// 老衰パック.
		/// </summary>
		private EffectPack edPack;
		/// <summary>
		/// 次回発動時間.
		/// </summary>
		private float timeRecp;
		/// <summary>
		///ダメージアニメーション名.
		/// </summary>
		private string animName;
		/// <summary>
		/// 爆発済み.
		/// </summary>
		private bool isBomb;
		/// <summary>
		/// The step.
		/// </summary>
		private int step;

		/// <summary>
		/// Initializes a new instance of the <see cref="HunterLifeSpan"/> class.
		/// </summary>
		public HunterLifeSpan()
			: base(Hunter.ConditionFactor.LifeSpan, true, "CONDITION_LIFE_SPAN")
		{
			// The finishing effect pack is loaded once, when the condition is created, and reused
			// at every burst.
			this.edPack = HunterBaseData.Instance.GetEffectPack("HUN_CONDITION_LIFE_SPAN_ED");
		}
		
		/// <summary>
		/// Update check.
		/// </summary>
		/// <param name="battleMaster">Battle master.</param>
		/// <param name="hunter">Hunter.</param>
		/// <param name="info">Info.</param>
		protected override void OnUpdateCheckSelf(BattleMaster battleMaster, Hunter hunter, ConditionSet<Hunter.ConditionFactor>.FactorInfo info)
		{
			if (Check) {
				this.isBomb = false;
				// timeRecp is the reciprocal of the starting time, so later frames can turn the
				// time left into a percentage. A zero time leaves it at 0 rather than dividing by
				// zero.
				this.timeRecp = (info.effectTime != 0)? 1 / info.effectTime: 0;
				// A refresh clears the burst flag and restarts the countdown display from full, at
				// 100 percent.
				this.step = ConditionBaseData.Instance.GetLifeSpanStep(0, 100, info.effectTime);
				hunter.View.InfoView.PlayBomb(this.step);
			}
		}

		/// <summary>
		/// Action for Inactivate.
		/// </summary>
		/// <param name="battleMaster">Battle master.</param>
		/// <param name="hunter">Hunter.</param>
		/// <param name="info">Info.</param>
		protected override void OnInactivateSelf(BattleMaster battleMaster, Hunter hunter, ConditionSet<Hunter.ConditionFactor>.FactorInfo info)
		{
			// If the burst has already fired, its final display is left alone instead of being
			// stopped.
			if (!this.isBomb) {
				hunter.View.InfoView.StopBomb();
			}
		}

		/// <summary>
		/// Action for Active.
		/// </summary>
		/// <param name="battleMaster">Battle master.</param>
		/// <param name="hunter">Hunter.</param>
		/// <param name="info">Info.</param>
		protected override bool OnActiveSelf(BattleMaster battleMaster, Hunter hunter, ConditionSet<Hunter.ConditionFactor>.FactorInfo info)
		{
			if (info.effectTime > 0) {
				// This is the percentage of time left. For example, 3 seconds left of 10 gives 30.
				int per = (int)(info.effectTime * this.timeRecp * 100);
				int nextStep = ConditionBaseData.Instance.GetLifeSpanStep(hunter.View.InfoView.CurerentStepBomb, per, info.effectTime);
				// The display step only moves down, or replays when the current step has not
				// played yet, so it never flickers back.
				if (this.step > nextStep || !hunter.View.InfoView.IsCurerentStepBombPlayed) {
					this.step = nextStep;
					hunter.View.InfoView.PlayBomb(this.step);
				}

				// The burst fires only once effectTime reaches 0; until then the condition stays
				// active.
				return true;
			}
			this.isBomb = true;
			
			// effectValue is percent of max life. For example, 30 on 20000 max life gives 6000
			// before any reduction.
			long damage = hunter.Status.GetMaxLifeWithRate(info.effectValue, 100);
			long defValue = hunter.Ability.Affect(battleMaster, hunter, battleMaster.LeaderMonster, Rpg.Battle.Data.BasicAbilityType.ReduceDamgaePer, 169, damage);
			// The ability reduction is a percent, clamped so the result never goes below zero. For
			// example, a 25 reduction turns 6000 into 4500, and anything over 100 gives 0.
			damage = damage * SysUtil.Max(0, 100 - defValue) / 100;

			battleMaster.JudgeHunterDamage(null, hunter, DamageType.Normal, damage);

			hunter.CreateEffect(battleMaster, this.edPack, null, null);

			// The last step shown is for 0 percent time left.
			hunter.View.InfoView.PlayBomb(ConditionBaseData.Instance.GetLifeSpanStep(this.step, 0, info.effectTime));

			// After the burst the condition ends.
			return false;
		}
	}
}
