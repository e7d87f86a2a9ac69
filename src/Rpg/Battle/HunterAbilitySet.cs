/*
 * Builds the ability groups a hunter carries into battle and runs queries and effects across them.
 * The constructor first fills a HunterAbilityContext with the weapon id and with the classis and
 * familia of each equipped gear. It then turns the profile's gear awakenings, orbs and moncore
 * entries into HunterAbilityGroup objects and validates every ability against that context. After
 * that, each query or effect method walks all groups in array order. Depending on the method, it
 * stops at the first match, adds up results, collects positive values, or simply forwards the
 * call, with the same context shared throughout.
 */
using System.Collections;
using System.Collections.Generic;
using Rpg.Battle.Data;
using Simulation;

namespace Rpg.Battle
{
    /// <summary>
    /// ハンターアビリティ群.
    /// </summary>
    public class HunterAbilitySet
    {
        /// <summary>
        /// アビリティデータ.
        /// </summary>
        HunterAbilityGroup[] abilityGroups;

        /// <summary>
        /// コンテキスト情報.
        /// </summary>
        HunterAbilityContext context;

        /// <summary>
        /// constructor.
        /// </summary>
        /// <param name="profile">プロフィール</param>
        public HunterAbilitySet(HunterProfile profile)
        {
            // The context is created and filled before the groups are built, because SetGroups
            // validates every ability against it. Calling SetGroups earlier would validate against
            // a context holding only the weapon id.
            context = new HunterAbilityContext(profile.option.weaponId);
            // A slot adds its classis and familia only when its base data is present, so an empty
            // slot contributes nothing. Slots are added in helmet, armor, gauntlet, weapon order.
            if (profile.helmetBaseData != null)
            {
                context.AddGenusGear(profile.helmetBaseData.classis);
                context.AddFamiliarGear(profile.helmetBaseData.familia);
            }
            if (profile.armorBaseData != null)
            {
                context.AddGenusGear(profile.armorBaseData.classis);
                context.AddFamiliarGear(profile.armorBaseData.familia);
            }
            if (profile.gauntletBaseData != null)
            {
                context.AddGenusGear(profile.gauntletBaseData.classis);
                context.AddFamiliarGear(profile.gauntletBaseData.familia);
            }
            if (profile.weaponBaseData != null)
            {
                context.AddGenusGear(profile.weaponBaseData.classis);
                context.AddFamiliarGear(profile.weaponBaseData.familia);
            }

            // The groups built from the profile go through SetGroups, so they get the same
            // validation as groups set later from outside.
            SetGroups(GetAbilities(profile));
        }

        /// <summary>
        /// グループ.
        /// </summary>
        public HunterAbilityGroup[] Groups { get { return abilityGroups; } }

        /// <summary>
        /// コンテキスト.
        /// </summary>
        public HunterAbilityContext Context { get { return context; } }

        /// <summary>
        /// グループリストの設定.
        /// </summary>
        /// <param name="abilityGroups">グループ</param>
        public void SetGroups(HunterAbilityGroup[] abilityGroups)
        {
            // The array reference is stored as given, not copied, and the validation below runs on
            // exactly these groups.
            this.abilityGroups = abilityGroups;

            // For each ability, Validate1 and then Validate2 run back to back with the shared
            // context, so one ability's second pass runs before the next ability's first pass. An
            // empty array validates nothing.
            foreach (HunterAbilityGroup group in abilityGroups)
            {
                foreach (HunterAbilityBehaviour ability in group.Abilities)
                {
                    // アビリティ条件のバリデート(1).
                    ability.Validate1(context);
                    // アビリティ条件のバリデート(2).
                    ability.Validate2(context);
                }
            }
        }

        /// <summary>
        /// リセット.
        /// </summary>
        public void Reset()
        {
            // Reset is delegated to every group in array order; this class keeps no reset state of
            // its own.
            foreach (HunterAbilityGroup group in abilityGroups)
            {
                group.Reset();
            }
        }

        /// <summary>
        /// アビリティが存在する.
        /// </summary>
        /// <param name="battleMaster">バトルマスター</param>
        /// <param name="hunter">ハンター</param>
        /// <param name="monster">モンスター</param>
        /// <param name="affectId">エフェクトId.</param>
        /// <param name="condId">コンディションId.</param>
        /// <returns>アビリティが存在する</returns>
        public bool HasAbility(
            BattleMaster battleMaster, Hunter hunter, Monster monster, int affectId, int condId)
        {
            // Returns true at the first group that reports a match, so later groups are not asked.
            // With no groups, or none matching, the result is false.
            foreach (HunterAbilityGroup group in abilityGroups)
            {
                if (group.HasAbility(battleMaster, hunter, monster, affectId, condId))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// インスタンス指定のアフェクト.
        /// </summary>
        /// <param name="battleMaster">バトルマスター</param>
        /// <param name="hunter">ハンター</param>
        /// <param name="monster">モンスター</param>
        /// <param name="affectId">エフェクトId.</param>
        /// <param name="condId">コンディションId.</param>
        /// <returns>エフェクト結果</returns>
        public int Affect(
            BattleMaster battleMaster, Hunter hunter, Monster monster, int affectId, int condId)
        {
            // Forwards with a base value of 0.
            return this.Affect(battleMaster, hunter, monster, affectId, condId, 0);
        }

        /// <summary>
        /// インスタンス指定のアフェクト.
        /// </summary>
        /// <param name="battleMaster">バトルマスター</param>
        /// <param name="hunter">ハンター</param>
        /// <param name="monster">モンスター</param>
        /// <param name="affectId">エフェクトId.</param>
        /// <param name="condId">コンディションId.</param>
        /// <param name="val">値</param>
        /// <returns>エフェクト結果</returns>
        public int Affect(
            BattleMaster battleMaster, Hunter hunter, Monster monster, int affectId, int condId, int val)
        {
            // The value is widened to long for the summing overload, and the long total is
            // narrowed back with an explicit int cast.
            return (int)this.Affect(battleMaster, hunter, monster, affectId, condId, (long)val);
        }

        /// <summary>
        /// インスタンス指定のアフェクト.
        /// </summary>
        /// <param name="battleMaster">バトルマスター</param>
        /// <param name="hunter">ハンター</param>
        /// <param name="monster">モンスター</param>
        /// <param name="affectId">エフェクトId.</param>
        /// <param name="condId">コンディションId.</param>
        /// <param name="val">値</param>
        /// <returns>エフェクト結果</returns>
        public long Affect(
            BattleMaster battleMaster, Hunter hunter, Monster monster, int affectId, int condId, long val)
        {
            // Every group adds its contribution, computed with the same context and val. The total
            // starts at 0, so an empty set gives 0. Example: groups returning 10, 0 and 5 give 15.
            long num = 0;
            foreach (HunterAbilityGroup group in abilityGroups)
            {
                num += group.Affect(context, battleMaster, hunter, monster, affectId, condId, val);
            }
            return num;
        }

        /// <summary>
        /// アビリティ詳細データ
        /// </summary>
        public struct AbilityValue
        {
            /// <summary>値</summary>
            public int value;
            /// <summary>オプション</summary>
            public int option;
        }

        /// <summary>
        /// インスタンス指定のアフェクト.
        /// </summary>
        /// <param name="battleMaster">バトルマスター</param>
        /// <param name="hunter">ハンター</param>
        /// <param name="monster">モンスター</param>
        /// <param name="affectId">エフェクトId.</param>
        /// <param name="condId">コンディションId.</param>
        /// <param name="target">適用ターゲット</param>
        public IEnumerable<AbilityValue> AffectValues(
            BattleMaster battleMaster, Hunter hunter, Monster monster,
            int affectId, int condId, int target)
        {
            // Results are collected into a list before returning, so every group is queried at
            // call time rather than while the caller iterates.
            var ret = new List<AbilityValue>();
            foreach (HunterAbilityGroup group in abilityGroups)
            {
                int value;
                int option;
                int gearType;
                // Each group reports one value, option and gear type through out parameters; the
                // gear type is not used here.
                group.FindAbilityParams(context, battleMaster, hunter, monster, affectId, condId, target,
                    out value, out option, out gearType);
                // Only a positive value is kept, so each group adds at most one entry and groups
                // reporting 0 or less are left out. Example: values 12, 0 and 7 give two entries.
                if (value > 0)
                {
                    AbilityValue abilityValue;
                    abilityValue.value = value;
                    abilityValue.option = option;
                    ret.Add(abilityValue);
                }
            }
            return ret;
        }

        /// <summary>
        /// アフェクト(反映)
        /// </summary>
        /// <param name="battleMaster">バトルマスター</param>
        /// <param name="hunter">ハンター</param>
        /// <param name="monster">モンスター</param>
        /// <param name="condId">コンディションID</param>
        public void AffectAny(BattleMaster battleMaster, Hunter hunter, Monster monster, int condId)
        {
            // Forwards with val 0.
            AffectAny(battleMaster, hunter, monster, condId, 0);
        }

        /// <summary>
        /// インスタンス指定のアフェクト(反映)
        /// </summary>
        /// <param name="battleMaster">バトルマスター</param>
        /// <param name="hunter">ハンター</param>
        /// <param name="monster">モンスター</param>
        /// <param name="condId">コンディションId.</param>
        /// <param name="val">値</param>
        public void AffectAny(
            BattleMaster battleMaster, Hunter hunter, Monster monster, int condId, int val)
        {
            // Widens val to long for the overload that walks the groups.
            AffectAny(battleMaster, hunter, monster, condId, (long)val);
        }

        /// <summary>
        /// インスタンス指定のアフェクト(反映)
        /// </summary>
        /// <param name="battleMaster">バトルマスター</param>
        /// <param name="hunter">ハンター</param>
        /// <param name="monster">モンスター</param>
        /// <param name="condId">コンディションId.</param>
        /// <param name="val">値</param>
        public void AffectAny(
            BattleMaster battleMaster, Hunter hunter, Monster monster, int condId, long val)
        {
            // Every group receives the call in array order. Nothing is returned or summed, so any
            // effect stays inside each group.
            foreach (HunterAbilityGroup group in abilityGroups)
            {
                group.AffectAny(context, battleMaster, hunter, monster, condId, val);
            }
        }

        /// <summary>
        /// 有効な能力リストを取得
        /// </summary>
        /// <param name="battleMaster">バトルマスター</param>
        /// <param name="hunter">ハンター</param>
        /// <param name="monster">モンスター</param>
        public IEnumerator<HunterAbilityGroup> GetAvailableAbilities(BattleMaster battleMaster, Hunter hunter, Monster monster)
        {
            // This is a lazy iterator: groups are tested only as the caller advances the
            // enumerator, and the abilityGroups field is read when the first MoveNext runs.
            foreach (HunterAbilityGroup abilityGroup in this.abilityGroups)
            {
                if (abilityGroup.HasAvailableAbility(battleMaster, hunter, monster))
                {
                    yield return abilityGroup;
                }
            }
        }

        /// <summary>
        /// ハンターのアビリティを取得する.
        /// </summary>
        /// <param name="profile">ハンタープロフィール</param>
        /// <returns>ハンターのアビリティ</returns>
        HunterAbilityGroup[] GetAbilities(HunterProfile profile)
        {
            // Groups are appended in a fixed order. For each of helmet, armor, gauntlet and
            // weapon, the awakening group comes first, then one group per orb, and finally one
            // group per moncore entry. The capacity of 5 only presizes the list, which grows as
            // needed.
            var groupList = new List<HunterAbilityGroup>(5);

            // Awakening data is looked up from the gear's base data together with that slot's
            // awakeCount in hunterData.
            if (profile.helmetBaseData != null)
            {
                this.EntryAbility(groupList,
                    GearType.Helmet,
                    SimBaseDataUtil.GetGearAwakeBaseData(profile.helmetBaseData, profile.hunterData.helmet.awakeCount));
            }

            // Orbs are read from hunterData even when the slot's base data is null, so orbs still
            // add groups when the awakening group was skipped.
            EntryAbilitiesFromOrb(groupList, GearType.Helmet, profile.hunterData.helmet);

            if (profile.armorBaseData != null)
            {
                this.EntryAbility(groupList,
                    GearType.Armor,
                    SimBaseDataUtil.GetGearAwakeBaseData(profile.armorBaseData, profile.hunterData.armor.awakeCount));
            }

            EntryAbilitiesFromOrb(groupList, GearType.Armor, profile.hunterData.armor);

            if (profile.gauntletBaseData != null)
            {
                this.EntryAbility(groupList,
                    GearType.Gauntlet,
                    SimBaseDataUtil.GetGearAwakeBaseData(profile.gauntletBaseData, profile.hunterData.gauntlet.awakeCount));
            }

            EntryAbilitiesFromOrb(groupList, GearType.Gauntlet, profile.hunterData.gauntlet);

            if (profile.weaponBaseData != null)
            {
                this.EntryAbility(groupList,
                    GearType.Weapon,
                    SimBaseDataUtil.GetGearAwakeBaseData(profile.weaponBaseData, profile.hunterData.weapon.awakeCount));
            }
            EntryAbilitiesFromOrb(groupList, GearType.Weapon, profile.hunterData.weapon);

            // Every moncore entry is registered under GearType.Weapon and is built at that entry's
            // own level.
            foreach (MoncoreData moncore in profile.moncoreList)
            {
                EntryMoncoreAbility(groupList, GearType.Weapon, SimBaseDataUtil.GetMoncoreBaseData(moncore.monsterId, 1), moncore.level);
            }

            return groupList.ToArray();
        }

        /// <summary>
        /// アビリティグループを追加.
        /// </summary>
        /// <param name="groupList">追加先.</param>
        /// <param name="name">グループ名.</param>
        /// <param name="abilities">アビリティリスト</param>
        void EntryAbility(List<HunterAbilityGroup> groupList, string name, params HunterAbilityBehaviour[] abilities)
        {
            // Each call adds exactly one named group, even when the abilities array is empty.
            groupList.Add(new HunterAbilityGroup(name, abilities));
        }

        /// <summary>
        /// アビリティグループを追加.
        /// </summary>
        /// <param name="groupList">追加先.</param>
        /// <param name="gearType">ギアタイプ</param>
        /// <param name="gearAwakeBaseData">覚醒データ</param>
        void EntryAbility(List<HunterAbilityGroup> groupList, GearType gearType, SimJsonGearAwakeBaseData gearAwakeBaseData)
        {
            // Missing awakening data adds no group at all.
            if (gearAwakeBaseData != null)
            {
                var abilities = new List<HunterAbilityBehaviour>(gearAwakeBaseData.abilityIds.Length);
                // Ability ids with no base data are skipped. The group is still added with
                // whatever resolved, which can be nothing.
                foreach (int abilityId in gearAwakeBaseData.abilityIds)
                {
                    SimJsonAbilityBaseData baseData = SimBaseDataUtil.GetAbilityBaseData(abilityId);
                    if (baseData != null)
                    {
                        HunterAbilityBehaviour ability = new HunterAbilityBehaviour(gearType, baseData);
                        if (ability != null)
                        {
                            abilities.Add(ability);
                        }
                    }
                }
                EntryAbility(groupList, gearAwakeBaseData.abilityName, abilities.ToArray());
            }
        }

        /// <summary>
        /// モンスターの絆情報を登録する
        /// </summary>
        /// <param name="groupList">アビリティグループ</param>
        /// <param name="gearType">武器種別</param>
        /// <param name="abilities">モンスターの絆アビリティ</param>
        /// <param name="moncoreLv">モンスター絆レベル</param>
        void EntryMoncoreAbility(List<HunterAbilityGroup> groupList, GearType gearType, SimJsonAbilityMoncoreBaseData[] abilities, int moncoreLv)
        {
            // A null or empty moncore array adds nothing. Otherwise exactly one group is added,
            // named after the first entry.
            if (abilities != null && abilities.Length > 0)
            {
                var list = new List<HunterAbilityBehaviour>(abilities.Length);
                foreach (SimJsonAbilityMoncoreBaseData data in abilities)
                {
                    SimJsonAbilityBaseData baseData = SimBaseDataUtil.GetAbilityBaseData(data.effect_id);
                    if (baseData != null)
                    {
                        // param1 and param2 are written to the Clone() result rather than to the
                        // object that GetAbilityBaseData returned.
                        baseData = baseData.Clone();
                        // Both parameters are scaled to the moncore level by CalcEffectValue,
                        // using the entry's min, max, level_max and level_curve, and the result is
                        // cast to int.
                        baseData.param1 = (int)SimMoncoreUtil.CalcEffectValue(moncoreLv, data.effect1_min, data.effect1_max, data.level_max, data.level_curve);
                        baseData.param2 = (int)SimMoncoreUtil.CalcEffectValue(moncoreLv, data.effect2_min, data.effect2_max, data.level_max, data.level_curve);
                        HunterAbilityBehaviour ability = new HunterAbilityBehaviour(gearType, baseData); 
                        if (ability != null)
                        {
                            list.Add(ability);
                        }
                    }
                }
                EntryAbility(groupList, abilities[0].name, list.ToArray());
            }
        }

        /// <summary>
        /// オーブからアビリティを取得する.
        /// </summary>
        /// <param name="groupList">追加先.</param>
        /// <param name="gearType">ギアタイプ</param>
        /// <param name="gearData">装備</param>
        void EntryAbilitiesFromOrb(List<HunterAbilityGroup> groupList, GearType gearType, SimJsonGearData gearData)
        {
            // Each orb becomes its own group when its level data resolves; orbs whose level data
            // is null are skipped.
            foreach (SimJsonOrbData orbData in gearData.orb)
            {
                SimJsonOrbLevelBaseData orbLevelBaseData = SimBaseDataUtil.GetLevelBaseData(orbData);
                if (orbLevelBaseData != null)
                {
                    // As with awakenings, unresolved ability ids are dropped, and the group is
                    // named after the level data's abilityName.
                    var abilities = new List<HunterAbilityBehaviour>(orbLevelBaseData.abilityIds.Length);
                    foreach (int abilityId in orbLevelBaseData.abilityIds)
                    {
                        SimJsonAbilityBaseData baseData = SimBaseDataUtil.GetAbilityBaseData(abilityId);
                        if (baseData != null)
                        {
                            HunterAbilityBehaviour ability = new HunterAbilityBehaviour(gearType, baseData);
                            if (ability != null)
                            {
                                abilities.Add(ability);
                            }
                        }
                    }

                    EntryAbility(groupList, orbLevelBaseData.abilityName, abilities.ToArray());
                }
            }
        }
    }
}
