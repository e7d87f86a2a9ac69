using System;
using Rpg.Battle.Data;
using UnityEngine;

namespace Rpg.Battle.Condition
{
	/// <summary>
	/// 死.
	/// </summary>
	public class HunterDeath : HunterBase
	{
		/// <summary>
		/// 効果時間.
		/// </summary>
		private float intervalTime;

		/// <summary>
		/// Initializes a new instance of the <see cref="HunterDeath"/> class.
		/// </summary>
		public HunterDeath()
			: base(Hunter.ConditionFactor.Death, true, "CONDITION_DEATH")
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
			// A refresh resets the kill countdown from the current effectValue.
			if (Check) {
				this.UpdateParam(battleMaster, hunter, info);
			}
		}

		/// <summary>
		/// Updates the parameter.
		/// </summary>
		/// <param name="battleMaster">Battle master.</param>
		/// <param name="hunter">Hunter.</param>
		/// <param name="info">Info.</param>
		private void UpdateParam(BattleMaster battleMaster, Hunter hunter, ConditionSet<Hunter.ConditionFactor>.FactorInfo info)
		{
			// effectValue is stored in tenths of a second. This division happens before the result
			// becomes a float, so it rounds toward zero if effectValue is an integer: 35 becomes 3
			// seconds.
			this.intervalTime = info.effectValue / 10;
		}

		/// <summary>
		/// Action for Activate.
		/// </summary>
		/// <param name="battleMaster">Battle master.</param>
		/// <param name="hunter">Hunter.</param>
		/// <param name="info">Info.</param>
		protected override void OnActivateSelf(BattleMaster battleMaster, Hunter hunter, ConditionSet<Hunter.ConditionFactor>.FactorInfo info)
		{
			// The death state is set first; the countdown to the kill check starts at effectValue
			// / 10 seconds.
			hunter.SetState(battleMaster, "OnDeath");
			this.intervalTime = info.effectValue / 10;
		}

		/// <summary>
		/// Action for Active.
		/// </summary>
		/// <param name="battleMaster">Battle master.</param>
		/// <param name="hunter">Hunter.</param>
		/// <param name="info">Info.</param>
		protected override bool OnActiveSelf(BattleMaster battleMaster, Hunter hunter, ConditionSet<Hunter.ConditionFactor>.FactorInfo info)
		{
			// A hunter that is already dead ends the condition at once, without another kill
			// check.
			if (!hunter.Status.IsAlive) {
				return false;
			}

			// The countdown ticks in seconds of frame time.
			this.intervalTime -= UnityEngine.Time.deltaTime;
			if (this.intervalTime <= 0) {
				// When the time runs out, the kill is judged with the leader monster as the
				// source, which may be null. The condition then ends by returning false.
				battleMaster.JudgeHunterKill(battleMaster.LeaderMonster, hunter);
				this.intervalTime = info.effectValue / 10;
				return false;
			}

			return true;
		}
	}
}
