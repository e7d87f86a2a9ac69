/*
 * Each filter returns its input unchanged and the constructor ignores the profile, so values
 * routed through it stay as they are.
 */
using UnityEngine;
using Rpg.Battle.Data;

namespace Rpg.Battle {
	public class OrbEffectFilter {

		#region OrbInfo
		private class OrbInfo {

		}
		#endregion

		public OrbEffectFilter(HunterProfile profile) {

		}
		public int BiAttackFilter(int effectValue) {
			return effectValue;
		}
		public int GearBurstInvokeRateFilter(GearType gearType, int invokeRate) {
			return invokeRate;
		}
		public float AbilityFilter(float effectValue) {
			return effectValue;
		}
	}
}
