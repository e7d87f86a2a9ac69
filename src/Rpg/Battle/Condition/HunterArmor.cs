/*
 * Hunter condition that gives the hunter a red outline when it activates. On removal the outline
 * turns yellow if InvincibleCoexist is still set, and black otherwise, so the outline reflects
 * whichever condition remains.
 */
using UnityEngine;

namespace Rpg.Battle.Condition
{
	public class HunterArmor : HunterBase
	{
		public HunterArmor() : base(Hunter.ConditionFactor.Armor, true, "CONDITION_ARMOR")
		{
		}

		protected override void OnInactivateSelf(BattleMaster battleMaster, Hunter hunter, ConditionSet<Hunter.ConditionFactor>.FactorInfo info)
		{
			if (hunter.Condition.Check(Hunter.ConditionFactor.InvincibleCoexist))
			{
				hunter.View.SetOutlineColor(Color.yellow);
				return;
			}
			hunter.View.SetOutlineColor(Color.black);
		}

		protected override void OnActivateSelf(BattleMaster battleMaster, Hunter hunter, ConditionSet<Hunter.ConditionFactor>.FactorInfo info)
		{
			hunter.View.SetOutlineColor(Color.red);
		}
	}
}
