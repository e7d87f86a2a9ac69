using System;
using Rpg.Battle.Condition;
using Rpg.Battle;

namespace Rpg.Battle.Condition
{
	/// <summary>
	/// 石化.
	/// </summary>
	public class HunterPetrify : HunterBase
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="HunterPetrify"/> class.
		/// </summary>
		public HunterPetrify()
			: base(Hunter.ConditionFactor.Petrify, true, "CONDITION_PETRIFY")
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
			// Recovery runs only if the hunter is alive, so a petrified hunter that died keeps its
			// death handling.
			if (hunter.Status.IsAlive) {
				// A captured hunter skips the damaged reaction so its captured state is kept.
				if (!hunter.Status.IsCaptured) {
					hunter.SetState(battleMaster, "OnDamaged");
				}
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
			// The hunter's action is restricted while petrified. Control comes back on
			// inactivation only if the hunter is alive.
			hunter.SetState(battleMaster, "OnPetrify");
			hunter.SetActivity(battleMaster, "RestrictAction");
		}
	}
}
