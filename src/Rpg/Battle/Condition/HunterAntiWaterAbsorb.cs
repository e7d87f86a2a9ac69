/*
 * Declares the AntiWaterAbsorb hunter condition and its effect, adding no hooks beyond HunterBase.
 */
using UnityEngine;

namespace Rpg.Battle.Condition
{
	public class HunterAntiWaterAbsorb : HunterBase
	{
		public HunterAntiWaterAbsorb() : base(Hunter.ConditionFactor.AntiWaterAbsorb, true, "CONDITION_ANTI_WATER_ABSORB")
		{
		}
	}
}
