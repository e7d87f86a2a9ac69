using System;
using Rpg.Battle.Data;


namespace Rpg.Battle.Condition
{
	/// <summary>
	/// 地震.
	/// </summary>
	public class HunterQuake : HunterBase
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="HunterQuake"/> class.
		/// </summary>
		public HunterQuake()
			: base(Hunter.ConditionFactor.Quake, true, "CONDITION_QUAKE")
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
			// Quake shows the resist state only; it keeps no timer or damage of its own.
			hunter.SetState(battleMaster, "OnResist");
		}
	}
}
