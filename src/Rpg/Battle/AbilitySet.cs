/*
 * Builds a hunter's battle abilities from a profile and answers battle-time queries over them.
 * GetAbilities produces an ordered array of ability groups. For each of the helmet, armor,
 * gauntlet and weapon, in that order, it adds an awake-data group when that part's base data is
 * present, then one group per orb. The constructor also fills a shared context with the weapon id
 * and a per-classis count of equipped gear, then validates every ability against that context in
 * the array order. HasAbility, Affect, AffectAny, GetAvailableAbilities and Reset all walk the
 * groups in that same order, and Affect and AffectAny pass the shared context to every group.
 */
using System.Collections.Generic;

namespace Rpg.Battle
{
    /// <summary>
    /// ハンターのアビリティ処理をまとめて保持しておくためのデータです.
    /// </summary>
    public class AbilitySet
    {
        /// <summary>
        /// 持っているアビリティ群です.
        /// </summary>
        HunterAbilityGroup[] abilityGroups;
        /// <summary>
        /// ハンターにかかっているアビリティの判定のためのコンテキスト.
        /// </summary>
        HunterAbilityContext context;

        /// <summary>
        /// コンストラクタです.
        /// </summary>
        public AbilitySet(Data.HunterProfile profile)
        {
            context = new HunterAbilityContext(profile.option.weaponId);
            context.weaponId = profile.option.weaponId;
            // Each equipped part adds one to the genusGearNum entry at its classis, and a missing
            // part adds nothing. For example, a helmet and a weapon with the same classis leave
            // that entry at 2.
            if (profile.helmetBaseData != null)
                ++context.genusGearNum[profile.helmetBaseData.classis];
            if (profile.armorBaseData != null)
                ++context.genusGearNum[profile.armorBaseData.classis];
            if (profile.gauntletBaseData != null)
                ++context.genusGearNum[profile.gauntletBaseData.classis];
            if (profile.weaponBaseData != null)
                ++context.genusGearNum[profile.weaponBaseData.classis];

            // アビリティ群を生成.
            abilityGroups = GetAbilities(profile);

            // アビリティの処理順番に従って、検証処理を行わせる.
            foreach (var group in abilityGroups)
                foreach (var ability in group.Abilities)
                {
                    // Both validation steps run for one ability before the next ability starts.
                    // Abilities are visited group by group in the order GetAbilities built, so the
                    // weapon's abilities are validated last.
                    ability.Validate1(context);
                    ability.Validate2(context);
                }
        }

        /// <summary>
        /// 中身のアビリティを使用前の状態に戻します.
        /// </summary>
        public void Reset()
        {
            // Reset is delegated group by group, and the context built in the constructor is left
            // as it is.
            foreach (var group in abilityGroups)
                group.Reset();
        }

        /// <summary>
        /// 指定されたアビリティが存在するかどうかです.
        /// </summary>
        public bool HasAbility(
                BattleMaster battleMaster,
                Hunter hunter,
                Monster monster,
                int affectId,
                int condId)
        {
            // The search stops at the first group that reports the ability. When there are no
            // groups, or none match, the result is false.
            foreach (var group in abilityGroups)
                if (group.HasAbility(
                            battleMaster,
                            hunter,
                            monster,
                            affectId,
                            condId))
                    return true;

            return false;
        }

        /// <summary>
        /// 指定されたアビリティに干渉します.
        /// 影響がなければ0を返します.
        /// </summary>
        public int Affect(
                BattleMaster battleMaster,
                Hunter hunter,
                Monster monster,
                int affectId,
                int condId)
        { return Affect(battleMaster, hunter, monster, affectId, condId, 0); }
        /// <summary>
        /// The long overload does the work, and the sum is narrowed back to int. In an unchecked
        /// context, a total beyond the int range keeps only its low 32 bits.
        /// </summary>
        public int Affect(
                BattleMaster battleMaster,
                Hunter hunter,
                Monster monster,
                int affectId,
                int condId,
                int val)
        { return (int)Affect(battleMaster, hunter, monster, affectId, condId, (long)val);}
        public long Affect(
                BattleMaster battleMaster,
                Hunter hunter,
                Monster monster,
                int affectId,
                int condId,
                long val)
        {
            // Each group's contribution is added to a total that starts at 0, so with no groups,
            // or no group affected, the result is 0. The same val is handed to every group and is
            // not carried over from one group to the next. If the groups return 5, 0 and 3, the
            // result is 8.
            long ret = 0;
            foreach (var group in abilityGroups)
                ret += group.Affect(
                        context,
                        battleMaster,
                        hunter,
                        monster,
                        affectId,
                        condId,
                        val);
            return ret;
        }

        /// <summary>
        /// 指定された条件で、すべてのアビリティを対象に干渉を行います.
        /// </summary>
        public void AffectAny(
                BattleMaster battleMaster,
                Hunter hunter,
                Monster monster,
                int condId)
        { AffectAny(battleMaster, hunter, monster, condId, 0); }
        public void AffectAny(
                BattleMaster battleMaster,
                Hunter hunter,
                Monster monster,
                int condId,
                int val)
        { AffectAny(battleMaster, hunter, monster, condId, (long)val); }
        public void AffectAny(
                BattleMaster battleMaster,
                Hunter hunter,
                Monster monster,
                int condId,
                long val)
        {
            // Every group is invoked with the shared context. There is no early exit and no
            // combined result.
            foreach (var group in abilityGroups)
                group.AffectAny(context, battleMaster, hunter, monster, condId, val);
        }

        /// <summary>
        /// 有効なアビリティを保持しているアビリティ群を戻します.
        /// </summary>
        public IEnumerator<HunterAbilityGroup> GetAvailableAbilities(
                BattleMaster battleMaster,
                Hunter hunter,
                Monster monster)
        {
            // The iterator is lazy, so HasAvailableAbility is evaluated for each group only when
            // the enumerator advances. Results therefore reflect the battle state at that moment.
            // Callers step it with MoveNext and Current, because an IEnumerator cannot be used
            // directly in foreach.
            foreach (var abilityGroup in abilityGroups)
            {
                // 有効なアビリティを持っているならば、戻す.
                if (abilityGroup.HasAvailableAbility(battleMaster, hunter, monster))
                    yield return abilityGroup;
            }
        }

        /// <summary>
        /// 指定されたハンターが保持しているアビリティ群を戻します.
        /// </summary>
        HunterAbilityGroup[] GetAbilities(Data.HunterProfile profile)
        {
            // The initial capacity covers the four gear parts, and the list grows as orb groups
            // are added.
            var groupList = new List<HunterAbilityGroup>(4);

            // 兜/鎧/籠手/武器のアビリティを入力.
            if (profile.helmetBaseData != null)
                EntryAbility(groupList,
                        GearType.Helmet,
                        Simulation.SimBaseDataUtil.GetGearAwakeBaseData(
                                profile.helmetBaseData,
                                profile.hunterData.helmet.awakeCount));
            // Orb groups are read from the hunter data rather than from the base data, so a part's
            // orbs are entered even when its base data is null.
            EntryAbilitiesFromOrb(groupList, GearType.Helmet, profile.hunterData.helmet);

            if (profile.armorBaseData != null)
                EntryAbility(groupList,
                        GearType.Armor,
                        Simulation.SimBaseDataUtil.GetGearAwakeBaseData(
                                profile.armorBaseData,
                                profile.hunterData.armor.awakeCount));
            // The armor's awake group is placed directly after all the helmet's orb groups,
            // keeping each part's groups together.
            EntryAbilitiesFromOrb(groupList, GearType.Armor, profile.hunterData.armor);

            if (profile.gauntletBaseData != null)
                EntryAbility(groupList,
                        GearType.Gauntlet,
                        Simulation.SimBaseDataUtil.GetGearAwakeBaseData(
                                profile.gauntletBaseData,
                                profile.hunterData.gauntlet.awakeCount));
            EntryAbilitiesFromOrb(groupList, GearType.Gauntlet, profile.hunterData.gauntlet);

            if (profile.weaponBaseData != null)
                EntryAbility(groupList,
                        GearType.Weapon,
                        Simulation.SimBaseDataUtil.GetGearAwakeBaseData(
                                profile.weaponBaseData,
                                profile.hunterData.weapon.awakeCount));
            // The weapon's awake and orb groups close the list, so they come last in every
            // traversal.
            EntryAbilitiesFromOrb(groupList, GearType.Weapon, profile.hunterData.weapon);

            // The array order fixed here is the processing order used by validation and by every
            // query.
            return groupList.ToArray();
        }

        /// <summary>
        /// 指定された名前・アビリティ群をハンターのアビリティの中に登録します.
        /// </summary>
        void EntryAbility(
                List<HunterAbilityGroup> groupList,
                string name,
                params HunterAbilityBehaviour[] abilities)
        { groupList.Add(new HunterAbilityGroup(name, abilities)); }

        /// <summary>
        /// 指定された部分・狩人の防具データからアビリティを入力します.
        /// </summary>
        void EntryAbility(
                List<HunterAbilityGroup> groupList,
                GearType gearType,
                Simulation.SimJsonGearAwakeBaseData gearAwakeBaseData)
        {
            // 錬気のアビリティが指定されている場合、登録する.
            if (gearAwakeBaseData != null)
            {
                // The capacity equals the number of ids, but the list ends up shorter when some
                // ids have no ability base data.
                var abilityList =
                    new List<HunterAbilityBehaviour>(gearAwakeBaseData.abilityIds.Length);
                foreach (var abilityId in gearAwakeBaseData.abilityIds)
                {
                    var abilityBaseData = Simulation.SimBaseDataUtil.GetAbilityBaseData(abilityId);
                    // Ids without base data are skipped silently and do not stop the remaining ids
                    // from being read.
                    if (abilityBaseData == null)
                        continue;

                    var b = new HunterAbilityBehaviour(gearType, abilityBaseData);
                    if (b != null)
                        abilityList.Add(b);
                }

                // The group is registered under the awake data's ability name even when every id
                // was skipped, which leaves that group with no abilities.
                EntryAbility(groupList, gearAwakeBaseData.abilityName, abilityList.ToArray());
            }
        }

        /// <summary>
        /// 玉スロットの部位とスロットのリストから、アビリティを入力します.
        /// </summary>
        void EntryAbilitiesFromOrb(
                List<HunterAbilityGroup> groupList,
                GearType gearType,
                Simulation.SimJsonGearData gearData)
        {
            // Each orb entry yields its own group, so a part with two orbs contributes two orb
            // groups after its awake group.
            foreach (var orbData in gearData.orb)
            {
                // 玉の処理.
                var levelBaseData = Simulation.SimBaseDataUtil.GetLevelBaseData(orbData);
                // An orb whose level data is not found produces no group at all. The awake path
                // differs here, because it still registers a group when only its ability ids are
                // missing.
                if (levelBaseData == null)
                    continue;
                var abilityList =
                    new List<HunterAbilityBehaviour>(levelBaseData.abilityIds.Length);
                foreach (var abilityId in levelBaseData.abilityIds)
                {
                    // Lookup and skipping work as in the awake path: an unknown ability id is
                    // dropped and the remaining ids are still read.
                    var abilityBaseData = Simulation.SimBaseDataUtil.GetAbilityBaseData(abilityId);
                    if (abilityBaseData == null)
                        continue;

                    var b = new HunterAbilityBehaviour(gearType, abilityBaseData);
                    if (b != null)
                        abilityList.Add(b);
                }

                // The orb's group takes its name from the level data and may be empty if all its
                // ability ids were unknown.
                EntryAbility(groupList, levelBaseData.abilityName, abilityList.ToArray());
            }
        }
    }
}
