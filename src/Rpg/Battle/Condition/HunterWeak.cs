/*
 * Registers the weak condition and its effect ID; all behavior is inherited from HunterBase.
 */
using UnityEngine;


namespace Rpg.Battle.Condition
{
	public class HunterWeak : HunterBase
	{
		//--------------------------------------------
		public HunterWeak() : base( Hunter.ConditionFactor.Weak, true, "CONDITION_WEAK" ) {}
	}
}
