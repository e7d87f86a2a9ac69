/*
 * Declares the Blind hunter condition and its effect, adding no hooks beyond HunterBase.
 */
using UnityEngine;

namespace Rpg.Battle.Condition
{
	public class HunterBlind : HunterBase
	{
		public HunterBlind() : base(Hunter.ConditionFactor.Blind, true, "CONDITION_BLIND")
		{
		}
	}
}
