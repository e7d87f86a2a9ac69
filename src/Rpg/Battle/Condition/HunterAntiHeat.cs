/*
 * Hunter condition whose activation returns a hunter now in the OnHeat state to OnIdle; it has no
 * per-frame or removal behaviour.
 */
using System;
using UnityEngine;

namespace Rpg.Battle.Condition
{
	public class HunterAntiHeat : HunterBase
	{
		public HunterAntiHeat() : base(Hunter.ConditionFactor.AntiHeat, true, "CONDITION_ANTI_HEAT")
		{
		}

		protected override void OnActivateSelf(BattleMaster battleMaster, Hunter hunter, ConditionSet<Hunter.ConditionFactor>.FactorInfo info)
		{
			if (string.Equals(hunter.NowState, "OnHeat"))
			{
				hunter.SetState(battleMaster, "OnIdle", new object[0]);
			}
		}
	}
}
