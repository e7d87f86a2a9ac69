/*
 * Registers the armor condition and its effect ID; all behavior is inherited from MonsterBase.
 */
using UnityEngine;


namespace Rpg.Battle.Condition
{
	public class MonsterArmor : MonsterBase
	{
		//--------------------------------------------
		public MonsterArmor() : base( Monster.ConditionFactor.Armor, true, "CONDITION_ARMOR" ) {}
	}
}
