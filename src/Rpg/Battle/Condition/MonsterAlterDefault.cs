/*
 * Registers the AlterDefault factor with no effect ID; no hooks are overridden.
 */
using UnityEngine;


namespace Rpg.Battle.Condition
{
	public class MonsterAlterDefault : MonsterBase
	{
		//--------------------------------------------
		public MonsterAlterDefault() : base( Monster.ConditionFactor.AlterDefault, false, null ) {}
	}
}
