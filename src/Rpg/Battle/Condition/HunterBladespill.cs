/*
 * Hunter condition whose activation resets the hunter's BladespillAttackNum counter to 0, with no
 * other hooks.
 */
using UnityEngine;

namespace Rpg.Battle.Condition
{
	public class HunterBladespill : HunterBase
	{
		public HunterBladespill() : base(Hunter.ConditionFactor.Bladespill, true, "CONDITION_BLADESPILL")
		{
		}

		protected override void OnActivateSelf(BattleMaster battleMaster, Hunter hunter, ConditionSet<Hunter.ConditionFactor>.FactorInfo info)
		{
			hunter.Status.BladespillAttackNum = 0;
		}
	}
}
