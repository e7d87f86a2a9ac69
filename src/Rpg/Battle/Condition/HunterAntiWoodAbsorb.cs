/*
 * Declares the AntiWoodAbsorb hunter condition and effect, adding no hooks beyond HunterBase.
 */
using UnityEngine;

namespace Rpg.Battle.Condition
{
	public class HunterAntiWoodAbsorb : HunterBase
	{
		public HunterAntiWoodAbsorb() : base(Hunter.ConditionFactor.AntiWoodAbsorb, true, "CONDITION_ANTI_WOOD_ABSORB")
		{
		}
	}
}
