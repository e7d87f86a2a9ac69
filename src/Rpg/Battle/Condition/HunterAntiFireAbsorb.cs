/*
 * Declares the AntiFireAbsorb hunter condition and effect, adding no hooks beyond HunterBase.
 */
using UnityEngine;

namespace Rpg.Battle.Condition
{
	public class HunterAntiFireAbsorb : HunterBase
	{
		public HunterAntiFireAbsorb() : base(Hunter.ConditionFactor.AntiFireAbsorb, true, "CONDITION_ANTI_FIRE_ABSORB")
		{
		}
	}
}
