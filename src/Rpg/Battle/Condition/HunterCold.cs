using System;
using Rpg.Battle;
using Rpg.Battle.Data;

namespace Rpg.Battle.Condition
{
	/// <summary>
	/// 寒冷.
	/// </summary>
	public class HunterCold : HunterBase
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
		/// Initializes a new instance of the <see cref="HunterCold"/> class.
		/// </summary>
		public HunterCold()
			: base(Hunter.ConditionFactor.Cold, true, "CONDITION_COLD")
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
			// A refresh of the condition re-arms the aura interval and clears the sign flag, so
			// the countdown starts again from the full optionValue.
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
			// Clearing effectTime here leaves this condition alive only through the return value
			// of OnActiveSelf, which follows the leader's cold aura.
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
			// The leader monster may be null, so every use of it below is guarded.
			Monster master = battleMaster.LeaderMonster;

			// The countdown runs in seconds of frame time. For example, with optionValue 5 and
			// auraSignTime 1, the sign goes out after about 4 seconds and the cold state lands
			// after about 5.
			this.intervalTime -= UnityEngine.Time.deltaTime;
			// The sign is sent once per interval, when the time left falls below auraSignTime.
			// UpdateParam clears the flag for the next interval.
			if (!this.isShowSign && this.intervalTime < BattleRules.Instance.auraSignTime) {
				this.isShowSign = true;
				//兆候を出す（オーラ系統）.
				if (master != null && hunter.Status.IsMyOwn) {
					// Only the hunter's own client sends the sign, so the leader gets one message
					// rather than one from each copy of the hunter.
					master.Condition.SendMessage(Monster.ConditionFactor.AuraCold, battleMaster, master, 0);
				}
			}

			// Re-arm before applying the state, so the next interval starts from this tick whether
			// or not the state is blocked.
			if (this.intervalTime < 0) {
				this.UpdateParam(battleMaster, hunter, info);
				// Invincibility or AntiCold skips this strike only; the aura keeps ticking.
				if (!hunter.IsInvincible && !hunter.Condition.Check(Hunter.ConditionFactor.AntiCold)) {
					hunter.SetState(battleMaster, "OnCold");
				}
			}

			// The condition stays active only while a living leader still holds AuraCold. If the
			// leader dies or loses the aura, the condition ends.
			return (master != null && master.Status.IsAlive && master.Condition.Check(Monster.ConditionFactor.AuraCold));
		}

		/// <summary>
		/// Updates the parameter.
		/// </summary>
		/// <param name="battleMaster">Battle master.</param>
		/// <param name="hunter">Hunter.</param>
		/// <param name="info">Info.</param>
		private void UpdateParam(BattleMaster battleMaster, Hunter hunter, ConditionSet<Hunter.ConditionFactor>.FactorInfo info)
		{
			// optionValue is the number of seconds between cold strikes.
			this.intervalTime = info.optionValue;
			this.isShowSign = false;
		}
	}
}
