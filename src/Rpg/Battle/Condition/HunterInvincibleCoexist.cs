using System;
using Rpg.Battle.Condition;
using Rpg.Battle;
using UnityEngine;

namespace Rpg.Battle.Condition
{
	/// <summary>
	/// 無敵(防壁と併設可能).
	/// </summary>
	public class HunterInvincibleCoexist : HunterBase
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="HunterInvincibleCoexist"/> class.
		/// </summary>
		public HunterInvincibleCoexist()
			: base(Hunter.ConditionFactor.InvincibleCoexist, true, "CONDITION_INVINCIBLE")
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
			// Armor can outlast this condition, so its red outline is restored instead of falling
			// straight back to black.
			if (hunter.Condition.Check(Hunter.ConditionFactor.Armor)) {
				hunter.View.SetOutlineColor(Color.red);
			}
			else {
				hunter.View.SetOutlineColor(Color.black);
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
			// Yellow overrides the Armor red while this is active; inactivation puts the red back
			// if Armor is still present.
			hunter.View.SetOutlineColor(Color.yellow);
		}
	}
}
