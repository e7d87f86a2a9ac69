/*
 * Holds a monster's passive abilities in a 54-slot array indexed by affect id, filled at
 * construction by looking up each of the monster's passive ids in the game base data. Affect
 * scales or offsets a number by a passive's rate, after lowering the rate with the hunter's down
 * abilities, and for ids in passiveBreakeDict returns the value unchanged while the monster's
 * matching break condition holds. AffectEx instead rolls a condition onto the hunter through
 * AffectDispatcher, with a duration derived the same way. BreakPassive clears a slot,
 * DebugAbillity overwrites one, and the two enumerators feed text and icon displays from the
 * occupied slots.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Rpg.Battle.Data;
using Simulation;

namespace Rpg.Battle
{
	public class PassiveAbilitySet
	{
		/// <summary>
		/// The affects array is created by its field initializer before this body runs, so
		/// EntryPassiveAbility always has slots to fill.
		/// </summary>
		public PassiveAbilitySet (MonsterProfile profile)
		{
			EntryPassiveAbility (profile.monsterData.monsterPassiveIds);
		}

		/// <summary>
		/// Returns null both for an empty slot and for any id outside 0–53, so callers can pass any
		/// id and only test for null.
		/// </summary>
		public SimJsonMonsterPassiveBaseData this [int affectId] {
			get {
				if (0 <= affectId && affectId < affects.Length) {
					return affects [affectId];
				}
				return null;
			}
		}

		// 汎用デバッグ効果追加
		public void DebugAbillity(SimJsonMonsterPassiveBaseData data)
		{
			// 配列サイズ超えは読み込まない
			if (data.affectId >= affects.Length || data.affectId < 0) {
				return;
			}

			// Slots are keyed by affectId, so this normally finds the entry already in the target
			// slot; updating it in place keeps its name and detail text, which are not copied from
			// data.
			var newdata = affects.Where(a => a != null).FirstOrDefault(a => a.affectId == data.affectId);
			if (newdata == null) {
				newdata = new SimJsonMonsterPassiveBaseData();
			}

			newdata.id = data.affectId;
			newdata.affectId = data.affectId;
			newdata.affectValue1 = data.affectValue1;
			newdata.affectValue2 = data.affectValue2;
			newdata.iconId = data.iconId;
			newdata.dispValue = data.dispValue;

			affects[data.affectId] = newdata;
		}

		/// <summary>
		/// Out-of-range ids fall through because the indexer returns null; once cleared, Affect
		/// returns the base value and AffectEx returns false for this id.
		/// </summary>
		public void BreakPassive(int affectId)
		{
			var data = this[affectId];
			if (data!=null) {
				affects[affectId] = null;
			}
		}

		public int GetIconID(int affectId)
		{
			// A negative id needs no check because the search matches by value rather than
			// indexing; -1 means no entry or no icon.
			if (affects == null || affectId >= affects.Length) {
				return -1;
			}
			var data = affects.Where(a => a != null).FirstOrDefault(a => a.affectId == affectId);
			return data!=null ? data.iconId : -1;
		}

		/// <summary>
		/// Widens to long for the calculation; the cast back to int truncates if the adjusted value
		/// leaves the int range.
		/// </summary>
		public int Affect(BattleMaster battleMaster, Hunter hunter, Monster monster, int affectId, int baseValue)
		{
			return (int) Affect (battleMaster, hunter, monster, affectId, (long)baseValue);
		}

		/// <summary>
		/// The rate is affectValue1, lowered by the hunter's down rate only when affectValue2 is 0:
		/// with affectValue1 30, down rate 20 and down value 0, front = 30*80 = 2400, back = 100,
		/// rate = 24.
		/// </summary>
		public long Affect(BattleMaster battleMaster, Hunter hunter, Monster monster, int affectId, long baseValue)
		{
			var data = this[affectId];
			if (data != null) {
				// 配分が0の場合は効果上昇ダウンレートを計算
				int rate = data.affectValue1;
				if (data.affectValue2 == 0) {
					int ddr = GetAffectDownRate(battleMaster, hunter, monster, affectId);
					int ddv = GetAffectDownValue(battleMaster, hunter, monster, affectId);
					int front = rate * Mathf.Max (0, (100 - ddr));
					int back = Mathf.Max (1, (100 - ddv));
					// If ddv reaches 100 or more, back is held at 1 so the division stays defined.
					rate = front / back;
				}
				// A rate of 0 or below, an empty slot, or an id not listed below all return
				// baseValue unchanged.
				if (rate > 0) {
					// 特殊個体でブレイク時は計算しない
					switch (affectId) {
					case 1:
					case 2:
					case 3:
					case 4:
					case 5:
					case 6:
					case 7:
					case 8:
					case 9:
					case 10:
					case 11:
					case 12:
					case 13:
					case 14:
					case 15:
					case 16:
					case 17:
					case 18:
					case 19:
					case 20:
					case 21:
					case 40:
					case 41:
					case 42:
						// passiveBreakeDict maps the id to the monster condition that suppresses
						// it; while that condition holds, the passive has no effect.
						if (passiveBreakeDict.ContainsKey (affectId) && (monster.Condition.Check (passiveBreakeDict [affectId]))) {
							return baseValue;
						}
						// Percentage reduction: base 1000 at rate 24 gives 1000*76/100 = 760.
						return CalcReduceValue (baseValue, rate);
					case 22:
					case 23:
					case 24:
					case 25:
					case 26:
					case 27:
					case 28:
					case 29:
					case 30:
					case 32:
					case 43:
						if (passiveBreakeDict.ContainsKey (affectId) && (monster.Condition.Check (passiveBreakeDict [affectId]))) {
							return baseValue;
						}
						// Percentage increase: base 1000 at rate 24 gives 1000*124/100 = 1240.
						return CalcIncreaseValue (baseValue, rate);
					case 31:
						if (passiveBreakeDict.ContainsKey (affectId) && (monster.Condition.Check (passiveBreakeDict [affectId]))) {
							return baseValue;
						}
						// Here the rate is added as a flat amount: base 1000 at rate 24 gives
						// 1024.
						return CalcAddValue (baseValue, rate);
					case 44:
					case 45:
					case 46:
					case 47:
					case 48:
					case 49:
					case 50:
					case 51:
					case 52:
					case 53:
						// Ids 44–53 have no entry in passiveBreakeDict and skip the break check;
						// this reduction is not clamped, so a rate above 100 makes the result
						// negative, e.g. base 1000 at 120 gives -200.
						return DecreaseReduceValue (baseValue, rate);
					}
				}
			}

			return baseValue;
		}

		/// <summary>
		/// The duration is worked in hundredths: (affectValue2, or defaultTime when it is 0) * (100
		/// - down rate) - down value * 100; defaultTime 10, down rate 20 and down value 2 give
		/// 10*80 - 200 = 600, so time = 6.0. Returns false for an empty slot, a duration of 0 or
		/// less, or an id outside 33–39.
		/// </summary>
		public bool AffectEx(BattleMaster battleMaster, Hunter hunter, Monster monster, int affectId, int affectValue = 0, int affectOption = 0, int defaultTime = 10)
		{
			var data = this[affectId];
			if (data != null) {
				// 効果上昇ダウン率を計算
				int rate = GetAffectDownRate (battleMaster, hunter, monster, affectId);
				int downValue = GetAffectDownValue (battleMaster, hunter, monster, affectId);
				int value = (data.affectValue2 != 0) ? data.affectValue2 : defaultTime;
				int front = Mathf.Max (0, (100 - rate));
				int back = Mathf.Max(0, downValue * 100);
				value = value * front - back;
				if (value > 0) {
					// The roulette is drawn before the id is matched, so it is called even for an
					// id that then falls through to false.
					var random = battleMaster.Judgment.PlayRoulette ();
					// Unlike in Affect, affectValue1 is passed on as an option rather than used as
					// a rate.
					var option = data.affectValue1;
					float time = value * 0.01f;
					switch (affectId) {
					case 33:
						return AffectDispatcher.AffectHunterCondition (battleMaster, monster, hunter, Hunter.ConditionFactor.Flames, random, option, affectValue, affectOption, time, false);
					case 34:
						return AffectDispatcher.AffectHunterCondition (battleMaster, monster, hunter, Hunter.ConditionFactor.Freeze, random, option, affectValue, affectOption, time, false);
					case 35:
						return AffectDispatcher.AffectHunterCondition (battleMaster, monster, hunter, Hunter.ConditionFactor.Bind, random, option, affectValue, affectOption, time, false);
					case 36:
						return AffectDispatcher.AffectHunterCondition (battleMaster, monster, hunter, Hunter.ConditionFactor.Petrify, random, option, affectValue, affectOption, time, false);
					case 37:
						return AffectDispatcher.AffectHunterCondition (battleMaster, monster, hunter, Hunter.ConditionFactor.Berserk, random, option, affectValue, affectOption, time, false);
					case 38:
						return AffectDispatcher.AffectHunterCondition (battleMaster, monster, hunter, Hunter.ConditionFactor.Zombie, random, option, affectValue, affectOption, time, false);
					case 39:
						return AffectDispatcher.AffectHunterCondition (battleMaster, monster, hunter, Hunter.ConditionFactor.Suppression, random, option, affectValue, affectOption, time, false);
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Returns an IEnumerator, so callers step it with MoveNext; it runs lazily, in ascending
		/// affect id order, over the slots as they are at iteration time.
		/// </summary>
		public IEnumerator<Tuple<string, string>> GetAffectInfos()
		{
			foreach (var affect in affects) {
				if (affect != null) {
					yield return new Tuple<string, string>(affect.name, affect.detail);
				}
			}
		}

		public IEnumerator<Tuple<string, string>> GetIconInfos()
		{
			foreach (var affect in affects) {
				if (affect != null) {
					// dispValue picks which value to show and whether to prefix it with "Lv"; any
					// other value, such as 0, leaves that passive out of the icon list.
					switch (affect.dispValue) {
					case 1:
						yield return new Tuple<string, string> (GetIconName (affect.iconId), string.Format ("{0}", affect.affectValue1));
						break;
					case 2:
						yield return new Tuple<string, string> (GetIconName (affect.iconId), string.Format ("{0}", affect.affectValue2));
						break;
					case 3:
						yield return new Tuple<string, string> (GetIconName (affect.iconId), string.Format ("Lv{0}", affect.affectValue1));
						break;
					case 4:
						yield return new Tuple<string, string> (GetIconName (affect.iconId), string.Format ("Lv{0}", affect.affectValue2));
						break;
					default:
						break;
					}
				}
			}
		}

		/// <summary>
		/// Sums the option fields of the hunter ability entries returned by two queries that differ
		/// only in their second code; with no hunter the result is 0, so the passive's own rate is
		/// used.
		/// </summary>
		private int GetAffectDownRate(BattleMaster battleMaster, Hunter hunter, Monster monster, int affectId)
		{
			if (hunter == null) {
				return 0;
			}
			var arrayR = hunter.Ability.AffectValues (battleMaster, hunter, monster, 106, 153, affectId);
			var arrayG = hunter.Ability.AffectValues (battleMaster, hunter, monster, 106, 154, affectId);
			return arrayR.Sum(a => a.option) + arrayG.Sum(a => a.option);
		}

		/// <summary>
		/// Built the same way as GetAffectDownRate but with a different first code; Affect divides
		/// by 100 minus this value, and AffectEx subtracts it times 100 from the duration.
		/// </summary>
		private int GetAffectDownValue(BattleMaster battleMaster, Hunter hunter, Monster monster, int affectId)
		{
			if (hunter == null) {
				return 0;
			}
			var arrayV = hunter.Ability.AffectValues (battleMaster, hunter, monster, 105, 153, affectId);
			var arrayF = hunter.Ability.AffectValues (battleMaster, hunter, monster, 105, 154, affectId);
			return arrayV.Sum (a => a.option) + arrayF.Sum (a => a.option);
		}

		// 加算
		private long CalcAddValue(long baseValue, int addValue)
		{
			return baseValue + addValue;
		}

		// 割合増加
		private long CalcIncreaseValue(long baseValue, int increaseRate)
		{
			// Integer division truncates: base 999 at rate 10 gives 109890/100 = 1098.
			return baseValue * (100 + increaseRate) / 100L;
		}

		// 割合減少
		private long CalcReduceValue(long baseValue, int reduceRate)
		{
			// A rate above 100 is clamped to a multiplier of 0, so the result never goes negative;
			// a rate of exactly 100 also gives 0.
			reduceRate = reduceRate > 100 ? 0 : 100 - reduceRate;
			return (baseValue * reduceRate) / 100L;
		}

		// 割合減少
		private long DecreaseReduceValue(long baseValue, int reduceRate)
		{
			return (baseValue * (100 - reduceRate)) / 100L;
		}

		/// <summary>
		/// Shared by every instance; covers ids 1–42 only, so id 43 in Affect is never suppressed
		/// by a break.
		/// </summary>
		public static readonly Dictionary<int, Monster.ConditionFactor> passiveBreakeDict = new Dictionary<int, Monster.ConditionFactor> () {
			{ 1, Monster.ConditionFactor.BreakPassiveHunterPowerDown },
			{ 2, Monster.ConditionFactor.BreakPassiveHunterElementDown },
			{ 3, Monster.ConditionFactor.BreakPassiveHunterSwordDamageDown },
			{ 4, Monster.ConditionFactor.BreakPassiveHunterLanceDamageDown },
			{ 5, Monster.ConditionFactor.BreakPassiveHunterHammerDamageDown },
			{ 6, Monster.ConditionFactor.BreakPassiveHunterDaggerDamageDown },
			{ 7, Monster.ConditionFactor.BreakPassiveHunterBowDamageDown },
			{ 8, Monster.ConditionFactor.BreakPassiveHunterCannonDamageDown },
			{ 9, Monster.ConditionFactor.BreakPassiveGearBurstDamageDown },
			{ 10, Monster.ConditionFactor.BreakPassiveHunterRodDamageDown },
			{ 11, Monster.ConditionFactor.BreakPassiveCriticalDown },
			{ 12, Monster.ConditionFactor.BreakPassiveGearBirdBeastDamageDown },
			{ 13, Monster.ConditionFactor.BreakPassiveGearInsectDamageDown },
			{ 14, Monster.ConditionFactor.BreakPassiveGearAquaticDamageDown },
			{ 15, Monster.ConditionFactor.BreakPassiveGearDivineBeastDamageDown },
			{ 16, Monster.ConditionFactor.BreakPassiveGearDragonDamageDown },
			{ 17, Monster.ConditionFactor.BreakPassiveGearFireDamageDown },
			{ 18, Monster.ConditionFactor.BreakPassiveGearWaterDamageDown },
			{ 19, Monster.ConditionFactor.BreakPassiveGearWoodDamageDown },
			{ 20, Monster.ConditionFactor.BreakPassiveGearLightDamageDown },
			{ 21, Monster.ConditionFactor.BreakPassiveGearDarkDamageDown },
			{ 22, Monster.ConditionFactor.BreakPassivePoisonToleranceUp },
			{ 23, Monster.ConditionFactor.BreakPassiveBlindToleranceUp },
			{ 24, Monster.ConditionFactor.BreakPassiveWeakToleranceUp },
			{ 25, Monster.ConditionFactor.BreakPassiveStunToleranceUp },
			{ 26, Monster.ConditionFactor.BreakPassiveSleepToleranceUp },
			{ 27, Monster.ConditionFactor.BreakPassiveFlamesToleranceUp },
			{ 28, Monster.ConditionFactor.BreakPassiveFreezeToleranceUp },
			{ 29, Monster.ConditionFactor.BreakPassiveBindToleranceUp },
			{ 30, Monster.ConditionFactor.BreakPassiveShockToleranceUp },
			{ 31, Monster.ConditionFactor.BreakPassivePowerUp },
			{ 32, Monster.ConditionFactor.BreakPassivePowerUpRate },
			{ 33, Monster.ConditionFactor.BreakPassiveFlames },
			{ 34, Monster.ConditionFactor.BreakPassiveFreeze },
			{ 35, Monster.ConditionFactor.BreakPassiveBind },
			{ 36, Monster.ConditionFactor.BreakPassivePetrify },
			{ 37, Monster.ConditionFactor.BreakPassiveBerserk },
			{ 38, Monster.ConditionFactor.BreakPassiveZombie },
			{ 39, Monster.ConditionFactor.BreakPassiveSuppression },
			{ 40, Monster.ConditionFactor.BreakPassiveGearGenesisDamageDown },
			{ 41, Monster.ConditionFactor.BreakPassiveSpellDamageDown },
			{ 42, Monster.ConditionFactor.BreakPassiveAllDamage },
		};

		// アイコン ID に対応したスプライト名を生成して返す
		private string GetIconName(int affectId)
		{
			// Callers pass an icon id despite the parameter name; the number is zero-padded to
			// three digits, e.g. 7 gives "spr_psv_007".
			return string.Format("spr_psv_{0:D3}", affectId);
		}

		// 効果の付与
		private void EntryPassiveAbility(int[] passiveIds)
		{
			// Does nothing when the base data is not loaded or there are no ids; ids not found in
			// the base data, or whose affectId is outside 0–53, are skipped, and when two passives
			// share an affectId the later one in passiveIds wins.
			if (SimParamManager.jsonGameBaseData != null && passiveIds != null) {
				foreach (var id in passiveIds) {
					var data = Array.Find(SimParamManager.jsonGameBaseData.monsterPassiveBase, p => p.id == id);
					if (data != null) {
						int affectId = data.affectId;
						if (0 <= affectId && affectId < affects.Length) {
							affects [affectId] = data;
						}
					}
				}
			}
		}

		/// <summary>
		/// 54 slots cover affect ids 0–53, the highest being the last case in Affect; slots are
		/// indexed by affect id, not passive id.
		/// </summary>
		private SimJsonMonsterPassiveBaseData[] affects = new SimJsonMonsterPassiveBaseData[54];
	}
}
