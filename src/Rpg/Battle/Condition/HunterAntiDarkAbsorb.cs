/*
 * Declares the AntiDarkAbsorb hunter condition and effect, adding no hooks beyond HunterBase.
 */
using UnityEngine;

namespace Rpg.Battle.Condition
{
	public class HunterAntiDarkAbsorb : HunterBase
	{
		public HunterAntiDarkAbsorb() : base(Hunter.ConditionFactor.AntiDarkAbsorb, true, "CONDITION_ANTI_DARK_ABSORB")
		{
		}
	}
}
