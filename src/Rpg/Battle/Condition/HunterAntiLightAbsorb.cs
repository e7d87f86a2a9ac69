/*
 * Declares the AntiLightAbsorb hunter condition and its effect, adding no hooks beyond HunterBase.
 */
using UnityEngine;

namespace Rpg.Battle.Condition
{
	public class HunterAntiLightAbsorb : HunterBase
	{
		public HunterAntiLightAbsorb() : base(Hunter.ConditionFactor.AntiLightAbsorb, true, "CONDITION_ANTI_LIGHT_ABSORB")
		{
		}
	}
}
