using System;
using Rpg.Battle.Condition;
using Rpg.Battle;

namespace Rpg.Battle.Condition
{
	/// <summary>
	/// 狂乱.
	/// </summary>
	public class HunterPanic : HunterBase
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="HunterPanic"/> class.
		/// </summary>
		public HunterPanic()
			: base(Hunter.ConditionFactor.Panic, true, "CONDITION_PANIC")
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
			// Each activation or refresh shuffles the attack actions again. Inactivation resets
			// them.
			if (Check) {
				hunter.SendMessage("ShuffleAttackActions", battleMaster, hunter);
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
			// The attack actions are reset on every client, but the panic-mode button flag belongs
			// only to the hunter's own client.
			hunter.SendMessage("ResetAttackActions", battleMaster, hunter);
			if (hunter.Status.IsMyOwn) {
				RpgUIManager.btlButton.IsPanicMode = false;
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
			if (hunter.Status.IsMyOwn) {
				// Only the local player's battle buttons enter panic mode; copies of other
				// players' hunters do not touch the UI.
				RpgUIManager.btlButton.IsPanicMode = true;
			}
		}
	}
}
