using System;


namespace Rpg.Battle.Condition
{
	/// <summary>
	/// 滑る.
	/// </summary>
	public class HunterSlip : HunterBase
	{
		/// <summary>
		/// 効果時間.
		/// </summary>
		private float intervalTime;

		/// <summary>
		/// Initializes a new instance of the <see cref="HunterSlip"/> class.
		/// </summary>
		public HunterSlip()
			: base(Hunter.ConditionFactor.Slip, true, "CONDITION_SLIP")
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
			// A refresh re-arms the slip countdown from optionValue.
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
			// The first slip comes after a full optionValue seconds, not at activation.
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
			// The countdown is paused while the hunter is already slipping, so slips never
			// overlap.
			if (!hunter.NowState.Equals("OnSlip"))
			{
				// The countdown is in seconds of frame time. With optionValue 3, a slip starts
				// about every 3 seconds once the last one has ended.
				this.intervalTime -= UnityEngine.Time.deltaTime;
				if (this.intervalTime < 0) {
					// Re-arm before the slip, so an invincible hunter still waits a full interval
					// before the next try.
					this.UpdateParam(battleMaster, hunter, info);
					if (!hunter.IsInvincible) {
						hunter.SetState(battleMaster, "OnSlip");
					}
				}
			}

			// Returning false leaves how long slipping lasts to the shared effectTime handling.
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
			// optionValue is the number of seconds between slips.
			this.intervalTime = info.optionValue;
		}
	}
}
