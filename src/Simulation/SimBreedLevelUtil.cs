/*
 * Computes stats for bred monsters, the level reached from gained experience, experience tables by
 * rarity, and skill level-up chances from equipped gear, all read from the static game tables in
 * SimParamManager. CreateBreedData and CreateLevelMaxBreedData find the base record and call
 * GetParam once per stat. GetParam picks a base value, a level curve and an effect curve through
 * getLevelParam_ and combines them in calculationCore_. getLevelExp_ walks level by level through
 * getLimitLevelExp until the experience runs out or the cap is reached. GetSkillLevelupRate sums
 * gear contributions per skill id and returns them sorted by rate.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DRAROTEC;

using UnityEngine;

namespace Simulation
{
	public class SimBreedLevelUtil
	{
		/// <summary>
		/// Returns null when no base record has this monsterId; otherwise each stat comes from the
		/// id-based GetParam with the type shown, which repeats the same lookup.
		/// </summary>
		public static SimJsonBreedMonsterData CreateBreedData (int monsterId, int level)
		{
			SimJsonBreedMonsterBaseData breedData = Array.Find (SimParamManager.jsonGameBaseData.breedMonsterBaseData, p => p.monsterId == monsterId);
			if (breedData == null) {
				return null;
			}

			SimJsonBreedMonsterData ret = new SimJsonBreedMonsterData () {
				id = monsterId,
				level = level,
				attack = GetParam (monsterId, level, SimBreedLevelParamType.Power),
				hp = GetParam (monsterId, level, SimBreedLevelParamType.HP),
				defense = GetParam (monsterId, level, SimBreedLevelParamType.Critical),
			};

			return ret;
		}

		/// <summary>
		/// Returns 0 when no base record matches; Array.Find takes the first record whose monsterId
		/// matches.
		/// </summary>
		public static int GetParam (int monsterId, int level, SimBreedLevelParamType type)
		{
			SimJsonBreedMonsterBaseData breedData = Array.Find (SimParamManager.jsonGameBaseData.breedMonsterBaseData, p => p.monsterId == monsterId);
			if (breedData == null) {
				return 0;
			}

			int value = GetParam (breedData, level, type);
			return value;
		}

		/// <summary>
		/// The scaled base value d from getLevelParam_ is passed as the argument e of
		/// calculationCore_, while that method's own d is the curve's monotonicIncrease.
		/// </summary>
		public static int GetParam (SimJsonBreedMonsterBaseData breedBaseData, int level, SimBreedLevelParamType type)
		{
			float d;
			SimJsonMonsterLevelUpParamData levelParam;
			SimJsonBreedMonsterLvupEffectData effect;
			getLevelParam_ (breedBaseData, type, out d, out levelParam, out effect);

			int value = calculationCore_ (level, levelParam.initialValue, levelParam.ascendingCurve, levelParam.rateOfClimb, levelParam.monotonicIncrease, d, effect);
			return value;
		}

		/// <summary>
		/// Types other than Power, Critical and HP fall back to Power. The table entry with growth
		/// == 1 supplies param; if there is none, Array.Find returns null and reading param throws
		/// NullReferenceException.
		/// </summary>
		public static void getLevelParam_ (SimJsonBreedMonsterBaseData baseData, SimBreedLevelParamType type, out float d, out float[] param)
		{
			SimJsonLevelBaseData levelBaseData = SimParamManager.jsonGameBaseData.levelBaseData;
			SimJsonLevelCalcData[] dataC = null;

			switch (type) {
			case SimBreedLevelParamType.Power:
				d = baseData.power;
				dataC = levelBaseData.power;
				break;
			case SimBreedLevelParamType.Critical:
				d = baseData.critical;
				dataC = levelBaseData.critical;
				break;
			case SimBreedLevelParamType.HP:
				d = baseData.hp;
				dataC = levelBaseData.hp;
				break;
			default:
				d = baseData.power;
				dataC = levelBaseData.power;
				break;
			}

			param = Array.Find (dataC, p => p.growth == 1).param;
		}

		/// <summary>
		/// Power and HP scale the base value by attMag or hpMag, while Critical uses it unscaled.
		/// The level curve is chosen by fixed index (0 Power, 1 Critical, 2 HP). levelTblNo is
		/// 1-based, so a value of 0 or past the effect table's length throws
		/// IndexOutOfRangeException.
		/// </summary>
		public static void getLevelParam_ (SimJsonBreedMonsterBaseData baseData, SimBreedLevelParamType type, out float d, out SimJsonMonsterLevelUpParamData param, out SimJsonBreedMonsterLvupEffectData effect)
		{
			SimJsonMonsterLevelUpParamData[] dataLevelUpParam = SimParamManager.jsonGameBaseData.monsterLevelUpParamData;
			SimJsonBreedMonsterLvupEffectInfo[] dataLevelUpEffectInfo = SimParamManager.jsonGameBaseData.breedMonsterLvupEffectInfo;
			SimJsonMonsterLevelUpParamData dataC = null;
			SimJsonBreedMonsterLvupEffectData dataE = null;

			switch (type) {
			case SimBreedLevelParamType.Power:
				d = baseData.power * baseData.attMag;
				dataC = dataLevelUpParam [0];
				dataE = dataLevelUpEffectInfo [baseData.levelTblNo - 1].attack;
				break;
			case SimBreedLevelParamType.Critical:
				d = baseData.critical;
				dataC = dataLevelUpParam [1];
				dataE = dataLevelUpEffectInfo [baseData.levelTblNo - 1].critical;
				break;
			case SimBreedLevelParamType.HP:
				d = baseData.hp * baseData.hpMag;
				dataC = dataLevelUpParam [2];
				dataE = dataLevelUpEffectInfo [baseData.levelTblNo - 1].hp;
				break;
			default:
				d = baseData.power * baseData.attMag;
				dataC = dataLevelUpParam [0];
				dataE = dataLevelUpEffectInfo [baseData.levelTblNo - 1].attack;
				break;
			}
			param = dataC;
			effect = dataE;
		}


		/// <summary>
		/// Both curves have the form p1 + n^p2 * p3 + n * p4 with n = level - 1, so at level 1 each
		/// curve is just its first term. Example: a=10, b=2, c=1, d=0 at level 3 gives 10 + 4 = 14;
		/// an effect curve of (1,0,0,0) gives 1; with e=5 the result is 1 * 5 * 14 = 70, cast to
		/// int by truncation.
		/// </summary>
		private static int calculationCore_ (int level, float a, float b, float c, float d, float e, SimJsonBreedMonsterLvupEffectData effect)
		{
			float value = a + (float)Math.Pow ((double)(level - 1), (double)b) * c + (level - 1) * d;
			float param = effect.param1 + (float)Math.Pow ((double)(level - 1), (double)effect.param2) * effect.param3 + (level - 1) * effect.param4;
			return (int)(param * e * value);
		}

		/// <summary>
		/// breedData.exp is treated as cumulative experience and the table value at a level as the
		/// cumulative total needed to leave it. currentLevel is set at the start of each pass, so
		/// the result is the loopLevel of the last pass that ran; getExp of 0 or less returns
		/// breedData.level. Example: level 1, exp 0, thresholds 100 then 300, getExp 150: the first
		/// pass spends 100 and moves to level 2; the second needs 200, more than the 50 left, so it
		/// returns 2.
		/// </summary>
		public static int getLevelExp_ (SimJsonBreedMonsterData breedData, int getExp)
		{
			int loopExp = getExp;
			int limitLevelExp = breedData.exp;
			int currentLevel = breedData.level;
			int loopLevel = breedData.level;

			while (loopExp > 0) {
				int nextExp = SimBreedLevelUtil.getLimitLevelExp (loopLevel, SimBaseDataUtil.GetBaseData (breedData).rarity) - limitLevelExp;
				currentLevel = loopLevel;
				int levelMax = SimBaseDataUtil.GetLevelBaseData (breedData).levelMax + breedData.exceedLimit;
				// The cap includes the monster's exceedLimit, so experience beyond it is never
				// used.
				if (levelMax <= loopLevel) {
					break;
				}

				// When nextExp equals loopExp the difference is 0, so the level is still gained.
				if (nextExp - loopExp > 0) {
					break;
				} else {
					loopExp -= nextExp;
					limitLevelExp += nextExp;
					loopLevel++;
				}
			}

			return currentLevel;
		}


		public static int getLimitLevelMax (SimJsonBreedMonsterData breedData, int limit = 0)
		{
			int max = SimBaseDataUtil.GetLevelBaseData (breedData).levelMax + limit;
			return max;

		}


		/// <summary>
		/// Returns null if either the monster or its rarity's level data is missing;
		/// CreateBreedData may also return null if no breed base record exists.
		/// </summary>
		public static SimJsonBreedMonsterData CreateLevelMaxBreedData (int monsterId, int limit = 0)
		{
			// basedata
			var monster = SimBaseDataUtil.GetMonsterBaseData (monsterId);
			if (monster == null) {
				return null;
			}

			// breed levelbasedata
			var maxLvBaseData = SimBaseDataUtil.GetBreedMonsterLevelBase (monster.rarity);
			if (maxLvBaseData == null) {
				return null;
			}

			int level = maxLvBaseData.levelMax + limit;

			return CreateBreedData (monsterId, level);
		}

		/// <summary>
		/// Rarities 1 to 6 select their own table, indexed directly by level; any other rarity
		/// gives 0, and a level past the table's end throws.
		/// </summary>
		public static int getLimitLevelExp (int level, int rarity)
		{
			int exp = 0;
			switch (rarity) {
			case 1:
				exp = SimParamManager.jsonGameBaseData.levelBaseData.monsterLevelExp1 [level];
				break;
			case 2:
				exp = SimParamManager.jsonGameBaseData.levelBaseData.monsterLevelExp2 [level];
				break;
			case 3:
				exp = SimParamManager.jsonGameBaseData.levelBaseData.monsterLevelExp3 [level];
				break;
			case 4:
				exp = SimParamManager.jsonGameBaseData.levelBaseData.monsterLevelExp4 [level];
				break;
			case 5:
				exp = SimParamManager.jsonGameBaseData.levelBaseData.monsterLevelExp5 [level];
				break;
			case 6:
				exp = SimParamManager.jsonGameBaseData.levelBaseData.monsterLevelExp6 [level];
				break;
			}

			return exp;
		}

		/// <summary>
		/// A positive breedExp on the gear's base data takes priority over the rarity tables;
		/// rarities outside 1 to 6 return 0.
		/// </summary>
		public static int getGearBreedExp (SimJsonGearBaseData baseDtata, int level)
		{
			if (baseDtata.breedExp > 0) {
				return baseDtata.breedExp;
			}
			int setLimitLvel = SimGearLevelUtil.getLimitLevelMax (baseDtata, baseDtata.exceedLimitMax);
			// Levels at or above the cap are clamped to one below the cap, not to the cap itself.
			if (level >= setLimitLvel) {
				level = setLimitLvel - 1;
			}
			switch (baseDtata.rarity) {
			case 1:
				return SimParamManager.jsonGameBaseData.levelBaseData.gearExp1 [level];
			case 2:
				return SimParamManager.jsonGameBaseData.levelBaseData.gearExp2 [level];
			case 3:
				return SimParamManager.jsonGameBaseData.levelBaseData.gearExp3 [level];
			case 4:
				return SimParamManager.jsonGameBaseData.levelBaseData.gearExp4 [level];
			case 5:
				return SimParamManager.jsonGameBaseData.levelBaseData.gearExp5 [level];
			case 6:
				return SimParamManager.jsonGameBaseData.levelBaseData.gearExp6 [level];
			}

			return 0;
		}

		/// <summary>
		/// For each gear and skill, the contribution is the monster's own rate for that skill (0 if
		/// unlisted), multiplied by the rate at the skill's current level, the gear's rate at its
		/// exceedLimit and a bonus factor. The summed value is divided by 1,000,000.
		/// </summary>
		public static SimMonsterSkillLevelupRate[] GetSkillLevelupRate (SimJsonBreedMonsterData breedData, SimJsonGearData[] gearDatas, SimJsonBreedMonsterData initBreedData = null)
		{
			SimJsonBreedMonsterBaseData baseData = SimBaseDataUtil.GetBaseData (breedData);

			Dictionary<int, float> gearLvup = new Dictionary<int, float> ();

			Dictionary<int, bool> _diableStudy = new Dictionary<int, bool> ();

			Func<int, bool> disableStudy = id => {
				bool disable;
				if (_diableStudy.TryGetValue (id, out disable)) {
					return disable;
				} else {
					return false;
				}
			};

			// The factor is 100 unless a nonzero bonus rate is set and the client time is still
			// before bonusEndDate.
			float syntheticBonus_ = 100f;
			if (SimParamManager.jsonBreedMonsterDatas.skillBonusRate != 0 && SysTime.clientTime < SimParamManager.jsonBreedMonsterDatas.bonusEndDate) {
				syntheticBonus_ = SimParamManager.jsonBreedMonsterDatas.skillBonusRate;
			}

			Dictionary<int, float> monsterLvup = baseData.skillLvup.ToDictionary (p => p.id, p => (float)p.rate);

			Func<int, float> monsterLvupValue = id => {
				float value;
				if (monsterLvup.TryGetValue (id, out value)) {
					return value;
				} else {
					return 0;
				}
			};

			// ToDictionary throws on duplicate skill ids. If initBreedData is given, its skill
			// level is used instead, with 0 when it lacks the skill. Unknown skills or skills at
			// their max level get rate 0.
			Dictionary<int, float> skillLvup = breedData.skill.ToDictionary (p => p.id, delegate(SimJsonMonsterSkillData p) {
				int level = p.level;
				if (initBreedData != null) {
					level = Array.Find (initBreedData.skill, q => (p.id == q.id)) != null ? Array.Find (initBreedData.skill, q => (p.id == q.id)).level : 0;
				}
				float rate = SimParamManager.jsonGameBaseData.monsterSkillLvup [0].rate [ level ];

				SimJsonMonsterSkillBaseData dataS = Array.Find(SimParamManager.jsonGameBaseData.monsterSkill,q => ( q.id == p.id ));
				if ( dataS == null || level >= dataS.max ) {
					rate = 0;
				}
				return rate;
			} );

			// Skills the monster does not have yet use the level-0 rate.
			float lv0 = SimParamManager.jsonGameBaseData.monsterSkillLvup [0].rate [0];

			Func<int, float> skillLevelupValue = id => {
				float value;
				if (skillLvup.TryGetValue (id, out value)) {
					return value;
				} else {
					return lv0;
				}
			};

			foreach (SimJsonGearData p in gearDatas) {
				if (p == null) {
					continue;
				}

				SimJsonGearBaseData gearBaseData = SimBaseDataUtil.GetBaseData (p);
				if (gearBaseData == null) {
					continue;
				}

				SimJsonMonsterSkillLvupGearData data = Array.Find (SimParamManager.jsonGameBaseData.monsterSkillLvupGear, lvupGear => lvupGear.id == gearBaseData.skillLvup);
				if (data == null) {
					continue;
				}

				foreach (SimJsonMonsterSkillLvupGearInfo r in data.skillLvup) {
					float lateRate = r.rate [p.exceedLimit];
					if (!gearLvup.ContainsKey (r.id)) {
						gearLvup [r.id] = 0;
					}
					float skillValue = monsterLvupValue (r.id);
					float levelValue = skillLevelupValue (r.id) * lateRate * syntheticBonus_;
					gearLvup [r.id] += skillValue * levelValue;
					// If the monster has no rate for this skill but the gear would contribute, the
					// sum stays 0; the flag keeps the skill in the result anyway, with rate 0.
					if (skillValue <= 0 && levelValue > 0) {
						_diableStudy [r.id] = true;
					}
				}
			}



			IEnumerable<KeyValuePair<int, float>> haveSkill = gearLvup.Where (p => (p.Value != 0 || disableStudy (p.Key)));

			SimMonsterSkillLevelupRate[] result = haveSkill.Select (p => new SimMonsterSkillLevelupRate () {
				skillId = p.Key, rate = p.Value / 1000000f
			}).ToArray ();
			// Sorts by descending rate; Array.Sort is unstable, so equal rates have no fixed
			// order.
			Array.Sort (result, (p, q) => {
				float rate = p.rate - q.rate;
				return (rate > 0 ? -1 : rate < 0 ? 1 : 0);
			});
			return result;
		}

		/// <summary>
		/// Gets the skill levelup icon.
		/// </summary>
		/// <returns>The skill levelup icon.</returns>
		/// <param name="rate">Rate.</param>
		public static string GetSkillLevelupIcon (float rate)
		{
			// Example: 0 or less gives ×, 30 gives △, 75 gives ○ and 120 gives ◎.
			if (rate <= 0) {
				return "×";
			} else if (rate <= 50) {
				return "△";
			} else if (rate <= 100) {
				return "○";
			} else {
				return "◎";
			}
		}
	}


}
