using System;
using Rpg.Battle.Condition;
using Rpg.Battle;


namespace Rpg.Battle.Condition
{
	/// <summary>
	/// 凍結.
	/// </summary>
	public class HunterFreeze : HunterBase
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="HunterFreeze"/> class.
		/// </summary>
		public HunterFreeze()
			: base(Hunter.ConditionFactor.Freeze, true, "CONDITION_FREEZE")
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
			// Recovery runs only if the hunter is alive, so a frozen hunter that died stays in its
			// death handling.
			if (hunter.Status.IsAlive) {
				// A captured hunter keeps its captured state instead of playing the damaged
				// reaction.
				if (!hunter.Status.IsCaptured) {
					hunter.SetState(battleMaster, "OnDamaged");
				}
				hunter.SetActivity(battleMaster, "ControlAction");
			}
			// The ice icon is cleared even if the hunter died while frozen.
			hunter.View.ShowAttrIcon(BattleAttrIconView.AttrImageType.None);
		}
		
		/// <summary>
		/// Action for Activate.
		/// </summary>
		/// <param name="battleMaster">Battle master.</param>
		/// <param name="hunter">Hunter.</param>
		/// <param name="info">Info.</param>
		protected override void OnActivateSelf(BattleMaster battleMaster, Hunter hunter, ConditionSet<Hunter.ConditionFactor>.FactorInfo info)
		{
			// The hunter's action is restricted while frozen. Inactivation gives control back only
			// if the hunter is alive.
			hunter.SetState(battleMaster, "OnFreeze");
			hunter.SetActivity(battleMaster, "RestrictAction");
			hunter.View.ShowAttrIcon(BattleAttrIconView.AttrImageType.Ice);
		}
	}
}
