using System;
using Rpg.Battle;

namespace Rpg.Battle.Condition
{
	/// <summary>
	/// 泥.
	/// </summary>
	public class HunterSlush : HunterBase
	{
		/// <summary>
		/// 制限ダメージ.
		/// </summary>
		private long limitDamage;

		/// <summary>
		/// Initializes a new instance of the <see cref="HunterSlush"/> class.
		/// </summary>
		public HunterSlush()
			: base(Hunter.ConditionFactor.Slush, true, "CONDITION_QUAGMIRE")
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
			// A refresh clears the damage counter, so the limit counts only damage taken since
			// this refresh.
			if (Check) {
				HunterStatus status = hunter.Status;
				status.DamageCount = 0;
				// Unlike sleep, this limit is a flat amount of damage, not a rate of max life.
				this.limitDamage = info.optionValue;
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
			hunter.SetState(battleMaster, "OnSlush");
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
			
			// The mud lasts while time remains and the damage taken is still under the limit.
			if (info.effectTime > 0 && status.DamageCount < this.limitDamage) {
				return true;
			}
			
			// Zeroing effectTime makes breaking free through damage end the condition the same way
			// as running out of time.
			info.effectTime = 0;
			return false;
		}
	}
}
