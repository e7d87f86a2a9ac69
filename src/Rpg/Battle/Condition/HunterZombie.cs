/*
 * Registers the zombie condition and its effect ID; all behavior is inherited from HunterBase.
 */
using UnityEngine;


namespace Rpg.Battle.Condition
{
	public class HunterZombie : HunterBase
	{
		//--------------------------------------------
		public HunterZombie() : base( Hunter.ConditionFactor.Zombie, true, "CONDITION_ZOMBIE" ) {}
	}
}
