using System;
using Rpg.Battle.Condition;
using Rpg.Battle;

namespace Rpg.Battle.Condition
{
	/// <summary>
	/// 混乱.
	/// </summary>
	public class HunterConfusion : HunterBase
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="HunterConfusion"/> class.
		/// </summary>
		public HunterConfusion()
			: base(Hunter.ConditionFactor.Confusion, true, "CONDITION_CONFUSION")
		{
		}

		/// <summary>
		/// Action for Inactivate.
		/// </summary>
		/// <param name="battleMaster">Battle master.</param>
		/// <param name="hunter">Hunter.</param>
		/// <param name="info">Info.</param>
		protected override void OnInactivateSelf(BattleMaster battleMaster, Hunter hunter, ConditionSet<Hunter.ConditionFactor>.FactorInfo info)
		{
			// A dead hunter gets no control back, so its death handling is not overridden.
			if (hunter.Status.IsAlive) {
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
			// Confusion swaps the hunter's whole activity. Inactivation restores ControlAction
			// only if the hunter is alive.
			hunter.SetActivity(battleMaster, "ConfusionAction");
		}
	}
}
