/*
 * Tracks a monster's angry state. Activation does nothing extra. Deactivation zeros both the anger
 * rate and the estimated anger rate held on the battle master's shared MonsterCommon, so the next
 * anger build-up starts from zero.
 */
using UnityEngine;


namespace Rpg.Battle.Condition
{
	public class MonsterAngry : MonsterBase
	{
		//--------------------------------------------
		public MonsterAngry() : base( Monster.ConditionFactor.Angry, true, "CONDITION_ANGRY" ) {}

		//--------------------------------------------
		protected override void OnInactivateSelf( BattleMaster battleMaster, Monster monster, ConditionSet<Monster.ConditionFactor>.FactorInfo info )
		{
			battleMaster.MonsterCommon.AngryRate			= 0;
			battleMaster.MonsterCommon.EstimateAngryRate	= 0;
		}

		//--------------------------------------------
		protected override void OnActivateSelf( BattleMaster battleMaster, Monster monster, ConditionSet<Monster.ConditionFactor>.FactorInfo info )
		{
		}
	}
}
