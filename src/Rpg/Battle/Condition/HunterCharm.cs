using System;
using Rpg.Battle.Condition;
using Rpg.Battle;

namespace Rpg.Battle.Condition
{
	/// <summary>
	/// 魅了.
	/// </summary>
	public class HunterCharm : HunterBase
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="HunterCharm"/> class.
		/// </summary>
		public HunterCharm()
			: base(Hunter.ConditionFactor.Charm, true, "CONDITION_CHARM")
		{
		}
		
		/// <summary>
		/// Action for Activate.
		/// </summary>
		/// <param name="battleMaster">Battle master.</param>
		/// <param name="hunter">Hunter.</param>
		/// <param name="info">Info.</param>
		protected override void OnActivateSelf(BattleMaster battleMaster, Hunter hunter, ConditionSet<Hunter.ConditionFactor>.FactorInfo info)
		{
			// Charm only switches the hunter into its charm state on activation; it keeps no timer
			// of its own, so how long it lasts is left to the shared condition handling.
			hunter.SetState(battleMaster, "OnCharm");
		}
	}
}
