/*
 * Models one player-side fighter in a battle and derives its combat numbers. It bundles the
 * hunter's status and view with sets of buffs, multi-buffs, enchantments, conditions, condition
 * flags, abilities and gear potential. Power, elemental power, tolerance, defence, critical, speed
 * and damage reduction are each built from these as chained, floored percentage steps. Input
 * handlers call the Set...Action methods, which only store a pending closure; IssueAction later
 * runs it against a BattleMaster, which enqueues and executes a command and clears the pending
 * action once the closure reports it handled. Each frame Update ticks every effect set, rebuilds
 * status and condition icons and, for the locally owned hunter, refreshes the control buttons.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;
using DRAROTEC;
using Rpg.Battle.Effector;
using Rpg.Battle.Condition;
using Rpg.Battle.Command;
using Rpg.Battle.Data;
using Simulation;

namespace Rpg.Battle
{
    /// <summary>
    /// Derived from Battler, whose Id and whose component, state, activity and message helpers
    /// (AddComponent, SetState, SetActivity, SendMessage, NowState) are used throughout. The state
    /// components added by the constructor and by AddExtraState are driven by state names such as
    /// OnAttack, OnDead, OnMove and OnIdle.
    /// </summary>
    public class Hunter : Battler
    {
        // 各Sceneで登録されたり削除されたりするコールバック
        public Action<BattleMaster, Hunter> onInitBattle; // BtlMasterが各キャラを登録した後に呼ばれる
        /// <summary>
        /// Raised at the start of StartBattle, before the StartAction policy flag is set and before
        /// the battle-start ability triggers run.
        /// </summary>
        public Action<BattleMaster, Hunter> onStartBattle; // バトル開始時に呼ばれる
        /// <summary>
        /// Raised first in every Update with Time.deltaTime, before any effect set is ticked, so a
        /// handler sees the buff and condition state left by the previous frame.
        /// </summary>
        public Action<BattleMaster, Hunter, float> onUpdateBattle; // Update時に呼ばれる
        /// <summary>
        /// Raised at the start of EndBattle, before a living hunter's conditions are reset, so
        /// handlers can still read the live conditions.
        /// </summary>
        public Action<BattleMaster, Hunter> onEndBattle; // バトル終了時に呼ばれる
        /// <summary>
        /// One-shot: PrepareBattle invokes it after the intro work and then sets it to null, so a
        /// handler must register again to hear a later PrepareBattle.
        /// </summary>
        public Action<Hunter> onPrepareBattle; // バトル準備完了時に呼ばれる

        // 自キャラ状態
        public HunterStatus Status { get; private set; }

        /// <summary>
        /// Display side of the hunter: life gauge, status and condition icons, motions, motion
        /// events, damage numbers and the TweenPosition used for movement; IsDie also reads its
        /// IsAnimating flag.
        /// </summary>
        public HunterView View { get; private set; }

        // 次の行動
        public Action NextAction { get; private set; }

        // HunterCommit用コールバック
        private Func<BattleMaster, bool, bool> commitFunc;

        // 状態異常アイコン表示
        private int iconId;
        /// <summary>
        /// Seconds the icon at iconId has been on screen. iconId indexes
        /// ConditionBaseData.Instance.hunterSpecs and starts at 0; UpdateConditionIcon rotates to
        /// the next active condition once this reaches 0.5 or the shown condition ends.
        /// </summary>
        private float iconHoldTime;

        // バフ状態
        public BuffStatusSet<BuffStatusFactor> BuffStatus { get; private set; }

        // バフ
        public MultiBuffSet<MultiBuffFactor> MultiBuff { get; private set; }

        // エンチャント
        public EnchantSet<EnchantFactor> Enchant { get; private set; }

        // 状態異常
        public HunterCondition Condition { get; private set; }

        // 状態フラグ
        public ConditionFlagSet<ConditionFlagFactor> ConditionFlag { get; private set; }

        // 能力
        public HunterAbilitySet Ability { get; private set; }

        // 装備ポテンシャル
        public GearPotentialSet GearPotential { get; private set; }

        // BattleEffector;
        public HunterEffector Effector { get; private set; }
        /// <summary>
        /// True if any of three sources holds: the status flag, the timed Invincible condition
        /// (which Resurrection activates) or the InvincibleCoexist condition.
        /// </summary>
        public bool IsInvincible
        {
            get { return (Status.IsInvincible || Condition.Check(ConditionFactor.Invincible)) || Condition.Check(ConditionFactor.InvincibleCoexist); }
        }
        /// <summary>
        /// Armor holds from either the status flag or an active Armor condition.
        /// </summary>
        public bool IsArmor 
        {
            get { return (Status.IsArmor || Condition.Check(ConditionFactor.Armor)); } 
        }
        /// <summary>
        /// A hunter counts as dead only once it is no longer alive and its view has stopped
        /// animating, so a death animation plays out before IsDie turns true; a hunter that is
        /// still alive never reports dead.
        /// </summary>
        public bool IsDie 
        { 
            get { return !(Status.IsAlive || View.IsAnimating); } 
        }
        /// <summary>
        /// Percentage centred on 100: a gear potential value, the AddStunRate buff status and the
        /// AddStunRateUp multi-buff are added as flat points and the sum is floored at 0. For
        /// example potential 10, buff 20 and multi-buff -150 give 100+10+20-150 = -20, which is
        /// reported as 0.
        /// </summary>
        public int AddStunRate 
        { 
            get { int id1 = (int)GearPotential.Affect(5); return Mathf.Max(0, 100 + id1 + BuffStatus.GetEffectValue(BuffStatusFactor.AddStunRate) + MultiBuff.GetEffectValue(MultiBuffFactor.AddStunRateUp)); } 
        }
        /// <summary>
        /// Same 100-based percentage, built from a single gear potential value; a potential of -120
        /// yields 0 rather than -20.
        /// </summary>
        public int AddGbRate
        {
            get { int id1 = (int)GearPotential.Affect(2); return Mathf.Max(0, 100 + id1); }
        }
        public int AddMbRate 
        { 
            get { int id1 = 0; return Mathf.Max(0, 100 + id1); } 
        }

        /// <summary>
        /// Effect pack keys for the set-completion intro in PrepareBattle. The row is picked by
        /// whether every gear piece is awakened (row 1) or not (row 0), and the column by rarity
        /// minus 3, clamped to the row's three entries.
        /// </summary>
        private static readonly string[][] gearSetCompEffectTable = {
            new[] { "HN_SETCOMP_LV1", "HN_SETCOMP_LV2", "HN_SETCOMP_LV3" },
            new[] { "HN_SETCOMP_2_LV1", "HN_SETCOMP_2_LV2", "HN_SETCOMP_2_LV3" }
        };

        /// <summary>
        /// Scans the hunter condition specs in table order and returns true on the first spec
        /// flagged isRestrict whose condition is active. With an empty table or no such condition
        /// active it returns false. DeactiveRestrictCondition clears exactly this set.
        /// </summary>
        public bool IsRestrictCondition
        {
            get
            {
                foreach (var spec in ConditionBaseData.Instance.hunterSpecs)
                {
                    if (spec.isRestrict && Condition.Check(spec.id))
                    {
                        return true;
                    }
                }

                return false;
            }
        }

        // ハンター
        public Hunter(int id, HunterStatus status, HunterView view, bool isGvG)
            : base(id)
        {
            // Status must be assigned first: the profile read below, Ability and GearPotential,
            // and every stat method afterwards depend on it.
            Status = status;
            // The effect sets below are built in a fixed order because Enchant's constructor takes
            // three gear potential values, so GearPotential must exist before it. Ability and
            // GearPotential both read the profile, and isGvG is only forwarded to GearPotential.
            View = view;

            // シミュレータの出力情報から、スペックを作成
            var spec = Status.Profile;

            // ステート作成
            AddComponent(new Rpg.Battle.State.HunterState());
            // HunterState and GearBurstState are added for every hunter; states that need a
            // BattleMaster (monster burst, defence type and weapon) are added later by
            // AddExtraState.
            AddComponent(new Rpg.Battle.State.GearBurstState());

            // 能力開放
            Ability = new HunterAbilitySet(spec);

            // 装備ポテンシャル
            GearPotential = new GearPotentialSet(spec, isGvG);

            // バフ状態
            BuffStatus = new BuffStatusSet<BuffStatusFactor>(GetBuffStatuses());

            // バフ
            MultiBuff = new MultiBuffSet<MultiBuffFactor>(GetMultiBuffs());

            // エンチャント
            Enchant = new EnchantSet<EnchantFactor>(
                GetEnchants(),
                (int)GearPotential.Affect(13),
                (int)GearPotential.Affect(26),
                (int)GearPotential.Affect(27)
            );

            // 状態異常
            Condition = new HunterCondition(GetConditions());

            // 状態フラグ
            ConditionFlag = new ConditionFlagSet<ConditionFlagFactor>(GetConditionFlags());

        }

        // ----------------------------------------
        // 追加ステート
        // ----------------------------------------
        public void AddExtraState(BattleMaster battleMaster)
        {
            // Needs the BattleMaster, so it runs separately from the constructor.
            // MonsterBurstState is added for every hunter. This is the only place Effector is
            // assigned, so it stays null until this runs and for a weapon type outside the seven
            // cases below.
            AddComponent(new Rpg.Battle.State.MonsterBurstState(battleMaster, this));

            // 防御タイプ別ステート
            switch (Status.Profile.option.defenceType)
            {
                // A Guard hunter gets HunterGuardState and a Dodge hunter HunterDodgeState; any
                // other defence type adds no defence state, as the switch has no default.
                case DefenceType.Guard:
                    AddComponent(new Rpg.Battle.State.HunterGuardState());
                    break;
                case DefenceType.Dodge:
                    AddComponent(new Rpg.Battle.State.HunterDodgeState());
                    break;
            }

            // 武器別ステート
            switch (Status.Profile.option.weaponType)
            {
                // Each weapon pairs an effector with its attack state. Some states take the
                // BattleMaster and this hunter, one takes only the hunter and others take nothing,
                // so check the constructor before swapping a state.
                case BattleWeapon.Sword:
                    Effector = new Rpg.Battle.Effector.SwordEffector(this);
                    AddComponent(new Rpg.Battle.State.SwordAttackState(battleMaster, this));
                    break;
                case BattleWeapon.Dagger:
                    Effector = new Rpg.Battle.Effector.DaggerEffector(this);
                    AddComponent(new Rpg.Battle.State.NeoDaggerAttackState(battleMaster, this));
                    break;
                case BattleWeapon.Hammer:
                    Effector = new Rpg.Battle.Effector.HammerEffector(this);
                    AddComponent(new Rpg.Battle.State.NeoHammerAttackState(battleMaster, this));
                    break;
                case BattleWeapon.Lance:
                    Effector = new Rpg.Battle.Effector.LanceEffector(this);
                    AddComponent(new Rpg.Battle.State.LanceAttackState());
                    break;
                case BattleWeapon.Bow:
                    Effector = new Rpg.Battle.Effector.BowEffector(this);
                    AddComponent(new Rpg.Battle.State.BowAttackState());
                    break;
                case BattleWeapon.Cannon:
                    Effector = new Rpg.Battle.Effector.CannonEffector(this);
                    AddComponent(new Rpg.Battle.State.GunslingerAttackState(this));
                    break;
                case BattleWeapon.Rod:
                    Effector = new Rpg.Battle.Effector.RodEffector(this);
                    AddComponent(new Rpg.Battle.State.RodAttackState(battleMaster, this));
                    break;
            }
        }

        // ----------------------------------------
        // ATK補正値
        // ----------------------------------------
        public int Power(BattleMaster battleMaster, Monster monster)
        {
            // Base attack from the profile plus a flat enchant bonus; the target monster's passive
            // ability may then rewrite it. The monster is dereferenced here, so Power needs a
            // non-null monster.
            int val = Status.Profile.hunterData.power + Enchant.GetEffectValue(EnchantFactor.PowerUp);

            // Order of steps: base plus enchant, monster passive, buff percentage (BuffStatus
            // Power plus MultiBuff PowerUp on top of 100), condition percentage, ability filters,
            // then the Weak/Sick cut. For example 1000 with a +20 buff gives 1200, and Heat
            // costing 15 points gives 1200*85/100 = 1020 before the filters. Integer division
            // drops fractions at every stage.
            val = monster.PassiveAbility.Affect(battleMaster, this, monster, 1, val);

            // バフ補正
            val = Mathf.Max(0, 100 + BuffStatus.GetEffectValue(BuffStatusFactor.Power) + MultiBuff.GetEffectValue(MultiBuffFactor.PowerUp)) * val / 100;

            // 補正値
            int corrVal = 0;

            // 状態異常補正
            int effectVal = 0;
            // Condition penalties accumulate in corrVal as negative percentage points and are
            // applied once, so Heat, Glare and Bladespill add together rather than compound.
            if (Condition.Check(ConditionFactor.Heat))
            {
                effectVal = (int)Condition.GetEffectValue(ConditionFactor.Heat);
                // Heat's penalty is reduced per mille by an ability value capped at 1000: effect
                // 30 with ability 500 costs 30*(1000-500)/1000 = 15 points, and an ability of 1000
                // or more cancels it.
                int afVal = Mathf.Min(Ability.Affect(battleMaster, this, monster, 12, 14, effectVal), 1000);
                corrVal -= effectVal * (1000 - afVal) / 1000;
            }
            if (Condition.Check(ConditionFactor.Glare))
            {
                // Glare takes its penalty from the condition's option value, not from its effect
                // value.
                effectVal = (int)Condition.GetOptionValue(ConditionFactor.Glare);
                corrVal -= effectVal;
            }
            if (Condition.Check(ConditionFactor.Bladespill))
            {
                // Bladespill scales with Status.BladespillAttackNum in tenths: effect 5 with 4
                // recorded attacks costs 5*4/10 = 2 points, truncated toward zero.
                effectVal = (int)Condition.GetEffectValue(ConditionFactor.Bladespill) * Status.BladespillAttackNum / 10;
                corrVal -= effectVal;
            }

            // 補正
            val = val * Mathf.Max(0, 100 + corrVal) / 100;

            // 能力補正
            return FilterPowerWeakCondition(FilterPowerAbility(battleMaster, monster, val));
        }

        public int PowFire(BattleMaster battleMaster, Monster monster)
        {
            // Elemental power runs in a different order from Power: after base plus enchant and
            // the monster passive, the ability filters come first, then the Light cut, then the
            // element's buff percentage and last the Weak/Sick cut. The two numeric ids passed to
            // FilterAttrPowerAbility are this element's raise and lower ids; each element uses its
            // own pair.
            int val = Status.Profile.hunterData.attackFire + Enchant.GetEffectValue(EnchantFactor.FirePowerUp);

            // The monster passive is called with the same id for all five elements, which differs
            // from the one Power uses.
            val = monster.PassiveAbility.Affect(battleMaster, this, monster, 2, val);

            // 能力補正
            int corrVal = FilterAttrPowerAbility(battleMaster, monster, 28, 67, val);
            // The Light condition cuts elemental power only: an effect of 25 turns 800 into
            // 800*75/100 = 600.
            corrVal = FilterAttributePowerWeakCondition(corrVal);

            // バフ補正
            return FilterPowerWeakCondition(Mathf.Max(0, 100 + BuffStatus.GetEffectValue(BuffStatusFactor.FirePower) + MultiBuff.GetEffectValue(MultiBuffFactor.FirePowerUp)) * corrVal / 100);
        }

        public int PowWater(BattleMaster battleMaster, Monster monster)
        {
            // Water counterpart of PowFire; only the enchant, buff and multi-buff factors and the
            // ability id pair differ.
            int val = Status.Profile.hunterData.attackWater + Enchant.GetEffectValue(EnchantFactor.WaterPowerUp);

            val = monster.PassiveAbility.Affect(battleMaster, this, monster, 2, val);

            // 能力補正
            int corrVal = FilterAttrPowerAbility(battleMaster, monster, 29, 68, val);
            corrVal = FilterAttributePowerWeakCondition(corrVal);

            // バフ補正
            return FilterPowerWeakCondition(Mathf.Max(0, 100 + BuffStatus.GetEffectValue(BuffStatusFactor.WaterPower) + MultiBuff.GetEffectValue(MultiBuffFactor.WaterPowerUp)) * corrVal / 100);
        }

        public int PowWood(BattleMaster battleMaster, Monster monster)
        {
            // Wood counterpart of PowFire. The five element methods share one pipeline, so a
            // change to one element's order or formula has to be repeated in all of them.
            int val = Status.Profile.hunterData.attackWood + Enchant.GetEffectValue(EnchantFactor.WoodPowerUp);

            val = monster.PassiveAbility.Affect(battleMaster, this, monster, 2, val);

            // 能力補正
            int corrVal = FilterAttrPowerAbility(battleMaster, monster, 30, 69, val);
            corrVal = FilterAttributePowerWeakCondition(corrVal);

            // バフ補正
            return FilterPowerWeakCondition(Mathf.Max(0, 100 + BuffStatus.GetEffectValue(BuffStatusFactor.WoodPower) + MultiBuff.GetEffectValue(MultiBuffFactor.WoodPowerUp)) * corrVal / 100);
        }

        public int PowLight(BattleMaster battleMaster, Monster monster)
        {
            // Light power passes through the same Light condition cut as every other element.
            int val = Status.Profile.hunterData.attackLight + Enchant.GetEffectValue(EnchantFactor.LightPowerUp);

            val = monster.PassiveAbility.Affect(battleMaster, this, monster, 2, val);

            // 能力補正
            int corrVal = FilterAttrPowerAbility(battleMaster, monster, 31, 70, val);
            corrVal = FilterAttributePowerWeakCondition(corrVal);

            // バフ補正
            return FilterPowerWeakCondition(Mathf.Max(0, 100 + BuffStatus.GetEffectValue(BuffStatusFactor.LightPower) + MultiBuff.GetEffectValue(MultiBuffFactor.LightPowerUp)) * corrVal / 100);
        }

        public int PowDark(BattleMaster battleMaster, Monster monster)
        {
            // Dark counterpart. With base 500, filters netting +10 in one step, no Light condition
            // and a +20 DarkPower buff, the result is 500*110/100 = 550 and then 550*120/100 = 660
            // before the Weak/Sick cut.
            int val = Status.Profile.hunterData.attackDark + Enchant.GetEffectValue(EnchantFactor.DarkPowerUp);

            val = monster.PassiveAbility.Affect(battleMaster, this, monster, 2, val);

            // 能力補正
            int corrVal = FilterAttrPowerAbility(battleMaster, monster, 32, 71, val);
            corrVal = FilterAttributePowerWeakCondition(corrVal);

            // バフ補正
            return FilterPowerWeakCondition(Mathf.Max(0, 100 + BuffStatus.GetEffectValue(BuffStatusFactor.DarkPower) + MultiBuff.GetEffectValue(MultiBuffFactor.DarkPowerUp)) * corrVal / 100);
        }

        public int Defence(BattleMaster battleMaster, Monster monster)
        {
            // Like Power, Defence dereferences the monster only inside the ability calls; the
            // enchant, buff and potential steps do not need it.
            int val = Status.Profile.hunterData.defence;

            // Unlike Power, the buff status and multi-buff are added as flat points, not as a
            // percentage: base 200, enchant 20 and buffs totalling 30 give 250.
            val += Enchant.GetEffectValue(EnchantFactor.DefenceUp);

            // バフ補正
            val = BuffStatus.GetEffectValue(BuffStatusFactor.Defence) + MultiBuff.GetEffectValue(MultiBuffFactor.DefenceUp) + val;

            // 補正値
            int corrVal = 0;

            // 状態異常補正
            int effectVal = 0;
            // Cold lowers defence the same per-mille way Heat lowers power: effect 20 with ability
            // 250 costs 20*750/1000 = 15 points, so 250 becomes 250*85/100 = 212.
            if (Condition.Check(ConditionFactor.Cold))
            {
                effectVal = (int)Condition.GetEffectValue(ConditionFactor.Cold);
                int afVal = Mathf.Min(Ability.Affect(battleMaster, this, monster, 12, 15, effectVal), 1000);
                // After the percentage step a flat gear potential value is added and the result
                // floored at 0, before the ability filters and the Weak/Sick/Bubble/Charm cut.
                corrVal -= effectVal * (1000 - afVal) / 1000;
            }

            // 補正
            val = val * Mathf.Max(0, 100 + corrVal) / 100;

            // 定数補正
            val = Mathf.Max(0, val + (int)GearPotential.Affect(3));

            // 能力補正
            return FilterDefenceWeakCondition(FilterDefenceAbility(battleMaster, monster, val));
        }

        public int DefFire(BattleMaster battleMaster, Monster monster)
        {
            // An active Bind condition zeroes fire tolerance outright, skipping every bonus;
            // Flames does the same for water and Freeze for wood, while light and dark have no
            // such override.
            if (Condition.Check(ConditionFactor.Bind))
            {
                return 0;
            }

            int val = Status.Profile.hunterData.defenceFire;

            // Tolerance follows the elemental power order: enchant added flat, ability filters
            // with this element's raise and lower ids, then the element buff percentage, but the
            // final cut is the defence one (Weak, Sick, Bubble, Charm) rather than the Light
            // condition.
            val += Enchant.GetEffectValue(EnchantFactor.FireToleranceUp);

            // 能力補正
            int corrVal = FilterAttrToleranceAbility(battleMaster, monster, 23, 62, val);

            // 弱体化補正
            return FilterDefenceWeakCondition(Mathf.Max(0, 100 + BuffStatus.GetEffectValue(BuffStatusFactor.FireTolerance) + MultiBuff.GetEffectValue(MultiBuffFactor.FireToleranceUp)) * corrVal / 100);
        }

        public int DefWater(BattleMaster battleMaster, Monster monster)
        {
            // An active Flames condition returns 0 for water tolerance before any bonus is read.
            if (Condition.Check(ConditionFactor.Flames))
            {
                return 0;
            }

            int val = Status.Profile.hunterData.defenceWater;

            val += Enchant.GetEffectValue(EnchantFactor.WaterToleranceUp);

            // 能力補正
            int corrVal = FilterAttrToleranceAbility(battleMaster, monster, 24, 63, val);

            // 弱体化補正
            return FilterDefenceWeakCondition(Mathf.Max(0, 100 + BuffStatus.GetEffectValue(BuffStatusFactor.WaterTolerance) + MultiBuff.GetEffectValue(MultiBuffFactor.WaterToleranceUp)) * corrVal / 100);
        }

        public int DefWood(BattleMaster battleMaster, Monster monster)
        {
            // An active Freeze condition returns 0 for wood tolerance.
            if (Condition.Check(ConditionFactor.Freeze))
            {
                return 0;
            }

            int val = Status.Profile.hunterData.defenceWood;

            val += Enchant.GetEffectValue(EnchantFactor.WoodToleranceUp);

            // 能力補正
            int corrVal = FilterAttrToleranceAbility(battleMaster, monster, 25, 64, val);

            // 弱体化補正
            return FilterDefenceWeakCondition(Mathf.Max(0, 100 + BuffStatus.GetEffectValue(BuffStatusFactor.WoodTolerance) + MultiBuff.GetEffectValue(MultiBuffFactor.WoodToleranceUp)) * corrVal / 100);
        }

        public int DefLight(BattleMaster battleMaster, Monster monster)
        {
            // No condition override for light; otherwise identical to the other tolerance methods.
            int val = Status.Profile.hunterData.defenceLight;

            val += Enchant.GetEffectValue(EnchantFactor.LightToleranceUp);

            // 能力補正
            int corrVal = FilterAttrToleranceAbility(battleMaster, monster, 26, 65, val);

            // 弱体化補正
            return FilterDefenceWeakCondition(Mathf.Max(0, 100 + BuffStatus.GetEffectValue(BuffStatusFactor.LightTolerance) + MultiBuff.GetEffectValue(MultiBuffFactor.LightToleranceUp)) * corrVal / 100);
        }

        public int DefDark(BattleMaster battleMaster, Monster monster)
        {
            // With base 100, filters netting +20 in one step and a -10 DarkTolerance buff, the
            // result is 100*120/100 = 120 and then 120*90/100 = 108 before the defence cut.
            int val = Status.Profile.hunterData.defenceDark;

            val += Enchant.GetEffectValue(EnchantFactor.DarkToleranceUp);

            // 能力補正
            int corrVal = FilterAttrToleranceAbility(battleMaster, monster, 27, 66, val);

            // 弱体化補正
            return FilterDefenceWeakCondition(Mathf.Max(0, 100 + BuffStatus.GetEffectValue(BuffStatusFactor.DarkTolerance) + MultiBuff.GetEffectValue(MultiBuffFactor.DarkToleranceUp)) * corrVal / 100);
        }

        public int Critical(BattleMaster battleMaster, Monster monster)
        {
            // Critical rate comes only from the profile, the ability filters and the Critical buff
            // percentage; no enchant or monster passive applies, and it shares the defence cut
            // (Weak, Sick, Bubble, Charm).
            int val = Status.Profile.hunterData.critical;

            // 能力補正
            int corrVal = FilterCriticalAbility(battleMaster, monster, val);

            // 弱体化補正
            return FilterDefenceWeakCondition(Mathf.Max(0, 100 + BuffStatus.GetEffectValue(BuffStatusFactor.Critical) + MultiBuff.GetEffectValue(MultiBuffFactor.CriticalUp)) * corrVal / 100);
        }

        /// <summary>
        /// Returns a multiplier around 1.0 that Update stores as View.BaseSpeed: 0.01 times the
        /// floored sum of 100, the Speed buff status and the SpeedUp multi-buff, minus the
        /// monster's gravity aura. Speed buff 10, SpeedUp 20 halved by Bubble 50, and gravity 30
        /// halved by ability give 100+10+10-15 = 105, so 1.05.
        /// </summary>
        public float Speed(BattleMaster battleMaster, Monster monster)
        {
            // 速度減少
            int minusVal = 0;

            // モンスター情報が無い場合の対応
            if (monster != null && monster.Condition.Check(Monster.ConditionFactor.AuraGravity))
            {
                // The aura's strength is cut by an ability percentage: 30 with ability 50 becomes
                // 30*50/100 = 15, and an ability of 100 or more removes it.
                minusVal = (int)(monster.Condition.GetEffectValue(Monster.ConditionFactor.AuraGravity));

                minusVal = (minusVal * Mathf.Max(0, 100 - Ability.Affect(battleMaster, this, monster, 12, 156))) / 100;
            }

            // バフ速度補正
            int buffVal = MultiBuff.GetEffectValue(MultiBuffFactor.SpeedUp);

            // 状態異常補正
            if (Condition.Check(Hunter.ConditionFactor.Bubble))
            {
                // Bubble shrinks only the SpeedUp multi-buff, not the Speed buff status; at 100 or
                // more the multi-buff contributes nothing.
                buffVal = (buffVal * Mathf.Max(0, 100 - (int)Condition.GetEffectValue(Hunter.ConditionFactor.Bubble))) / 100;
            }

            // 移動補正
            float val = 0.01f * Mathf.Max(0, 100 + BuffStatus.GetEffectValue(BuffStatusFactor.Speed) + buffVal - minusVal);
            // The sum is floored at 0 before scaling, so the multiplier never drops below 0.
            return val;
        }

        public int DmgRedu(BattleMaster battleMaster, Monster monster)
        {
            // Damage reduction starts from the profile value. The ability filter returns
            // percentage points rather than a scaled value, and the monster-condition bonuses add
            // to the same points before one percentage step and a flat gear potential.
            int val = Status.Profile.hunterData.dmgRedu;

            // 能力補正
            int corrVal = FilterDmgReduAbility(battleMaster, monster, val);

            // A null monster skips only the monster-condition bonuses; each active Weak, Poison,
            // Blind or Angry condition on the monster adds its own ability points. Base 40 with
            // filter points 10 and Poison adding 15 gives 40*125/100 = 50 before the potential,
            // floored at 0.
            if (monster != null)
            {
                // モンスター状態補正
                if (monster.Condition.Check(Monster.ConditionFactor.Weak))
                {
                    corrVal += Ability.Affect(battleMaster, this, monster, 15, 71, val);
                }
                if (monster.Condition.Check(Monster.ConditionFactor.Poison))
                {
                    corrVal += Ability.Affect(battleMaster, this, monster, 15, 91, val);
                }
                if (monster.Condition.Check(Monster.ConditionFactor.Blind))
                {
                    corrVal += Ability.Affect(battleMaster, this, monster, 15, 96, val);
                }
                if (monster.Condition.Check(Monster.ConditionFactor.Angry))
                {
                    corrVal += Ability.Affect(battleMaster, this, monster, 15, 101, val);
                }
            }

            // 補正
            val = val * Mathf.Max(0, 100 + corrVal) / 100;

            // 定数補正
            return Mathf.Max(0, val + (int)GearPotential.Affect(4));
        }

        // ----------------------------------------
        // 命令選択
        // ----------------------------------------
        public void SetAttackAction(Tuple<int, int> biAttackIndex)
        {
            // 行動命令可能かチェックする
            if (!CheckEnableAction(biAttackIndex))
            {
                return;
            }

            // Only stores intent: NextAction tells observers what is pending and commitFunc holds
            // the work, and nothing is enqueued until IssueAction runs the closure. A later
            // Set...Action call replaces both.
            NextAction = Action.Attack;
            commitFunc = (battleMaster, isForce) =>
            {
                // Returns false when neither forced nor holding the Attack capability bit, which
                // keeps the action pending for a later IssueAction; returning true, even when no
                // command is sent, makes IssueAction clear it.
                if (isForce || ((Status.NowCapability & HunterStatus.Capability.Attack) != 0))
                {
                    // Only a hunter with Status.IsResponsible enqueues, and not while the
                    // NoCancelAction policy is set; otherwise the input is dropped yet still
                    // reported as handled.
                    if (Status.IsResponsible && (Status.NowActionPolicy & HunterStatus.ActionPolicy.NoCancelAction) == 0)
                    {
                        // 攻撃命令
                        var command = battleMaster.Enqueue<HunterAttack>();
                        command.Id = Id;
                        command.BiAttackIndex = biAttackIndex;
                        // biAttackIndex is fixed when the action is set, but _comboCount is read
                        // when the closure runs, so a combo reset between set and commit sends 0.
                        command.ComboCount = Status._comboCount;
                        // The command comes from the BattleMaster's Enqueue, is filled in and
                        // executed immediately within the same commit.
                        command.Execute(battleMaster);
                    }

                    return true;
                }

                return false;
            };
        }

        public void SetGuardAction(bool isGuard)
        {
            // One method serves both raising and releasing the guard; NextAction records which of
            // the two is pending.
            NextAction = (isGuard ? Action.Guard : Action.UnGuard);
            commitFunc = (battleMaster, isForce) =>
            {
                // Releasing the guard needs no capability, so an UnGuard is accepted whenever it
                // is committed; raising the guard needs the Defence capability unless forced.
                if (isForce || (!isGuard || ((Status.NowCapability & HunterStatus.Capability.Defence) != 0)))
                {
                    if (Status.IsResponsible && (Status.NowActionPolicy & HunterStatus.ActionPolicy.NoCancelAction) == 0)
                    {
                        // ガード命令
                        var command = battleMaster.Enqueue<HunterGuard>();
                        command.Id = Id;
                
                        command.IsGuard = isGuard;

                        command.Execute(battleMaster);
                    }

                    return true;
                }

                return false;
            };
        }

        public void SetGearBurstAction(GearType gearType, GearBurstInvokeType invoke)
        {
            // 封印をかけられていた場合はコールバックを登録しない
            if (Condition.Check(ConditionFactor.Seal))
            {
                // With Seal active the request is ignored and any earlier pending action stays in
                // place.
                return;
            }

            // NextAction is GearBurst for both gear bursts and monster bursts.
            NextAction = Action.GearBurst;
            commitFunc = (battleMaster, isForce) =>
            {
                if (isForce || ((Status.NowCapability & HunterStatus.Capability.Attack) != 0))
                {
                    if (Status.IsResponsible && (Status.NowActionPolicy & HunterStatus.ActionPolicy.NoCancelAction) == 0)
                    {
                        // monsterのGearBurstACTがmissであれば、GearBurstをmissに置き換える
                        Monster monster = battleMaster.LeaderMonster;
                        // The leader monster's anti-gear-burst aura turns any invoke type, Join
                        // included, into Miss at commit time; the captured invoke variable is
                        // overwritten, so the Miss also steers the branch below.
                        if (monster != null && monster.Condition.Check(Monster.ConditionFactor.AuraAntiGearBurst))
                        {
                            // ギアバーストミス
                            invoke = GearBurstInvokeType.Miss;
                        }
                        if (invoke == GearBurstInvokeType.Join)
                        {
                            // 合体ギアバースト
                            BattleContext.CombineInfo joinGb = BattleContext.Instance.GetCombineInfo(gearType);
                            // A Join burst is sent only while BattleContext records an invoker for
                            // this gear type (invokerId of 0 or above); otherwise nothing is
                            // enqueued, yet the closure returns true and the pending action is
                            // cleared.
                            if (joinGb.invokerId >= 0)
                            {
                                // ギアバースト命令
                                var command2 = battleMaster.Enqueue<HunterGearBurst>();
                                command2.Id = Id;
                                command2.GearType = gearType;
                                command2.Invoke = invoke;
                                // A joining hunter sends its own Id together with the recorded
                                // invoker's Id, whereas a solo burst below names itself as
                                // invoker.
                                command2.InvokerId = joinGb.invokerId;
                                command2.Execute(battleMaster);
                            }
                        }
                        else
                        {
                            // ギアバースト命令
                            var command = battleMaster.Enqueue<HunterGearBurst>();
                            command.Id = Id;
                            command.GearType = gearType;
                            command.Invoke = invoke;
                            command.InvokerId = Id;
                            command.Execute(battleMaster);
                        }
                    }

                    return true;
                }

                return false;
            };
        }

        public void SetMonsterBurstAction()
        {
            // A monster burst is sent with fixed weapon gear and Normal invoke, naming this hunter
            // as invoker; no Seal or aura check is made here, unlike SetGearBurstAction.
            NextAction = Action.GearBurst;
            commitFunc = (battleMaster, isForce) =>
            {
                if (isForce || ((Status.NowCapability & HunterStatus.Capability.Attack) != 0))
                {
                    if (Status.IsResponsible && (Status.NowActionPolicy & HunterStatus.ActionPolicy.NoCancelAction) == 0)
                    {
                        // モンスターバースト命令
                        var hunterMonsterBurst = battleMaster.Enqueue<HunterMonsterBurst>();
                        hunterMonsterBurst.Id = Id;
                        hunterMonsterBurst.GearType = GearType.Weapon;
                        hunterMonsterBurst.Invoke = GearBurstInvokeType.Normal;
                        hunterMonsterBurst.InvokerId = Id;
                        hunterMonsterBurst.Execute(battleMaster);
                    }

                    return true;
                }

                return false;
            };
        }

        // ----------------------------------------
        // Rensouka
        // ----------------------------------------
        public void SetCounterAction(Tuple<int, int> biAttackIndex)
        {
            // 行動命令可能かチェックする
            if (!CheckEnableAction(biAttackIndex))
            {
                return;
            }

            // Same deferred pattern as SetAttackAction but enqueues HunterCounter; the combo count
            // is again read at commit.
            this.NextAction = Action.Counter;
            this.commitFunc = (battleMaster, isForce) =>
            {
                if (isForce || ((this.Status.NowCapability & HunterStatus.Capability.Attack) != 0))
                {
                    if (this.Status.IsResponsible && (this.Status.NowActionPolicy & HunterStatus.ActionPolicy.NoCancelAction) == 0)
                    {
                        // 攻撃命令
                        var command = battleMaster.Enqueue<HunterCounter>();
                        command.Id = this.Id;
                        command.BiAttackIndex = biAttackIndex;
                        command.ComboCount = Status._comboCount;
                        command.Execute(battleMaster);
                    }

                    return true;
                }

                return false;
            };
        }

        public void SetHoldingAction(Tuple<int, int> biAttackIndex)
        {
            // 行動命令可能かチェックする 
            if (!this.CheckEnableAction(biAttackIndex))
            {
                return;
            }

            // Holding uses the Attack capability gate like a normal attack; SetHammerHolding is
            // the variant that also accepts AttackInput.
            this.NextAction = Action.Holding;
            this.commitFunc = (battleMaster, isForce) =>
            {
                if (isForce || ((this.Status.NowCapability & HunterStatus.Capability.Attack) != 0))
                {
                    if (this.Status.IsResponsible && (this.Status.NowActionPolicy & HunterStatus.ActionPolicy.NoCancelAction) == 0)
                    {
                        // 攻撃命令
                        var command = battleMaster.Enqueue<HunterHolding>();
                        command.Id = this.Id;
                        command.BiAttackIndex = biAttackIndex;
                        command.ComboCount = Status._comboCount;
                        command.Execute(battleMaster);
                    }

                    return true;
                }

                return false;
            };
        }

        public void SetReleaseAction(int grade)
        {
            // Does not touch NextAction, so observers keep seeing whatever kind was set before,
            // while commitFunc is replaced by the release.
            this.commitFunc = (battleMaster, isForce) =>
            {
                if (isForce || ((this.Status.NowCapability & HunterStatus.Capability.Attack) != 0))
                {
                    if (this.Status.IsResponsible && (this.Status.NowActionPolicy & HunterStatus.ActionPolicy.NoCancelAction) == 0)
                    {
                        // 解放命令
                        var command = battleMaster.Enqueue<HunterRelease>();
                        command.Id = this.Id;
                        // grade is captured as given; no range check is made here.
                        command.Grade = grade;
                        command.Execute(battleMaster);
                    }

                    return true;
                }

                return false;
            };
        }

        // ----------------------------------------
        // 連打
        // ----------------------------------------
        public void SetContinuousBeginAction(Tuple<int, int> biAttackIndex)
        {
            // 行動命令可能かチェックする
            if (!this.CheckEnableAction(biAttackIndex))
            {
                return;
            }

            // Three of the continuous methods share Action.Continuous with this one: Begin and End
            // are gated on the Attack capability, while the middle steps are accepted only when
            // forced.
            this.NextAction = Action.Continuous;
            this.commitFunc = (battleMaster, isForce) =>
            {
                if (isForce || ((this.Status.NowCapability & HunterStatus.Capability.Attack) != 0))
                {
                    if (this.Status.IsResponsible && (this.Status.NowActionPolicy & HunterStatus.ActionPolicy.NoCancelAction) == 0)
                    {
                        // 攻撃命令
                        var command = battleMaster.Enqueue<HunterContinuousBegin>();
                        command.Id = this.Id;
                        command.BiAttackIndex = biAttackIndex;
                        command.ComboCount = Status._comboCount;
                        command.Execute(battleMaster);
                    }

                    return true;
                }

                return false;
            };
        }

        public void SetContinuousAction()
        {
            this.NextAction = Action.Continuous;
            this.commitFunc = (battleMaster, isForce) =>
            {
                // Only a forced IssueAction commits this step; an unforced one returns false, so
                // the step stays pending until a forced issue arrives or another Set...Action
                // replaces it.
                if (isForce)
                {
                    if (this.Status.IsResponsible && (this.Status.NowActionPolicy & HunterStatus.ActionPolicy.NoCancelAction) == 0)
                    {
                        var command = battleMaster.Enqueue<HunterContinuous>();
                        command.Id = this.Id;
                        command.Execute(battleMaster);
                    }

                    return true;
                }

                return false;
            };
        }

        public void SetContinuousTappingAction(int hitNum)
        {
            this.NextAction = Action.Continuous;
            this.commitFunc = (battleMaster, isForce) =>
            {
                if (isForce)
                {
                    if (this.Status.IsResponsible && (this.Status.NowActionPolicy & HunterStatus.ActionPolicy.NoCancelAction) == 0)
                    {
                        var command = battleMaster.Enqueue<HunterContinuousTapping>();
                        command.Id = this.Id;
                        // hitNum is captured when the action is set and sent unchanged.
                        command.HitNum = hitNum;
                        command.Execute(battleMaster);
                    }

                    return true;
                }

                return false;
            };
        }

        public void SetContinuousEndAction()
        {
            // Ends the sequence under the usual Attack capability gate, so unlike the middle steps
            // it can commit without a forced issue.
            this.NextAction = Action.Continuous;
            this.commitFunc = (battleMaster, isForce) =>
            {
                if (isForce || ((this.Status.NowCapability & HunterStatus.Capability.Attack) != 0))
                {
                    if (this.Status.IsResponsible && (this.Status.NowActionPolicy & HunterStatus.ActionPolicy.NoCancelAction) == 0)
                    {
                        var command = battleMaster.Enqueue<HunterContinuousEnd>();
                        command.Id = this.Id;
                        command.Execute(battleMaster);
                    }

                    return true;
                }

                return false;
            };
        }

        // ----------------------------------------
        // 連撃
        // ----------------------------------------
        public void SetSequenceAction(Tuple<int, int> biAttackIndex)
        {
            // 行動命令可能かチェックする
            if (!CheckEnableAction(biAttackIndex))
            {
                return;
            }

            // Same gate and fields as SetAttackAction, with HunterSequence as the command.
            this.NextAction = Action.Sequence;
            this.commitFunc = (battleMaster, isForce) =>
            {
                if (isForce || ((this.Status.NowCapability & HunterStatus.Capability.Attack) != 0))
                {
                    if (this.Status.IsResponsible && (this.Status.NowActionPolicy & HunterStatus.ActionPolicy.NoCancelAction) == 0)
                    {
                        // 攻撃命令
                        var command = battleMaster.Enqueue<HunterSequence>();
                        command.Id = this.Id;
                        command.BiAttackIndex = biAttackIndex;
                        command.ComboCount = Status._comboCount;
                        command.Execute(battleMaster);
                    }

                    return true;
                }

                return false;
            };
        }

        // ----------------------------------------
        // 連撃(砲撃手)
        // ----------------------------------------
        public void SetCannonSequenceAction(Tuple<int, int> biAttackIndex, bool isNpc = false, int[] attackResults = null)
        {
            // 行動命令可能かチェックする
            if (!CheckEnableAction(biAttackIndex))
            {
                return;
            }

            // Shares Action.Sequence with SetSequenceAction; isNpc and attackResults are captured
            // now and copied into the command only at commit.
            this.NextAction = Action.Sequence;
            this.commitFunc = (battleMaster, isForce) =>
            {
                if (isForce || ((this.Status.NowCapability & HunterStatus.Capability.Attack) != 0))
                {
                    if (this.Status.IsResponsible && (this.Status.NowActionPolicy & HunterStatus.ActionPolicy.NoCancelAction) == 0)
                    {
                        // 攻撃命令
                        var command = battleMaster.Enqueue<HunterCannonSequence>();
                        command.Id = this.Id;
                        command.BiAttackIndex = biAttackIndex;
                        command.ComboCount = Status._comboCount;
                        command.IsNpc = isNpc;
                        // When given, attackResults must hold at least five entries, read from
                        // index 0 to 4, or the commit throws; a null array leaves Atk1 to Atk5 as
                        // the command already holds them.
                        if (attackResults != null)
                        {
                            command.Atk1 = attackResults[0];
                            command.Atk2 = attackResults[1];
                            command.Atk3 = attackResults[2];
                            command.Atk4 = attackResults[3];
                            command.Atk5 = attackResults[4];
                        }
                        command.Execute(battleMaster);
                    }

                    return true;
                }

                return false;
            };
        }

        // ----------------------------------------
        // スキル選択（パイルの２回目と小槌のタッチ）
        // ----------------------------------------
        public void SetSkillSelectAction(int selectId)
        {
            // selectId is captured when the action is set and sent unchanged.
            this.NextAction = Action.SkillSelect;
            this.commitFunc = (battleMaster, isForce) =>
            {
                if (isForce || ((this.Status.NowCapability & HunterStatus.Capability.Attack) != 0))
                {
                    if (this.Status.IsResponsible && (this.Status.NowActionPolicy & HunterStatus.ActionPolicy.NoCancelAction) == 0)
                    {
                        // 選択命令
                        var command = battleMaster.Enqueue<HunterSkillSelect>();
                        command.Id = this.Id;
                        command.SelectId = selectId;

                        command.Execute(battleMaster);
                    }

                    return true;
                }

                return false;
            };
        }

        public void IssueMagicPotionAction(BattleMaster battleMaster)
        {
            // Unlike the Set...Action methods this enqueues at once, without going through
            // commitFunc, and leaves any pending action in place.
            if (this.Status.IsResponsible)
            {
                // The potion is allowed while NoCancelAction is set if the current state is
                // OnStun, so a stunned hunter can still use it.
                if ((this.Status.NowActionPolicy & HunterStatus.ActionPolicy.NoCancelAction) == 0 || NowState.Equals("OnStun"))
                {
                    var command = battleMaster.Enqueue<HunterMagicPotion>();
                    command.Id = this.Id;
                    command.Execute(battleMaster);
                }
            }
        }

        public void SetModeChangeAction(int selectId)
        {
            // Mode change uses the deferred pattern with the Attack capability gate; selectId is
            // sent unchanged.
            this.NextAction = Action.ModeChange;
            this.commitFunc = (battleMaster, isForce) =>
            {
                if (isForce || ((this.Status.NowCapability & HunterStatus.Capability.Attack) != 0))
                {
                    if (this.Status.IsResponsible && (this.Status.NowActionPolicy & HunterStatus.ActionPolicy.NoCancelAction) == 0)
                    {
                        var command = battleMaster.Enqueue<HunterModeChange>();
                        command.Id = this.Id;
                        command.SelectId = selectId;
                        command.Execute(battleMaster);
                    }

                    return true;
                }

                return false;
            };
        }

        // ----------------------------------------
        // 強溜め攻撃命令選択
        // ----------------------------------------
        public void SetReleaseHoldPowerAttackAction()
        {
            // Accepts either the Attack or the AttackInput capability bit, so a hold release can
            // commit in windows where a plain attack could not; NextAction is not changed.
            this.commitFunc = (battleMaster, isForce) =>
            {
                if (isForce || ((this.Status.NowCapability & (HunterStatus.Capability.Attack | HunterStatus.Capability.AttackInput)) != 0))
                {
                    if (this.Status.IsResponsible && (this.Status.NowActionPolicy & HunterStatus.ActionPolicy.NoCancelAction) == 0)
                    {
                        // 強溜め攻撃命令
                        var command = battleMaster.Enqueue<HunterPowerAttack>();
                        command.Id = this.Id;
                        command.Execute(battleMaster);
                    }

                    return true;
                }

                return false;
            };
        }

        public void SetReleaseHoldChargePowerAttackAction(int stockValue)
        {
            // A stock value below 1 is ignored and nothing is replaced, so at least one stock is
            // needed to queue a charged release.
            if (stockValue < 1)
            {
                return;
            }

            this.commitFunc = (battleMaster, isForce) =>
            {
                if (isForce || ((this.Status.NowCapability & (HunterStatus.Capability.Attack | HunterStatus.Capability.AttackInput)) != 0))
                {
                    if (this.Status.IsResponsible && (this.Status.NowActionPolicy & HunterStatus.ActionPolicy.NoCancelAction) == 0)
                    {
                        // 強溜め攻撃命令
                        var command = battleMaster.Enqueue<HunterChargePowerAttack>();
                        command.Id = this.Id;
                        command.StockValue = stockValue;
                        command.Execute(battleMaster);
                    }

                    return true;
                }

                return false;
            };
        }

        public void SetHammerHolding(int stockValue)
        {
            // 小槌の集中溜め中は行動命令しない
            if ((this.Status.NowActionPolicy & HunterStatus.ActionPolicy.HoldAction) != 0)
            {
                // While the HoldAction policy is set the request is ignored and the existing
                // pending action is kept.
                return;
            }

            this.NextAction = Action.Holding;
            this.commitFunc = (battleMaster, isForce) =>
            {
                if (isForce || ((this.Status.NowCapability & (HunterStatus.Capability.Attack | HunterStatus.Capability.AttackInput)) != 0))
                {
                    if (this.Status.IsResponsible && (this.Status.NowActionPolicy & HunterStatus.ActionPolicy.NoCancelAction) == 0)
                    {
                        // 攻撃命令
                        var command = battleMaster.Enqueue<HunterHammerHolding>();
                        command.Id = this.Id;
                        command.ComboCount = Status._comboCount;
                        // stockValue is captured when the action is set, while the combo count is
                        // read when the command is built.
                        command.StockValue = stockValue;
                        command.Execute(battleMaster);
                    }

                    return true;
                }

                return false;
            };
        }

        /// <summary>
        /// Runs the closure stored by the last Set...Action call. A closure returning true has been
        /// consumed, and both NextAction and commitFunc are cleared; false keeps it for the next
        /// call. With nothing pending, NextAction is reset to None. isForce skips the capability
        /// checks inside each closure.
        /// </summary>
        public override void IssueAction(BattleMaster battleMaster, bool isForce = false)
        {
            // 命令があれば登録
            if (commitFunc == null || commitFunc(battleMaster, isForce))
            {
                ClearCommitAction();
            }
        }

        public void ClearCommitAction()
        {
            this.NextAction = Action.None;
            this.commitFunc = null;
        }

        public void ClearComboCount()
        {
            // Resets all three combo counters together; attack-type closures read _comboCount at
            // commit, so a reset before IssueAction sends 0.
            this.Status._comboCount = 0;
            this.Status.FirstComboCount = 0;
            this.Status.InputComboCount = 0;
        }

        public void ClearBiAttack()
        {
            // 自キャラのみ状態管理
            if (this.Status.IsResponsible)
            {
                // 行動受付を解除
                this.Status.BiAttackIndex = Tuple<int, int>.Nil;

                // コンボ数
                this.ClearComboCount();

                // Action受付解除
                this.ClearCommitAction();

                // 受付状態解除
                this.Status.NowActionPolicy &= ~HunterStatus.ActionPolicy.InputAttackAction;

                // ガード時間
                this.Status.GuardTime = 0;
            }

        }

        /// <summary>
        /// Order matters: the scene callback runs first, then buffs, multi-buffs, enchants and
        /// conditions tick before the condition icon and the flags, so the icon reflects this
        /// frame's expiries.
        /// </summary>
        public override void Update(BattleMaster battleMaster)
        {
            // Update直前に呼び出され
            if (onUpdateBattle != null)
            {
                onUpdateBattle(battleMaster, this, Time.deltaTime);
            }

            // バフ状態
            BuffStatus.Update(battleMaster, this);

            // バフ
            MultiBuff.Update(battleMaster, this);

            // エンチャント
            Enchant.Update(battleMaster, this);

            // 状態異常
            Condition.Update(battleMaster, this);

            // 状態異常アイコン
            UpdateConditionIcon();

            // 状態フラグ
            ConditionFlag.Update(battleMaster, this);

            // 復活無敵終了
            if (Status.IsResponsible)
            {
                // Ends resurrection invincibility. InvincibleTime holds an absolute Time.time
                // deadline set by Resurrection, with 0 meaning none, and the finished command is
                // issued on each Update in which the deadline is positive and already past.
                if ((Status.InvincibleTime > 0) && (Time.time > Status.InvincibleTime))
                {
                    // 終了通知
                    var command = battleMaster.Enqueue<HunterResurrectionFinished>();
                    command.Id = Id;
                    command.Execute(battleMaster);
                }
            }

            // 速度補正
            if ((Status.NowActionPolicy & HunterStatus.ActionPolicy.UpdateSpeed) != 0)
            {
                // Speed is recalculated only when something has raised the UpdateSpeed policy
                // flag, and the flag is cleared right after, so each request causes one
                // recalculation against the current leader monster, which may be null.
                View.BaseSpeed = Speed(battleMaster, battleMaster.LeaderMonster);
                Status.NowActionPolicy &= ~HunterStatus.ActionPolicy.UpdateSpeed;
            }

            // ライフ反映
            View.Life = Status.GetLifeRate() * 0.01f;

            // ステータスアイコン
            View.BeginUpdateStatusIcons();

            //---------------Stataus----------------

            BattleRules br = BattleRules.Instance;
            // Icons are added between BeginUpdateStatusIcons and EndUpdateStatusIcons, so every
            // frame rebuilds the icon set from the current state. For power, defence and each
            // element, an active enchant shows a levelled enchant icon in place of the buff icon
            // for that stat.
            int iconVal;

            if (Enchant.IsActive(EnchantFactor.PowerUp))
            {
                // BattleRules derives the enchant level from the base profile value and the
                // enchant bonus.
                int powerLevel = br.GetEnchantLevel(Status.Profile.hunterData.power, Enchant.GetEffectValue(EnchantFactor.PowerUp));
                View.AddEnchantStatusIcon(HunterView.EnchantStatus.PowerUp, powerLevel);
            }
            else
            {
                iconVal = BuffStatus.GetStatus(BuffStatusFactor.Power);
                // A buff status of 0 shows no icon; a positive value shows the raised icon and a
                // negative one the lowered icon.
                if (iconVal != 0)
                {
                    View.AddStatusIcon(HunterView.Status.Power, iconVal > 0);
                }
            }

            // Speed, stun rate and critical have no enchant, so their icons follow the buff status
            // alone.
            iconVal = BuffStatus.GetStatus(BuffStatusFactor.Speed);
            if (iconVal != 0)
            {
                View.AddStatusIcon(HunterView.Status.Speed, iconVal > 0);
            }

            iconVal = BuffStatus.GetStatus(BuffStatusFactor.AddStunRate);
            if (iconVal != 0)
            {
                View.AddStatusIcon(HunterView.Status.AddStunRate, iconVal > 0);
            }

            if (Enchant.IsActive(EnchantFactor.DefenceUp))
            {
                int defenceLevel = br.GetEnchantLevel(Status.Profile.hunterData.defence, Enchant.GetEffectValue(EnchantFactor.DefenceUp));
                View.AddEnchantStatusIcon(HunterView.EnchantStatus.DefenceUp, defenceLevel);
            }
            else
            {
                iconVal = BuffStatus.GetStatus(BuffStatusFactor.Defence);
                if (iconVal != 0)
                {
                    View.AddStatusIcon(HunterView.Status.Defence, iconVal > 0);
                }
            }

            iconVal = BuffStatus.GetStatus(BuffStatusFactor.Critical);
            if (iconVal != 0)
            {
                View.AddStatusIcon(HunterView.Status.Critical, iconVal > 0);
            }

            if (Enchant.IsActive(EnchantFactor.FirePowerUp))
            {
                int firePowerLevel = br.GetEnchantLevel(Status.Profile.hunterData.attackFire, Enchant.GetEffectValue(EnchantFactor.FirePowerUp));
                View.AddEnchantStatusIcon(HunterView.EnchantStatus.FirePowerUp, firePowerLevel);
            }
            else
            {
                iconVal = BuffStatus.GetStatus(BuffStatusFactor.FirePower);
                if (iconVal != 0)
                {
                    View.AddStatusIcon(HunterView.Status.FirePower, iconVal > 0);
                }
            }

            if (Enchant.IsActive(EnchantFactor.WaterPowerUp))
            {
                int waterPowerLevel = br.GetEnchantLevel(Status.Profile.hunterData.attackWater, Enchant.GetEffectValue(EnchantFactor.WaterPowerUp));
                View.AddEnchantStatusIcon(HunterView.EnchantStatus.WaterPowerUp, waterPowerLevel);
            }
            else
            {
                iconVal = BuffStatus.GetStatus(BuffStatusFactor.WaterPower);
                if (iconVal != 0)
                {
                    View.AddStatusIcon(HunterView.Status.WaterPower, iconVal > 0);
                }
            }

            if (Enchant.IsActive(EnchantFactor.WoodPowerUp))
            {
                int woodPowerLevel = br.GetEnchantLevel(Status.Profile.hunterData.attackWood, Enchant.GetEffectValue(EnchantFactor.WoodPowerUp));
                View.AddEnchantStatusIcon(HunterView.EnchantStatus.WoodPowerUp, woodPowerLevel);
            }
            else
            {
                iconVal = BuffStatus.GetStatus(BuffStatusFactor.WoodPower);
                if (iconVal != 0)
                {
                    View.AddStatusIcon(HunterView.Status.WoodPower, iconVal > 0);
                }
            }

            if (Enchant.IsActive(EnchantFactor.LightPowerUp))
            {
                int lightPowerLevel = br.GetEnchantLevel(Status.Profile.hunterData.attackLight, Enchant.GetEffectValue(EnchantFactor.LightPowerUp));
                View.AddEnchantStatusIcon(HunterView.EnchantStatus.LightPowerUp, lightPowerLevel);
            }
            else
            {
                iconVal = BuffStatus.GetStatus(BuffStatusFactor.LightPower);
                if (iconVal != 0)
                {
                    View.AddStatusIcon(HunterView.Status.LightPower, iconVal > 0);
                }
            }

            if (Enchant.IsActive(EnchantFactor.DarkPowerUp))
            {
                int darkPowerLevel = br.GetEnchantLevel(Status.Profile.hunterData.attackDark, Enchant.GetEffectValue(EnchantFactor.DarkPowerUp));
                View.AddEnchantStatusIcon(HunterView.EnchantStatus.DarkPowerUp, darkPowerLevel);
            }
            else
            {
                iconVal = BuffStatus.GetStatus(BuffStatusFactor.DarkPower);
                if (iconVal != 0)
                {
                    View.AddStatusIcon(HunterView.Status.DarkPower, iconVal > 0);
                }
            }

            if (Enchant.IsActive(EnchantFactor.FireToleranceUp))
            {
                int fireToleranceLevel = br.GetEnchantLevel(Status.Profile.hunterData.defenceFire, Enchant.GetEffectValue(EnchantFactor.FireToleranceUp));
                View.AddEnchantStatusIcon(HunterView.EnchantStatus.FireToleranceUp, fireToleranceLevel);
            }
            else
            {
                iconVal = BuffStatus.GetStatus(BuffStatusFactor.FireTolerance);
                if (iconVal != 0)
                {
                    View.AddStatusIcon(HunterView.Status.FireTolerance, iconVal > 0);
                }
            }

            if (Enchant.IsActive(EnchantFactor.WaterToleranceUp))
            {
                int waterToleranceLevel = br.GetEnchantLevel(Status.Profile.hunterData.defenceWater, Enchant.GetEffectValue(EnchantFactor.WaterToleranceUp));
                View.AddEnchantStatusIcon(HunterView.EnchantStatus.WaterToleranceUp, waterToleranceLevel);
            }
            else
            {
                iconVal = BuffStatus.GetStatus(BuffStatusFactor.WaterTolerance);
                if (iconVal != 0)
                {
                    View.AddStatusIcon(HunterView.Status.WaterTolerance, iconVal > 0);
                }
            }

            if (Enchant.IsActive(EnchantFactor.WoodToleranceUp))
            {
                int woodToleranceLevel = br.GetEnchantLevel(Status.Profile.hunterData.defenceWood, Enchant.GetEffectValue(EnchantFactor.WoodToleranceUp));
                View.AddEnchantStatusIcon(HunterView.EnchantStatus.WoodToleranceUp, woodToleranceLevel);
            }
            else
            {
                iconVal = BuffStatus.GetStatus(BuffStatusFactor.WoodTolerance);
                if (iconVal != 0)
                {
                    View.AddStatusIcon(HunterView.Status.WoodTolerance, iconVal > 0);
                }
            }

            if (Enchant.IsActive(EnchantFactor.LightToleranceUp))
            {
                int lightToleranceLevel = br.GetEnchantLevel(Status.Profile.hunterData.defenceLight, Enchant.GetEffectValue(EnchantFactor.LightToleranceUp));
                View.AddEnchantStatusIcon(HunterView.EnchantStatus.LightToleranceUp, lightToleranceLevel);
            }
            else
            {
                iconVal = BuffStatus.GetStatus(BuffStatusFactor.LightTolerance);
                if (iconVal != 0)
                {
                    View.AddStatusIcon(HunterView.Status.LightTolerance, iconVal > 0);
                }
            }

            if (Enchant.IsActive(EnchantFactor.DarkToleranceUp))
            {
                int darkToleranceLevel = br.GetEnchantLevel(Status.Profile.hunterData.defenceDark, Enchant.GetEffectValue(EnchantFactor.DarkToleranceUp));
                View.AddEnchantStatusIcon(HunterView.EnchantStatus.DarkToleranceUp, darkToleranceLevel);
            }
            else
            {
                iconVal = BuffStatus.GetStatus(BuffStatusFactor.DarkTolerance);
                if (iconVal != 0)
                {
                    View.AddStatusIcon(HunterView.Status.DarkTolerance, iconVal > 0);
                }
            }

            // Resistance conditions (heat, cold, dark, wind, the five absorb types and light) add
            // plain condition icons with no level.
            if (Condition.Check(ConditionFactor.AntiHeat))
            {
                View.AddStatusConditionIcon(HunterView.Status.AntiHeat);
            }

            if (Condition.Check(ConditionFactor.AntiCold))
            {
                View.AddStatusConditionIcon(HunterView.Status.AntiCold);
            }

            if (Condition.Check(ConditionFactor.AntiDark))
            {
                View.AddStatusConditionIcon(HunterView.Status.AntiDark);
            }

            if (Condition.Check(ConditionFactor.AntiWind))
            {
                View.AddStatusConditionIcon(HunterView.Status.AntiWind);
            }

            if (Condition.Check(ConditionFactor.AntiFireAbsorb))
            {
                View.AddStatusConditionIcon(HunterView.Status.AntiFireAbsorb);
            }

            if (Condition.Check(ConditionFactor.AntiWaterAbsorb))
            {
                View.AddStatusConditionIcon(HunterView.Status.AntiWaterAbsorb);
            }

            if (Condition.Check(ConditionFactor.AntiWoodAbsorb))
            {
                View.AddStatusConditionIcon(HunterView.Status.AntiWoodAbsorb);
            }

            if (Condition.Check(ConditionFactor.AntiLightAbsorb))
            {
                View.AddStatusConditionIcon(HunterView.Status.AntiLightAbsorb);
            }

            if (Condition.Check(ConditionFactor.AntiDarkAbsorb))
            {
                View.AddStatusConditionIcon(HunterView.Status.AntiDarkAbsorb);
            }

            if (Condition.Check(ConditionFactor.AntiLight))
            {
                View.AddStatusConditionIcon(HunterView.Status.AntiLight);
            }

            #region SetExtraDamageEnchantIcon

            if (Enchant.IsActive(EnchantFactor.ExtraDamageForBirdBeast))
            {
                // Extra damage enchants have no profile base, so their level is measured against
                // BattleRules.defaultEnchantBaseValue.
                int insectNestLevel = br.GetEnchantLevel(br.defaultEnchantBaseValue, Enchant.GetEffectValue(EnchantFactor.ExtraDamageForBirdBeast));
                View.AddEnchantStatusIcon(HunterView.EnchantStatus.ExtraDamageForBirdBeast, insectNestLevel);
            }

            if (Enchant.IsActive(EnchantFactor.ExtraDamageForInsect))
            {
                int insectNestLevel = br.GetEnchantLevel(br.defaultEnchantBaseValue, Enchant.GetEffectValue(EnchantFactor.ExtraDamageForInsect));
                View.AddEnchantStatusIcon(HunterView.EnchantStatus.ExtraDamageForInsect, insectNestLevel);
            }

            if (Enchant.IsActive(EnchantFactor.ExtraDamageForAquatic))
            {
                int insectNestLevel = br.GetEnchantLevel(br.defaultEnchantBaseValue, Enchant.GetEffectValue(EnchantFactor.ExtraDamageForAquatic));
                View.AddEnchantStatusIcon(HunterView.EnchantStatus.ExtraDamageForAquatic, insectNestLevel);
            }

            if (Enchant.IsActive(EnchantFactor.ExtraDamageForDivineBeast))
            {
                int insectNestLevel = br.GetEnchantLevel(br.defaultEnchantBaseValue, Enchant.GetEffectValue(EnchantFactor.ExtraDamageForDivineBeast));
                View.AddEnchantStatusIcon(HunterView.EnchantStatus.ExtraDamageForDivineBeast, insectNestLevel);
            }

            if (Enchant.IsActive(EnchantFactor.ExtraDamageForDragon))
            {
                int insectNestLevel = br.GetEnchantLevel(br.defaultEnchantBaseValue, Enchant.GetEffectValue(EnchantFactor.ExtraDamageForDragon));
                View.AddEnchantStatusIcon(HunterView.EnchantStatus.ExtraDamageForDragon, insectNestLevel);
            }

            if (Enchant.IsActive(EnchantFactor.ExtraDamageForGenesis))
            {
                int insectNestLevel = br.GetEnchantLevel(br.defaultEnchantBaseValue, Enchant.GetEffectValue(EnchantFactor.ExtraDamageForGenesis));
                View.AddEnchantStatusIcon(HunterView.EnchantStatus.ExtraDamageForGenesis, insectNestLevel);
            }

            #endregion

            // All active multi-buffs share a single icon.
            if (MultiBuff.IsAnyActive())
            {
                View.AddMultiBuffStatusIcon();
            }

            View.EndUpdateStatusIcons();

            // Button states are driven only by the hunter flagged IsMyOwn; other hunters skip this
            // block.
            if (Status.IsMyOwn)
            {
                // ボタン状態更新
                BattleContext context = BattleContext.Instance;

                // Auto mode counts as active only when auto is both allowed and switched on; it
                // disables manual input just as stun, confusion, charm or capture do.
                bool isAutoMode = context.IsEnableAuto && context.IsAutoMode;
                RpgUIManager.btlButton.IsAutoMode = isAutoMode;

                // 行動不能判定
                bool isDisable = Condition.Check(ConditionFactor.Stun) ||
                    Condition.Check(ConditionFactor.Confusion) ||
                    Condition.Check(ConditionFactor.Charm) ||
                    Status.IsCaptured ||
                    isAutoMode;

                //　ボタン有効/無効
                foreach (var button in RpgUIManager.ctrlButton.buttons)
                {
                    // Burst buttons are skipped here because UpdateGearBurstStatus and
                    // UpdateMonsterBurstStatus set them below.
                    if (button.buttonType == RpgIfButtonType.GearBurst || button.buttonType == RpgIfButtonType.MonsterBurst)
                    {
                        continue;
                    }
                    // Attack button 2, the skill button, also needs no SP block, no Suppression
                    // and the judgment's permission for the current first-combo count.
                    if (button.buttonType == RpgIfButtonType.Attack && button.buttonNo == 2)
                    {
                        // 技ボタン
                        bool isOkSpAttack = Status.IsSpBlock == false && !Condition.Check(ConditionFactor.Suppression) && battleMaster.Judgment.IsEnableSpAttack(Status.FirstComboCount);
                        button.isEnable = isDisable == false && isOkSpAttack;
                    }
                    else if (button.buttonType == RpgIfButtonType.Guard)
                    {
                        // シールドボタン
                        bool isOkGuard = !Condition.Check(ConditionFactor.Berserk);
                        // Berserk disables the guard button.
                        button.isEnable = isDisable == false && isOkGuard;
                    }
                    else if (button.buttonType == RpgIfButtonType.Option)
                    {
                        // Option button 2 is the pouch: stun and confusion do not block it, only
                        // auto mode, the OP block or Charm do. Any other option button is the auto
                        // toggle, blocked by isDisable or the OP block.
                        if (button.buttonNo == 2)
                        {
                            // ポーチ
                            button.isDecoration = !(isAutoMode || Condition.Check(ConditionFactor.Charm));
                            button.isEnable = (isAutoMode || Status.IsOpBlock || Condition.Check(ConditionFactor.Charm)) == false;
                        }
                        else
                        {
                            // Auto
                            button.isDecoration = isDisable == false;
                            button.isEnable = (isDisable || Status.IsOpBlock) == false;
                        }
                    }
                    else if (button.buttonType == RpgIfButtonType.Attack && button.buttonNo == 1)
                    {
                        // 通常攻撃ボタン
                        bool isOkAttack = !Condition.Check(ConditionFactor.Shackle);
                        // Shackle blocks only the normal attack button.
                        button.isEnable = isDisable == false && isOkAttack;
                    }
                    else
                    {
                        // Any other button is enabled exactly when the hunter is not disabled.
                        button.isEnable = !isDisable;
                    }
                }

                // ギアバーストのステータスを更新する
                bool isGbEnable = isDisable == false && !Condition.Check(ConditionFactor.Seal); //封印状態はギアバーストできない
                // Seal blocks gear bursts on top of isDisable, and the four gear types are
                // refreshed separately; the monster burst button is passed true, so neither the
                // disabling states nor Seal affect it here.
                UpdateGearBurstStatus(battleMaster, GearType.Weapon, isGbEnable);
                UpdateGearBurstStatus(battleMaster, GearType.Helmet, isGbEnable);
                UpdateGearBurstStatus(battleMaster, GearType.Armor, isGbEnable);
                UpdateGearBurstStatus(battleMaster, GearType.Gauntlet, isGbEnable);

                UpdateMonsterBurstStatus(battleMaster, true);
            }
        }

        public void SetCondition(BattleMaster battleMaster, Monster monster, ConditionFactor factor, long effectValue, long optionValue, float effectTime)
        {
            // A null monster falls back to the leader monster, which may itself be null; the
            // ability calls receive whichever results.
            if (monster == null) monster = battleMaster.LeaderMonster;

            // conditionVal is a percentage cut to the duration and conditionOptionVal a percentage
            // boost to the option value, each taken from abilities for the given factor; factors
            // without a case keep both at 0 and are activated unchanged.
            int conditionVal = 0;
            int conditionOptionVal = 0;

            // Each case also fires the matching ability trigger through AffectAny, so a factor
            // without a case neither scales its duration nor fires a trigger.
            switch (factor)
            {
                case ConditionFactor.Poison:
                    conditionVal = Ability.Affect(battleMaster, this, monster, 3, 5);
                    Ability.AffectAny(battleMaster, this, monster, 5);
                    break;
                case ConditionFactor.Blind:
                    conditionVal = Ability.Affect(battleMaster, this, monster, 3, 6);
                    Ability.AffectAny(battleMaster, this, monster, 6);
                    break;
                case ConditionFactor.Weak:
                    conditionVal = Ability.Affect(battleMaster, this, monster, 3, 7);
                    Ability.AffectAny(battleMaster, this, monster, 7);
                    break;
                case ConditionFactor.Seal:
                    conditionVal = Ability.Affect(battleMaster, this, monster, 3, 53);
                    Ability.AffectAny(battleMaster, this, monster, 53);
                    break;
                case ConditionFactor.Fear:
                    conditionVal = Ability.Affect(battleMaster, this, monster, 3, 8);
                    Ability.AffectAny(battleMaster, this, monster, 8);
                    break;
                case ConditionFactor.Stun:
                    conditionVal = Ability.Affect(battleMaster, this, monster, 3, 9);
                    Ability.AffectAny(battleMaster, this, monster, 9);
                    break;
                case ConditionFactor.Flames:
                    conditionVal = Ability.Affect(battleMaster, this, monster, 3, 10);
                    Ability.AffectAny(battleMaster, this, monster, 10);
                    break;
                case ConditionFactor.Freeze:
                    conditionVal = Ability.Affect(battleMaster, this, monster, 3, 11);
                    Ability.AffectAny(battleMaster, this, monster, 11);
                    break;
                case ConditionFactor.Bind:
                    conditionVal = Ability.Affect(battleMaster, this, monster, 3, 12);
                    Ability.AffectAny(battleMaster, this, monster, 12);
                    break;
                case ConditionFactor.Petrify:
                    conditionVal = Ability.Affect(battleMaster, this, monster, 3, 13);
                    Ability.AffectAny(battleMaster, this, monster, 13);
                    break;
                case ConditionFactor.Heat:
                    conditionVal = Ability.Affect(battleMaster, this, monster, 3, 14);
                    // Heat, Cold, Dark and Wind are the only factors that also read an option
                    // boost.
                    conditionOptionVal = Ability.Affect(battleMaster, this, monster, 33, 14);
                    Ability.AffectAny(battleMaster, this, monster, 14);
                    break;
                case ConditionFactor.Cold:
                    conditionVal = Ability.Affect(battleMaster, this, monster, 3, 15);
                    conditionOptionVal = Ability.Affect(battleMaster, this, monster, 33, 15);
                    Ability.AffectAny(battleMaster, this, monster, 15);
                    break;
                case ConditionFactor.Confusion:
                    conditionVal = Ability.Affect(battleMaster, this, monster, 3, 16);
                    Ability.AffectAny(battleMaster, this, monster, 16);
                    break;
                case ConditionFactor.Shock:
                    conditionVal = Ability.Affect(battleMaster, this, monster, 3, 17);
                    Ability.AffectAny(battleMaster, this, monster, 17);
                    break;
                case ConditionFactor.Sleep:
                    conditionVal = Ability.Affect(battleMaster, this, monster, 3, 31);
                    Ability.AffectAny(battleMaster, this, monster, 31);
                    break;
                case ConditionFactor.Quake:
                    conditionVal = Ability.Affect(battleMaster, this, monster, 3, 63);
                    Ability.AffectAny(battleMaster, this, monster, 63);
                    break;
                case ConditionFactor.Berserk:
                    conditionVal = Ability.Affect(battleMaster, this, monster, 3, 123);
                    Ability.AffectAny(battleMaster, this, monster, 123);
                    break;
                case ConditionFactor.Zombie:
                    conditionVal = Ability.Affect(battleMaster, this, monster, 3, 125);
                    Ability.AffectAny(battleMaster, this, monster, 125);
                    break;
                case ConditionFactor.Suppression:
                    conditionVal = Ability.Affect(battleMaster, this, monster, 3, 135);
                    Ability.AffectAny(battleMaster, this, monster, 135);
                    break;
                case ConditionFactor.Sick:
                    conditionVal = Ability.Affect(battleMaster, this, monster, 3, 137);
                    Ability.AffectAny(battleMaster, this, monster, 137);
                    break;
                case ConditionFactor.Curse:
                    conditionVal = Ability.Affect(battleMaster, this, monster, 3, 146);
                    Ability.AffectAny(battleMaster, this, monster, 146);
                    break;
                case ConditionFactor.Suffocation:
                    conditionVal = Ability.Affect(battleMaster, this, monster, 3, 148);
                    Ability.AffectAny(battleMaster, this, monster, 148);
                    break;
                case ConditionFactor.Absorb:
                    conditionVal = Ability.Affect(battleMaster, this, monster, 3, 150);
                    Ability.AffectAny(battleMaster, this, monster, 150);
                    break;
                case ConditionFactor.Slush:
                    conditionVal = Ability.Affect(battleMaster, this, monster, 3, 157);
                    Ability.AffectAny(battleMaster, this, monster, 157);
                    break;
                case ConditionFactor.Panic:
                    conditionVal = Ability.Affect(battleMaster, this, monster, 3, 161);
                    Ability.AffectAny(battleMaster, this, monster, 161);
                    break;
                case ConditionFactor.LifeSpan:
                    conditionVal = Ability.Affect(battleMaster, this, monster, 3, 167);
                    Ability.AffectAny(battleMaster, this, monster, 167);
                    break;
                case ConditionFactor.Dark:
                    conditionVal = Ability.Affect(battleMaster, this, monster, 3, 159);
                    conditionOptionVal = Ability.Affect(battleMaster, this, monster, 33, 159);
                    Ability.AffectAny(battleMaster, this, monster, 159);
                    break;
                case ConditionFactor.Rot:
                    conditionVal = Ability.Affect(battleMaster, this, monster, 3, 163);
                    Ability.AffectAny(battleMaster, this, monster, 163);
                    break;
                case ConditionFactor.Fever:
                    conditionVal = Ability.Affect(battleMaster, this, monster, 3, 165);
                    Ability.AffectAny(battleMaster, this, monster, 165);
                    break;
                case ConditionFactor.Contrariness:
                    conditionVal = Ability.Affect(battleMaster, this, monster, 3, 170);
                    Ability.AffectAny(battleMaster, this, monster, 170);
                    break;
                case ConditionFactor.Bleed:
                    conditionVal = Ability.Affect(battleMaster, this, monster, 3, 172);
                    Ability.AffectAny(battleMaster, this, monster, 172);
                    break;
                case ConditionFactor.Wind:
                    conditionVal = Ability.Affect(battleMaster, this, monster, 3, 185);
                    conditionOptionVal = Ability.Affect(battleMaster, this, monster, 33, 185);
                    Ability.AffectAny(battleMaster, this, monster, 185);
                    break;
                case ConditionFactor.Bubble:
                    conditionVal = Ability.Affect(battleMaster, this, monster, 3, 186);
                    Ability.AffectAny(battleMaster, this, monster, 186);
                    break;
                case ConditionFactor.Glare:
                    conditionVal = Ability.Affect(battleMaster, this, monster, 3, 188);
                    Ability.AffectAny(battleMaster, this, monster, 188);
                    break;
                case ConditionFactor.Charm:
                    conditionVal = Ability.Affect(battleMaster, this, monster, 3, 190);
                    Ability.AffectAny(battleMaster, this, monster, 190);
                    break;
                case ConditionFactor.Slip:
                    conditionVal = Ability.Affect(battleMaster, this, monster, 3, 214);
                    Ability.AffectAny(battleMaster, this, monster, 214);
                    break;
                case ConditionFactor.Shackle:
                    conditionVal = Ability.Affect(battleMaster, this, monster, 3, 216);
                    Ability.AffectAny(battleMaster, this, monster, 216);
                    break;
                case ConditionFactor.Bladespill:
                    conditionVal = Ability.Affect(battleMaster, this, monster, 3, 225);
                    Ability.AffectAny(battleMaster, this, monster, 225);
                    break;
                case ConditionFactor.Light:
                    conditionVal = Ability.Affect(battleMaster, this, monster, 3, 224);
                    Ability.AffectAny(battleMaster, this, monster, 224);
                    break;
            }

            // 発動時間の計算
            effectTime *= (100 - conditionVal) * 0.01f;
            // Worked numbers: an effectTime of 10 with conditionVal 30 becomes 10*0.7 = 7 seconds,
            // and conditionVal 100 gives 0. optionValue 200 with a boost of 50 becomes 200*150/100
            // = 300, using integer division on the long value.
            optionValue = (optionValue * (100 + conditionOptionVal)) / 100;

            // 状態異常補正有効化
            Condition.Activate(factor, effectValue, optionValue, effectTime);
            //チュートリアルイベント発行「ハンターに状態異常が付与されたタイミング」
            TutorialEventHandler.Trigger(TutorialEventTrigger.AffectHunterCondition);
        }

        public void SetConditionFlag(BattleMaster battleMaster, Monster monster, ConditionFlagFactor factor, long effectValue, long optionValue)
        {
            // Flags bypass the ability scaling that SetCondition applies; the two values go
            // straight to ConditionFlag.Activate.
            ConditionFlag.Activate(factor, effectValue, optionValue);
        }

        public void ApplyDamage(BattleMaster battleMaster, Battler affecter, long life, long damage, DamageType damageType)
        {
            // With either the debug or the tutorial no-damage flag set nothing changes: life,
            // counters, triggers and the damage display are all skipped.
            if (RpgDebugFlag.GetFlag(RpgDebugFlagType.NoDamage) || TutorialFlag.GetFlag(TutorialFlagType.NoDamage))
            {
                return;
            }

            // ライフ更新
            Status.Life = life;

            // ライフ回復の場合
            if (damageType == DamageType.Heal)
            {
                // ライフ回復量累積
                Hunter healer = affecter as Hunter;
                // life is the new absolute life, while damage is the amount shown and, for heals,
                // credited to the healer's TotalRecover when the affecter is a Hunter; heals from
                // other battlers or a null affecter are not credited.
                if (healer != null)
                {
                    healer.Status.TotalRecover += damage;
                }
            }
            else
            {
                // 撃破した場合
                if (Status.Life <= 0 && Status.PrevLife > 0)
                {
                    // 遺物能力終了
                    battleMaster.HunterRelicsEffectActive(Id, false);

                    // 死亡数をカウント
                    Status.DeadCount++;
                }

                // A kill is counted only on the step from positive PrevLife to zero or below,
                // which turns off relic effects and increments DeadCount once. Every non-heal hit,
                // fatal or not, then fires two ability triggers when a leader monster exists.
                Monster monster = battleMaster.LeaderMonster;
                if (monster != null)
                {
                    Ability.AffectAny(battleMaster, this, monster, 108);

                    Ability.AffectAny(battleMaster, this, monster, 38);
                }
            }

            // Heals fire their own ability trigger, again only when a leader monster is present.
            if (damageType == DamageType.Heal)
            {
                Monster monster = battleMaster.LeaderMonster;
                if (monster != null)
                {
                    Ability.AffectAny(battleMaster, this, monster, 206);
                }
            }

            // ダメージ表示
            View.DispDamage(damageType, damage);
        }

        public bool CheckAlive(BattleMaster battleMaster)
        {
            // A captured hunter counts as alive even with no life. A dead one is moved to OnDead
            // unless already in OnDead or OnJoy, so repeated calls do not restart the state, and
            // false is returned in both cases.
            if (!Status.IsAlive && !Status.IsCaptured)
            {
                if (!NowState.Equals("OnJoy") && !NowState.Equals("OnDead"))
                {
                    // 死亡ステータスにする
                    SetState(battleMaster, "OnDead");
                }

                return false;
            }

            return true;
        }

        public void ApplyConditionDamage(BattleMaster battleMaster, Monster monster, int damage, int rate)
        {
            // Walks every ConditionFactor value and, for each active one whose behaviour
            // implements IDamagableCondition, forwards the damage and rate; active conditions
            // without that interface ignore the hit.
            foreach (ConditionFactor factor in Enum.GetValues(typeof(ConditionFactor)))
            {
                if (Condition.Check(factor))
                {
                    IDamagableCondition condition = Condition.GetBehaviour(factor) as IDamagableCondition;
                    if (condition != null)
                    {
                        condition.ApplyDamage(battleMaster, monster, damage, rate);
                    }
                }
            }
        }

        public void ApplyDamageShieldDamage(BattleMaster battleMaster, long damage)
        {
            // Sends 0 and the damage through the long-valued message to the damage shield flag,
            // with this hunter as the target.
            ConditionFlag.SendMessage4LongValue(ConditionFlagFactor.DamageShield, battleMaster, this, 0L, damage);
        }

        public void ShowDamageShield(bool isShow)
        {
            // Show and hide are sent as message codes 1 and 2, without a BattleMaster.
            ConditionFlag.SendMessage(ConditionFlagFactor.DamageShield, null, this, isShow ? 1 : 2);
        }

        public void ApplyConditionShieldDamage(BattleMaster battleMaster, long damage)
        {
            // Same as ApplyDamageShieldDamage but routed to the all-conditions shield flag.
            ConditionFlag.SendMessage4LongValue(ConditionFlagFactor.ConditionAllShield, battleMaster, this, 0L, damage);
        }

        public void ShowConditionShield(bool isShow)
        {
            ConditionFlag.SendMessage(ConditionFlagFactor.ConditionAllShield, null, this, isShow ? 1 : 2);
        }

        public override void InitBattle(BattleMaster battleMaster)
        {
            // Only raises onInitBattle; no hunter state is touched.
            if (onInitBattle != null)
            {
                onInitBattle(battleMaster, this);
            }
        }

        public override void PrepareBattle(BattleMaster battleMaster)
        {
            // 能力状態
            Monster monster = battleMaster.LeaderMonster;

            // An ability can grant an opening heal scaled from MaxLife; a zero result skips it.
            // The value is converted with GetMaxLifeWithRate and passed to JudgeHunterHeal with no
            // healer.
            long val = Ability.Affect(battleMaster, this, monster, 10, 40, Status.MaxLife);
            if (val != 0)
            {
                // ライフ回復
                int rate = (int)Status.GetMaxLifeWithRate(val, 100);
                battleMaster.JudgeHunterHeal(null, this, rate);
            }

            // 登場時エフェクト生成
            CreateEffect(battleMaster, HunterBaseData.Instance.GetEffectPack("HN_ENCOUNTER"));

            // モンスターが存在する場合は情報表示
            if (battleMaster.MonsterList.Length > 0)
            {
                // The info panel is shown only when at least one monster is present.
                View.ShowInfo(true);
            }

            // 初期ライフゲージ反映
            View.StartLife = Status.GetLifeRate() * 0.01f;

            // ステージ１のステート
            if (battleMaster.Judgment.NowStage == 1)
            {
                // ハンター情報
                HunterProfile profile = Status.Profile;
                // Stage-one-only setup: the condition shield count is set from an ability, the
                // set-completion effect plays and the profile comment is shown, so later stages
                // skip all three.
                Status.ConditionShieldCount = Ability.Affect(battleMaster, this, monster, 36, 56);

                //
                // 装備セットコンプエフェクト
                //
                SimJsonGearBaseData bodyGear = null;
                // The loop walks every gear type. isAwake stays true only if every piece exists
                // and is awakened, and bodyGear ends non-null only if every type has base data
                // sharing one monsterId; a missing piece or a different monsterId stops the loop
                // with bodyGear null.
                bool isAwake = true;
                foreach (GearType type in Enum.GetValues(typeof(GearType)))
                {
                    // 装備改覚醒状態
                    SimJsonGearData srcGearData = profile.GetGearData(type);
                    if (srcGearData == null || !srcGearData.awake)
                    {
                        isAwake = false;
                    }

                    // 装備種類
                    SimJsonGearBaseData baseGear = bodyGear;
                    bodyGear = profile.GetGearBaseData(type);
                    if (bodyGear == null)
                    {
                        break;
                    }
                    else if (baseGear != null && baseGear.monsterId != bodyGear.monsterId)
                    {
                        bodyGear = null;
                        break;
                    }
                }
                if (bodyGear != null)
                {
                    // レア度3以上のみ
                    int index = bodyGear.rarity - 3;
                    // Rarity 3 maps to the first table entry, 4 to the second and 5 or more to the
                    // third through the clamp; rarity below 3 plays nothing. Rarity 7, for
                    // instance, gives 4, clamped to 2.
                    if (index >= 0)
                    {
                        // 装備改覚醒状態
                        string[] indexTbl = gearSetCompEffectTable[(isAwake ? 1 : 0)];
                        index = Mathf.Clamp(index, 0, indexTbl.Length - 1);
                        CreateEffect(battleMaster, HunterBaseData.Instance.GetEffectPack(indexTbl[index]));
                    }
                }

                //
                // ハンターのコメント
                //
                if (!string.IsNullOrEmpty(profile.comment))
                {
                    // A null or empty comment shows no balloon.
                    View.BalloonMsg(profile.comment, 1);
                }
            }

            if (battleMaster.LeaderMonster != null)
            {
                List<HunterAbilityGroup> abilities = new List<HunterAbilityGroup>();
                // The available abilities are drained from the enumerator into a list so the view
                // receives an array together with the quest gear bonus flag.
                IEnumerator<HunterAbilityGroup> it = Ability.GetAvailableAbilities(battleMaster, this, battleMaster.LeaderMonster);
                while (it.MoveNext())
                {
                    abilities.Add(it.Current);
                }
                View.DispInfo(GetQuestGearBonusFlag(battleMaster), abilities.ToArray());
            }

            // 登録完了
            if (onPrepareBattle != null)
            {
                onPrepareBattle(this);

                // 無限ループにしないため
                onPrepareBattle = null;
            }
        }

        private int GetQuestGearBonusFlag(BattleMaster battleMaster)
        {
            // AI-controlled profiles get 0; for others the first entry matching both the current
            // stage round and the profile's user id wins, and 0 is returned when none matches.
            if (Status.Profile.type == ActivityType.AI)
            {
                return 0;
            }

            foreach (var data in battleMaster.Judgment.BattleData.questGearBonus)
            {
                if (data.round == battleMaster.Judgment.NowStage && data.userId == Status.Profile.userId)
                {
                    return data.questGearBonusFlag;
                }
            }

            return 0;
        }

        public override void StartBattle(BattleMaster battleMaster)
        {
            // バトル開始直前に呼び出され
            if (onStartBattle != null)
            {
                onStartBattle(battleMaster, this);
            }

            // 行動受付開始に
            Status.NowActionPolicy |= HunterStatus.ActionPolicy.StartAction;

            // ハンターのアクティビティ切り替え
            SetActivity(battleMaster, "ControlAction");

            // If the view has a TweenPosition it is reset to a linear, undelayed, local-space
            // tween; MoveRound sets world space when it starts a move.
            TweenPosition tp = View.GetComponent<TweenPosition>();
            if (tp != null)
            {
                tp.method = UITweener.Method.Linear;
                tp.delay = 0;
                tp.worldSpace = false;
            }

            // 能力開放：バトル開始時
            Monster monster = battleMaster.LeaderMonster;
            // The battle-start ability triggers run after the activity switches to ControlAction.
            Ability.AffectAny(battleMaster, this, monster, 40);

            // 能力開放
            Ability.AffectAny(battleMaster, this, monster, 105);
        }

        public override void EndBattle(BattleMaster battleMaster, bool isFinished)
        {
            // バトル終了直前に呼び出され
            if (onEndBattle != null)
            {
                onEndBattle(battleMaster, this);
            }

            // 生存時にのみ設定リセット
            if (Status.IsAlive)
            {
                // Only a living hunter has its conditions, flags, buffs and enchants cleared, with
                // isFinished passed as the force flag for the condition flags; a dead hunter keeps
                // them. The condition shield flag is then activated with zero values.
                ImmediateResetCondition(battleMaster, isFinished);
                ConditionFlag.Activate(ConditionFlagFactor.ConditionShield, 0L, 0L);
            }

            // 各状態の終端
            SendMessage("ResetAction", new object[] { battleMaster, this });

            // 合体ギアバースト中止
            var context = BattleContext.Instance;
            // Every gear type gets an abort message carrying the invoker recorded in
            // BattleContext, whether or not a combined burst is active for that type.
            foreach (GearType gearType in Enum.GetValues(typeof(GearType)))
            {
                var inf = context.GetCombineInfo(gearType);
                SendMessage("OnAbortCombineGearBurst", new object[] { battleMaster, this, gearType, inf.invokerId });
            }

            // 各エフェクト消去
            View.gameObject.SendMessage("OnEndBattle", null, SendMessageOptions.DontRequireReceiver);
        }

        public float MoveRound(BattleMaster battleMaster, Vector3 sPos, Vector3 ePos, float delay, System.Action action = null)
        {
            // 移動ステートへ
            SetState(battleMaster, "OnMove");

            // 座標設定
            GameObject target = View.gameObject;
            target.transform.position = sPos;

            // 移動情報
            const float speed = 420f / 100;
            // Constant speed of 420/100 = 4.2 world units per second: a distance of 8.4 takes 2
            // seconds, and equal start and end points give a zero duration.
            float dur = Vector3.Distance(sPos, ePos) / speed;

            // 移動開始
            TweenPosition tp = UITweener.Begin<TweenPosition>(target, dur);
            tp.from = sPos;
            tp.to = ePos;
            tp.method = UITweener.Method.Linear;
            // The returned time is travel plus delay, so 2 seconds with a 0.5 delay returns 2.5,
            // which callers can use to wait for arrival.
            tp.delay = delay;
            tp.worldSpace = true;
            // On finish the hunter returns to OnIdle before the optional callback runs.
            tp.SetOnFinished(new EventDelegate.Callback(() =>
            {
                // 待機ステートへ
                SetState(battleMaster, "OnIdle");

                // 終了イベント
                if (action != null)
                {
                    action();
                }
            }));

            // かかる時間を返す
            return dur + delay;
        }

        public void MoveStop(Vector3 toPos)
        {
            TweenPosition tp = View.GetComponent<TweenPosition>();
            if (tp != null)
            {
                // Stops the movement tween and snaps to toPos in local coordinates, while
                // MoveRound moves in world coordinates.
                tp.enabled = false;
            }

            View.CachedTrans.localPosition = toPos;
        }

        public void DeactiveRestrictCondition(BattleMaster battleMaster)
        {
            foreach (var spec in ConditionBaseData.Instance.hunterSpecs)
            {
                // Clears exactly the conditions that IsRestrictCondition checks.
                if (spec.isRestrict)
                {
                    Condition.Deactivate(spec.id);
                }
            }
        }

        public void ResetCondition(bool isForce = false)
        {
            // Clears conditions, flags, buffs, multi-buffs, enchants and the view's status;
            // isForce reaches only the condition flags.
            Condition.DeactivateAll();
            ConditionFlag.DeactivateAll(isForce);
            BuffStatus.ResetAll();
            MultiBuff.ClearAll();
            Enchant.ResetAll();
            View.ClearStatus();
        }

        public void ImmediateResetCondition(BattleMaster battleMaster, bool isForce = false)
        {
            ResetCondition(isForce);

            // Ticks each set once right after clearing so the reset takes effect before the next
            // Update, in a different order from Update (conditions and flags first).
            Condition.Update(battleMaster, this);
            ConditionFlag.Update(battleMaster, this);
            BuffStatus.Update(battleMaster, this);
            MultiBuff.Update(battleMaster, this);
            Enchant.Update(battleMaster, this);
        }

        public void Rebirth()
        {
            // Restores the status at 100 percent life, resets abilities and deactivates conditions
            // with the default aspect; unlike Resurrection it grants no invincibility and does not
            // restart relic effects.
            Status.Rebirth(100);
            Ability.Reset();
            Condition.DeactivateAspectAll();
        }

        public void Resurrection(BattleMaster battleMaster, Hunter hunter, float affectTime, int lifeRate)
        {
            Status.Rebirth(lifeRate);
            Ability.Reset();
            Condition.DeactivateAspectAll();
            
            // InvincibleTime is an absolute deadline, so affectTime 3 at Time.time 40 stores 43;
            // Update issues HunterResurrectionFinished once it passes, and the Invincible
            // condition below runs for the same 3 seconds.
            Status.InvincibleTime = Time.time + affectTime;

            // 再生開始しているならば、再生終了処理を行う
            if (battleMaster.IsRebirthSequence && hunter.Status.IsMyOwn)
            {
                // The rebirth sequence is stopped only when the hunter passed in is the local
                // player's own; the check reads the argument, not this hunter.
                battleMaster.StopRebirthSeq();
            }

            // 復活無敵状態を有効化
            Condition.Activate(ConditionFactor.Invincible, 0, 0, affectTime);

            // 遺物能力開始
            battleMaster.HunterRelicsEffectActive(this.Id, true);
        }

        public void Death(BattleMaster battleMaster, Hunter hunter)
        {
            // Whether life is zeroed depends on the hunter argument being responsible, not this
            // hunter; DeadCount rises only if PrevLife was still positive, so a hunter already at
            // zero is not counted twice.
            if (hunter.Status.IsResponsible)
            {
                Status.Life = 0;

                // 撃破した場合
                if (Status.Life <= 0 && Status.PrevLife > 0)
                {
                    // 死亡カウント
                    Status.DeadCount++;
                }
            }
        }

        /// <summary>
        /// Switches straight to the OnAttack state with the attack index, without the command queue
        /// used by SetAttackAction.
        /// </summary>
        public void ExecAttackAction(BattleMaster battleMaster, Tuple<int, int> biAttackIndex)
        {
            // 攻撃ステートへ
            SetState(battleMaster, "OnAttack", biAttackIndex);
        }

        public void ChangeMotion(BattleMaster battleMaster, string animName, float speed, WrapMode wrapMode = WrapMode.ClampForever)
        {
            View.ChangeMotion(animName, speed, wrapMode);
            // After the motion starts, the profile's effect trigger for that animation name, if
            // any, schedules effects, flying effects and sounds as motion events; a profile
            // without an effect trigger plays the motion alone.
            if (Status.Profile.effectTrigger != null)
            {
                EntryMotionEvent(battleMaster, Status.Profile.effectTrigger.GetTrigger(animName));
            }
        }

        public void ChangeMotionCrossFade(BattleMaster battleMaster, string animName, float speed, float fadeTime = 0.3f, WrapMode wrapMode = WrapMode.ClampForever)
        {
            View.ChangeMotionCrossFade(animName, speed, fadeTime, wrapMode);
            // Same trigger registration as ChangeMotion; fadeTime defaults to 0.3 seconds.
            if (Status.Profile.effectTrigger != null)
            {
                EntryMotionEvent(battleMaster, Status.Profile.effectTrigger.GetTrigger(animName));
            }
        }

        public void CreateEffect(BattleMaster battleMaster, EffectPack pack, Action<BattleEffectNode[]> effectAction = null, Action<BattleFlyNode[]> flyAction = null)
        {
            // The instance and static overloads all funnel into the static
            // CreateEffectWithCancelKey, here with a null cancel key.
            Hunter.CreateEffect(battleMaster, this, pack, effectAction, flyAction);
        }

        public static void CreateEffect(BattleMaster battleMaster, Hunter hunter, EffectPack pack, Action<BattleEffectNode[]> effectAction = null, Action<BattleFlyNode[]> flyAction = null)
        {
            Hunter.CreateEffectWithCancelKey(battleMaster, hunter, pack, null, effectAction, flyAction);
        }

        public void CreateEffectWithCancelKey(BattleMaster battleMaster, EffectPack pack, string cancelKey, Action<BattleEffectNode[]> effectAction = null, Action<BattleFlyNode[]> flyAction = null)
        {
            Hunter.CreateEffectWithCancelKey(battleMaster, this, pack, cancelKey, effectAction, flyAction);
        }

        public static void CreateEffectWithCancelKey(BattleMaster battleMaster, Hunter hunter, EffectPack pack, string cancelKey, Action<BattleEffectNode[]> effectAction = null, Action<BattleFlyNode[]> flyAction = null)
        {
            // A null pack, or null effect or fly lists, produce nothing, and ids with no spec in
            // the base data are skipped. Effects and flies start through the BattleMaster's
            // effector at their own start times, unlike CreateBindEffect, which defers them to
            // motion events.
            if (pack != null)
            {
                if (pack.effects != null)
                {
                    foreach (int i in pack.effects)
                    {
                        EffectSpec spec = EffectBaseData.Instance.GetEffectSpec(BattlerType.Hunter, i);
                        if (spec != null)
                        {
                            battleMaster.Effector.CreateEffectAtStartTimeWithCancelKey(battleMaster, hunter, spec, cancelKey, effectAction);
                        }
                    }
                }
                if (pack.flies != null)
                {
                    foreach (int i in pack.flies)
                    {
                        FlySpec spec = FlyBaseData.Instance.GetFlySpec(BattlerType.Hunter, i);
                        if (spec != null)
                        {
                            battleMaster.Effector.CreateFlyAtStartTimeWithCancelKey(battleMaster, hunter, spec, cancelKey, flyAction);
                        }
                    }
                }
            }
        }

        public void CreateBindEffect(BattleMaster battleMaster, EffectPack pack, Action<BattleEffectNode[]> modifyAction = null)
        {
            Hunter.CreateBindEffect(battleMaster, this, pack, modifyAction);
        }

        public static void CreateBindEffect(BattleMaster battleMaster, Hunter hunter, EffectPack pack, Action<BattleEffectNode[]> modifyAction = null)
        {
            if (pack != null)
            {
                if (pack.effects != null)
                {
                    foreach (int i in pack.effects)
                    {
                        EffectSpec spec = EffectBaseData.Instance.GetEffectSpec(BattlerType.Hunter, i);
                        if (spec != null)
                        {
                            // モーションイベント追加
                            hunter.View.AddMotionEvent(spec.startTime, () =>
                            {
                                // Created when the motion event fires, not at call time. The
                                // modify callback then sees the nodes, and nodes whose spec asks
                                // to purge on motion change are registered with
                                // AddPurgeEffectOnChangeMotion for the view.
                                BattleEffectNode[] nodes = battleMaster.Effector.CreateEffect(battleMaster, hunter, spec, true);
                                if (modifyAction != null)
                                {
                                    modifyAction(nodes);
                                }

                                // モーションチェンジ時削除が指定されている場合
                                if (hunter != null && spec.onPurge == EffectSpec.OnPurge.MotionChange)
                                {
                                    hunter.AddPurgeEffectOnChangeMotion(hunter.View, nodes);
                                }
                            });
                        }
                    }
                }
                if (pack.flies != null)
                {
                    foreach (int i in pack.flies)
                    {
                        FlySpec spec = FlyBaseData.Instance.GetFlySpec(BattlerType.Hunter, i);
                        if (spec != null)
                        {
                            // モーションイベント追加
                            hunter.View.AddMotionEvent(spec.start_time, () =>
                            {
                                // Flying effects are created at their start_time motion event and
                                // get no purge registration or modify callback.
                                battleMaster.Effector.CreateFly(battleMaster, hunter, spec);
                            });
                        }
                    }
                }
            }
        }

        private bool CheckEnableAction(Tuple<int, int> biAttackIndex)
        {
            return true;
        }

        private int FilterPowerWeakCondition(int val)
        {
            // 弱体化補正 + 破滅の呪い
            long iVal = Condition.GetEffectValue(ConditionFactor.Weak) + Condition.GetEffectValue(ConditionFactor.Sick);
            // Weak and Sick effect values are summed into one percentage cut: 20 and 30 give
            // 1000*50/100 = 500, and a sum of 100 or more yields 0. With neither active the value
            // is returned unchanged.
            if (iVal != 0)
            {
                val = val * Mathf.Max(0, 100 - (int)iVal) / 100;
            }

            return val;
        }

        private int FilterAttributePowerWeakCondition(int val)
        {
            // 状態異常：光心
            long iVal = Condition.GetEffectValue(ConditionFactor.Light);
            // Only the Light condition applies here; an effect of 40 turns 500 into 300.
            if (iVal != 0)
            {
                val = val * Mathf.Max(0, 100 - (int)iVal) / 100;
            }

            return val;
        }

        private int FilterDefenceWeakCondition(int val)
        {
            // 弱体化補正
            long iVal = Condition.GetEffectValue(
                ConditionFactor.Weak) + Condition.GetEffectValue(ConditionFactor.Sick) +
                Condition.GetEffectValue(ConditionFactor.Bubble) +
                Condition.GetEffectValue(ConditionFactor.Charm);
            // Sums four effects (Weak, Sick, Bubble, Charm) into one cut; Critical also passes
            // through this filter.
            if (iVal != 0)
            {
                val = val * Mathf.Max(0, 100 - (int)iVal) / 100;
            }

            return val;
        }

        private int FilterPowerAbility(BattleMaster battleMaster, Monster monster, int val)
        {
            // Applies eight ability pairs in sequence; each step multiplies by 100 plus the raise
            // value minus the lower value, floored at 0, so steps compound and truncate. Every
            // lookup gets the original val, not the running result. For example 1000 with +20 then
            // -10 gives 1200 and then 1080.
            int outVal = val;

            // HN_QUE01_003_TYPE01	ハンターが攻撃を与えるとき、攻撃倍率が変化する
            outVal = outVal * Mathf.Max(0, 100 + Ability.Affect(battleMaster, this, monster, 5, 39, val) - Ability.Affect(battleMaster, this, monster, 57, 39, val)) / 100;

            // HN_QUE01_003_TYPE05	ハンターが攻撃を与えるとき、攻撃性能が変化する
            outVal = outVal * Mathf.Max(0, 100 + Ability.Affect(battleMaster, this, monster, 5, 106, val) - Ability.Affect(battleMaster, this, monster, 57, 106, val)) / 100;

            // HN_QUE01_003_TYPE07	ハンターが攻撃を与えるとき、攻撃性能が変化する
            outVal = outVal * Mathf.Max(0, 100 + Ability.Affect(battleMaster, this, monster, 5, 205, val) - Ability.Affect(battleMaster, this, monster, 57, 205, val)) / 100;

            // HN_QUE01_003_TYPE02	ハンターが攻撃を与えるとき、攻撃倍率が変化する
            outVal = outVal * Mathf.Max(0, 100 + Ability.Affect(battleMaster, this, monster, 5, 41, val) - Ability.Affect(battleMaster, this, monster, 57, 41, val)) / 100;

            // HN_QUE01_003_TYPE06 ハンターが攻撃を与えるとき、攻撃性能が変化する
            outVal = outVal * Mathf.Max(0, 100 + Ability.Affect(battleMaster, this, monster, 5, 107, val) - Ability.Affect(battleMaster, this, monster, 57, 107, val)) / 100;

            // HN_QUE01_003_TYPE04 ハンターが攻撃を与えるとき、攻撃性能が変化する
            outVal = outVal * Mathf.Max(0, 100 + Ability.Affect(battleMaster, this, monster, 5, 43, val) - Ability.Affect(battleMaster, this, monster, 57, 43, val)) / 100;

            // HN_QUE01_003_TYPE03	ハンターが攻撃を与えるとき、攻撃倍率が変化する
            outVal = outVal * Mathf.Max(0, 100 + Ability.Affect(battleMaster, this, monster, 5, 44, val) - Ability.Affect(battleMaster, this, monster, 57, 44, val)) / 100;

            // HN_QUE01_003_TYPE08 ハンターが攻撃を与えるとき、攻撃性能が変化する
            outVal = outVal * Mathf.Max(0, 100 + Ability.Affect(battleMaster, this, monster, 5, 228, val) - Ability.Affect(battleMaster, this, monster, 57, 228, val)) / 100;

            // The result is the compounded value; a zero input stays zero whatever the abilities
            // return.
            return outVal;
        }

        private int FilterAttrPowerAbility(BattleMaster battleMaster, Monster monster, int upAffectId, int downAffectId, int val)
        {
            // Twelve compounding steps, each combining a shared elemental value with this
            // element's raise and lower values, then one step per active Poison, Blind, Weak,
            // Fear, Stun, Flames, Freeze, Bind, Petrify, Confusion or Shock condition and a final
            // step. A step netting +15 on 400 gives 460; a step netting -100 or lower zeroes the
            // rest of the chain.
            int outVal = val;

            // HN_QUE01_003_VARI01	属性攻撃力変化
            outVal = outVal * Mathf.Max(0, 100 + Ability.Affect(battleMaster, this, monster, 11, 106, val) + Ability.Affect(battleMaster, this, monster, upAffectId, 106, val) - Ability.Affect(battleMaster, this, monster, downAffectId, 106, val)) / 100;

            // HN_QUE01_003_VARI03	属性攻撃力変化
            outVal = outVal * Mathf.Max(0, 100 + Ability.Affect(battleMaster, this, monster, 11, 205, val) + Ability.Affect(battleMaster, this, monster, upAffectId, 205, val) - Ability.Affect(battleMaster, this, monster, downAffectId, 205, val)) / 100;

            // HN_QUE01_003_VARI07	属性攻撃力変化
            outVal = outVal * Mathf.Max(0, 100 + Ability.Affect(battleMaster, this, monster, 11, 39, val) + Ability.Affect(battleMaster, this, monster, upAffectId, 39, val) - Ability.Affect(battleMaster, this, monster, downAffectId, 39, val)) / 100;

            // HN_QUE01_003_VARI02	属性攻撃力変化
            outVal = outVal * Mathf.Max(0, 100 + Ability.Affect(battleMaster, this, monster, 11, 41, val) + Ability.Affect(battleMaster, this, monster, upAffectId, 41, val) - Ability.Affect(battleMaster, this, monster, downAffectId, 41, val)) / 100;

            // HN_QUE01_003_VARI04	属性攻撃力変化
            outVal = outVal * Mathf.Max(0, 100 + Ability.Affect(battleMaster, this, monster, 11, 107, val) + Ability.Affect(battleMaster, this, monster, upAffectId, 107, val) - Ability.Affect(battleMaster, this, monster, downAffectId, 107, val)) / 100;

            // HN_QUE01_003_VARI08	属性攻撃力変化
            outVal = outVal * Mathf.Max(0, 100 + Ability.Affect(battleMaster, this, monster, 11, 43, val) + Ability.Affect(battleMaster, this, monster, upAffectId, 43, val) - Ability.Affect(battleMaster, this, monster, downAffectId, 43, val)) / 100;

            // HN_QUE01_003_VARI06	属性攻撃力変化
            outVal = outVal * Mathf.Max(0, 100 + Ability.Affect(battleMaster, this, monster, 11, 44, val) + Ability.Affect(battleMaster, this, monster, upAffectId, 44, val) - Ability.Affect(battleMaster, this, monster, downAffectId, 44, val)) / 100;

            // HN_QUE01_003_VARI10	属性攻撃力変化
            outVal = outVal * Mathf.Max(0, 100 + Ability.Affect(battleMaster, this, monster, 11, 192, val) + Ability.Affect(battleMaster, this, monster, upAffectId, 192, val) - Ability.Affect(battleMaster, this, monster, downAffectId, 192, val)) / 100;

            // HN_QUE01_003_VARI13	属性攻撃力変化
            outVal = outVal * Mathf.Max(0, 100 + Ability.Affect(battleMaster, this, monster, 11, 193, val) + Ability.Affect(battleMaster, this, monster, upAffectId, 193, val) - Ability.Affect(battleMaster, this, monster, downAffectId, 193, val)) / 100;

            // HN_QUE01_003_VARI12	属性攻撃力変化
            outVal = outVal * Mathf.Max(0, 100 + Ability.Affect(battleMaster, this, monster, 11, 194, val) + Ability.Affect(battleMaster, this, monster, upAffectId, 194, val) - Ability.Affect(battleMaster, this, monster, downAffectId, 194, val)) / 100;

            // HN_QUE01_003_VARI11	属性攻撃力変化
            outVal = outVal * Mathf.Max(0, 100 + Ability.Affect(battleMaster, this, monster, 11, 195, val) + Ability.Affect(battleMaster, this, monster, upAffectId, 195, val) - Ability.Affect(battleMaster, this, monster, downAffectId, 195, val)) / 100;

            // HN_QUE01_003_VARI14	属性攻撃力変化
            outVal = outVal * Mathf.Max(0, 100 + Ability.Affect(battleMaster, this, monster, 11, 196, val) + Ability.Affect(battleMaster, this, monster, upAffectId, 196, val) - Ability.Affect(battleMaster, this, monster, downAffectId, 196, val)) / 100;

            // 状態異常による属性攻撃力UP
            if (Condition.Check(ConditionFactor.Poison))
            {
                // Condition-driven steps add only the shared ability value; they have no raise and
                // lower pair.
                outVal = outVal * Mathf.Max(0, 100 + Ability.Affect(battleMaster, this, monster, 11, 109, val)) / 100;
            }
            if (Condition.Check(ConditionFactor.Blind))
            {
                outVal = outVal * Mathf.Max(0, 100 + Ability.Affect(battleMaster, this, monster, 11, 110, val)) / 100;
            }
            if (Condition.Check(ConditionFactor.Weak))
            {
                outVal = outVal * Mathf.Max(0, 100 + Ability.Affect(battleMaster, this, monster, 11, 111, val)) / 100;
            }
            if (Condition.Check(ConditionFactor.Fear))
            {
                outVal = outVal * Mathf.Max(0, 100 + Ability.Affect(battleMaster, this, monster, 11, 112, val)) / 100;
            }
            if (Condition.Check(ConditionFactor.Stun))
            {
                outVal = outVal * Mathf.Max(0, 100 + Ability.Affect(battleMaster, this, monster, 11, 113, val)) / 100;
            }
            if (Condition.Check(ConditionFactor.Flames))
            {
                outVal = outVal * Mathf.Max(0, 100 + Ability.Affect(battleMaster, this, monster, 11, 114, val)) / 100;
            }
            if (Condition.Check(ConditionFactor.Freeze))
            {
                outVal = outVal * Mathf.Max(0, 100 + Ability.Affect(battleMaster, this, monster, 11, 115, val)) / 100;
            }
            if (Condition.Check(ConditionFactor.Bind))
            {
                outVal = outVal * Mathf.Max(0, 100 + Ability.Affect(battleMaster, this, monster, 11, 116, val)) / 100;
            }
            if (Condition.Check(ConditionFactor.Petrify))
            {
                outVal = outVal * Mathf.Max(0, 100 + Ability.Affect(battleMaster, this, monster, 11, 117, val)) / 100;
            }
            if (Condition.Check(ConditionFactor.Confusion))
            {
                outVal = outVal * Mathf.Max(0, 100 + Ability.Affect(battleMaster, this, monster, 11, 118, val)) / 100;
            }
            if (Condition.Check(ConditionFactor.Shock))
            {
                outVal = outVal * Mathf.Max(0, 100 + Ability.Affect(battleMaster, this, monster, 11, 119, val)) / 100;
            }

            // デバフ戦術
            outVal = outVal * Mathf.Max(0, 100 + Ability.Affect(battleMaster, this, monster, 11, 228, val)) / 100;

            // The last step applies whether or not any condition is active.
            return outVal;
        }

        private int FilterDefenceAbility(BattleMaster battleMaster, Monster monster, int val)
        {
            // Same eight-step compounding shape as FilterPowerAbility with the defence ids; raise
            // values push defence up and lower values push it down, percentwise.
            int outVal = val;

            // HN_QUE01_004_TYPE02	ハンターが与えられるダメージ量が変化する
            outVal = outVal * Mathf.Max(0, 100 + Ability.Affect(battleMaster, this, monster, 14, 39, val) - Ability.Affect(battleMaster, this, monster, 58, 39, val)) / 100;

            // HN_QUE01_004_TYPE06	ハンターが与えられるダメージ量が変化する
            outVal = outVal * Mathf.Max(0, 100 + Ability.Affect(battleMaster, this, monster, 14, 106, val) - Ability.Affect(battleMaster, this, monster, 58, 106, val)) / 100;

            // HN_QUE01_004_TYPE08	ハンターが与えられるダメージ量が変化する
            outVal = outVal * Mathf.Max(0, 100 + Ability.Affect(battleMaster, this, monster, 14, 205, val) - Ability.Affect(battleMaster, this, monster, 58, 205, val)) / 100;

            // HN_QUE01_004_TYPE03	ハンターが与えられるダメージ量が変化する
            outVal = outVal * Mathf.Max(0, 100 + Ability.Affect(battleMaster, this, monster, 14, 41, val) - Ability.Affect(battleMaster, this, monster, 58, 41, val)) / 100;

            // HN_QUE01_004_TYPE07	ハンターが与えられるダメージ量が変化する
            outVal = outVal * Mathf.Max(0, 100 + Ability.Affect(battleMaster, this, monster, 14, 107, val) - Ability.Affect(battleMaster, this, monster, 58, 107, val)) / 100;

            // HN_QUE01_004_TYPE05	ハンターが与えられるダメージ量が変化する
            outVal = outVal * Mathf.Max(0, 100 + Ability.Affect(battleMaster, this, monster, 14, 43, val) - Ability.Affect(battleMaster, this, monster, 58, 43, val)) / 100;

            // HN_QUE01_004_TYPE04	ハンターが与えられるダメージ量が変化する
            outVal = outVal * Mathf.Max(0, 100 + Ability.Affect(battleMaster, this, monster, 14, 44, val) - Ability.Affect(battleMaster, this, monster, 58, 44, val)) / 100;

            // HN_QUE01_004_TYPE01	ハンターが与えられるダメージ量が変化する
            outVal = outVal * Mathf.Max(0, 100 + Ability.Affect(battleMaster, this, monster, 14, 228, val) - Ability.Affect(battleMaster, this, monster, 58, 228, val)) / 100;

            return outVal;
        }

        private int FilterAttrToleranceAbility(BattleMaster battleMaster, Monster monster, int upAffectId, int downAffectId, int val)
        {
            // Mirror of FilterAttrPowerAbility for tolerance: a shared tolerance value with this
            // element's raise and lower ids, the same per-condition steps and a final
            // unconditional step.
            int outVal = val;

            // HN_QUE01_004_VARI03	このハンターが受ける属性ダメージが変化する
            outVal = outVal * Mathf.Max(0, 100 + Ability.Affect(battleMaster, this, monster, 6, 106, val) + Ability.Affect(battleMaster, this, monster, upAffectId, 106, val) - Ability.Affect(battleMaster, this, monster, downAffectId, 106, val)) / 100;

            // HN_QUE01_004_VARI02	このハンターが受ける属性ダメージが変化する
            outVal = outVal * Mathf.Max(0, 100 + Ability.Affect(battleMaster, this, monster, 6, 205, val) + Ability.Affect(battleMaster, this, monster, upAffectId, 205, val) - Ability.Affect(battleMaster, this, monster, downAffectId, 205, val)) / 100;

            // HN_QUE01_004_VARI04	このハンターが受ける属性ダメージが変化する
            outVal = outVal * Mathf.Max(0, 100 + Ability.Affect(battleMaster, this, monster, 6, 39, val) + Ability.Affect(battleMaster, this, monster, upAffectId, 39, val) - Ability.Affect(battleMaster, this, monster, downAffectId, 39, val)) / 100;

            // HN_QUE01_004_VARI03	このハンターが受ける属性ダメージが変化する
            outVal = outVal * Mathf.Max(0, 100 + Ability.Affect(battleMaster, this, monster, 6, 41, val) + Ability.Affect(battleMaster, this, monster, upAffectId, 41, val) - Ability.Affect(battleMaster, this, monster, downAffectId, 41, val)) / 100;

            // HN_QUE01_004_VARI01	このハンターが受ける属性ダメージが変化する
            outVal = outVal * Mathf.Max(0, 100 + Ability.Affect(battleMaster, this, monster, 6, 107, val) + Ability.Affect(battleMaster, this, monster, upAffectId, 107, val) - Ability.Affect(battleMaster, this, monster, downAffectId, 107, val)) / 100;

            // HN_QUE01_004_VARI05	このハンターが受ける属性ダメージが変化する
            outVal = outVal * Mathf.Max(0, 100 + Ability.Affect(battleMaster, this, monster, 6, 43, val) + Ability.Affect(battleMaster, this, monster, upAffectId, 43, val) - Ability.Affect(battleMaster, this, monster, downAffectId, 43, val)) / 100;

            // HN_QUE01_004_VARI09	このハンターが受ける属性ダメージが変化する
            outVal = outVal * Mathf.Max(0, 100 + Ability.Affect(battleMaster, this, monster, 6, 44, val) + Ability.Affect(battleMaster, this, monster, upAffectId, 44, val) - Ability.Affect(battleMaster, this, monster, downAffectId, 44, val)) / 100;

            // HN_QUE01_004_VARI07	このハンターが受ける属性ダメージが変化する
            outVal = outVal * Mathf.Max(0, 100 + Ability.Affect(battleMaster, this, monster, 6, 192, val) + Ability.Affect(battleMaster, this, monster, upAffectId, 192, val) - Ability.Affect(battleMaster, this, monster, downAffectId, 192, val)) / 100;

            // HN_QUE01_004_VARI10	このハンターが受ける属性ダメージが変化する
            outVal = outVal * Mathf.Max(0, 100 + Ability.Affect(battleMaster, this, monster, 6, 193, val) + Ability.Affect(battleMaster, this, monster, upAffectId, 193, val) - Ability.Affect(battleMaster, this, monster, downAffectId, 193, val)) / 100;

            // HN_QUE01_004_VARI08	このハンターが受ける属性ダメージが変化する
            outVal = outVal * Mathf.Max(0, 100 + Ability.Affect(battleMaster, this, monster, 6, 194, val) + Ability.Affect(battleMaster, this, monster, upAffectId, 194, val) - Ability.Affect(battleMaster, this, monster, downAffectId, 194, val)) / 100;

            // HN_QUE01_004_VARI11	このハンターが受ける属性ダメージが変化する
            outVal = outVal * Mathf.Max(0, 100 + Ability.Affect(battleMaster, this, monster, 6, 195, val) + Ability.Affect(battleMaster, this, monster, upAffectId, 195, val) - Ability.Affect(battleMaster, this, monster, downAffectId, 195, val)) / 100;

            // HN_QUE01_004_VARI06	このハンターが受ける属性ダメージが変化する
            outVal = outVal * Mathf.Max(0, 100 + Ability.Affect(battleMaster, this, monster, 6, 196, val) + Ability.Affect(battleMaster, this, monster, upAffectId, 196, val) - Ability.Affect(battleMaster, this, monster, downAffectId, 196, val)) / 100;

            // 状態異常による属性防御UP
            if (Condition.Check(ConditionFactor.Poison))
            {
                outVal = outVal * Mathf.Max(0, 100 + Ability.Affect(battleMaster, this, monster, 6, 109, val)) / 100;
            }
            if (Condition.Check(ConditionFactor.Blind))
            {
                outVal = outVal * Mathf.Max(0, 100 + Ability.Affect(battleMaster, this, monster, 6, 110, val)) / 100;
            }
            if (Condition.Check(ConditionFactor.Weak))
            {
                outVal = outVal * Mathf.Max(0, 100 + Ability.Affect(battleMaster, this, monster, 6, 111, val)) / 100;
            }
            if (Condition.Check(ConditionFactor.Fear))
            {
                outVal = outVal * Mathf.Max(0, 100 + Ability.Affect(battleMaster, this, monster, 6, 112, val)) / 100;
            }
            if (Condition.Check(ConditionFactor.Stun))
            {
                outVal = outVal * Mathf.Max(0, 100 + Ability.Affect(battleMaster, this, monster, 6, 113, val)) / 100;
            }
            if (Condition.Check(ConditionFactor.Flames))
            {
                outVal = outVal * Mathf.Max(0, 100 + Ability.Affect(battleMaster, this, monster, 6, 114, val)) / 100;
            }
            if (Condition.Check(ConditionFactor.Freeze))
            {
                outVal = outVal * Mathf.Max(0, 100 + Ability.Affect(battleMaster, this, monster, 6, 115, val)) / 100;
            }
            if (Condition.Check(ConditionFactor.Bind))
            {
                outVal = outVal * Mathf.Max(0, 100 + Ability.Affect(battleMaster, this, monster, 6, 116, val)) / 100;
            }
            if (Condition.Check(ConditionFactor.Petrify))
            {
                outVal = outVal * Mathf.Max(0, 100 + Ability.Affect(battleMaster, this, monster, 6, 117, val)) / 100;
            }
            if (Condition.Check(ConditionFactor.Confusion))
            {
                outVal = outVal * Mathf.Max(0, 100 + Ability.Affect(battleMaster, this, monster, 6, 118, val)) / 100;
            }
            if (Condition.Check(ConditionFactor.Shock))
            {
                outVal = outVal * Mathf.Max(0, 100 + Ability.Affect(battleMaster, this, monster, 6, 119, val)) / 100;
            }

            // デバフ戦術
            outVal = outVal * Mathf.Max(0, 100 + Ability.Affect(battleMaster, this, monster, 6, 228, val)) / 100;

            return outVal;
        }

        private int FilterCriticalAbility(BattleMaster battleMaster, Monster monster, int val)
        {
            // Six compounding steps of raise minus lower, floored at 0 each time.
            int outVal = val;

            // HN_QUE01_015_TYPE01	ハンターのクリティカル発生確率が変化する
            outVal = outVal * Mathf.Max(0, 100 + Ability.Affect(battleMaster, this, monster, 19, 39, val) - Ability.Affect(battleMaster, this, monster, 59, 39, val)) / 100;

            // HN_QUE01_015_TYPE05	ハンターのクリティカル発生確率が変化する
            outVal = outVal * Mathf.Max(0, 100 + Ability.Affect(battleMaster, this, monster, 19, 106, val) - Ability.Affect(battleMaster, this, monster, 59, 106, val)) / 100;

            // HN_QUE01_015_TYPE07	ハンターのクリティカル発生確率が変化する
            outVal = outVal * Mathf.Max(0, 100 + Ability.Affect(battleMaster, this, monster, 19, 205, val) - Ability.Affect(battleMaster, this, monster, 59, 205, val)) / 100;

            // HN_QUE01_015_TYPE06	ハンターのクリティカル発生確率が変化する
            outVal = outVal * Mathf.Max(0, 100 + Ability.Affect(battleMaster, this, monster, 19, 41, val) - Ability.Affect(battleMaster, this, monster, 59, 41, val)) / 100;

            // HN_QUE01_015_TYPE04	ハンターのクリティカル発生確率が変化する
            outVal = outVal * Mathf.Max(0, 100 + Ability.Affect(battleMaster, this, monster, 19, 107, val) - Ability.Affect(battleMaster, this, monster, 59, 107, val)) / 100;

            // HN_QUE01_015_TYPE02	ハンターのクリティカル発生確率が変化する
            outVal = outVal * Mathf.Max(0, 100 + Ability.Affect(battleMaster, this, monster, 19, 228, val) - Ability.Affect(battleMaster, this, monster, 59, 228, val)) / 100;

            return outVal;
        }

        private int FilterDmgReduAbility(BattleMaster battleMaster, Monster monster, int val)
        {
            // 能力補正値
            int outVal = Ability.Affect(battleMaster, this, monster, 15, 42, val);

            // HN_QUE01_016_TYPE01	期限迄猶予の確率が変化する
            outVal += Ability.Affect(battleMaster, this, monster, 15, 39, val);
            outVal -= Ability.Affect(battleMaster, this, monster, 61, 39, val);

            // HN_QUE01_016_TYPE05	期限迄猶予の確率が変化する
            outVal += Ability.Affect(battleMaster, this, monster, 15, 106, val);
            outVal -= Ability.Affect(battleMaster, this, monster, 61, 106, val);

            // HN_QUE01_016_TYPE07	期限迄猶予の確率が変化する
            outVal += Ability.Affect(battleMaster, this, monster, 15, 205, val);
            outVal -= Ability.Affect(battleMaster, this, monster, 61, 205, val);

            // HN_QUE01_016_TYPE02	期限迄猶予の確率が変化する
            outVal += Ability.Affect(battleMaster, this, monster, 15, 41, val);
            outVal -= Ability.Affect(battleMaster, this, monster, 61, 41, val);

            // HN_QUE01_016_TYPE06	期限迄猶予の確率が変化する
            outVal += Ability.Affect(battleMaster, this, monster, 15, 107, val);
            outVal -= Ability.Affect(battleMaster, this, monster, 61, 107, val);

            // HN_QUE01_016_TYPE08 期限迄猶予の確率が変化する
            outVal += Ability.Affect(battleMaster, this, monster, 15, 228, val);
            outVal -= Ability.Affect(battleMaster, this, monster, 61, 228, val);

            return outVal;
        }

        private void UpdateGearBurstStatus(BattleMaster battleMaster, GearType gearType, bool isEnable)
        {
            // Button numbers start at 1, so gear type value 0 maps to button 1; a missing button
            // leaves nothing to update.
            int index = (int)gearType + 1;
            RpgGearBurstButton button = RpgUIManager.ctrlButton.GetButton(RpgIfButtonType.GearBurst, index) as RpgGearBurstButton;
            if (button != null)
            {
                // 合体ギアバーストが実行可能かどうか
                Simulation.SimJsonGearBurstBaseData joinGb = Status.Profile.GetGearBurstBaseData(gearType);
                bool isJoin = battleMaster.Judgment.IsEnableCombineGearBurst(joinGb);
                BattleContext.CombineInfo invokeInf = BattleContext.Instance.GetCombineInfo(gearType);
                // When another hunter holds the combine invoker slot, the button offers joining:
                // full progress with Join, or JoinSealed when disabled, regardless of this
                // hunter's own gauge.
                if (invokeInf.invokerId >= 0 && invokeInf.invokerId != Id)
                {
                    // 他のハンターが発動者の場合
                    button.isEnable = isEnable;
                    button.progress = 1.0f;
                    button.NowCombineType = isEnable ? RpgGearBurstButton.CombineType.Join : RpgGearBurstButton.CombineType.JoinSealed;
                }
                else
                {
                    // Otherwise the button is usable only with a full gauge, showing Invoke or
                    // InvokeSealed when a combined burst is possible for this gear and None when
                    // not; an unfilled gauge forces disabled and None.
                    if (Status.IsMaxBurstGauge(gearType))
                    {
                        button.isEnable = isEnable;
                        if (isJoin)
                        {
                            button.NowCombineType = isEnable ? RpgGearBurstButton.CombineType.Invoke : RpgGearBurstButton.CombineType.InvokeSealed;
                        }
                        else
                        {
                            button.NowCombineType = RpgGearBurstButton.CombineType.None;
                        }
                    }
                    else
                    {
                        button.isEnable = false;
                        button.NowCombineType = RpgGearBurstButton.CombineType.None;
                    }

                    // 溜まる量が1.0を超える場合があるので、clampする
                    float val = Status.GetBurstRate(gearType);
                    // progress is the unfilled part: a rate of 0.25 shows 0.75 and a rate of 1.3
                    // shows 0.
                    button.progress = Mathf.Max(0.0f, 1.0f - val);
                }

                // The On/Off call follows the isEnable argument alone, even when the button's own
                // isEnable was set false for an unfilled gauge.
                if (isEnable)
                {
                    button.OnGearBurstButton();
                }
                else
                {
                    button.OffGearBurstButton();
                }
            }
        }

        private void UpdateMonsterBurstStatus(BattleMaster battleMaster, bool isEnable)
        {
            RpgMonsterBurstButton button = RpgUIManager.ctrlButton.GetButton(RpgIfButtonType.MonsterBurst, 1) as RpgMonsterBurstButton;
            if (button != null)
            {
                // The button is hidden when the profile has no monster burst data; otherwise it is
                // shown and usable only with a full gauge and no monster-burst block.
                if (Status.Profile.monsterBurstBaseData.Count > 0)
                {
                    button.gameObject.SetActive(true);
                    if (Status.IsMaxMonsterBurstGauge() && !Status.IsMonsterBurstBlock)
                    {
                        button.isEnable = isEnable;
                    }
                    else
                    {
                        button.isEnable = false;
                    }

                    // While blocked, progress is pinned at 1, fully unfilled; otherwise it is 1
                    // minus the rate, floored at 0.
                    if (!Status.IsMonsterBurstBlock)
                    {
                        // 溜まる量が1.0を超える場合があるので、clampする
                        float val = Status.GetMonsterBurstRate();
                        button.progress = Mathf.Max(0.0f, 1.0f - val);
                    }
                    else
                    {
                        button.progress = 1.0f;
                    }

                    if (isEnable)
                    {
                        button.OnGearBurstButton();
                    }
                    else
                    {
                        button.OffGearBurstButton();
                    }
                }
                else
                {
                    button.gameObject.SetActive(false);
                }
            }
        }

        //-- motion event -----------------------------
        private void EntryMotionEvent(BattleMaster battleMaster, Trigger trigger)
        {
            // Does nothing without a BattleMaster or a trigger. Effects and flies are scheduled at
            // their spec start times and sounds at their frame; missing specs are skipped.
            if (battleMaster != null && trigger != null)
            {
                // エフェクト登録
                if (trigger.effects != null)
                {
                    foreach (int i in trigger.effects)
                    {
                        EffectSpec spec = EffectBaseData.Instance.GetEffectSpec(BattlerType.Hunter, i);
                        if (spec != null)
                        {
                            View.AddMotionEvent(spec.startTime, () =>
                            {
                                var nodes = battleMaster.Effector.CreateEffect(battleMaster, this, spec, true);
                                if (spec.onPurge == EffectSpec.OnPurge.MotionChange)
                                {
                                    AddPurgeEffectOnChangeMotion(View, nodes);
                                }
                            });
                        }
                    }
                }

                // 効果登録
                if (trigger.flies != null)
                {
                    foreach (int i in trigger.flies)
                    {
                        FlySpec spec = FlyBaseData.Instance.GetFlySpec(BattlerType.Hunter, i);
                        if (spec != null)
                        {
                            View.AddMotionEvent(spec.start_time, () =>
                            {
                                battleMaster.Effector.CreateFly(battleMaster, this, spec);
                            });
                        }
                    }
                }

                // SE再生タイミングの登録
                if (trigger.seInfos != null)
                {
                    foreach (SEInfo seInfo in trigger.seInfos)
                    {
                        EntryPlaySE(seInfo);
                    }
                }
            }
        }

        private void EntryPlaySE(SEInfo seInfo)
        {
            string queName = seInfo.queName;
            // A null or empty cue name registers nothing; the name is copied to a local before the
            // closure captures it.
            if (!string.IsNullOrEmpty(queName))
            {
                View.AddMotionEvent(seInfo.frame, () =>
                {
                    SysAudioPlayer.PlaySE(queName);
                });
            }
        }

        private void UpdateConditionIcon()
        {
            ConditionBaseData.HunterConditionSpec[] tbl = ConditionBaseData.Instance.hunterSpecs;
            // An empty or missing spec table leaves the icon untouched.
            if (tbl == null || tbl.Length == 0) return;

            ConditionBaseData.HunterConditionSpec spec = tbl[iconId];
            // The current icon is kept, and its timer advanced, while a name is shown, less than
            // 0.5 seconds have passed and its condition is still active.
            if (View.ConditionName != null && iconHoldTime < 0.5f && Condition.Check(spec.id))
            {
                iconHoldTime += Time.deltaTime;
            }
            else
            {
                // Otherwise the table is scanned once, starting after iconId and wrapping round to
                // iconId itself last, for the next active condition with an icon name. With three
                // specs, iconId 0 and conditions 0 and 2 active, i=1 tests spec 1 (inactive) and
                // i=2 selects spec 2; if none qualifies the name is cleared.
                for (int i=1; i<=tbl.Length; i++)
                {
                    int newId = (iconId + i) % tbl.Length;
                    spec = tbl[newId];
                    if (string.IsNullOrEmpty(spec.iconName)) continue;

                    if (Condition.Check(spec.id))
                    {
                        View.ConditionName = spec.iconName;
                        iconId = newId;
                        iconHoldTime = 0.0f;
                        return;
                    }
                }

                View.ConditionName = null;
            }
        }

        private BuffStatusSet<BuffStatusFactor>.FactorInfo[] GetBuffStatuses()
        {
            // One entry per BuffStatusFactor in enum order; Defence carries extra reduce and rise
            // texts and Speed uses its own buff type.
            return new[] {
                new BuffStatusSet<BuffStatusFactor>.FactorInfo(new Rpg.Battle.BuffStatus.HunterBuffStatus(
                     BuffStatusFactor.Power, SysTextData.GetText("battle_msg_hunter_power"), null, null)),
                new BuffStatusSet<BuffStatusFactor>.FactorInfo(new Rpg.Battle.BuffStatus.HunterBuffStatus(
                     BuffStatusFactor.Defence, SysTextData.GetText("battle_msg_hunter_damage_taken"),
                     SysTextData.GetText("battle_msg_status_reduce"),
                     SysTextData.GetText("battle_msg_status_rise"))),
                new BuffStatusSet<BuffStatusFactor>.FactorInfo(new Rpg.Battle.BuffStatus.HunterBuffSpeed(
                     BuffStatusFactor.Speed, SysTextData.GetText("battle_msg_hunter_speed"))),
                new BuffStatusSet<BuffStatusFactor>.FactorInfo(new Rpg.Battle.BuffStatus.HunterBuffStatus(
                     BuffStatusFactor.Critical, SysTextData.GetText("battle_msg_hunter_critical"), null, null)),
                new BuffStatusSet<BuffStatusFactor>.FactorInfo(new Rpg.Battle.BuffStatus.HunterBuffStatus(
                     BuffStatusFactor.AddStunRate, SysTextData.GetText("battle_msg_hunter_add_stun"), null, null)),
                new BuffStatusSet<BuffStatusFactor>.FactorInfo(new Rpg.Battle.BuffStatus.HunterBuffStatus(
                     BuffStatusFactor.FirePower, SysTextData.GetText("battle_msg_hunter_fire_power"), null, null)),
                new BuffStatusSet<BuffStatusFactor>.FactorInfo(new Rpg.Battle.BuffStatus.HunterBuffStatus(
                     BuffStatusFactor.WaterPower, SysTextData.GetText("battle_msg_hunter_water_power"), null, null)),
                new BuffStatusSet<BuffStatusFactor>.FactorInfo(new Rpg.Battle.BuffStatus.HunterBuffStatus(
                     BuffStatusFactor.WoodPower, SysTextData.GetText("battle_msg_hunter_wood_power"), null, null)),
                new BuffStatusSet<BuffStatusFactor>.FactorInfo(new Rpg.Battle.BuffStatus.HunterBuffStatus(
                     BuffStatusFactor.LightPower, SysTextData.GetText("battle_msg_hunter_light_power"), null, null)),
                new BuffStatusSet<BuffStatusFactor>.FactorInfo(new Rpg.Battle.BuffStatus.HunterBuffStatus(
                     BuffStatusFactor.DarkPower, SysTextData.GetText("battle_msg_hunter_dark_power"), null, null)),
                new BuffStatusSet<BuffStatusFactor>.FactorInfo(new Rpg.Battle.BuffStatus.HunterBuffStatus(
                     BuffStatusFactor.FireTolerance, SysTextData.GetText("battle_msg_hunter_fire_tolerance"), null, null)),
                new BuffStatusSet<BuffStatusFactor>.FactorInfo(new Rpg.Battle.BuffStatus.HunterBuffStatus(
                     BuffStatusFactor.WaterTolerance, SysTextData.GetText("battle_msg_hunter_water_tolerance"), null, null)),
                new BuffStatusSet<BuffStatusFactor>.FactorInfo(new Rpg.Battle.BuffStatus.HunterBuffStatus(
                     BuffStatusFactor.WoodTolerance, SysTextData.GetText("battle_msg_hunter_wood_tolerance"), null, null)),
                new BuffStatusSet<BuffStatusFactor>.FactorInfo(new Rpg.Battle.BuffStatus.HunterBuffStatus(
                     BuffStatusFactor.LightTolerance, SysTextData.GetText("battle_msg_hunter_light_tolerance"), null, null)),
                new BuffStatusSet<BuffStatusFactor>.FactorInfo(new Rpg.Battle.BuffStatus.HunterBuffStatus(
                     BuffStatusFactor.DarkTolerance, SysTextData.GetText("battle_msg_hunter_dark_tolerance"), null, null)),
            };
        }

        private MultiBuffSet<MultiBuffFactor>.FactorInfo[] GetMultiBuffs()
        {
            // Ten entries from PowerUp to DarkPowerUp; DefenceUp carries a reduce text and SpeedUp
            // uses its own buff type.
            return new[] {
                new MultiBuffSet<MultiBuffFactor>.FactorInfo(new Rpg.Battle.MultiBuff.HunterMultiBuff(
                    MultiBuffFactor.PowerUp, SysTextData.GetText("battle_msg_hunter_power"), null)),
                new MultiBuffSet<MultiBuffFactor>.FactorInfo(new Rpg.Battle.MultiBuff.HunterMultiBuff(
                     MultiBuffFactor.DefenceUp, SysTextData.GetText("battle_msg_hunter_damage_taken"),
                     SysTextData.GetText("battle_msg_status_reduce"))),
                new MultiBuffSet<MultiBuffFactor>.FactorInfo(new Rpg.Battle.MultiBuff.HunterBuffSpeed(
                     MultiBuffFactor.SpeedUp, SysTextData.GetText("battle_msg_hunter_speed"))),
                new MultiBuffSet<MultiBuffFactor>.FactorInfo(new Rpg.Battle.MultiBuff.HunterMultiBuff(
                     MultiBuffFactor.CriticalUp, SysTextData.GetText("battle_msg_hunter_critical"), null)),
                new MultiBuffSet<MultiBuffFactor>.FactorInfo(new Rpg.Battle.MultiBuff.HunterMultiBuff(
                     MultiBuffFactor.AddStunRateUp, SysTextData.GetText("battle_msg_hunter_add_stun"), null)),
                new MultiBuffSet<MultiBuffFactor>.FactorInfo(new Rpg.Battle.MultiBuff.HunterMultiBuff(
                     MultiBuffFactor.FirePowerUp, SysTextData.GetText("battle_msg_hunter_fire_power"), null)),
                new MultiBuffSet<MultiBuffFactor>.FactorInfo(new Rpg.Battle.MultiBuff.HunterMultiBuff(
                     MultiBuffFactor.WaterPowerUp, SysTextData.GetText("battle_msg_hunter_water_power"), null)),
                new MultiBuffSet<MultiBuffFactor>.FactorInfo(new Rpg.Battle.MultiBuff.HunterMultiBuff(
                     MultiBuffFactor.WoodPowerUp, SysTextData.GetText("battle_msg_hunter_wood_power"), null)),
                new MultiBuffSet<MultiBuffFactor>.FactorInfo(new Rpg.Battle.MultiBuff.HunterMultiBuff(
                     MultiBuffFactor.LightPowerUp, SysTextData.GetText("battle_msg_hunter_light_power"), null)),
                new MultiBuffSet<MultiBuffFactor>.FactorInfo(new Rpg.Battle.MultiBuff.HunterMultiBuff(
                     MultiBuffFactor.DarkPowerUp, SysTextData.GetText("battle_msg_hunter_dark_power"), null)),
            };
        }

        private EnchantSet<EnchantFactor>.FactorInfo[] GetEnchants()
        {
            // One entry for each of the eighteen EnchantFactor values in enum order; only
            // DefenceUp carries an extra reduce text.
            return new[] {
                new EnchantSet<EnchantFactor>.FactorInfo(new Rpg.Battle.Enchant.HunterEnchant(
                    EnchantFactor.PowerUp, SysTextData.GetText("battle_msg_hunter_power"), null)),
                new EnchantSet<EnchantFactor>.FactorInfo(new Rpg.Battle.Enchant.HunterEnchant(
                     EnchantFactor.DefenceUp, SysTextData.GetText("battle_msg_hunter_damage_taken"),
                     SysTextData.GetText("battle_msg_status_reduce"))),
                new EnchantSet<EnchantFactor>.FactorInfo(new Rpg.Battle.Enchant.HunterEnchant(
                     EnchantFactor.FirePowerUp, SysTextData.GetText("battle_msg_hunter_fire_power"), null)),
                new EnchantSet<EnchantFactor>.FactorInfo(new Rpg.Battle.Enchant.HunterEnchant(
                     EnchantFactor.WaterPowerUp, SysTextData.GetText("battle_msg_hunter_water_power"), null)),
                new EnchantSet<EnchantFactor>.FactorInfo(new Rpg.Battle.Enchant.HunterEnchant(
                     EnchantFactor.WoodPowerUp, SysTextData.GetText("battle_msg_hunter_wood_power"), null)),
                new EnchantSet<EnchantFactor>.FactorInfo(new Rpg.Battle.Enchant.HunterEnchant(
                     EnchantFactor.LightPowerUp, SysTextData.GetText("battle_msg_hunter_light_power"), null)),
                new EnchantSet<EnchantFactor>.FactorInfo(new Rpg.Battle.Enchant.HunterEnchant(
                     EnchantFactor.DarkPowerUp, SysTextData.GetText("battle_msg_hunter_dark_power"), null)),
                new EnchantSet<EnchantFactor>.FactorInfo(new Rpg.Battle.Enchant.HunterEnchant(
                     EnchantFactor.FireToleranceUp, SysTextData.GetText("battle_msg_hunter_fire_tolerance"), null)),
                new EnchantSet<EnchantFactor>.FactorInfo(new Rpg.Battle.Enchant.HunterEnchant(
                     EnchantFactor.WaterToleranceUp, SysTextData.GetText("battle_msg_hunter_water_tolerance"), null)),
                new EnchantSet<EnchantFactor>.FactorInfo(new Rpg.Battle.Enchant.HunterEnchant(
                     EnchantFactor.WoodToleranceUp, SysTextData.GetText("battle_msg_hunter_wood_tolerance"), null)),
                new EnchantSet<EnchantFactor>.FactorInfo(new Rpg.Battle.Enchant.HunterEnchant(
                     EnchantFactor.LightToleranceUp, SysTextData.GetText("battle_msg_hunter_light_tolerance"), null)),
                new EnchantSet<EnchantFactor>.FactorInfo(new Rpg.Battle.Enchant.HunterEnchant(
                     EnchantFactor.DarkToleranceUp, SysTextData.GetText("battle_msg_hunter_dark_tolerance"), null)),
                new EnchantSet<EnchantFactor>.FactorInfo(new Rpg.Battle.Enchant.HunterEnchant(
                     EnchantFactor.ExtraDamageForBirdBeast, SysTextData.GetText("battle_msg_hunter_extra_damage_bird_beast"), null)),
                new EnchantSet<EnchantFactor>.FactorInfo(new Rpg.Battle.Enchant.HunterEnchant(
                     EnchantFactor.ExtraDamageForInsect, SysTextData.GetText("battle_msg_hunter_extra_damage_insect"), null)),
                new EnchantSet<EnchantFactor>.FactorInfo(new Rpg.Battle.Enchant.HunterEnchant(
                     EnchantFactor.ExtraDamageForAquatic, SysTextData.GetText("battle_msg_hunter_extra_damage_aquatic"), null)),
                new EnchantSet<EnchantFactor>.FactorInfo(new Rpg.Battle.Enchant.HunterEnchant(
                     EnchantFactor.ExtraDamageForDivineBeast, SysTextData.GetText("battle_msg_hunter_extra_damage_divine_beast"), null)),
                new EnchantSet<EnchantFactor>.FactorInfo(new Rpg.Battle.Enchant.HunterEnchant(
                     EnchantFactor.ExtraDamageForDragon, SysTextData.GetText("battle_msg_hunter_extra_damage_dragon"), null)),
                new EnchantSet<EnchantFactor>.FactorInfo(new Rpg.Battle.Enchant.HunterEnchant(
                     EnchantFactor.ExtraDamageForGenesis, SysTextData.GetText("battle_msg_hunter_extra_damage_genesis"), null)),
            };
        }

        private ConditionSet<ConditionFactor>.FactorInfo[] GetConditions()
        {
            // Pairs each condition behaviour with a combine policy for ConditionSet: Invincible
            // alone uses Only; stun, sleep, flames, freeze, bind, petrify, quake, sick, confusion,
            // shock, slush and fever use Ex1; heat, cold, dark, wind and light use Ex3; the two
            // aura conditions use Aux1; the rest use Ok. Entries are not in enum order.
            return new[] {
                new ConditionSet<ConditionFactor>.FactorInfo(
                    ConditionSet<ConditionFactor>.ComplexPolicy.Only,
                    new Rpg.Battle.Condition.HunterInvincible()),
                new ConditionSet<ConditionFactor>.FactorInfo(
                    ConditionSet<ConditionFactor>.ComplexPolicy.Ok,
                    new Rpg.Battle.Condition.HunterPoison()),
                new ConditionSet<ConditionFactor>.FactorInfo(
                    ConditionSet<ConditionFactor>.ComplexPolicy.Ok,
                    new Rpg.Battle.Condition.HunterBlind()),
                new ConditionSet<ConditionFactor>.FactorInfo(
                    ConditionSet<ConditionFactor>.ComplexPolicy.Ok,
                    new Rpg.Battle.Condition.HunterWeak()),
                new ConditionSet<ConditionFactor>.FactorInfo(
                    ConditionSet<ConditionFactor>.ComplexPolicy.Ok,
                    new Rpg.Battle.Condition.HunterSeal()),
                new ConditionSet<ConditionFactor>.FactorInfo(
                    ConditionSet<ConditionFactor>.ComplexPolicy.Ok,
                    new Rpg.Battle.Condition.HunterFear()),
                new ConditionSet<ConditionFactor>.FactorInfo(
                    ConditionSet<ConditionFactor>.ComplexPolicy.Ok,
                    new Rpg.Battle.Condition.HunterRegeneration()),
                new ConditionSet<ConditionFactor>.FactorInfo(
                    ConditionSet<ConditionFactor>.ComplexPolicy.Ok,
                    new Rpg.Battle.Condition.HunterArmor()),
                new ConditionSet<ConditionFactor>.FactorInfo(
                    ConditionSet<ConditionFactor>.ComplexPolicy.Ok,
                    new Rpg.Battle.Condition.HunterAntiHeat()),
                new ConditionSet<ConditionFactor>.FactorInfo(
                    ConditionSet<ConditionFactor>.ComplexPolicy.Ok,
                    new Rpg.Battle.Condition.HunterAntiCold()),
                new ConditionSet<ConditionFactor>.FactorInfo(
                    ConditionSet<ConditionFactor>.ComplexPolicy.Ok,
                    new Rpg.Battle.Condition.HunterAntiDark()),
                new ConditionSet<ConditionFactor>.FactorInfo(
                    ConditionSet<ConditionFactor>.ComplexPolicy.Ok,
                    new Rpg.Battle.Condition.HunterBerserk()),
                new ConditionSet<ConditionFactor>.FactorInfo(
                    ConditionSet<ConditionFactor>.ComplexPolicy.Ok,
                    new Rpg.Battle.Condition.HunterZombie()),
                new ConditionSet<ConditionFactor>.FactorInfo(
                    ConditionSet<ConditionFactor>.ComplexPolicy.Ok,
                    new Rpg.Battle.Condition.HunterSuppression()),
                new ConditionSet<ConditionFactor>.FactorInfo(
                    ConditionSet<ConditionFactor>.ComplexPolicy.Ok,
                    new Rpg.Battle.Condition.HunterCurse()),
                new ConditionSet<ConditionFactor>.FactorInfo(
                    ConditionSet<ConditionFactor>.ComplexPolicy.Ok,
                    new Rpg.Battle.Condition.HunterSuffocation()),
                new ConditionSet<ConditionFactor>.FactorInfo(
                    ConditionSet<ConditionFactor>.ComplexPolicy.Ok,
                    new Rpg.Battle.Condition.HunterAbsorb()),
                new ConditionSet<ConditionFactor>.FactorInfo(
                    ConditionSet<ConditionFactor>.ComplexPolicy.Ok,
                    new Rpg.Battle.Condition.HunterPanic()),
                new ConditionSet<ConditionFactor>.FactorInfo(
                    ConditionSet<ConditionFactor>.ComplexPolicy.Ok,
                    new Rpg.Battle.Condition.HunterLifeSpan()),
                new ConditionSet<ConditionFactor>.FactorInfo(
                    ConditionSet<ConditionFactor>.ComplexPolicy.Ok,
                    new Rpg.Battle.Condition.HunterRot()),
                new ConditionSet<ConditionFactor>.FactorInfo(
                    ConditionSet<ConditionFactor>.ComplexPolicy.Ok,
                    new Rpg.Battle.Condition.HunterContrariness()),
                new ConditionSet<ConditionFactor>.FactorInfo(
                    ConditionSet<ConditionFactor>.ComplexPolicy.Ok,
                    new Rpg.Battle.Condition.HunterBleed()),
                new ConditionSet<ConditionFactor>.FactorInfo(
                    ConditionSet<ConditionFactor>.ComplexPolicy.Ex1,
                    new Rpg.Battle.Condition.HunterStun()),
                new ConditionSet<ConditionFactor>.FactorInfo(
                    ConditionSet<ConditionFactor>.ComplexPolicy.Ex1,
                    new Rpg.Battle.Condition.HunterSleep()),
                new ConditionSet<ConditionFactor>.FactorInfo(
                    ConditionSet<ConditionFactor>.ComplexPolicy.Ex1,
                    new Rpg.Battle.Condition.HunterFlames()),
                new ConditionSet<ConditionFactor>.FactorInfo(
                    ConditionSet<ConditionFactor>.ComplexPolicy.Ex1,
                    new Rpg.Battle.Condition.HunterFreeze()),
                new ConditionSet<ConditionFactor>.FactorInfo(
                    ConditionSet<ConditionFactor>.ComplexPolicy.Ex1,
                    new Rpg.Battle.Condition.HunterBind()),
                new ConditionSet<ConditionFactor>.FactorInfo(
                    ConditionSet<ConditionFactor>.ComplexPolicy.Ex1,
                    new Rpg.Battle.Condition.HunterPetrify()),
                new ConditionSet<ConditionFactor>.FactorInfo(
                    ConditionSet<ConditionFactor>.ComplexPolicy.Ex1,
                    new Rpg.Battle.Condition.HunterQuake()),
                new ConditionSet<ConditionFactor>.FactorInfo(
                    ConditionSet<ConditionFactor>.ComplexPolicy.Ex1,
                    new Rpg.Battle.Condition.HunterSick()),
                new ConditionSet<ConditionFactor>.FactorInfo(
                    ConditionSet<ConditionFactor>.ComplexPolicy.Ex3,
                    new Rpg.Battle.Condition.HunterHeat()),
                new ConditionSet<ConditionFactor>.FactorInfo(
                    ConditionSet<ConditionFactor>.ComplexPolicy.Ex3,
                    new Rpg.Battle.Condition.HunterCold()),
                new ConditionSet<ConditionFactor>.FactorInfo(
                    ConditionSet<ConditionFactor>.ComplexPolicy.Ex3,
                    new Rpg.Battle.Condition.HunterDark()),
                new ConditionSet<ConditionFactor>.FactorInfo(
                    ConditionSet<ConditionFactor>.ComplexPolicy.Ex1,
                    new Rpg.Battle.Condition.HunterConfusion()),
                new ConditionSet<ConditionFactor>.FactorInfo(
                    ConditionSet<ConditionFactor>.ComplexPolicy.Ex1,
                    new Rpg.Battle.Condition.HunterShock()),
                new ConditionSet<ConditionFactor>.FactorInfo(
                    ConditionSet<ConditionFactor>.ComplexPolicy.Ex1,
                    new Rpg.Battle.Condition.HunterSlush()),
                new ConditionSet<ConditionFactor>.FactorInfo(
                    ConditionSet<ConditionFactor>.ComplexPolicy.Ex1,
                    new Rpg.Battle.Condition.HunterFever()),
                new ConditionSet<ConditionFactor>.FactorInfo(
                    ConditionSet<ConditionFactor>.ComplexPolicy.Ok,
                    new Rpg.Battle.Condition.HunterDeath()),
                new ConditionSet<ConditionFactor>.FactorInfo(
                    ConditionSet<ConditionFactor>.ComplexPolicy.Ex3,
                    new Rpg.Battle.Condition.HunterWind()),
                new ConditionSet<ConditionFactor>.FactorInfo(
                    ConditionSet<ConditionFactor>.ComplexPolicy.Ok,
                    new Rpg.Battle.Condition.HunterAntiWind()),
                new ConditionSet<ConditionFactor>.FactorInfo(
                    ConditionSet<ConditionFactor>.ComplexPolicy.Ok,
                    new Rpg.Battle.Condition.HunterBubble()),
                new ConditionSet<ConditionFactor>.FactorInfo(
                    ConditionSet<ConditionFactor>.ComplexPolicy.Ok,
                    new Rpg.Battle.Condition.HunterGlare()),
                new ConditionSet<ConditionFactor>.FactorInfo(
                    ConditionSet<ConditionFactor>.ComplexPolicy.Ok,
                    new Rpg.Battle.Condition.HunterCharm()),
                new ConditionSet<ConditionFactor>.FactorInfo(
                    ConditionSet<ConditionFactor>.ComplexPolicy.Ok,
                    new Rpg.Battle.Condition.HunterSlip()),
                new ConditionSet<ConditionFactor>.FactorInfo(
                    ConditionSet<ConditionFactor>.ComplexPolicy.Ok,
                    new Rpg.Battle.Condition.HunterShackle()),
                new ConditionSet<ConditionFactor>.FactorInfo(
                    ConditionSet<ConditionFactor>.ComplexPolicy.Ok,
                    new Rpg.Battle.Condition.HunterBladespill()),
                new ConditionSet<ConditionFactor>.FactorInfo(
                    ConditionSet<ConditionFactor>.ComplexPolicy.Ex3,
                    new Rpg.Battle.Condition.HunterLight()),
                new ConditionSet<ConditionFactor>.FactorInfo(
                    ConditionSet<ConditionFactor>.ComplexPolicy.Ok,
                    new Rpg.Battle.Condition.HunterAntiLight()),
                new ConditionSet<ConditionFactor>.FactorInfo(
                    ConditionSet<ConditionFactor>.ComplexPolicy.Aux1,
                    new Rpg.Battle.Condition.HunterAuraDamageUp()),
                new ConditionSet<ConditionFactor>.FactorInfo(
                    ConditionSet<ConditionFactor>.ComplexPolicy.Aux1,
                    new Rpg.Battle.Condition.HunterAuraGearBurstDamageUp()),
                new ConditionSet<ConditionFactor>.FactorInfo(
                    ConditionSet<ConditionFactor>.ComplexPolicy.Ok,
                    new Rpg.Battle.Condition.HunterAntiFireAbsorb()),
                new ConditionSet<ConditionFactor>.FactorInfo(
                    ConditionSet<ConditionFactor>.ComplexPolicy.Ok,
                    new Rpg.Battle.Condition.HunterAntiWaterAbsorb()),
                new ConditionSet<ConditionFactor>.FactorInfo(
                    ConditionSet<ConditionFactor>.ComplexPolicy.Ok,
                    new Rpg.Battle.Condition.HunterAntiWoodAbsorb()),
                new ConditionSet<ConditionFactor>.FactorInfo(
                    ConditionSet<ConditionFactor>.ComplexPolicy.Ok,
                    new Rpg.Battle.Condition.HunterAntiLightAbsorb()),
                new ConditionSet<ConditionFactor>.FactorInfo(
                    ConditionSet<ConditionFactor>.ComplexPolicy.Ok,
                    new Rpg.Battle.Condition.HunterAntiDarkAbsorb()),
                new ConditionSet<ConditionFactor>.FactorInfo(
                    ConditionSet<ConditionFactor>.ComplexPolicy.Ok,
                    new Rpg.Battle.Condition.HunterInvincibleCoexist()),
            };
        }

        private ConditionFlagSet<ConditionFlagFactor>.FactorInfo[] GetConditionFlags()
        {
            // Three flag behaviours; the boolean passed is false for the condition shield and true
            // for the damage and all-condition shields.
            return new[] {
                new ConditionFlagSet<ConditionFlagFactor>.FactorInfo(
                    new Rpg.Battle.ConditionFlag.HunterConditionShield(), false),
                new ConditionFlagSet<ConditionFlagFactor>.FactorInfo(
                    new Rpg.Battle.ConditionFlag.HunterDamageShield(), true),
                new ConditionFlagSet<ConditionFlagFactor>.FactorInfo(
                    new Rpg.Battle.ConditionFlag.HunterConditionAllShield(), true),
            };
        }

        public class HunterCondition : ConditionSet<ConditionFactor>
        {
            public HunterCondition(FactorInfo[] infos) : base(infos)
            {
            }

            public void DeactivateAspectAll(int aspect = -1)
            {
                ConditionBaseData cbd = ConditionBaseData.Instance;
                // Deactivates every registered condition whose aspect in ConditionBaseData equals
                // aspect, which with the default argument is -1; null entries are skipped. Rebirth
                // and Resurrection call it with the default.
                foreach (FactorInfo info in infos)
                {
                    if (info != null && cbd.GetHunterConditionAspect(info.behaviour.Factor) == aspect)
                    {
                        CheckCondition(info, false);
                    }
                }
            }
        }

        /// <summary>
        /// Kinds of pending input held in NextAction, with None meaning nothing pending; GearBurst
        /// also covers monster bursts, and Continuous covers the begin, tap and end steps.
        /// </summary>
        public enum Action
        {
            None,
            Attack,     // 通常攻撃
            Guard,      // ガード
            UnGuard,    // 非ガード
            Dodge,      // 回避
            GearBurst,  // ギアバースト
            Counter,    // 連刃
            Holding,    // 集中溜め
            Continuous, // 連打
            Sequence,   // 連撃
            SkillSelect, // スキル選択
            ModeChange, // モード変更
        }

        /// <summary>
        /// Underlying int values follow declaration order; ApplyConditionDamage walks them through
        /// Enum.GetValues, and inserting a value shifts the numbers of every later one.
        /// </summary>
        public enum ConditionFactor : int
        {
            Invincible,     // 無敵
            Poison,         // 毒
            Blind,          // ブラインド
            Weak,           // 弱体化
            Seal,           // 封印
            Fear,           // 恐怖
            Armor,          // 鎧装
            Stun,           // 硬直
            Sleep,          // 睡眠
            Flames,         // 炎
            Freeze,         // 凍結
            Bind,           // 拘束
            Petrify,        // 石化
            Quake,          // 揺さ振り
            Heat,           // 暑さ
            Cold,           // 寒さ
            Wind,           // 風
            Confusion,      // 混乱
            Shock,          // 震動
            Regeneration,   // 再生
            AntiHeat,       // 耐熱
            AntiCold,       // 耐寒
            AntiWind,       // 耐風
            AuraDamageUp,
            AuraGearBurstDamageUp,
            Berserk,    // 暴走
            Zombie,
            Suppression,
            Sick,
            Curse,
            LifeSpan,
            Absorb,
            Panic,
            Suffocation,
            Slush,
            Dark,       // 闇
            AntiDark,   // 耐闇
            Rot,
            Fever,      // 高熱
            Contrariness,
            Bleed,          // 出血
            Death,          // デス
            Bubble,
            Glare,
            AntiFireAbsorb,     // 炎吸収効果無効
            AntiWaterAbsorb,    // 水吸収効果無効
            AntiWoodAbsorb,     // 木吸収効果無効
            AntiLightAbsorb,    // 光吸収効果無効
            AntiDarkAbsorb,     // 闇吸収効果無効
            Charm,
            Slip,
            Shackle,    // 通常攻撃不能
            Bladespill,
            Light,      // 属性攻撃力減少
            AntiLight,
            InvincibleCoexist, // 無敵共存
        }

        /// <summary>
        /// Order matches GetEnchants; the ExtraDamage factors show icons measured against the
        /// default enchant base.
        /// </summary>
        public enum EnchantFactor : int
        {
            PowerUp,    // 攻撃強化
            DefenceUp,  // 防御強化
            FirePowerUp,    // 炎属性攻撃強化エンチャント効果
            WaterPowerUp,   // 水属性攻撃強化エンチャント効果
            WoodPowerUp,    // 木属性攻撃強化エンチャント効果
            LightPowerUp,   // 光属性攻撃強化エンチャント効果
            DarkPowerUp,    // 闇属性攻撃強化エンチャント効果
            FireToleranceUp,    // 炎属性耐性強化エンチャント効果
            WaterToleranceUp,   // 水属性耐性強化エンチャント効果
            WoodToleranceUp,    // 木属性耐性強化エンチャント効果
            LightToleranceUp,   // 光属性耐性強化エンチャント効果
            DarkToleranceUp,    // 闇属性耐性強化エンチャント効果
            ExtraDamageForBirdBeast,
            ExtraDamageForInsect,
            ExtraDamageForAquatic,
            ExtraDamageForDivineBeast,
            ExtraDamageForDragon,
            ExtraDamageForGenesis,
        }

        /// <summary>
        /// SpeedUp is the factor that Bubble weakens in Speed.
        /// </summary>
        public enum MultiBuffFactor : int
        {
            PowerUp,    // 攻撃アップ
            DefenceUp,  // 防御アップ
            SpeedUp,    // 速度アップ
            CriticalUp, // クリティカルアップ
            AddStunRateUp,  // スタン率アップ
            FirePowerUp,    // 炎属性攻撃アップ
            WaterPowerUp,   // 水属性攻撃アップ
            WoodPowerUp,    // 木属性攻撃アップ
            LightPowerUp,   // 光属性攻撃アップ
            DarkPowerUp,    // 闇属性攻撃アップ
            FireToleranceUp,    // 炎属性耐性アップ
            WaterToleranceUp,   // 水属性耐性アップ
            WoodToleranceUp,    // 木属性耐性アップ
            LightToleranceUp,   // 光属性耐性アップ
            DarkToleranceUp,    // 闇属性耐性アップ
        }

        /// <summary>
        /// Read as percentage points by the stat methods, except Defence, which Defence adds as
        /// flat points.
        /// </summary>
        public enum BuffStatusFactor : int
        {
            Power,
            Defence,
            Speed,
            Critical,
            AddStunRate,
            FirePower,
            WaterPower,
            WoodPower,
            LightPower,
            DarkPower,
            FireTolerance,
            WaterTolerance,
            WoodTolerance,
            LightTolerance,
            DarkTolerance,
        }

        /// <summary>
        /// Activated through SetConditionFlag; DamageShield and ConditionAllShield also receive
        /// damage and show/hide messages from this class.
        /// </summary>
        public enum ConditionFlagFactor : int
        {
            ConditionShield,    // 状態異常シールド
            DamageShield,       // ダメージシールド
            ConditionAllShield, //全状態異常シールド
        }
    }
}
