using System;
using Rpg.Battle.Condition;
using Rpg.Battle;
using UnityEngine;

namespace Rpg.Battle.Condition
{
	/// <summary>
	/// 無敵.
	/// </summary>
	public class HunterInvincible : HunterBase
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="HunterInvincible"/> class.
		/// </summary>
		public HunterInvincible()
			: base(Hunter.ConditionFactor.Invincible, true, "CONDITION_INVINCIBLE")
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
			// The outline goes back to black even if another condition also colours it.
			hunter.View.SetOutlineColor(Color.black);
		}

		/// <summary>
		/// Action for Activate.
		/// </summary>
		/// <param name="battleMaster">Battle master.</param>
		/// <param name="hunter">Hunter.</param>
		/// <param name="info">Info.</param>
		protected override void OnActivateSelf(BattleMaster battleMaster, Hunter hunter, ConditionSet<Hunter.ConditionFactor>.FactorInfo info)
		{
			// Yellow marks invincibility. Unlike the coexist variant, removing it does not check
			// for Armor.
			hunter.View.SetOutlineColor(Color.yellow);
		}
	}
}
