/*
 * Derives gear stats, level caps and exp values from the master data in
 * SimParamManager.jsonGameBaseData. CreateGearData looks up a gear's base record and builds a new
 * gear record with stats scaled to a level. Each stat comes from GetParam, which asks
 * getLevelParam_ for a base value and a growth curve row, then feeds both to calculationCore_. The
 * exp helpers read per-rarity tables: getLimitLevelExp gives a level's exp threshold,
 * getLimitLevelMax gives the level cap by rarity, purpose and exceed limit, and getLevelExp_ walks
 * both to find the level reached after gaining exp. OrbPlusGear adds orb bonuses onto a built gear
 * record.
 */
using UnityEngine;
using System;
using DRAROTEC;

namespace Simulation {
    public	class	SimGearLevelUtil
    {
		// ギア生成
		public static SimJsonGearData	CreateGearData(int gearId, int level = 1) {
			// Linear search by id; an id missing from the master data returns null, so every
			// caller must handle a missing gear.
			SimJsonGearBaseData	gearData = SimParamManager.jsonGameBaseData.gearBase.Find (p => p.id == gearId);
			if (gearData == null) {
				return	null;
			}

            // Weapon or guard is decided from the id's kind digits (kind 110 and up). Weapons get
            // power and critical, guards get hp, and both get the five elements; fields left unset
            // keep their default, so a weapon's hp and a guard's power and critical stay 0.
            if (SimHunterUtil.IsWeapon(gearId) == true) {
                return	new SimJsonGearData() {
                    id = gearId,
                    level = level,

                    power = SimGearLevelUtil.GetParam(gearData, level, SimGearLevelParamType.Power),
                    critical = SimGearLevelUtil.GetParam(gearData, level, SimGearLevelParamType.Critical),

                    fire = SimGearLevelUtil.GetParam(gearData, level, SimGearLevelParamType.Fire),
                    water = SimGearLevelUtil.GetParam(gearData, level, SimGearLevelParamType.Water),
                    wood = SimGearLevelUtil.GetParam(gearData, level, SimGearLevelParamType.Wood),
                    light = SimGearLevelUtil.GetParam(gearData, level, SimGearLevelParamType.Light),
                    dark = SimGearLevelUtil.GetParam(gearData, level, SimGearLevelParamType.Dark),
                };
            } else {
                return	new SimJsonGearData() {
                    id = gearId,
                    level = level,

                    hp = SimGearLevelUtil.GetParam(gearData, level, SimGearLevelParamType.HP),

                    fire = SimGearLevelUtil.GetParam(gearData, level, SimGearLevelParamType.Fire),
                    water = SimGearLevelUtil.GetParam(gearData, level, SimGearLevelParamType.Water),
                    wood = SimGearLevelUtil.GetParam(gearData, level, SimGearLevelParamType.Wood),
                    light = SimGearLevelUtil.GetParam(gearData, level, SimGearLevelParamType.Light),
                    dark = SimGearLevelUtil.GetParam(gearData, level, SimGearLevelParamType.Dark),
                };
            }
		}

        // ギアパラメータ取得
		public static int	GetParam(int gearId, int level, SimGearLevelParamType type) {
			// Unlike CreateGearData, an unknown id here yields a stat of 0 rather than null.
			SimJsonGearBaseData	gearData = SimParamManager.jsonGameBaseData.gearBase.Find (p => p.id == gearId);
			if (gearData == null) {
				return	0;
			}

			int param = GetParam (gearData, level, type);

return param;
		}

        // ギアパラメータ取得（ギア自体のデータが既にある場合）
        public static int GetParam(SimJsonGearBaseData gearBaseData, int level, SimGearLevelParamType type) {
			float	value;
			float[]	paramList;
			// Weapon status is taken from the base record's own id, and it decides whether the
			// element curves come from the attack or the defence table.
			getLevelParam_(gearBaseData, type, SimHunterUtil.IsWeapon(gearBaseData.id), out value, out paramList);

			// The curve row must hold at least four entries, which become A to D of the formula;
			// the base stat becomes the multiplier E.
			return	calculationCore_(level, paramList[0], paramList[1], paramList[2], paramList[3], value);
		}

		// レベルごとの増加データ取得
		public static void	getLevelParam_(SimJsonGearBaseData baseData, SimGearLevelParamType type, bool isWeapon, out float d, out float[] param) {
			// Writes the base stat for the type into d and picks a curve table. Power, critical
			// and hp each have their own table, while all five elements share the attack table for
			// weapons and the defence table for guards. An unlisted type falls back to power.
			SimJsonLevelBaseData	levelData = SimParamManager.jsonGameBaseData.levelBaseData;
			SimJsonLevelCalcData[]	calcDataList = null;

			switch (type) {
			case SimGearLevelParamType.Power:			d = baseData.power;			{ calcDataList = levelData.power; }			break;
			case SimGearLevelParamType.Critical:		d = baseData.critical;		{ calcDataList = levelData.critical; }		break;
			case SimGearLevelParamType.HP:				d = baseData.hp;			{ calcDataList = levelData.hp; }			break;
			case SimGearLevelParamType.Fire:			d = baseData.fire;			{ calcDataList = (isWeapon == true) ? levelData.attack : levelData.defence; }	break;
			case SimGearLevelParamType.Water:			d = baseData.water;			{ calcDataList = (isWeapon == true) ? levelData.attack : levelData.defence; }	break;
			case SimGearLevelParamType.Wood:			d = baseData.wood;			{ calcDataList = (isWeapon == true) ? levelData.attack : levelData.defence; }	break;
			case SimGearLevelParamType.Light:			d = baseData.light;			{ calcDataList = (isWeapon == true) ? levelData.attack : levelData.defence; }	break;
			case SimGearLevelParamType.Dark:			d = baseData.dark;			{ calcDataList = (isWeapon == true) ? levelData.attack : levelData.defence; }	break;

			default:									d = baseData.power;			{ calcDataList = levelData.power; }			break;
			}

			// The row is matched on the gear's growth value. The master data must hold a row for
			// each growth value in use, or data is null and reading param throws.
			SimJsonLevelCalcData	data = calcDataList.Find (p => p.growth == baseData.growth);
			param = data.param;
		}

        // レベル計算式
		private static int	calculationCore_(int level, float a, float b, float c, float d, float e) {
			// (A + (Level-1)^B * C + (Level-1) * D) * E
			float	diff = (a + (float)(Math.Pow ((level-1), b)*(c)) + ((level-1)*d))*e;

			// The float result is truncated toward zero. Worked example: level 11, A 1, B 2, C
			// 0.01, D 0.05, E 100 gives (1 + 100 × 0.01 + 10 × 0.05) × 100 = 250. At level 1 with
			// B above 0, the result reduces to A × E.
			return	(int)(diff);
		}

		// 経験値で閾値を超えた時のレベル取得
		public static int	getLevelExp_(SimJsonGearData gearData, int getExp) {
			// Spends getExp level by level, starting from the gear's current level and exp. The
			// threshold table value is treated as the cumulative exp needed to leave a level. Only
			// the resulting level is returned; leftover exp is dropped. A gain of 0 or less
			// returns the current level unchanged.
			int	restExp = getExp;
			int	totalExp = gearData.exp;
			int	answerLevel = gearData.level;
			int	loopLevel = gearData.level;

			while (restExp > 0) {
                // Example with thresholds 100 for level 1 and 250 for level 2: from level 1 with 0
                // exp, gaining 300 first needs 100 (leaving 200), then needs 250 − 100 = 150
                // (leaving 50), and reaches level 3.
                int reqExp = getLimitLevelExp(loopLevel, SimBaseDataUtil.GetBaseData(gearData).rarity) - totalExp;

				answerLevel = loopLevel;

                // The cap depends on rarity, purpose and exceedLimit, so extra exp can never push
                // the level past the cap.
                if (getLimitLevelMax(SimBaseDataUtil.GetBaseData(gearData), gearData.exceedLimit) <= loopLevel) {
					break;
				}

				// Stops when the remaining exp cannot clear this level; when the remaining exp
				// exactly equals the requirement, the level still rises.
				if (reqExp - restExp > 0) {
					break;
				}

				restExp -= reqExp;
				totalExp += reqExp;

				loopLevel += 1;
				answerLevel = loopLevel;
			}

return	answerLevel;
		}

        /// <summary>
        /// The cap table is chosen by rarity 1 to 7 and then by purpose: 3, 2, 4 and 5 each have
        /// their own table, and any other purpose uses the plain one. limit indexes the chosen
        /// table directly, so it must lie inside that table.
        /// </summary>
        public static int getLimitLevelMax(SimJsonGearBaseData baseDtata, int limit = 0) {
            switch (baseDtata.rarity)
            {
                case 1:
                    {
				        if (baseDtata.purpose == 3) {
					        // 3 : 売却用
					        return	SimParamManager.jsonGameBaseData.levelBaseData.limitLevelMax1Gold[limit];
				        }

				        if (baseDtata.purpose == 2) {
					        // 2 : 合成用
					        return	SimParamManager.jsonGameBaseData.levelBaseData.limitLevelMax1Exp[limit];
				        }

                        // ウェポンは進化の時リミットLv
                        if (baseDtata.purpose == 4) {
					        // 4 : 進化用
					        return	SimParamManager.jsonGameBaseData.levelBaseData.limitLevelMax1Evolve[limit];
				        }

                        // 5 : 育成用
                        if (baseDtata.purpose == 5) {
					        return	SimParamManager.jsonGameBaseData.levelBaseData.limitLevelMax1Breed[limit];
				        }

				        return	SimParamManager.jsonGameBaseData.levelBaseData.limitLevelMax1[limit];
                    }

                case 2:
                    {
				        if (baseDtata.purpose == 3) {
					        // 3 : 売却用
					        return	SimParamManager.jsonGameBaseData.levelBaseData.limitLevelMax2Gold[limit];
				        }

				        if (baseDtata.purpose == 2) {
					        // 2 : 合成用
					        return	SimParamManager.jsonGameBaseData.levelBaseData.limitLevelMax2Exp[limit];
				        }

                        // ウェポンは進化の時リミットLv
                        if (baseDtata.purpose == 4) {
					        // 4 : 進化用
					        return	SimParamManager.jsonGameBaseData.levelBaseData.limitLevelMax2Evolve[limit];
				        }

                        // 5 : 育成用
                        if (baseDtata.purpose == 5) {
					        return	SimParamManager.jsonGameBaseData.levelBaseData.limitLevelMax2Breed[limit];
				        }

				        return	SimParamManager.jsonGameBaseData.levelBaseData.limitLevelMax2[limit];
                    }

                case 3:
                    {
				        if (baseDtata.purpose == 3) {
					        // 3 : 売却用
					        return	SimParamManager.jsonGameBaseData.levelBaseData.limitLevelMax3Gold[limit];
				        }

				        if (baseDtata.purpose == 2) {
					        // 2 : 合成用
					        return	SimParamManager.jsonGameBaseData.levelBaseData.limitLevelMax3Exp[limit];
				        }

                        // ウェポンは進化の時リミットLv
                        if (baseDtata.purpose == 4) {
					        // 4 : 進化用
					        return	SimParamManager.jsonGameBaseData.levelBaseData.limitLevelMax3Evolve[limit];
				        }

                        // 5 : 育成用
                        if (baseDtata.purpose == 5) {
					        return	SimParamManager.jsonGameBaseData.levelBaseData.limitLevelMax3Breed[limit];
				        }

				        return	SimParamManager.jsonGameBaseData.levelBaseData.limitLevelMax3[limit];
                    }

                case 4:
                    {
				        if (baseDtata.purpose == 3) {
					        // 3 : 売却用
					        return	SimParamManager.jsonGameBaseData.levelBaseData.limitLevelMax4Gold[limit];
				        }

				        if (baseDtata.purpose == 2) {
					        // 2 : 合成用
					        return	SimParamManager.jsonGameBaseData.levelBaseData.limitLevelMax4Exp[limit];
				        }

                        // ウェポンは進化の時リミットLv
                        if (baseDtata.purpose == 4) {
					        // 4 : 進化用
					        return	SimParamManager.jsonGameBaseData.levelBaseData.limitLevelMax4Evolve[limit];
				        }

                        // 5 : 育成用
                        if (baseDtata.purpose == 5) {
					        return	SimParamManager.jsonGameBaseData.levelBaseData.limitLevelMax4Breed[limit];
				        }

				        return	SimParamManager.jsonGameBaseData.levelBaseData.limitLevelMax4[limit];

                    }

                case 5:
                    {
				        if (baseDtata.purpose == 3) {
					        // 3 : 売却用
					        return	SimParamManager.jsonGameBaseData.levelBaseData.limitLevelMax5Gold[limit];
				        }

				        if (baseDtata.purpose == 2) {
					        // 2 : 合成用
					        return	SimParamManager.jsonGameBaseData.levelBaseData.limitLevelMax5Exp[limit];
				        }

                        // ウェポンは進化の時リミットLv
                        if (baseDtata.purpose == 4) {
					        // 4 : 進化用
					        return	SimParamManager.jsonGameBaseData.levelBaseData.limitLevelMax5Evolve[limit];
				        }

                        // 5 : 育成用
                        if (baseDtata.purpose == 5) {
					        return	SimParamManager.jsonGameBaseData.levelBaseData.limitLevelMax5Breed[limit];
				        }

				        return	SimParamManager.jsonGameBaseData.levelBaseData.limitLevelMax5[limit];
                    }

                case 6:
                    {
				        if (baseDtata.purpose == 3) {
					        // 3 : 売却用
					        return	SimParamManager.jsonGameBaseData.levelBaseData.limitLevelMax6Gold[limit];
				        }

				        if (baseDtata.purpose == 2) {
					        // 2 : 合成用
					        return	SimParamManager.jsonGameBaseData.levelBaseData.limitLevelMax6Exp[limit];
				        }

                        // ウェポンは進化の時リミットLv
                        if (baseDtata.purpose == 4) {
					        // 4 : 進化用
					        return	SimParamManager.jsonGameBaseData.levelBaseData.limitLevelMax6Evolve[limit];
				        }

                        // 5 : 育成用
                        if (baseDtata.purpose == 5) {
					        return	SimParamManager.jsonGameBaseData.levelBaseData.limitLevelMax6Breed[limit];
				        }

				        return	SimParamManager.jsonGameBaseData.levelBaseData.limitLevelMax6[limit];
                    }

                case 7:
                    {
				        if (baseDtata.purpose == 3) {
					        // 3 : 売却用
					        return	SimParamManager.jsonGameBaseData.levelBaseData.limitLevelMax7Gold[limit];
				        }

				        if (baseDtata.purpose == 2) {
					        // 2 : 合成用
					        return	SimParamManager.jsonGameBaseData.levelBaseData.limitLevelMax7Exp[limit];
				        }

                        // ウェポンは進化の時リミットLv
                        if (baseDtata.purpose == 4) {
					        // 4 : 進化用
					        return	SimParamManager.jsonGameBaseData.levelBaseData.limitLevelMax7Evolve[limit];
				        }

                        // 5 : 育成用
                        if (baseDtata.purpose == 5) {
					        return	SimParamManager.jsonGameBaseData.levelBaseData.limitLevelMax7Breed[limit];
				        }

				        return	SimParamManager.jsonGameBaseData.levelBaseData.limitLevelMax7[limit];
                    }
            }

            // A rarity outside 1 to 7 gives a cap of 0, which ends the getLevelExp_ loop at its
            // first step.
            return 0;
        }

        public static int	getLimitMoncoreLevelMax(SimJsonGearData gearData) {
            // These caps are fixed in code rather than read from master data: exceed limits 0 to 4
            // give 15, 17, 19, 21 and 25, and any other value gives 0.
            int limit = gearData.exceedLimit;

            switch (limit) {
			    case 0:		return	15;
			    case 1:		return	17;
			    case 2:		return	19;
			    case 3:		return	21;
                case 4:     return  25;
            }

		    return	0;
        }

        // 素材用 現在のリミットモンコアレベルのギアデータを作る
        public static SimJsonGearData CreateLevelMaxGearData(int gearId, int limit = 0) {
            // The level is the cap for this gear at the given limit, and the stats are then
            // computed at that level by CreateGearData.
            SimJsonGearBaseData gearData = SimBaseDataUtil.GetGearBaseData(gearId);
            int level = getLimitLevelMax(gearData, limit);
            return CreateGearData(gearId, level);
        }

        /// <summary>
        /// level indexes the rarity's threshold table directly, so it must lie within the table; a
        /// rarity outside 1 to 7 returns 0.
        /// </summary>
        public static int getLimitLevelExp(int level, int rarity) {
            switch (rarity) {
                case 1:
                    return SimParamManager.jsonGameBaseData.levelBaseData.gearLevel1[level];

                case 2:
                    return SimParamManager.jsonGameBaseData.levelBaseData.gearLevel2[level];

                case 3:
                    return SimParamManager.jsonGameBaseData.levelBaseData.gearLevel3[level];

                case 4:
                    return SimParamManager.jsonGameBaseData.levelBaseData.gearLevel4[level];

                case 5:
                    return SimParamManager.jsonGameBaseData.levelBaseData.gearLevel5[level];

                case 6:
                    return SimParamManager.jsonGameBaseData.levelBaseData.gearLevel6[level];

                case 7:
                    return SimParamManager.jsonGameBaseData.levelBaseData.gearLevel7[level];
            }

            return 0;
        }

        public static int getGearExp(SimJsonGearBaseData baseDtata, int level) {
            // もともと持ってる経験値があるなら利用する
            if (baseDtata.purpose == 2 || baseDtata.exp > 0) {
                return baseDtata.exp;
            }

            int limit = getLimitLevelMax(baseDtata, baseDtata.exceedLimitMax);
            // Clamped to one below the cap at the highest exceed limit, from the cap up, so the
            // index stays inside the table.
            if (level >= limit) {
                // リミット超えないようにlimit-1
                level = limit -1;
            }

            // Only rarities 1 to 6 have exp tables here, so rarity 7 and any other value return 0,
            // although the level tables cover 7.
            switch (baseDtata.rarity) {
                case 1:
                    return SimParamManager.jsonGameBaseData.levelBaseData.gearExp1[level];
                case 2:
                    return SimParamManager.jsonGameBaseData.levelBaseData.gearExp2[level];
                case 3:
                    return SimParamManager.jsonGameBaseData.levelBaseData.gearExp3[level];
                case 4:
                    return SimParamManager.jsonGameBaseData.levelBaseData.gearExp4[level];
                case 5:
                    return SimParamManager.jsonGameBaseData.levelBaseData.gearExp5[level];
                case 6:
                    return SimParamManager.jsonGameBaseData.levelBaseData.gearExp6[level];
            }

            return 0;
        }

        /// <summary>
        /// A weapon receives the orb's power and critical bonuses, a guard its hp bonus, and both
        /// receive all five element bonuses. The bonuses are added onto gearData's current values
        /// and gearData is returned.
        /// </summary>
        public static SimJsonGearData OrbPlusGear(SimJsonGearData gearData, SimJsonGearData orbGear) {
            if (SimHunterUtil.IsWeapon(gearData.id) == true) {
                gearData.power += orbGear.powerPlusOrb;
                gearData.critical += orbGear.criticalPlusOrb;
            } else {
                gearData.hp += orbGear.hpPlusOrb;
            }
            gearData.fire += orbGear.firePlusOrb;
            gearData.water += orbGear.waterPlusOrb;
            gearData.wood += orbGear.woodPlusOrb;
            gearData.light += orbGear.lightPlusOrb;
            gearData.dark += orbGear.darkPlusOrb;

            return gearData;
        }

    }
}
