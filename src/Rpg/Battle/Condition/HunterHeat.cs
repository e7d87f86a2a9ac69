using System;
using Rpg.Battle.Data;

namespace Rpg.Battle.Condition
{
	/// <summary>
	/// 熱.
	/// </summary>
	public class HunterHeat : HunterBase
	{
		/// <summary>
		/// 効果時間.
		/// </summary>
		private float intervalTime;
		/// <summary>
		/// 兆候表示済み.
		/// </summary>
		private bool isShowSign;

		/// <summary>
		/// Initializes a new instance of the <see cref="HunterHeat"/> class.
		/// </summary>
		public HunterHeat()
			: base(Hunter.ConditionFactor.Heat, true, "CONDITION_HEAT")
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
			// A refresh re-arms the aura interval and clears the sign flag, restarting the
			// countdown from the full optionValue.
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
			// Clearing effectTime means this condition ends only through OnActiveSelf, when the
			// leader loses AuraHeat.
			info.effectTime = 0;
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
			// The leader can be null, so every use of it below is guarded.
			Monster master = battleMaster.LeaderMonster;

			// The countdown is in seconds of frame time. With optionValue 5 and auraSignTime 1,
			// the sign is sent at about 4 seconds and the heat state applies at about 5.
			this.intervalTime -= UnityEngine.Time.deltaTime;
			// The sign is sent once per interval, after the time left drops below auraSignTime.
			if (!this.isShowSign && this.intervalTime < Rpg.Battle.Data.BattleRules.Instance.auraSignTime) {
				this.isShowSign = true;
				//兆候を出す（オーラ系統）.
				if (master != null && hunter.Status.IsMyOwn) {
					// Only the hunter's own client sends the sign, which keeps the leader from
					// getting duplicates.
					master.Condition.SendMessage(Monster.ConditionFactor.AuraHeat, battleMaster, master, 0);
				}
			}
			
			// Re-arm before the strike, so blocked strikes still restart the interval.
			if (this.intervalTime < 0) {
				this.UpdateParam(battleMaster, hunter, info);
				// Invincibility or AntiHeat blocks only this strike.
				if (!hunter.IsInvincible && !hunter.Condition.Check(Hunter.ConditionFactor.AntiHeat)) {
					hunter.SetState(battleMaster, "OnHeat");
				}
			}

			// The condition lives only while a living leader keeps AuraHeat.
			return (master != null && master.Status.IsAlive && master.Condition.Check(Monster.ConditionFactor.AuraHeat));
		}

		/// <summary>
		/// Updates the parameter.
		/// </summary>
		/// <param name="battleMaster">Battle master.</param>
		/// <param name="hunter">Hunter.</param>
		/// <param name="info">Info.</param>
		private void UpdateParam(BattleMaster battleMaster, Hunter hunter, ConditionSet<Hunter.ConditionFactor>.FactorInfo info)
		{
			// optionValue is the number of seconds between heat strikes.
			this.intervalTime = info.optionValue;
			this.isShowSign = false;
		}
	}
}
