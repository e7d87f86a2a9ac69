/*
 * Turns an ability's affect id into a monster condition factor and hands it to
 * AffectDispatcher.AffectMonsterCondition, together with the ability's base data values and one
 * roulette draw. Affect reads ability.BaseData, draws the roulette once per call, then picks the
 * factor with a switch over the id. Each matched case calls the private AffectCondition helper
 * with the same set of arguments. Ids that match no case apply nothing. The class holds no fields,
 * so Reset has nothing to clear and calls do not depend on each other.
 */
using Simulation;

namespace Rpg.Battle.Ability
{
	/// <summary>
	/// 특성의 어펙트 : 상태 이상 관련.
	/// </summary>
	public class HunterAffectCondition : IHunterAbilityAffect
	{
		/// <summary>
		/// Empty because the class keeps no per-battle state, so an instance can be reused between
		/// calls without clearing anything.
		/// </summary>
		public void Reset()
		{
		}

		/// <summary>
		/// Entry point from the ability system. affectId picks the condition, effectValue is passed
		/// on as the strength value, and monster is the target. Apart from the roulette draw taken
		/// from battleMaster.Judgment, battleMaster and hunter are only forwarded.
		/// </summary>
		public void Affect(BattleMaster battleMaster, Hunter hunter, Monster monster,
			int affectId, int effectValue,
			HunterAbilityBehaviour ability)
		{
			// Rate, option value and duration all come from this base data, not from the call's
			// arguments. Only the strength comes from effectValue, so two abilities with the same
			// affectId can differ in every other value.
			SimJsonAbilityBaseData baseData = ability.BaseData;
			// The draw happens before the switch, so PlayRoulette is called once per Affect call
			// even when affectId matches no case. This single value is the one forwarded to the
			// dispatcher alongside affectRate.
			int roulette = battleMaster.Judgment.PlayRoulette();	// 공격시마다 한 번의 룰렛 실행.

			// Every case differs only in the ConditionFactor it passes; the other arguments are
			// identical. Ids are matched by value, so the non-sequential order of the cases below
			// has no effect. An id outside this list leaves the monster unchanged, apart from the
			// roulette call already made.
			switch (affectId) {
				// Ids 8, 9, 22, 49 to 56 and 152 form the group that maps to plain status factors;
				// for example, id 50 passes ConditionFactor.Stun.
				case 8:		// 독 부여 효과 강화
					AffectCondition(battleMaster, hunter, monster, Monster.ConditionFactor.Poison, roulette, baseData.affectRate, effectValue, baseData.param2, baseData.affectTime);
					break;
				case 9:		// 혼란 부여 효과 강화
					AffectCondition(battleMaster, hunter, monster, Monster.ConditionFactor.Blind, roulette, baseData.affectRate, effectValue, baseData.param2, baseData.affectTime);
					break;
				case 22:	// 약화 부여 효과 강화
					AffectCondition(battleMaster, hunter, monster, Monster.ConditionFactor.Weak, roulette, baseData.affectRate, effectValue, baseData.param2, baseData.affectTime);
					break;
				case 49:	// 방어력저하 부여 효과 강화
					// Id 49 passes ConditionFactor.Armor, and the rest of this group follows in
					// numeric order from 50 to 56.
					AffectCondition(battleMaster, hunter, monster, Monster.ConditionFactor.Armor, roulette, baseData.affectRate, effectValue, baseData.param2, baseData.affectTime);
					break;
				case 50:	// 기절 부여 효과 강화
					AffectCondition(battleMaster, hunter, monster, Monster.ConditionFactor.Stun, roulette, baseData.affectRate, effectValue, baseData.param2, baseData.affectTime);
					break;
				case 51:	// 수면 부여 효과 강화
					AffectCondition(battleMaster, hunter, monster, Monster.ConditionFactor.Sleep, roulette, baseData.affectRate, effectValue, baseData.param2, baseData.affectTime);
					break;
				case 52:	// 불면 부여 효과 강화
					AffectCondition(battleMaster, hunter, monster, Monster.ConditionFactor.Flames, roulette, baseData.affectRate, effectValue, baseData.param2, baseData.affectTime);
					break;
				case 53:	// 동결 부여 효과 강화
					AffectCondition(battleMaster, hunter, monster, Monster.ConditionFactor.Freeze, roulette, baseData.affectRate, effectValue, baseData.param2, baseData.affectTime);
					break;
				case 54:	// 속박 부여 효과 강화
					AffectCondition(battleMaster, hunter, monster, Monster.ConditionFactor.Bind, roulette, baseData.affectRate, effectValue, baseData.param2, baseData.affectTime);
					break;
				case 55:	// 감전 부여 효과 강화
					AffectCondition(battleMaster, hunter, monster, Monster.ConditionFactor.Shock, roulette, baseData.affectRate, effectValue, baseData.param2, baseData.affectTime);
					break;
				case 56:	// 화상 부여 효과 강화
					AffectCondition(battleMaster, hunter, monster, Monster.ConditionFactor.Burn, roulette, baseData.affectRate, effectValue, baseData.param2, baseData.affectTime);
					break;
				case 152:	// 즉사 부여 효과 강화
					// Id 152 sits with the status group rather than after the numerically lower
					// break-passive ids; its factor is ConditionFactor.Death.
					AffectCondition(battleMaster, hunter, monster, Monster.ConditionFactor.Death, roulette, baseData.affectRate, effectValue, baseData.param2, baseData.affectTime);
					break;
				// The remaining cases all pass factors whose names begin with BreakPassive. They
				// are grouped as weapon-type damage, gear damage by kind or element, tolerance,
				// and other passive effects.
				case 115:	// 파애전 무기 물리공격력 저하
					// To support a new id, add a case with its factor here; nothing else in this
					// class has to change.
					AffectCondition(battleMaster, hunter, monster, Monster.ConditionFactor.BreakPassiveHunterPowerDown, roulette, baseData.affectRate, effectValue, baseData.param2, baseData.affectTime);
					break;
				case 116:	// 파속전 무기 물리공격력 저하
					AffectCondition(battleMaster, hunter, monster, Monster.ConditionFactor.BreakPassiveHunterElementDown, roulette, baseData.affectRate, effectValue, baseData.param2, baseData.affectTime);
					break;
				case 117:	// 파인검기 무기 물리공격력 저하
					AffectCondition(battleMaster, hunter, monster, Monster.ConditionFactor.BreakPassiveHunterSwordDamageDown, roulette, baseData.affectRate, effectValue, baseData.param2, baseData.affectTime);
					break;
				// Id 109 is placed among the weapon ids 115 to 123 by meaning, not by number, and
				// passes the lance factor.
				case 109:	// 파인창기 무기 물리공격력 저하
					AffectCondition(battleMaster, hunter, monster, Monster.ConditionFactor.BreakPassiveHunterLanceDamageDown, roulette, baseData.affectRate, effectValue, baseData.param2, baseData.affectTime);
					break;
				case 121:	// 파인추기 무기 물리공격력 저하
					AffectCondition(battleMaster, hunter, monster, Monster.ConditionFactor.BreakPassiveHunterHammerDamageDown, roulette, baseData.affectRate, effectValue, baseData.param2, baseData.affectTime);
					break;
				case 122:	// 파인단기 무기 물리공격력 저하
					AffectCondition(battleMaster, hunter, monster, Monster.ConditionFactor.BreakPassiveHunterDaggerDamageDown, roulette, baseData.affectRate, effectValue, baseData.param2, baseData.affectTime);
					break;
				case 118:	// 파인궁기 무기 물리공격력 저하
					AffectCondition(battleMaster, hunter, monster, Monster.ConditionFactor.BreakPassiveHunterBowDamageDown, roulette, baseData.affectRate, effectValue, baseData.param2, baseData.affectTime);
					break;
				case 119:	// 파인포기 무기 물리공격력 저하
					AffectCondition(battleMaster, hunter, monster, Monster.ConditionFactor.BreakPassiveHunterCannonDamageDown, roulette, baseData.affectRate, effectValue, baseData.param2, baseData.affectTime);
					break;
				// Id 110 is the first of the gear damage group, which continues with 113, 124,
				// 125, 111 and 114, then the element ids 126 to 130.
				case 110:	// 파인기어버스트 피해 저하
					AffectCondition(battleMaster, hunter, monster, Monster.ConditionFactor.BreakPassiveGearBurstDamageDown, roulette, baseData.affectRate, effectValue, baseData.param2, baseData.affectTime);
					break;
				case 123:	// 파인봉기 무기 물리공격력 저하
					AffectCondition(battleMaster, hunter, monster, Monster.ConditionFactor.BreakPassiveHunterRodDamageDown, roulette, baseData.affectRate, effectValue, baseData.param2, baseData.affectTime);
					break;
				// Id 120 passes BreakPassiveCriticalDown, a single factor placed between the
				// weapon and gear groups.
				case 120:	// 파인회심 효과 저하
					AffectCondition(battleMaster, hunter, monster, Monster.ConditionFactor.BreakPassiveCriticalDown, roulette, baseData.affectRate, effectValue, baseData.param2, baseData.affectTime);
					break;
				case 113:	// 파인기어짐승/매 피해 저하I
					AffectCondition(battleMaster, hunter, monster, Monster.ConditionFactor.BreakPassiveGearBirdBeastDamageDown, roulette, baseData.affectRate, effectValue, baseData.param2, baseData.affectTime);
					break;
				case 124:	// 파인기어곤충 피해 저하
					AffectCondition(battleMaster, hunter, monster, Monster.ConditionFactor.BreakPassiveGearInsectDamageDown, roulette, baseData.affectRate, effectValue, baseData.param2, baseData.affectTime);
					break;
				case 125:	// 파인기어수중생물 피해 저하
					AffectCondition(battleMaster, hunter, monster, Monster.ConditionFactor.BreakPassiveGearAquaticDamageDown, roulette, baseData.affectRate, effectValue, baseData.param2, baseData.affectTime);
					break;
				case 111:	// 파인기어신수 피해 저하
					AffectCondition(battleMaster, hunter, monster, Monster.ConditionFactor.BreakPassiveGearDivineBeastDamageDown, roulette, baseData.affectRate, effectValue, baseData.param2, baseData.affectTime);
					break;
				case 114:	// 파인기어용 피해 저하
					AffectCondition(battleMaster, hunter, monster, Monster.ConditionFactor.BreakPassiveGearDragonDamageDown, roulette, baseData.affectRate, effectValue, baseData.param2, baseData.affectTime);
					break;
				case 126:	// 파인기어화염 피해 저하
					AffectCondition(battleMaster, hunter, monster, Monster.ConditionFactor.BreakPassiveGearFireDamageDown, roulette, baseData.affectRate, effectValue, baseData.param2, baseData.affectTime);
					break;
				case 127:	// 파인기어수류 피해 저하
					AffectCondition(battleMaster, hunter, monster, Monster.ConditionFactor.BreakPassiveGearWaterDamageDown, roulette, baseData.affectRate, effectValue, baseData.param2, baseData.affectTime);
					break;
				case 128:	// 파인기어목목 피해 저하
					AffectCondition(battleMaster, hunter, monster, Monster.ConditionFactor.BreakPassiveGearWoodDamageDown, roulette, baseData.affectRate, effectValue, baseData.param2, baseData.affectTime);
					break;
				case 129:	// 파인기어광휘 피해 저하
					AffectCondition(battleMaster, hunter, monster, Monster.ConditionFactor.BreakPassiveGearLightDamageDown, roulette, baseData.affectRate, effectValue, baseData.param2, baseData.affectTime);
					break;
				case 130:	// 파인기어암흑 피해 저하
					AffectCondition(battleMaster, hunter, monster, Monster.ConditionFactor.BreakPassiveGearDarkDamageDown, roulette, baseData.affectRate, effectValue, baseData.param2, baseData.affectTime);
					break;
				// Ids 131 to 139 pass the BreakPassive ToleranceUp factors, one for each condition
				// in the status group; for example, 134 pairs with Stun.
				case 131:	// 파인해독 효과 저하
					AffectCondition(battleMaster, hunter, monster, Monster.ConditionFactor.BreakPassivePoisonToleranceUp, roulette, baseData.affectRate, effectValue, baseData.param2, baseData.affectTime);
					break;
				case 132:	// 파인혼란 효과 저하
					AffectCondition(battleMaster, hunter, monster, Monster.ConditionFactor.BreakPassiveBlindToleranceUp, roulette, baseData.affectRate, effectValue, baseData.param2, baseData.affectTime);
					break;
				case 133:	// 파인약화 효과 저하
					AffectCondition(battleMaster, hunter, monster, Monster.ConditionFactor.BreakPassiveWeakToleranceUp, roulette, baseData.affectRate, effectValue, baseData.param2, baseData.affectTime);
					break;
				case 134:	// 파인기절 효과 저하
					AffectCondition(battleMaster, hunter, monster, Monster.ConditionFactor.BreakPassiveStunToleranceUp, roulette, baseData.affectRate, effectValue, baseData.param2, baseData.affectTime);
					break;
				case 135:	// 파인수면 효과 저하
					AffectCondition(battleMaster, hunter, monster, Monster.ConditionFactor.BreakPassiveSleepToleranceUp, roulette, baseData.affectRate, effectValue, baseData.param2, baseData.affectTime);
					break;
				case 136:	// 파인불면 효과 저하
					AffectCondition(battleMaster, hunter, monster, Monster.ConditionFactor.BreakPassiveFlamesToleranceUp, roulette, baseData.affectRate, effectValue, baseData.param2, baseData.affectTime);
					break;
				case 137:	// 파인동결 효과 저하
					AffectCondition(battleMaster, hunter, monster, Monster.ConditionFactor.BreakPassiveFreezeToleranceUp, roulette, baseData.affectRate, effectValue, baseData.param2, baseData.affectTime);
					break;
				case 138:	// 파인속박 효과 저하
					AffectCondition(battleMaster, hunter, monster, Monster.ConditionFactor.BreakPassiveBindToleranceUp, roulette, baseData.affectRate, effectValue, baseData.param2, baseData.affectTime);
					break;
				case 139:	// 파인감전 효과 저하
					AffectCondition(battleMaster, hunter, monster, Monster.ConditionFactor.BreakPassiveShockToleranceUp, roulette, baseData.affectRate, effectValue, baseData.param2, baseData.affectTime);
					break;
				// Ids 140 and 141 carry the same comment but pass different factors,
				// BreakPassivePowerUp and BreakPassivePowerUpRate.
				case 140:	// 파인강공 효과 저하
					AffectCondition(battleMaster, hunter, monster, Monster.ConditionFactor.BreakPassivePowerUp, roulette, baseData.affectRate, effectValue, baseData.param2, baseData.affectTime);
					break;
				case 141:	// 파인강공 효과 저하
					AffectCondition(battleMaster, hunter, monster, Monster.ConditionFactor.BreakPassivePowerUpRate, roulette, baseData.affectRate, effectValue, baseData.param2, baseData.affectTime);
					break;
				// Ids 142 to 148 pass BreakPassive factors named after monster conditions such as
				// Flames, Freeze and Zombie, without the ToleranceUp suffix.
				case 142:	// 파인불 효과 저하
					AffectCondition(battleMaster, hunter, monster, Monster.ConditionFactor.BreakPassiveFlames, roulette, baseData.affectRate, effectValue, baseData.param2, baseData.affectTime);
					break;
				case 143:	// 파인얼음 효과 저하
					AffectCondition(battleMaster, hunter, monster, Monster.ConditionFactor.BreakPassiveFreeze, roulette, baseData.affectRate, effectValue, baseData.param2, baseData.affectTime);
					break;
				case 144:	// 파인촉수 효과 저하
					AffectCondition(battleMaster, hunter, monster, Monster.ConditionFactor.BreakPassiveBind, roulette, baseData.affectRate, effectValue, baseData.param2, baseData.affectTime);
					break;
				case 145:	// 파인석화 효과 저하
					AffectCondition(battleMaster, hunter, monster, Monster.ConditionFactor.BreakPassivePetrify, roulette, baseData.affectRate, effectValue, baseData.param2, baseData.affectTime);
					break;
				case 146:	// 파인발광 효과 저하
					AffectCondition(battleMaster, hunter, monster, Monster.ConditionFactor.BreakPassiveBerserk, roulette, baseData.affectRate, effectValue, baseData.param2, baseData.affectTime);
					break;
				case 147:	// 파인좀비화 효과 저하
					AffectCondition(battleMaster, hunter, monster, Monster.ConditionFactor.BreakPassiveZombie, roulette, baseData.affectRate, effectValue, baseData.param2, baseData.affectTime);
					break;
				case 148:	// 파인진화봉인 효과 저하
					AffectCondition(battleMaster, hunter, monster, Monster.ConditionFactor.BreakPassiveSuppression, roulette, baseData.affectRate, effectValue, baseData.param2, baseData.affectTime);
					break;
				// Ids 149 to 151 end the list with damage reduction factors, and 151 passes
				// BreakPassiveAllDamage.
				case 149:	// 파인창세의 기어 피해 저하
					AffectCondition(battleMaster, hunter, monster, Monster.ConditionFactor.BreakPassiveGearGenesisDamageDown, roulette, baseData.affectRate, effectValue, baseData.param2, baseData.affectTime);
					break;
				case 150:	// 파인비주술 피해 저하
					AffectCondition(battleMaster, hunter, monster, Monster.ConditionFactor.BreakPassiveSpellDamageDown, roulette, baseData.affectRate, effectValue, baseData.param2, baseData.affectTime);
					break;
				case 151:	// 파인컨베르지오 모든 피해 저하
					AffectCondition(battleMaster, hunter, monster, Monster.ConditionFactor.BreakPassiveAllDamage, roulette, baseData.affectRate, effectValue, baseData.param2, baseData.affectTime);
					// After the last break the method returns with nothing else done, since there
					// is no default branch.
					break;
			}
		}

		/// <summary>
		/// Thin wrapper that renames effectValue to affectValue and param2 to optionValue on the
		/// way to AffectDispatcher.AffectMonsterCondition. It always passes false as the final
		/// argument and forwards hunter and battleMaster unchanged.
		/// </summary>
		private void AffectCondition(BattleMaster battleMaster, Hunter hunter, Monster monster, Monster.ConditionFactor factor,
			int roulette, int affectRate, int affectValue, int optionValue, float affectTime)
		{
			// 대상적으로 어펙트한다.
			AffectDispatcher.AffectMonsterCondition(battleMaster, hunter, monster,
				factor, roulette, affectRate, affectValue, optionValue, affectTime, false);
		}
	}
}
