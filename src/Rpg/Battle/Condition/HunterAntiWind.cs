/*
 * Hunter condition whose activation returns a hunter now in the OnWind state to OnIdle; it has no
 * per-frame or removal behaviour.
 */
using System;
using UnityEngine;

namespace Rpg.Battle.Condition
{
	public class HunterAntiWind : HunterBase
	{
		public HunterAntiWind() : base(Hunter.ConditionFactor.AntiWind, true, "CONDITION_ANTI_WIND")
		{
		}

		protected override void OnActivateSelf(BattleMaster battleMaster, Hunter hunter, ConditionSet<Hunter.ConditionFactor>.FactorInfo info)
		{
			if (string.Equals(hunter.NowState, "OnWind"))
			{
				hunter.SetState(battleMaster, "OnIdle", new object[0]);
			}
		}
	}
}
