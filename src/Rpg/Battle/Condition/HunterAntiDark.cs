/*
 * Hunter condition whose activation returns a hunter now in the OnDark state to OnIdle; it has no
 * per-frame or removal behaviour.
 */
using System;
using UnityEngine;

namespace Rpg.Battle.Condition
{
	public class HunterAntiDark : HunterBase
	{
		public HunterAntiDark() : base(Hunter.ConditionFactor.AntiDark, true, "CONDITION_ANTI_DARK")
		{
		}

		protected override void OnActivateSelf(BattleMaster battleMaster, Hunter hunter, ConditionSet<Hunter.ConditionFactor>.FactorInfo info)
		{
			if (string.Equals(hunter.NowState, "OnDark"))
			{
				hunter.SetState(battleMaster, "OnIdle", new object[0]);
			}
		}
	}
}
