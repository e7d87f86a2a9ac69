/*
 * Hunter condition that freezes the hunter, restricts its actions and shows attribute icon 3. On
 * removal a living hunter returns to ControlAction, entering OnDamaged first unless captured. The
 * icon resets to 0 whether the hunter is alive or not.
 */
using UnityEngine;

namespace Rpg.Battle.Condition
{
	public class HunterBind : HunterBase
	{
		public HunterBind() : base(Hunter.ConditionFactor.Bind, true, "CONDITION_BIND")
		{
		}

		protected override void OnInactivateSelf(BattleMaster battleMaster, Hunter hunter, ConditionSet<Hunter.ConditionFactor>.FactorInfo info)
		{
			if (hunter.Status.IsAlive)
			{
				if (!hunter.Status.IsCaptured)
				{
					hunter.SetState(battleMaster, "OnDamaged", new object[0]);
				}
				hunter.SetActivity(battleMaster, "ControlAction", new object[0]);
			}
			hunter.View.ShowAttrIcon(0);
		}

		protected override void OnActivateSelf(BattleMaster battleMaster, Hunter hunter, ConditionSet<Hunter.ConditionFactor>.FactorInfo info)
		{
			hunter.SetState(battleMaster, "OnFreeze", new object[0]);
			hunter.SetActivity(battleMaster, "RestrictAction", new object[0]);
			hunter.View.ShowAttrIcon(3);
		}
	}
}
