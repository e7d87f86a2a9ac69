/*
 * Hunter condition whose activation returns a hunter now in the OnCold state to OnIdle; it has no
 * per-frame or removal behaviour.
 */
using System;
using UnityEngine;

namespace Rpg.Battle.Condition
{
	public class HunterAntiCold : HunterBase
	{
		public HunterAntiCold() : base(Hunter.ConditionFactor.AntiCold, true, "CONDITION_ANTI_COLD")
		{
		}

		protected override void OnActivateSelf(BattleMaster battleMaster, Hunter hunter, ConditionSet<Hunter.ConditionFactor>.FactorInfo info)
		{
			if (string.Equals(hunter.NowState, "OnCold"))
			{
				hunter.SetState(battleMaster, "OnIdle", new object[0]);
			}
		}
	}
}
