/*
 * On activation, sends "ReleaseSpAttackButton" to the hunter with the battle master and hunter as
 * arguments; no other hook is overridden.
 */
using UnityEngine;


namespace Rpg.Battle.Condition
{
	public class HunterSuppression : HunterBase
	{
		//--------------------------------------------
		public HunterSuppression() : base( Hunter.ConditionFactor.Suppression, true, "CONDITION_SUPPRESSION" ) {}

		//--------------------------------------------
		protected override void OnActivateSelf( BattleMaster battleMaster, Hunter hunter, ConditionSet<Hunter.ConditionFactor>.FactorInfo info )
		{
			hunter.SendMessage( "ReleaseSpAttackButton", new object[]{ battleMaster, hunter } );
		}
	}
}
