using System;
using UnityEngine;
using System.Linq;
using DRAROTEC;

namespace Simulation {
    /// <summary>
    /// マスターデータの取得・管理を行うユーティリティ
    /// </summary>
    public static class SimBaseDataUtil {
        // Gear classes (gear base data classis). Numbered in order from -1, which no data holds; the numbers are not known from the code.
        public enum Classis {
            UapDeck = -1,
            Begin = -2,
            Love = -3,
            Utopia = -4,
            Lesktop = -5,
            Phantom = -6,
        }

        /// <summary>
        /// When set, every successful quest lookup overwrites that quest's recommend value on the
        /// shared cached object, not on a copy.
        /// </summary>
        public static bool DebugAlwaysCheckReccomend = false;
        /// <summary>
        /// ギアの基礎情報を取得する
        /// </summary>
        /// <returns> The gear base data.</returns>
        /// <param name="gearData"> Gear data.</param>
        public static SimJsonGearBaseData GetBaseData (this SimJsonGearData gearData) {
            return SimBaseDataUtil.GetGearBaseData (gearData.id);
        }

        /// <summary>
        /// オーブの共通情報を取得する
        /// </summary>
        /// <param name="orbData">Orb data.</param>
        public static SimJsonOrbBaseData GetBaseData (this SimJsonOrbData orbData) {
            return GetOrbBaseData (orbData.id);
        }

        /// <summary>
        /// オーブのレベル情報を取得する
        /// </summary>
        /// <returns>The base data.</returns>
        /// <param name="orbData">Orb data.</param>
        public static SimJsonOrbLevelBaseData GetLevelBaseData (this SimJsonOrbData orbData) {
            return GetOrbLevelBaseData (orbData.id, orbData.level);
        }

        public static SimJsonOrbLevelBaseData GetLevelBaseData (this SimJsonOrbBaseData baseData, int level) {
            return GetOrbLevelBaseData (baseData, level);
        }

        /// <summary>
        /// 魔石の情報を取得する
        /// </summary>
        /// <returns>The base data.</returns>
        /// <param name="gemData">Gem data.</param>
        public static SimJsonGemBaseData GetBaseData (this SimJsonGemData gemData) {
            return GetGemBaseData (gemData.id);
        }

        /// <summary>
        /// ソウルの情報を取得する
        /// </summary>
        /// <returns>The base data.</returns>
        /// <param name="soulData">Soul data.</param>
        public static SimJsonSoulBaseData GetBaseData (this SimJsonSoulData soulData) {
            return GetSoulBaseData (soulData.id);
        }

        /// <summary>
        /// クエストの情報を取得する
        /// </summary>
        /// <returns>The base data.</returns>
        /// <param name="questData">Quest data.</param>
        public static SimJsonQuestBaseData GetBaseData (this SimJsonQuestData questData) {
            return GetQuestBaseData (questData.questId);
        }

        /// <summary>
        /// ギアバーストの情報を取得する
        /// </summary>
        /// <param name="gearData">Gear data.</param>
        public static SimJsonGearBurstBaseData GetGearBurstBaseData (this SimJsonGearData gearData) {
            // Null when the gear id has no base entry. The base-data overload below never returns
            // null because it substitutes an empty burst.
            var gearBaseData = gearData.GetBaseData ();
            if (gearBaseData == null) {
                return null;
            }
            return GetGearBurstBaseData (gearBaseData);
        }

        /// <summary>
        /// ギアバーストの情報を取得する
        /// </summary>
        /// <returns>The base data.</returns>
        /// <param name="gearBaseData">Gear base data.</param>
        public static SimJsonGearBurstBaseData GetGearBurstBaseData (this SimJsonGearBaseData gearBaseData) {
            // A missing burst gives a fresh empty object, so callers can read fields without a
            // null check.
            var burst = SimBaseDataUtil.GetGearBurstBaseData (gearBaseData.gearBurstId);
            if (burst == null) {
                burst = new SimJsonGearBurstBaseData ();
            }
            return burst;
        }

        /// <summary>
        /// ギアの基礎情報を取得する
        /// </summary>
        /// <param name="gearData">Gear data.</param>
        public static SimJsonAbilityBaseData GetAbilityBaseData (this SimJsonGearData gearData) {
            var gearBaseData = gearData.GetBaseData ();
            if (gearBaseData == null) {
                return null;
            }
            return GetAbilityBaseData (gearBaseData, gearData.awakeCount);
        }

        /// <summary>
        /// ギアの基礎情報を取得する
        /// </summary>
        /// <returns>The base data.</returns>
        /// <param name="gearBaseData">Gear base data.</param>
        /// <param name="awakeCount">Awake count.</param>
        public static SimJsonAbilityBaseData GetAbilityBaseData (this SimJsonGearBaseData gearBaseData, int awakeCount) {
            SimJsonAbilityBaseData abilityBaseData = null;
            // Only the first ability id of the awake step is used. An out-of-range awake count or
            // a missing ability falls back to an empty ability with id 0.
            if (awakeCount >= 0 && awakeCount < gearBaseData.awake.Length) {
                //本当は複数取れる可能性がある
                abilityBaseData = GetAbilityBaseData (gearBaseData.awake[awakeCount].abilityIds[0]);
            }
            if (abilityBaseData == null) {
                //みつからなかったら、空のデータを送る
                abilityBaseData = new SimJsonAbilityBaseData ();
                abilityBaseData.id = 0;
            }
            return abilityBaseData;
        }

        /// <summary>
        /// ギアの御降臨情報を取得する
        /// </summary>
        /// <returns>The gear awake base data.</returns>
        /// <param name="gearBaseData">Gear base data.</param>
        /// <param name="awakeCount">Awake count.</param>
        public static SimJsonGearAwakeBaseData GetGearAwakeBaseData (this SimJsonGearBaseData gearBaseData, int awakeCount) {
            // Returns null for an awake count outside 0 to awake.Length-1, unlike the ability
            // lookup, which substitutes an empty object.
            if (awakeCount >= 0 && awakeCount < gearBaseData.awake.Length) {
                //本当は複数取れる可能性がある
                return gearBaseData.awake[awakeCount];
            }
            return null;
        }
        /// <summary>
        /// ギアの潜在情報を取得する
        /// </summary>
        /// <returns>The gear potential base data.</returns>
        /// <param name="potentialId">Potential identifier.</param>
        public static SimJsonGearPotentialBaseData GetGearPotentialBaseData (int potentialId) {
            return SimParamManager.jsonGameBaseData.gearPotentialBase.Find (p => p.id == potentialId);
        }
        /// <summary>
        /// ギアの潜在情報を取得する
        /// </summary>
        /// <returns>The gear base data.</returns>
        /// <param name="gearBaseData">Gear base data.</param>
        public static SimJsonGearPotentialBaseData[] GetGearPotentialBaseData (this SimJsonGearBaseData gearBaseData) {
            // Ids with no matching potential entry are dropped, so the array can be shorter than
            // potentialIds.
            return gearBaseData.potentialIds.Select (p => GetGearPotentialBaseData (p)).Where (p => p != null).ToArray ();
        }

        /// <summary>
        /// GvGギアの潜在情報を取得する
        /// </summary>
        /// <returns></returns>
        public static SimJsonGearPotentialBaseData[] GetGearGvGPotentialBaseData(this SimJsonGearBaseData gearBaseData)
        {
            // Missing GvG potential ids are silently skipped, as for normal potentials.
            return gearBaseData.gvgPotentialIds.Select(p => GetGearPotentialBaseData(p)).Where(p => p != null).ToArray();
        }

        /// <summary>
        /// アイテムの基礎情報を取得する
        /// </summary>
        /// <returns>The base data.</returns>
        /// <param name="itemData">Item data.</param>
        public static SimJsonItemBaseData GetBaseData (this SimJsonItemData itemData) {
            return GetItemBaseData (itemData.id);
        }

        /// <summary>
        /// モンスターの基礎情報を取得する
        /// </summary>
        /// <param name="monsterId">Monster identifier.</param>
        public static SimJsonMonsterBaseData GetMonsterBaseData (int monsterId) {
            return SimParamManager.jsonGameBaseData.monster.Find(p => p.monsterId == monsterId);
        }

        /// <summary>
        /// ギアの共通情報を取得
        /// </summary>
        /// <param name="gearId"></param>
        /// <returns></returns>
        public static SimJsonGearBaseData GetGearBaseData (int gearId) {
            return SimParamManager.jsonGameBaseData.gearBase.Find (p => p.id == gearId);
        }

        /// <summary>
        /// オーブの共通データを取得する
        /// </summary>
        /// <returns>The orb base data.</returns>
        /// <param name="orbId">Orb identifier.</param>
        public static SimJsonOrbBaseData GetOrbBaseData (int orbId) {
            return SimParamManager.jsonGameBaseData.orbBase.Find (p => p.id == orbId);
        }


        /// <summary>
        /// オーブのレベル情報を取得する
        /// </summary>
        /// <returns>The orb level base data.</returns>
        /// <param name="orbId">Orb identifier.</param>
        /// <param name="level">Level.</param>
        public static SimJsonOrbLevelBaseData GetOrbLevelBaseData (int orbId, int level) {
            return GetOrbLevelBaseData (GetOrbBaseData (orbId), level);
        }

        /// <summary>
        /// オーブのレベル情報を取得する
        /// </summary>
        /// <returns>The orb level base data.</returns>
        /// <param name="baseData">Orb base data.</param>
        /// <param name="level">Level.</param>
        public static SimJsonOrbLevelBaseData GetOrbLevelBaseData (SimJsonOrbBaseData baseData, int level) {
            // A null orb base, for example from an unknown orb id, yields null instead of
            // throwing.
            if (baseData == null) {
                return null;
            }
            var levelBaseData = baseData.level.Find (p => p.level == level);
            return levelBaseData;
        }

        /// <summary>
        /// 魔石の情報を取得する
        /// </summary>
        /// <returns>The gem base data.</returns>
        /// <param name="gemId">Gem identifier.</param>
        public static SimJsonGemBaseData GetGemBaseData (int gemId) {
            return SimParamManager.jsonGameBaseData.gemBase.Find (p => p.id == gemId);
        }

        /// <summary>
        /// ソウルの情報を取得する
        /// </summary>
        /// <returns>The soul base data.</returns>
        /// <param name="soulId">Soul identifier.</param>
        public static SimJsonSoulBaseData GetSoulBaseData (int soulId) {
            return SimParamManager.jsonGameBaseData.soulBase.Find (p => p.id == soulId);
        }

        /// <summary>
        /// ブリードモンスターの情報を取得する
        /// </summary>
        /// <returns>The breed monster base data.</returns>
        /// <param name="id">Monster or egg identifier.</param>
        public static SimJsonBreedMonsterBaseData GetBreedMonsterBaseData(int id)
        {
            // The id is first matched as a monster id and then as an egg id, so a number that is
            // valid as both resolves to the monster entry.
            var breedBaseData = SimParamManager.jsonGameBaseData.breedMonsterBaseData.Find(p => p.monsterId == id);
            if (breedBaseData == null)
            {
                breedBaseData = SimParamManager.jsonGameBaseData.breedMonsterBaseData.Find(p => p.eggId == id);
            }
            return breedBaseData;
        }

        /// <summary>
        /// ブリードモンスターの情報を取得する
        /// </summary>
        /// <returns>The breed monster base data.</returns>
        /// <param name="eggId">Egg identifier.</param>
        public static SimJsonBreedMonsterBaseData GetBreedMonsterBaseDataEgg(int eggId)
        {
            // Takes the same combined monster-or-egg path, so a monster id passed here also
            // matches.
            return GetBreedMonsterBaseData(eggId);
        }

        /// <summary>
        /// ブリードモンスターの情報を取得する
        /// </summary>
        /// <returns>The breed monster base data.</returns>
        /// <param name="breedData">Breed monster data.</param>
        public static SimJsonBreedMonsterBaseData GetBaseData(this SimJsonBreedMonsterData breedData)
        {
            return GetBreedMonsterBaseData(breedData.id);
        }

        /// <summary>
        /// ブリードモンスターの情報を取得する
        /// </summary>
        /// <returns>The breed monster max level data.</returns>
        /// <param name="rarity">Rarity.</param>
        public static SimJsonBreedMonsterMaxLevelData GetBreedMonsterLevelBase(int rarity)
        {
            return SimParamManager.jsonGameBaseData.breedMonsterMaxLevelData.Find(p => p.rarity == rarity);
        }

        /// <summary>
        /// ブリードモンスターの情報を取得する
        /// </summary>
        /// <returns>The breed monster max level data.</returns>
        /// <param name="breedData">Breed monster data.</param>
        public static SimJsonBreedMonsterMaxLevelData GetLevelBaseData(this SimJsonBreedMonsterData breedData)
        {
            // Throws if the breed entry is not found, because rarity is read from a null result.
            return GetBreedMonsterLevelBase(GetBaseData(breedData).rarity);
        }

        /// <summary>
        /// クエストの情報を取得する
        /// </summary>
        /// <returns>The quest base data.</returns>
        /// <param name="questId">Quest identifier.</param>
        public static SimJsonQuestBaseData GetQuestBaseData (int questId) {
            // Reads from the preloaded quest dictionary instead of scanning a list; an unknown id
            // returns null.
            if (SimParamManager.jsonQuestBaseDatas.TryGetValue (questId, out var value)) {
                if (DebugAlwaysCheckReccomend) {
                    value.recommend = 9999999;
                }

                return value;
            }

            return null;
        }

        /// <summary>
        /// ギアバーストの情報を取得する
        /// </summary>
        /// <returns>The gear burst base data.</returns>
        /// <param name="gearBurstId">Gear burst identifier.</param>
        public static SimJsonGearBurstBaseData GetGearBurstBaseData (int gearBurstId) {
            // These null checks let lookups run before game base data is loaded; lookups without
            // the check throw at that point.
            if (SimParamManager.jsonGameBaseData != null) {
                return SimParamManager.jsonGameBaseData.gearBurstBase.Find (p => p.id == gearBurstId);
            }
            return null;
        }

        /// <summary>
        /// ギアの基礎情報を取得する
        /// </summary>
        /// <returns>The gear base data.</returns>
        /// <param name="awakeId">Awake identifier.</param>
        public static SimJsonAbilityBaseData GetAbilityBaseData (int awakeId) {
            if (SimParamManager.jsonGameBaseData != null) {
                return SimParamManager.jsonGameBaseData.abilityBase.Find (p => p.id == awakeId);
            }
            return null;
        }

        /// <summary>
        /// モンコアの情報を取得する
        /// </summary>
        /// <returns>The gear base data.</returns>
        /// <param name="monsterId">Monster identifier.</param>
        /// <param name="type">Type.</param>
        public static SimJsonAbilityMoncoreBaseData[] GetMoncoreBaseData (int monsterId, int type) {
            if (SimParamManager.jsonGameBaseData != null) {
                // Returns every moncore row matching both monster and effect type, which can be an
                // empty array. It returns null only when base data is not loaded.
                return Array.FindAll (SimParamManager.jsonGameBaseData.abilityMoncoreBase, p => p.monsterId == monsterId && p.effect_type == type);
            }
            return null;
        }

        /// <summary>
        /// モンコアの情報を取得する
        /// </summary>
        /// <returns>The gear base data.</returns>
        /// <param name="monsterId">Monster identifier.</param>
        public static SimJsonAbilityMoncoreBaseData[] GetMoncoreBaseData (int monsterId) {
            if (SimParamManager.jsonGameBaseData != null) {
                return Array.FindAll (SimParamManager.jsonGameBaseData.abilityMoncoreBase, p => p.monsterId == monsterId);
            }
            return null;
        }

        /// <summary>
        /// モンスター効果データの取得
        /// </summary>
        /// <param name="affectRef">Affect reference.</param>
        public static SimJsonMonsterAffectData GetMonsterAffectData (int affectRef) {
            // affectRef is an array index, not an id; anything outside 0 to Length-1 returns null.
            if (SimParamManager.jsonGameBaseData != null && affectRef >= 0 && affectRef < SimParamManager.jsonGameBaseData.monsterAffectBase.Length) {
                return SimParamManager.jsonGameBaseData.monsterAffectBase[affectRef];
            }
            return null;
        }

        /// <summary>
        /// for comperition
        /// compe要素もシリアライズされてしまっているので、別途JSONParseをしなくてもよい
        /// </summary>
        /// <returns>The quest base data.</returns>
        /// <param name="questId">Quest identifier.</param>
        public static SimJsonQuestBaseData GetCompeQuestBaseData (int questId) {
            // Competition quests are searched in their own list, separate from the quest
            // dictionary, and the first match wins.
            foreach (var questData in SimParamManager.jsonGameBaseData.compeQuestData) {
                if (questData.questId == questId) {
                    return questData;
                }
            }
            return null;
        }


        /// <summary>
        /// 冒険者ランクの基礎情報を取得する
        /// </summary>
        /// <returns>The hunter rank base data.</returns>
        /// <param name="hunterRankId">Hunter rank identifier.</param>
        public static SimJsonHunterRankBaseData GetHunterRankBaseData (int hunterRankId) {
            return SimParamManager.jsonGameBaseData.hunterRank.Find (p => p.hunterRankId == hunterRankId);
        }

        /// <summary>
        /// ティッカー情報の取得
        /// </summary>
        /// <returns>The ticker base data.</returns>
        /// <param name="tickerId">Ticker identifier.</param>
        public static SimJsonTickerBaseData GetTickerBaseData (int tickerId) {
            return SimParamManager.jsonGameBaseData.tickerData.Find (p => p.id == tickerId);
        }

        //共通ギア効果

        /// <summary>
        /// 共通ギア効果の取得
        /// </summary>
        /// <returns>The gear affect base data.</returns>
        /// <param name="affectId">Affect identifier.</param>
        public static SimJsonGearAffectBaseData GetGearAffectBaseData (int affectId) {
            return SimParamManager.jsonGameBaseData.gearAffectBaseData.Find (p => p.id == affectId);
        }

        /// <summary>
        /// Webデータの取得
        /// </summary>
        /// <returns>The web base data.</returns>
        /// <param name="id">Identifier.</param>
        public static SimJsonWebBaseData GetWebBaseData (int id) {
            return SimParamManager.jsonGameBaseData.webBaseData.Find (p => p.id == id);
        }

        public static SimJsonItemBaseData GetItemBaseData (int id) {
            return SimParamManager.jsonGameBaseData.itemBase.Find (p => p.id == id);
        }

        public static SimJsonRequirementBaseData GetRequirementBaseData (int id) {
            return SimParamManager.jsonGameBaseData.requirementBase.Find (p => p.id == id);
        }

        public static SimJsonQuestCategoryBaseData GetQuestCategoryBaseData (int id) {
            return SimParamManager.jsonGameBaseData.questCategoryBase.Find (p => p.id == id);
        }

        public static SimJsonItemGroupData GetItemGroupBaseData (int id) {
            return SimParamManager.jsonGameBaseData.itemGroupBase.Find (p => p.groupId == id);
        }

        public static SimJsonPremiumPackBaseData GetPremiumPackBaseData (int id) {
            return SimParamManager.jsonGameBaseData.premiumPackBase.Find (p => p.id == id);
        }

        public static SimJsonPremiumPackBaseData[] GetPremiumPackBaseDataByGroupId (int group_id) {
            return Array.FindAll (SimParamManager.jsonGameBaseData.premiumPackBase, p => p.group_id == group_id);
        }

        /// <summary>
        /// ギルドのランク画像名
        /// </summary>
        /// <param name="level"></param>
        /// <returns></returns>
        public static string GetGuildRank (int level) {
            // Levels are 1-based. Level 0 or a level above the table length falls back to icon 01.
            // A negative level still reaches the array access.
            if (SimParamManager.jsonGameBaseData.guildBase.levelBase.Length <= level - 1 || level == 0) {
                return "spr_icon_guild_01";
            }
            // Icon numbers are zero-padded to two digits, so icon 3 becomes spr_icon_guild_03.
            return string.Format ("spr_icon_guild_{0:D2}", SimParamManager.jsonGameBaseData.guildBase.levelBase[level - 1].icon);
        }
        /// <summary>
        /// ギルドの活動時間の文字列
        /// </summary>
        /// <returns></returns>
        public static string GetGuildActiveTime (int id) {
            // An unknown id throws, since .text is read from a null Find result. The activity and
            // admission lookups below behave the same way.
            return SimParamManager.jsonGameBaseData.guildBase.activeTime.Find (p => p.id == id).text;
        }
        /// <summary>
        /// ギルドの活動内容の文字列
        /// </summary>
        /// <returns></returns>
        public static string GetGuildActivity (int id) {
            return SimParamManager.jsonGameBaseData.guildBase.activity.Find (p => p.id == id).text;
        }
        /// <summary>
        /// ギルドの参加条件の文字列
        /// </summary>
        /// <returns></returns>
        public static string GetGuildAdmission (int id) {
            return SimParamManager.jsonGameBaseData.guildBase.admission.Find (p => p.id == id).text;
        }

        /// <summary>
        /// モンスタースキルの取得
        /// </summary>
        /// <returns> the skill data </returns>
        /// <param name="id"> skill id </param>
        public static SimJsonMonsterSkillBaseData GetMonsterSkillBaseData (int id) {
            if (SimParamManager.jsonGameBaseData != null) {
                return SimParamManager.jsonGameBaseData.monsterSkill.Find (p => p.id == id);
            }
            return null;
        }

        /// <summary>
        /// オーブスロットレベルアップの基本情報取得
        /// </summary>
        /// <returns>The gear up base data.</returns>
        /// <param name="id">Identifier.</param>
        public static SimJsonOrbSlotLevelupBaseData GetOrbSlotLevelupBase (int id) {
            if (SimParamManager.jsonGameBaseData != null) {
                return SimParamManager.jsonGameBaseData.orbSlotLevelupBaseData.Find (p => p.id == id);
            }
            return null;
        }

        /// <summary>
        /// アビリティの検索情報
        /// </summary>
        /// <returns>The ability search data.</returns>
        /// <param name="id">Identifier.</param>
        public static SimJsonAbilitySearchData GetAbilitySearchData (int id) {
            if (SimParamManager.jsonGameBaseData != null) {
                return SimParamManager.jsonGameBaseData.abilitySearchData.Find (p => p.id == id);
            }
            return null;
        }

        /// <summary>
        /// 拡張インデックスの取得
        /// </summary>
        /// <returns>The gear affect ex.</returns>
        /// <param name="id">Identifier.</param>
        public static SimJsonGearAffectEx GetGearAffectEx (int id) {
            if (SimParamManager.jsonGameBaseData != null) {
                return SimParamManager.jsonGameBaseData.gearAffectEx.Find (p => p.id == id);
            }
            return null;
        }

        /// <summary>
        /// 拡張インデックスの取得
        /// </summary>
        /// <returns>The gear affect ex.</returns>
        /// <param name="id">Identifier.</param>
        public static SimJsonGearAffectExInfo GetGearAffectExInfo (int id) {
            if (SimParamManager.jsonGameBaseData != null) {
                return SimParamManager.jsonGameBaseData.gearAffectExInfo.Find (p => p.id == id);
            }
            return null;
        }

        public static SimJsonGearAffectExInfo GetGearAffectExInfo (this SimJsonGearBaseData baseData) {
            return GetGearAffectExInfo (baseData.gearExAffect);
        }

        /// <summary>
        /// ギアカテゴリーの共通情報取得
        /// </summary>
        /// <returns>The gear category data.</returns>
        /// <param name="id">Identifier.</param>
        public static SimJsonGearCategoryData GetGearCategoryData (int id) {
            var ret = SimParamManager.jsonGameBaseData.gearCategory.Find (p => p.id == id);
            return ret;
        }
        public static SimJsonGearCategoryData GetGearCategoryData (this SimJsonGearBaseData baseData) {
            return GetGearCategoryData (baseData.categoryId);
        }

    }
}
