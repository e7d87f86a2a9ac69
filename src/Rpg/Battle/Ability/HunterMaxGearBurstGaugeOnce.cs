/*
 * Grants a one-time emergency gear-burst charge when the hunter's life falls to a threshold set by
 * effectValue. The gauge for ability.GearType is filled only if that gauge is not already full,
 * and the ability then stays spent until Reset is called.
 */
using UnityEngine;

namespace Rpg.Battle.Ability {
	/// <summary>
	/// ハンターのギアゲージ最大効果(一度のみ).
	/// </summary>
	public class HunterMaxGearBurstGaugeOnce : IHunterAbilityAffect {

		/// <summary>
		/// Once set by Affect, every later Affect call does nothing until Reset clears it.
		/// </summary>
		private bool isUsed;

		public HunterMaxGearBurstGaugeOnce() {
			Reset();
		}

		public void Reset() {
			isUsed = false;
		}

		/// <summary>
		/// Passes -1 and true as the last arguments to JudgeGearBurstCharge, and fires only when
		/// Life is at or below the threshold from GetMaxLifeWithRate(effectValue, 100).
		/// </summary>
		public void Affect(BattleMaster battleMaster, Hunter hunter, Monster monster, int affectId, int effectValue, HunterAbilityBehaviour ability) {
			if ( isUsed == false ) {
				if ( hunter != null ) {
					var status = hunter.Status;

					//体力がeffectValueを下回るとき
					if ( status.Life <= status.GetMaxLifeWithRate(effectValue, 100) ) {
						//該当の武具ギア最大効果が残っていなければ、
						if ( status.IsMaxBurstGauge(ability.GearType) == false ) {
							//該当の武具ギアゲージを最大にする
							switch ( ability.GearType ) {
							// JudgeGearBurstCharge takes a 1-based slot here: Helmet 1, Armor 2,
							// Gauntlet 3, Weapon 4.
							case GearType.Helmet:
								battleMaster.JudgeGearBurstCharge(hunter, 1, -1, false, true);
								break;
							case GearType.Armor:
								battleMaster.JudgeGearBurstCharge(hunter, 2, -1, false, true);
								break;
							case GearType.Gauntlet:
								battleMaster.JudgeGearBurstCharge(hunter, 3, -1, false, true);
								break;
							case GearType.Weapon:
								battleMaster.JudgeGearBurstCharge(hunter, 4, -1, false, true);
								break;
							}
							// Marked used even when GearType matched none of the four cases.
							isUsed = true;
						}
					}
				}
			}
		}

	}
}
