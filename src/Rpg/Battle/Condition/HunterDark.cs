using System;
using Rpg.Battle;
using Rpg.Battle.Data;

namespace Rpg.Battle.Condition
{
	/// <summary>
	/// 暗黒.
	/// </summary>
	public class HunterDark : HunterBase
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
		/// 暗闇パック.
		/// </summary>
		private EffectPack blindPack;
		/// <summary>
		/// The node array.
		/// </summary>
		private BattleEffectNode[] nodeArray;

		/// <summary>
		/// Initializes a new instance of the <see cref="HunterDark"/> class.
		/// </summary>
		public HunterDark()
			: base(Hunter.ConditionFactor.Dark, true, "CONDITION_DARK")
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
			// A refresh re-arms the aura interval and clears the sign flag, so the countdown
			// starts again from the full optionValue.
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
			// Clearing effectTime makes this condition's life depend only on the leader's dark
			// aura, through the return value of OnActiveSelf.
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
			// The leader may be null, so every use of it below checks first.
			Monster master = battleMaster.LeaderMonster;

			// The countdown is in seconds of frame time. With optionValue 5 and auraSignTime 1,
			// the sign goes out after about 4 seconds and the dark state lands after about 5.
			this.intervalTime -= UnityEngine.Time.deltaTime;
			// The sign is sent once per interval, once the time left drops below auraSignTime.
			// UpdateParam clears the flag again.
			if (!this.isShowSign && this.intervalTime < BattleRules.Instance.auraSignTime) {
				this.isShowSign = true;
				//兆候を出す（オーラ系統）.
				if (master != null && hunter.Status.IsMyOwn) {
					// Only the hunter's own client signals the leader, which avoids duplicate
					// messages.
					master.Condition.SendMessage(Monster.ConditionFactor.AuraDark, battleMaster, master, 0);
				}
			}

			// Re-arm first, so the next interval starts even when this strike is blocked.
			if (this.intervalTime < 0) {
				this.UpdateParam(battleMaster, hunter, info);
				// Invincibility or AntiDark cancels only this strike; the interval keeps running.
				if (!hunter.IsInvincible && !hunter.Condition.Check(Hunter.ConditionFactor.AntiDark)) {
					hunter.SetState(battleMaster, "OnDark");
				}
			}

			// The condition stays active while a living leader still holds AuraDark, and ends as
			// soon as either stops being true.
			return (master != null && master.Status.IsAlive && master.Condition.Check(Monster.ConditionFactor.AuraDark));
		}

		/// <summary>
		/// Updates the parameter.
		/// </summary>
		/// <param name="battleMaster">Battle master.</param>
		/// <param name="hunter">Hunter.</param>
		/// <param name="info">Info.</param>
		private void UpdateParam(BattleMaster battleMaster, Hunter hunter, ConditionSet<Hunter.ConditionFactor>.FactorInfo info)
		{
			// optionValue is the number of seconds between dark strikes.
			this.intervalTime = info.optionValue;
			this.isShowSign = false;
		}
	}
}
