/*
 * Hunter condition that sets the UpdateSpeed flag in the hunter's action policy both when it
 * starts and when it ends, OR-ing it in so that any other flags are kept.
 */
using DRAROTEC;
using UnityEngine;

namespace Rpg.Battle.Condition
{
	public class HunterBubble : HunterBase
	{
		public HunterBubble() : base(Hunter.ConditionFactor.Bubble, true, "CONDITION_BUBBLE")
		{
		}

		protected override void OnInactivateSelf(BattleMaster battleMaster, Hunter hunter, ConditionSet<Hunter.ConditionFactor>.FactorInfo info)
		{
			hunter.Status.NowActionPolicy |= HunterStatus.ActionPolicy.UpdateSpeed;
		}

		protected override void OnActivateSelf(BattleMaster battleMaster, Hunter hunter, ConditionSet<Hunter.ConditionFactor>.FactorInfo info)
		{
			hunter.Status.NowActionPolicy |= HunterStatus.ActionPolicy.UpdateSpeed;
		}
	}
}
