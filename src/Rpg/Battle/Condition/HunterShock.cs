using System;
using Rpg.Battle.Condition;
using Rpg.Battle.Data;

namespace Rpg.Battle.Condition
{
	/// <summary>
	/// 感電.
	/// </summary>
	public class HunterShock : HunterBase
	{
		/// <summary>
		/// 効果時間.
		/// </summary>
		private float intervalTime;

		/// <summary>
		/// Initializes a new instance of the <see cref="HunterShock"/> class.
		/// </summary>
		public HunterShock()
			: base(Hunter.ConditionFactor.Shock, true, "CONDITION_SHOCK")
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
			// A refresh restarts the one-second damage tick from zero.
			if (Check) {
				this.intervalTime = 0;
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
			// Recovery runs only if the hunter is alive, so death handling is not overridden.
			if (hunter.Status.IsAlive) {
				// A captured hunter keeps its captured state instead of playing the damaged
				// reaction.
				if (!hunter.Status.IsCaptured) {
					hunter.SetState(battleMaster, "OnDamaged");
				}
				hunter.SetActivity(battleMaster, "ControlAction");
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
			// Shock uses the same OnFreeze state as freezing and restricts the hunter's action,
			// but shows no ice icon.
			hunter.SetState(battleMaster, "OnFreeze");
			hunter.SetActivity(battleMaster, "RestrictAction");
		}

		/// <summary>
		/// Action for Active.
		/// </summary>
		/// <param name="battleMaster">Battle master.</param>
		/// <param name="hunter">Hunter.</param>
		/// <param name="info">Info.</param>
		protected override bool OnActiveSelf(BattleMaster battleMaster, Hunter hunter, ConditionSet<Hunter.ConditionFactor>.FactorInfo info)
		{
			// Time carries over between ticks. At most one tick happens per frame.
			this.intervalTime += UnityEngine.Time.deltaTime;
			if (this.intervalTime >= 1) {
				// effectValue is a flat amount of Thunder damage each second, not a rate of max
				// life.
				battleMaster.JudgeHunterDamage(null, hunter, Rpg.Battle.DamageType.Thunder, info.effectValue);
				this.intervalTime -= 1;
			}

			// Returning false leaves how long shock lasts to the shared effectTime handling.
			return false;
		}
	}
}
