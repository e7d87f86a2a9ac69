/*
 * Serializable bow options: a power-attack accept time and a tapping damage display delay.
 */
using System;
using UnityEngine;

namespace Rpg.Battle.Data
{
	[Serializable]
	public class BowCustomData
	{
		public OptionInfo optionInfo;

		[Serializable]
		public class OptionInfo
		{
			public float powerAttackAcceptTime = 0.5f;
			public float tappingDispDamageDelayTime = 0.1f;
		}
	}
}
