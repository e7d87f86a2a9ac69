/*
 * Hunter condition whose activation returns a hunter now in the OnLight state to OnIdle; it has no
 * per-frame or removal behaviour.
 */
using System;
using UnityEngine;

namespace Rpg.Battle.Condition
{
	public class HunterAntiLight : HunterBase
	{
		public HunterAntiLight() : base(Hunter.ConditionFactor.AntiLight, true, "CONDITION_ANTI_LIGHT")
		{
		}

		protected override void OnActivateSelf(BattleMaster battleMaster, Hunter hunter, ConditionSet<Hunter.ConditionFactor>.FactorInfo info)
		{
			if (string.Equals(hunter.NowState, "OnLight"))
			{
				hunter.SetState(battleMaster, "OnIdle", new object[0]);
			}
		}
	}
}
