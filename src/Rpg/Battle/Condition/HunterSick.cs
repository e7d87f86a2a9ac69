using System;
using Rpg.Battle.Condition;
using Rpg.Battle;

namespace Rpg.Battle.Condition
{
	/// <summary>
	/// 病気.
	/// </summary>
	public class HunterSick : HunterBase
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="HunterSick"/> class.
		/// </summary>
		public HunterSick()
			: base(Hunter.ConditionFactor.Sick, true, "CONDITION_SICK")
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
			// Sickness only sets its state on activation; it keeps no timer of its own.
			hunter.SetState(battleMaster, "OnSick");
		}
	}
}
