using System;
using Rpg.Battle.Condition;
using Rpg.Battle;

namespace Rpg.Battle.Condition
{
	/// <summary>
	/// 炎上.
	/// </summary>
	public class HunterFlames : HunterBase
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="HunterFlames"/> class.
		/// </summary>
		public HunterFlames()
			: base(Hunter.ConditionFactor.Flames, true, "CONDITION_FLAMES")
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
			// The icon is always cleared, whatever else is shown at the time.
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
			// The burning state and the fire attribute icon are set together; inactivation clears
			// only the icon.
			hunter.SetState(battleMaster, "OnFlames");
			// Flames keeps no timer of its own, so its length is left to the shared condition
			// handling.
			hunter.View.ShowAttrIcon(BattleAttrIconView.AttrImageType.Fire);
		}
	}
}
