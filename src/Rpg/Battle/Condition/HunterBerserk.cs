/*
 * Hunter condition that, on activation, sends the hunter a ReleaseGuardButton message with the
 * battle master and hunter as arguments.
 */
using UnityEngine;

namespace Rpg.Battle.Condition
{
	public class HunterBerserk : HunterBase
	{
		public HunterBerserk() : base(Hunter.ConditionFactor.Berserk, true, "CONDITION_BERSERK")
		{
		}

		protected override void OnActivateSelf(BattleMaster battleMaster, Hunter hunter, ConditionSet<Hunter.ConditionFactor>.FactorInfo info)
		{
			hunter.SendMessage("ReleaseGuardButton", new object[]
			{
				battleMaster,
				hunter
			});
		}
	}
}
