/*
 * Drives a computer-controlled hunter each frame by choosing one button operation and passing it
 * to DecideAction from the base class. ControlAction is the per-frame entry: it ticks the guard
 * and first-attack timers and settles a pending guard decision. It then tries, in order, a shared
 * combined gear burst, continuing a special attack, guard timing, counters, and finally gear
 * bursts, monster bursts or the weapon-specific basic combo in DoBiAttack. Monster timing arrives
 * through the OnNotice methods, which set guardMode and guardTime for ControlAction to read later.
 * The Do-prefixed helpers mostly just fill the shared operation field and report whether they did;
 * a choice takes effect only when DecideAction is called with that field.
 */
using UnityEngine;
using System;
using System.Linq;
using System.Collections;
using DRAROTEC;
using Rpg.Battle.Data;
using Rpg.Battle.State;

namespace Rpg.Battle.Activity
{

    public class NPCHunterActivity : HunterActivityBase
    {

        /// <summary>
        /// Guard decision for the current monster attack. Prepare waits for DecideGuardMode on the
        /// next ControlAction. Guard and JustGuard press guard, and Counter and JustCounter fire a
        /// special attack inside a timing window. None means no reaction and allows the guard to be
        /// released.
        /// </summary>
        private enum GuardMode
        {
            None,
            Prepare,
            Guard,
            JustGuard,
            Counter,
            JustCounter,
        }

        /// <summary>
        /// Reused scratch operation: every choice overwrites type and buttonNo in place, and this
        /// same object is what gets passed to DecideAction.
        /// </summary>
        private RpgOperationInfo operation = new RpgOperationInfo();
        private GuardMode guardMode;
        /// <summary>
        /// Seconds until the announced monster attack lands, counted down by ControlAction and
        /// compared against the just-guard and counter windows. After a Guard is cleared by a new
        /// notice it instead holds a minimum time before release.
        /// </summary>
        private float guardTime;
        /// <summary>
        /// Non-zero only after OnNoticeBeforeMonsterFirstAttack; just guard and counters are
        /// considered only while it is still above zero.
        /// </summary>
        private float firstAttackTime;
        /// <summary>
        /// Combo length rolled at the start of each basic combo; reaching it on anim type 0 marks
        /// the special-attack timing.
        /// </summary>
        private int biAttackCount;
        private int nextPolicy;
        /// <summary>
        /// Rod skill picked by DecideSkillTargetId, -1 while none is picked; DoSpAttack clears it
        /// so the next combo picks again.
        /// </summary>
        private int skillTargetId = -1;
        /// <summary>
        /// Set by DoSpAttack and cleared when button 2 is released; while set, ControlAction only
        /// continues or ends the special attack.
        /// </summary>
        private bool isSpAttack;
        /// <summary>
        /// Hammer stock value at which a power attack roll was declined; further rolls wait until
        /// the stock grows past it.
        /// </summary>
        private int check_stock;
        /// <summary>
        /// Bow tapping coroutine, stepped once per frame by ControlAction while a special attack is
        /// active.
        /// </summary>
        private IEnumerator spAttackAction;
        /// <summary>
        /// Time.time of the last cannon mode roll, used as the start of the cooldown.
        /// </summary>
        protected float cannonCoolTime;
        /// <summary>
        /// Pre-rolled NPC results for each cannon timing step, handed to the hunter once by
        /// CannonModeAttack.
        /// </summary>
        protected int[] cannonResults;
        protected bool npcCannonPlay;

        public NPCHunterActivity() { }

        public virtual void IdleActionEnter(BattleMaster battleMaster, Hunter hunter)
        {
            // Clears base and local AI state on entering idle so no pending guard or special
            // attack carries over.
            ResetAction(battleMaster, hunter);
        }

        public virtual void IdleAction(BattleMaster battleMaster, Hunter hunter)
        {

        }

        public virtual void RestrictActionEnter(BattleMaster battleMaster, Hunter hunter)
        {
            // Same full reset as idle, so a restricted hunter resumes with no leftover guard or
            // special-attack state.
            ResetAction(battleMaster, hunter);
        }

        public virtual void RestrictAction(BattleMaster battleMaster, Hunter hunter)
        {

        }

        public virtual void ControlActionEnter(BattleMaster battleMaster, Hunter hunter)
        {
            // Only local fields are cleared here, not the base state, before any wave-start action
            // runs.
            LocalReset();
            HunterStatus status = hunter.Status;
            // StartAction runs once per flag: the flag is cleared after it. The order matters
            // because CheckMagicPotionGuide and CheckModeChangeGuide test this flag, so it must
            // still be set while StartAction runs.
            if ((status.NowActionPolicy & HunterStatus.ActionPolicy.StartAction) != 0)
            {
                StartAction(battleMaster, hunter);
                status.NowActionPolicy &= ~HunterStatus.ActionPolicy.StartAction;
            }
        }

        public virtual void ControlAction(BattleMaster battleMaster, Hunter hunter)
        {
            // Debug switch that stops all AI input for this hunter.
            if (RpgDebugFlag.GetFlag(RpgDebugFlagType.AIHunterActivityOff))
            {
                return;
            }

            BattleRules battleRules = BattleRules.Instance;
            HunterStatus status = hunter.Status;
            BattleWeapon weapon = status.Profile.option.weaponType;
            // The monster counts as a threat only while it is alive and its escape phase has not
            // reached Escaping.
            bool isMonsterAttack = battleMaster.MonsterCommon.IsAlive && battleMaster.MonsterCommon.NowEscapePhase < MonsterCommonStatus.EscapePhase.Escaping;
            float deltaTime = Time.deltaTime;
            // AI rule set indexed by NowAI; the same index also selects the cannon cooldown branch
            // and the sword potion rate.
            var aiRule = battleRules.aiRules[status.NowAI];

            if (!isMonsterAttack)
            {
                // With no threat any pending guard is dropped, which lets the guard-release branch
                // below run once guardTime is spent.
                guardMode = GuardMode.None;
            }

            if (guardTime > 0f)
            {
                guardTime -= deltaTime;
            }

            if (firstAttackTime > 0f)
            {
                firstAttackTime -= deltaTime;
            }

            // A Prepare set by an attack notice is resolved here, after the timers have ticked for
            // this frame.
            if (guardMode == GuardMode.Prepare)
            {
                DecideGuardMode(battleMaster, hunter, aiRule);
            }

            // A combined gear burst started by any hunter takes priority over every other choice
            // this frame.
            if (DoCombineGearBurst())
            {
                // A held special attack is released on button 2 this frame instead; otherwise the
                // burst operation stands unless attack input is closed, in which case no key is
                // sent.
                if (isSpAttack)
                {
                    isSpAttack = false;
                    operation.type = RpgOperationType.Release;
                    operation.buttonNo = 2;
                }
                else if ((status.NowCapability & HunterStatus.Capability.AttackInput) == 0)
                {
                    operation.type = RpgOperationType.NoKey;
                    operation.buttonNo = 0;
                }
                DecideAction(battleMaster, hunter, operation);
                return;
            }

            // While a special attack is active nothing else is chosen; this block always returns.
            if (isSpAttack)
            {
                if (spAttackAction != null)
                {
                    // The coroutine is dropped when the hunter is back in OnIdle or when MoveNext
                    // reports it has run to its end.
                    if (string.Equals(hunter.NowState, "OnIdle") || !spAttackAction.MoveNext())
                    {
                        spAttackAction = null;
                    }
                }
                else
                {
                    var gunState = hunter.GetComponent<GunslingerAttackState>();
                    // A non-zero anim type with Bow, Hammer or a gunslinger in Gatling mode counts
                    // as a gatling-style charge.
                    bool is_gatling = status.BiAttackIndex.Value1 > 0 && (weapon == BattleWeapon.Bow || weapon == BattleWeapon.Hammer || (gunState != null && gunState.GunMode == GunslingerAttackState.Mode.Gatling));
                    // Release waits until no next action is queued; a gatling charge stays held
                    // while a threat exists and no guard mode is pending.
                    if (hunter.NextAction == Hunter.Action.None)
                    {
                        // SPチャージ終了の瞬間にガード準備モード状態になってしまうとSP攻撃が途中でキャンセルされてしまう
                        if (!isMonsterAttack || !is_gatling || guardMode != GuardMode.None)
                        {
                            isSpAttack = false;
                            operation.type = RpgOperationType.Release;
                            operation.buttonNo = 2;
                            DecideAction(battleMaster, hunter, operation);
                        }
                    }
                }
                return;
            }
            // Input lead of four frames: the windows below are checked as if the attack lands that
            // much sooner.
            float attackTime = deltaTime * 4.0f;

            if (guardMode == GuardMode.JustGuard && !status.IsGuard)
            {
                // Just guard is pressed only once the remaining time plus the lead fits the
                // just-guard window. For example, a window of 0.1 and a deltaTime of 0.016 give a
                // lead of 0.064, so guard is pressed when guardTime is 0.036 or less. Switching to
                // Guard afterwards keeps guard re-pressed if it drops.
                if (guardTime + attackTime <= battleRules.justGuardAcceptTime && DoGuard())
                {
                    guardMode = GuardMode.Guard;
                    DecideAction(battleMaster, hunter, operation);
                }
            }
            else if (guardMode == GuardMode.Guard && !status.IsGuard)
            {
                if (DoGuard())
                {
                    DecideAction(battleMaster, hunter, operation);
                }
            }
            else if (guardMode == GuardMode.None && guardTime <= 0f && status.IsGuard)
            {
                operation.type = RpgOperationType.NoKey;
                operation.buttonNo = 0;
                DecideAction(battleMaster, hunter, operation);
            }
            else if (isMonsterAttack && (status.NowCapability & HunterStatus.Capability.AttackInput) != 0)
            {
                if (guardMode == GuardMode.JustCounter)
                {
                    // Just counter fires the special attack inside the just-counter window, using
                    // the same four-frame lead.
                    if (guardTime + attackTime <= battleRules.justCounterAcceptTime && DoSpAttack())
                    {
                        DecideAction(battleMaster, hunter, operation);
                    }
                }
                else if (guardMode == GuardMode.Counter)
                {
                    // A plain counter waits while still inside the just-counter window, then fires
                    // within the combo option's optionParam window, or 0.5 seconds without an
                    // option. For example, with a 0.5 window and a 0.064 lead it fires once
                    // guardTime is at most 0.436 but still more than justCounterAcceptTime plus
                    // 0.064.
                    if (guardTime - attackTime > battleRules.justCounterAcceptTime)
                    {
                        var optionInfo = status.BiAttackData.GetOption(status._comboCount);
                        float judgeTime = optionInfo != null ? optionInfo.optionParam : 0.5f;
                        if (guardTime + attackTime <= judgeTime && DoSpAttack())
                        {
                            DecideAction(battleMaster, hunter, operation);
                        }
                    }
                }
                else if (DoGearBurst(battleMaster, hunter) || DMonsterBurst(battleMaster, hunter) || DoBiAttack(battleMaster, hunter, aiRule))
                {
                    DecideAction(battleMaster, hunter, operation);
                }
            }
        }

        public virtual void StartAction(BattleMaster battleMaster, Hunter hunter)
        {
            // Wave-start gimmicks: a sword may open with a potion and a cannon may switch mode;
            // other weapons do nothing here.
            switch (hunter.Status.Profile.option.weaponType)
            {
                case BattleWeapon.Sword:
                    if (DecideInvokePotion(battleMaster, hunter) && DoInvokePotion())
                    {
                        DecideAction(battleMaster, hunter, operation);
                    }
                    break;
                case BattleWeapon.Cannon:
                    if (DecideInvokeCannonMode(battleMaster, hunter) && DoInvokeCannonMode())
                    {
                        DecideAction(battleMaster, hunter, operation);
                    }
                    break;
            }
        }

        public override void ResetAction(BattleMaster battleMaster, Hunter hunter)
        {
            base.ResetAction(battleMaster, hunter);
            LocalReset();
        }

        public void OnNoticeBeforeMonsterFirstAttack(float attackTime)
        {
            // Only the first attack records firstAttackTime, which enables just guard and
            // counters; after that it is handled like any other notice.
            firstAttackTime = attackTime;
            OnNoticeBeforeMonsterAttack(attackTime);
        }

        public void OnNoticeBeforeMonsterAttack(float attackTime)
        {
            switch (guardMode)
            {
                case GuardMode.None:
                // No decision yet, so wait for DecideGuardMode, keeping the time until impact.
                case GuardMode.Prepare:
                    guardMode = GuardMode.Prepare;
                    guardTime = attackTime;
                    break;
                case GuardMode.Guard:
                    guardMode = GuardMode.None;
                    guardTime = attackTime + 1.0f; // ガードしていたならしばらくはガード解除しない
                    break;
                case GuardMode.JustGuard:
                case GuardMode.Counter:
                case GuardMode.JustCounter:
                    // Timed modes keep their choice and retarget their window to the new attack.
                    guardTime = attackTime;
                    break;
            }
        }

        public void OnNoticeFinishMonsterAttack()
        {
            // Ends any guard or counter choice; guardTime is left as it is, so a hold time still
            // delays the guard release.
            guardMode = GuardMode.None;
        }

        public override void CannonModeAttack(Hunter hunter, Tuple<int, int> nextIndex)
        {
            // Hands the pre-rolled results over once, then clears them so the next cannon sequence
            // in DoBiAttack rolls fresh results.
            hunter.SetCannonSequenceAction(nextIndex, npcCannonPlay, cannonResults);
            npcCannonPlay = false;
            cannonResults = null;
        }

        private void LocalReset()
        {
            guardMode = GuardMode.None;
            guardTime = 0f;
            firstAttackTime = 0f;
            biAttackCount = 0;
            nextPolicy = 0;
            skillTargetId = -1;
            isSpAttack = false;
            check_stock = 0;
            spAttackAction = null;
        }

        private bool IsMonsterAttackState(Monster[] monsters)
        {
            // True if any living monster can currently attack; an empty array gives false.
            foreach (var monster in monsters)
            {
                MonsterStatus status = monster.Status;
                if (status.IsAlive && (status.NowCapability & MonsterStatus.Capability.Attack) != 0)
                {
                    return true;
                }
            }
            return false;
        }

        private bool DecideCounterMode(BattleMaster battleMaster, Hunter hunter, BattleRules.AIRule aiRule)
        {
            HunterStatus status = hunter.Status;
            // A counter needs a first-attack notice still counting down and a roll against the
            // life-rate table. Integer Random.Range excludes its max, so rolls run from 1 to 99.
            if (firstAttackTime > 0f && IsInvokeCounter(status.GetLifeRate(), UnityEngine.Random.Range(1, 100), aiRule))
            {
                // A weapon gimmick level above zero allows the just variant, at justCounterRate
                // percent.
                if (status.WeaponGimmickLevel > 0 && UnityEngine.Random.Range(1, 100) <= aiRule.justCounterRate)
                {
                    DRAROTEC.SysDebug.Log(string.Format("Hunter {0} JustCounter!", hunter.Id));
                    guardMode = GuardMode.JustCounter;
                }
                else
                {
                    DRAROTEC.SysDebug.Log(string.Format("Hunter {0} Counter!", hunter.Id));
                    guardMode = GuardMode.Counter;
                }
                // Both variants time their window off the first attack.
                guardTime = firstAttackTime;
                return true;
            }
            return false;
        }

        private void DecideGuardMode(BattleMaster battleMaster, Hunter hunter, BattleRules.AIRule aiRule)
        {
            // Guard is skipped while a DamageShield condition flag is set; otherwise it is taken
            // on guardRate percent of rolls.
            if (!hunter.ConditionFlag.Check(Hunter.ConditionFlagFactor.DamageShield) && UnityEngine.Random.Range(1, 100) <= aiRule.guardRate)
            {
                // Just guard needs the first-attack timer, and its window is measured from
                // firstAttackTime.
                if (firstAttackTime > 0f && UnityEngine.Random.Range(1, 100) <= aiRule.justGuardRate)
                {
                    guardMode = GuardMode.JustGuard;
                    guardTime = firstAttackTime;
                }
                else
                {
                    guardMode = GuardMode.Guard;
                }
            }
            else
            {
                guardMode = GuardMode.None;
            }
        }

        private bool DoGuard()
        {
            // The guard input is expressed as Attack on button 0.
            operation.type = RpgOperationType.Attack;
            operation.buttonNo = 0;
            return true;
        }

        private bool DoCombineGearBurst()
        {
            // The first gear type in enum order whose combined burst has an invoker is chosen.
            foreach (GearType gear in Enum.GetValues(typeof(GearType)))
            {
                BattleContext.CombineInfo combine = BattleContext.Instance.GetCombineInfo(gear);
                if (combine.invokerId >= 0)
                {
                    operation.type = RpgOperationType.GearBurst;
                    // Burst buttons are numbered from 1, one per gear type in enum order.
                    operation.buttonNo = (int)gear + 1;
                    return true;
                }
            }
            return false;
        }

        private bool DoGearBurst(BattleMaster battleMaster, Hunter hunter)
        {
            // Only profiles flagged for NPC bursts may burst, and a Seal condition also blocks it.
            if (!hunter.Status.Profile.isNpcGearBurst)
            {
                return false;
            }

            if (hunter.Condition.Check(Hunter.ConditionFactor.Seal))
            {
                return false;
            }

            // Among gear types with a full gauge the highest priority wins, and a tie keeps the
            // earlier type because the comparison is strict. Starting at -1 lets any full gauge
            // qualify.
            int priority = -1;
            foreach (GearType gear in Enum.GetValues(typeof(GearType)))
            {
                if (hunter.Status.IsMaxBurstGauge(gear))
                {
                    var burst = hunter.Status.Profile.GetGearBurstBaseData(gear);
                    int burstPriority = GetGearBurstPriority(battleMaster, hunter, burst);
                    if (priority < burstPriority)
                    {
                        operation.type = RpgOperationType.GearBurst;
                        operation.buttonNo = (int)gear + 1;
                        priority = burstPriority;
                    }
                }
            }

            return priority >= 0;
        }

        private bool DMonsterBurst(BattleMaster battleMaster, Hunter hunter)
        {
            if (!hunter.Status.Profile.isNpcGearBurst)
            {
                return false;
            }

            if (hunter.Status.IsMaxMonsterBurstGauge())
            {
                operation.type = RpgOperationType.MonsterBurst;
                operation.buttonNo = 1;
                return true;
            }

            return false;
        }

        private int GetGearBurstPriority(BattleMaster battleMaster, Hunter hunter, Simulation.SimJsonGearBurstBaseData baseData)
        {
            // Every burst scores 0 here, so DoGearBurst ends up using the first full gauge in enum
            // order.
            return 0;
        }

        private int HasAffectInGearBurst(Simulation.SimJsonGearBurstBaseData baseData, int affect)
        {
            // Returns the target of the first of the five affect slots whose id matches, or -1
            // when none does.
            if (baseData.affect1.affectId == affect) { return baseData.target1; }
            if (baseData.affect2.affectId == affect) { return baseData.target2; }
            if (baseData.affect3.affectId == affect) { return baseData.target3; }
            if (baseData.affect4.affectId == affect) { return baseData.target4; }
            if (baseData.affect5.affectId == affect) { return baseData.target5; }
            return -1;
        }

        private bool DoBiAttack(BattleMaster battleMaster, Hunter hunter, BattleRules.AIRule aiRule)
        {
            HunterStatus status = hunter.Status;
            // Value1 is the combo anim type and Value2 the position within it; a position of 0
            // means a new combo starts.
            int animType = status.BiAttackIndex.Value1;
            int count = status.BiAttackIndex.Value2;
            if (count == 0)
            {
                // Integer Random.Range excludes its max, so the length runs from biAttackMin to
                // one below the maximum combo.
                biAttackCount = UnityEngine.Random.Range(aiRule.biAttackMin, status.BiAttackData.GetMaxCombo(animType));
            }

            // The special attack is due at the end of the rolled length on anim type 0, or at any
            // time under Shackle, unless one is already running.
            bool isSpAttackTiming = animType == 0 && count == biAttackCount;
            bool isTransitionSp = !isSpAttack && (isSpAttackTiming || hunter.Condition.Check(Hunter.ConditionFactor.Shackle));

            switch (hunter.Status.Profile.option.weaponType)
            {
                case BattleWeapon.Sword:
                    if (count == 0 && DecideInvokePotion(battleMaster, hunter) && DoInvokePotion())
                    {
                        DecideAction(battleMaster, hunter, operation);
                    }
                    break;

                case BattleWeapon.Lance:
                    // A lance never transitions to a special attack here; at its due point, if any
                    // monster can attack, it may set a counter mode that ControlAction fires
                    // later.
                    if (isSpAttackTiming && IsMonsterAttackState(battleMaster.MonsterList))
                    {
                        DecideCounterMode(battleMaster, hunter, aiRule);
                    }
                    isTransitionSp = false;
                    break;

                case BattleWeapon.Hammer:
                    // Hammer power attacks are tried only at combo start, with a stock available
                    // and the cooldown finished.
                    if (status.WeaponGimmickLevel > 0 && count == 0)
                    {
                        HunterStatus.HammerPowerGaugeParams powerGaugeParams = status.HammerSpecialData;
                        if (powerGaugeParams.StockValue > 0 && powerGaugeParams.IsCoolTimeFinished)
                        {
                            // Skipped until the stock has grown past the value remembered at the
                            // last declined roll.
                            if (check_stock < powerGaugeParams.StockValue)
                            {
                                var CustomData = HunterData.Instance.hammerData;
                                // With more than one stock, the hammer data decides between a
                                // charged power attack and a plain one.
                                if (powerGaugeParams.StockValue > 1)
                                {
                                    if (CustomData.CheckUseChargePowerAttack(hunter))
                                    {
                                        return DoInvokeChargePowerAtk();
                                    }
                                    else
                                    {
                                        return DoInvokePowerAtk();
                                    }
                                }
                                else
                                {
                                    // With one stock the attack fires when the roll is at least
                                    // AIRate; otherwise the stock level is remembered so the roll
                                    // is not repeated every frame.
                                    if (UnityEngine.Random.Range(1, 100) >= CustomData.powerAtkInfo.AIRate)
                                    {
                                        return DoInvokePowerAtk();
                                    }
                                    else
                                    {
                                        check_stock = powerGaugeParams.StockValue;
                                    }
                                }
                            }
                        }
                    }
                    break;

                case BattleWeapon.Bow:
                    // Bow tapping stores a coroutine for ControlAction to step, and the special
                    // attack is still pressed below. For example, extraParam1 of 10 rolls 2 to 9
                    // taps, and optionParam 0.5 with 4 taps gives a 0.125 second interval.
                    if (status.WeaponGimmickLevel > 0 && isTransitionSp && UnityEngine.Random.Range(1, 100) <= aiRule.tappingAttackRate)
                    {
                        var optionInfo = status.BiAttackData.GetOption(status.FirstComboCount);
                        int tappingNum = optionInfo != null ? optionInfo.extraParam1 : 10;
                        int rand = UnityEngine.Random.Range(2, tappingNum);
                        float interval = (optionInfo != null ? optionInfo.optionParam : 0.5f) / rand;
                        spAttackAction = DoTappingAction(battleMaster, hunter, rand, interval);
                    }
                    break;

                case BattleWeapon.Cannon:
                    var gunState = hunter.GetComponent<GunslingerAttackState>();
                    // At combo start the cannon may roll a mode change and send it directly;
                    // isSpAttackTiming is then set so no normal attack follows unless a Shackle
                    // transition is pending.
                    if (count == 0 && animType == 0)
                    {
                        if (DecideInvokeCannonMode(battleMaster, hunter) && DoInvokeCannonMode())
                        {
                            DecideAction(battleMaster, hunter, operation);
                            isSpAttackTiming = true;
                        }
                    }
                    else if (animType > 0 || isTransitionSp)
                    {
                        // In Cannon mode and not already firing, results for every timing step are
                        // rolled once with the NPC bad, good and perfect rates, and the special
                        // attack starts. While rolled results are still waiting to be used, the
                        // special attack is held back.
                        if (!gunState.IsSpAttack && gunState.GunMode == GunslingerAttackState.Mode.Cannon)
                        {
                            if (cannonResults == null)
                            {
                                var cannonData = HunterData.Instance.cannonData;
                                npcCannonPlay = true;
                                cannonResults = new int[cannonData.CannonTimingInfoNum];
                                for (int i = 0; i < cannonResults.Length; i++)
                                {
                                    var cannonTimingInfo = cannonData.GetCannonTimingInfo(i);
                                    int result = battleMaster.Judgment.SelectWithRoulette(cannonTimingInfo.npcBadRate, cannonTimingInfo.npcGoodRate, cannonTimingInfo.npcPerfectRate);
                                    cannonResults[i] = result;
                                }
                                isTransitionSp = true;
                            }
                            else
                            {
                                isTransitionSp = false;
                            }
                        }
                    }
                    break;

                case BattleWeapon.Rod:
                    // At combo start the rod picks a target skill when it has none, and switches
                    // its selection while the selection differs from that target.
                    if (count == 0 && animType == 0)
                    {
                        if (skillTargetId < 0)
                        {
                            DecideSkillTargetId(battleMaster, hunter);
                        }
                        if (skillTargetId >= 0 && status.SkillSelectId != skillTargetId)
                        {
                            return DoSkillSelect();
                        }
                    }
                    break;
            }

            // Otherwise a normal attack on button 1 is sent, except at the special-attack timing
            // with no transition, where nothing is chosen.
            if (isTransitionSp)
            {
                return DoSpAttack();
            }
            else if (!isSpAttackTiming)
            {
                operation.type = RpgOperationType.Attack;
                operation.buttonNo = 1;
                return true;
            }

            return false;
        }

        private bool DoSpAttack()
        {
            // Clearing skillTargetId makes the rod pick a new target on its next combo.
            isSpAttack = true;
            skillTargetId = -1;
            operation.type = RpgOperationType.Attack;
            operation.buttonNo = 2;
            return true;
        }

        private bool DoSkillSelect()
        {
            operation.type = RpgOperationType.Option;
            operation.buttonNo = 1;
            return true;
        }

        private bool DoInvokePotion()
        {
            operation.type = RpgOperationType.Option;
            operation.buttonNo = 2;
            return true;
        }

        private bool DoInvokeCannonMode()
        {
            operation.type = RpgOperationType.Option;
            operation.buttonNo = 3;
            return true;
        }

        private bool DoInvokePowerAtk()
        {
            operation.type = RpgOperationType.Option;
            operation.buttonNo = 4;
            check_stock = 0;
            return true;
        }

        private bool DoInvokeChargePowerAtk()
        {
            operation.type = RpgOperationType.OptionPress;
            operation.buttonNo = 4;
            check_stock = 0;
            return true;
        }

        /// <summary>
        /// Life-rate bands are 25 and below, up to 50, up to 75, and above 75. For example, a life
        /// rate of 40 with a roll of 30 counters when counterRateHP50 is 30 or more.
        /// </summary>
        private bool IsInvokeCounter(int hp, int roulette, BattleRules.AIRule aiRule)
        {
            if (hp <= 25)
            {
                return roulette <= aiRule.counterRateHP25;
            }
            else if (hp <= 50)
            {
                return roulette <= aiRule.counterRateHP50;
            }
            else if (hp <= 75)
            {
                return roulette <= aiRule.counterRateHP75;
            }
            else
            {
                return roulette <= aiRule.counterRateHP100;
            }
        }

        /// <summary>
        /// Rolls a result for one cannon timing step, or returns -1 without cannon data or outside
        /// Cannon mode.
        /// </summary>
        private int DecideCannonNextPolicy(BattleMaster battleMaster, GunslingerAttackState state, int index)
        {
            var cannonData = HunterData.Instance.cannonData;
            if (cannonData != null)
            {
                switch (state.GunMode)
                {
                    case GunslingerAttackState.Mode.Cannon:
                        var timingInfo = cannonData.GetCannonTimingInfo(index);
                        return battleMaster.Judgment.SelectWithRoulette(timingInfo.npcBadRate, timingInfo.npcGoodRate, timingInfo.npcPerfectRate);
                }
            }
            return -1;
        }

        private void DecideSkillTargetId(BattleMaster battleMaster, Hunter hunter)
        {
            // Without the rod attack state skillTargetId stays -1.
            RodAttackState state = hunter.GetComponent<RodAttackState>();
            if (state == null)
            {
                return;
            }

            Simulation.SimJsonRodInfo rodRule = hunter.Status.Profile.customData as Simulation.SimJsonRodInfo;
            RodCustomData.SkillSelectGuide guide = CheckSkillSelectGuide(battleMaster, hunter);
            // Without rod data or a matching guide the current selection becomes the target, so no
            // switch happens.
            if (rodRule == null || guide == null)
            {
                skillTargetId = hunter.Status.SkillSelectId;
                return;
            }

            int skillNum = rodRule.info.Length;
            // One weight per rod skill, built up by additive passes; the highest weight wins.
            int[] weights = new int[skillNum];
            if (guide.condId == RodCustomData.SkillSelectCondId.ActiveMonsterAura)
            {
                CalcSkillWeightByMonsterAura(rodRule, battleMaster.MonsterList, hunter.Status.SkillSelectId, weights);
            }
            if (guide.condId == RodCustomData.SkillSelectCondId.ActiveHunterCondition)
            {
                CalcSkillWeightByHunterCondition(rodRule, battleMaster.HunterList, hunter.Status.SkillSelectId, weights);
            }
            // ジャンルによる重みづけは一番最後に
            CalcSkillWeightByGenre(rodRule, guide, weights);
            // Skills at their use limit are set to -1 last, so no earlier bonus can bring them
            // back.
            CalcSkillWeightByRemain(rodRule, state.InvokedCounts, weights);
            // Starting at -1 with a strict comparison keeps the lowest index on ties and never
            // picks a -1 weight; if every weight is -1, skillTargetId stays -1.
            int maxWeight = -1;
            for (int i = 0; i < weights.Length; i++)
            {
                int weight = weights[i];
                if (weight > maxWeight)
                {
                    skillTargetId = i;
                    maxWeight = weight;
                }
            }

            DRAROTEC.SysDebug.Log(string.Format("ハンター{0} : 選択したスキル {1} 条件 {2}({3})",
                hunter.Id, skillTargetId + 1, guide.condId, guide.condParam));
        }

        private RodCustomData.SkillSelectGuide CheckSkillSelectGuide(BattleMaster battleMaster, Hunter hunter)
        {
            RodCustomData customData = HunterData.Instance.rodData;
            // Life is summed as long; dead hunters still count toward both sums.
            long lifeSum = 0;
            long maxLifeSum = 0;
            int aliveCount = 0;
            foreach (var h in battleMaster.HunterList)
            {
                lifeSum += h.Status.Life;
                maxLifeSum += h.Status.MaxLife;
                if (h.Status.IsAlive)
                {
                    aliveCount++;
                }
            }
            // For example, 300 of 1200 total life gives a rate of 25.
            int lifeRate = (int)((lifeSum * 100) / maxLifeSum);
            // Guides are checked in list order and the first whose condition holds is returned;
            // null when none holds.
            foreach (var guide in customData.skillGuides)
            {
                switch (guide.condId)
                {
                    case RodCustomData.SkillSelectCondId.ActiveMonsterAura:
                        foreach (var monster in battleMaster.MonsterList)
                        {
                            // Aux conditions count for monsters, and non-aux conditions for
                            // hunters in the next case.
                            if (monster.Condition.IsAnyActive((info) => info.IsAux))
                            {
                                return guide;
                            }
                        }
                        break;

                    case RodCustomData.SkillSelectCondId.ActiveHunterCondition:
                        foreach (var h in battleMaster.HunterList)
                        {
                            if (h.Condition.IsAnyActive((info) => !info.IsAux))
                            {
                                return guide;
                            }
                        }
                        break;

                    case RodCustomData.SkillSelectCondId.BelowAliveHunter:
                        // condParam is a hunter count here and a life percent for BelowHunterHp.
                        if (aliveCount <= guide.condParam)
                        {
                            return guide;
                        }

                        break;

                    case RodCustomData.SkillSelectCondId.DebuffMonsterStatus:
                        foreach (var monster in battleMaster.MonsterList)
                        {
                            if (monster.BuffStatus.IsAnyActive((info) => info.IsDown))
                            {
                                return guide;
                            }
                        }
                        break;

                    case RodCustomData.SkillSelectCondId.DebuffHunterStatus:
                        foreach (var h in battleMaster.HunterList)
                        {
                            if (h.BuffStatus.IsAnyActive((info) => info.IsDown))
                            {
                                return guide;
                            }
                        }
                        break;

                    case RodCustomData.SkillSelectCondId.EnchantHunterStatus:
                        foreach (var h in battleMaster.HunterList)
                        {
                            if (h.Enchant.IsAnyActive(null))
                            {
                                return guide;
                            }
                        }
                        break;

                    case RodCustomData.SkillSelectCondId.MultiBuffHunterStatus:
                        foreach (var h in battleMaster.HunterList)
                        {
                            if (h.MultiBuff.IsAnyActive(null))
                            {
                                return guide;
                            }
                        }
                        break;

                    case RodCustomData.SkillSelectCondId.BelowHunterHp:
                        if (lifeRate <= guide.condParam)
                        {
                            return guide;
                        }
                        break;
                }
            }
            return null;
        }

        private bool DecideInvokeCannonMode(BattleMaster battleMaster, Hunter hunter)
        {
            HunterStatus status = hunter.Status;
            GunslingerAttackState attackState = hunter.GetComponent<GunslingerAttackState>();
            // A cannon mode change needs a gunslinger state, a gimmick level above zero and a
            // matching guide.
            if (attackState != null && status.WeaponGimmickLevel > 0)
            {
                CannonCustomData cannonData = HunterData.Instance.cannonData;
                CannonCustomData.ModeChangeGuide guide = CheckModeChangeGuide(battleMaster, hunter);
                if (guide != null)
                {
                    // NowAI values 1, 0 and 2 each use their own cooldown and rates; any other
                    // value never switches.
                    switch (status.NowAI)
                    {
                        case 1:
                            // The cooldown restarts on every roll, whether it succeeds or not, so
                            // a failed roll waits a full cooldown.
                            if (Time.time - cannonCoolTime >= cannonData.coolTime.attackCoolTime)
                            {
                                cannonCoolTime = Time.time;
                                if (attackState.GunMode == GunslingerAttackState.Mode.Gatling)
                                {
                                    return UnityEngine.Random.Range(1, 100) <= guide.attackGatlingRate;
                                }
                                else
                                {
                                    return UnityEngine.Random.Range(1, 100) <= guide.attackCannonRate;
                                }
                            }
                            break;

                        case 0:
                            if (Time.time - cannonCoolTime >= cannonData.coolTime.balanceCoolTime)
                            {
                                cannonCoolTime = Time.time;
                                if (attackState.GunMode == GunslingerAttackState.Mode.Gatling)
                                {
                                    return UnityEngine.Random.Range(1, 100) <= guide.balanceGatlingRate;
                                }
                                else
                                {
                                    return UnityEngine.Random.Range(1, 100) <= guide.balanceCannonRate;
                                }
                            }
                            break;

                        case 2:
                            if (Time.time - cannonCoolTime >= cannonData.coolTime.defenceCoolTime)
                            {
                                cannonCoolTime = Time.time;
                                if (attackState.GunMode == GunslingerAttackState.Mode.Gatling)
                                {
                                    return UnityEngine.Random.Range(1, 100) <= guide.defenceGatlingRate;
                                }
                                else
                                {
                                    return UnityEngine.Random.Range(1, 100) <= guide.defenceCannonRate;
                                }
                            }
                            break;
                    }
                }
            }
            return false;
        }

        private CannonCustomData.ModeChangeGuide CheckModeChangeGuide(BattleMaster battleMaster, Hunter hunter)
        {
            CannonCustomData customData = HunterData.Instance.cannonData;
            CannonCustomData.ModeChangeGuide retGuide = null;

            foreach (var guide in customData.guideList)
            {
                CannonCustomData.ModeChangeCondId condId = guide.condId;
                Monster leaderMonster = battleMaster.LeaderMonster;
                if (leaderMonster != null)
                {
                    // This counter-fire check ignores the guide's condId. When the leader is not
                    // invincible, has IsHitAttack set, is off the ground and its fgType equals the
                    // weapon's counter-fire type, the first guide examined is taken.
                    if (!leaderMonster.IsInvincible && leaderMonster.Status.IsHitAttack)
                    {
                        var weaponBaseData = hunter.Status.Profile.GetGearBaseData(GearType.Weapon);
                        var fireType = GearAffectUtils.GetCannonCounterFire(weaponBaseData);
                        if (fireType > 0 && !leaderMonster.Status.IsGround && leaderMonster.Status.Profile.baseData.fgType == fireType)
                        {
                            retGuide = guide;
                            break;
                        }
                    }

                    // The leader's aura conditions then select guides by condId.
                    if (condId == CannonCustomData.ModeChangeCondId.Ignore && leaderMonster.Condition.Check(Monster.ConditionFactor.AuraOverLimit))
                    {
                        retGuide = guide;
                        break;
                    }
                    else if (condId == CannonCustomData.ModeChangeCondId.Limit && leaderMonster.Condition.Check(Monster.ConditionFactor.AuraUnderLimit))
                    {
                        retGuide = guide;
                        break;
                    }
                    else if (condId == CannonCustomData.ModeChangeCondId.AntiCombo && leaderMonster.Condition.Check(Monster.ConditionFactor.AuraAntiCombo))
                    {
                        retGuide = guide;
                        break;
                    }
                }

                HunterStatus status = hunter.Status;
                // Wave-start guides depend on the StartAction flag, which ControlActionEnter
                // clears after StartAction.
                if (condId == CannonCustomData.ModeChangeCondId.WaveStart)
                {
                    if ((status.NowActionPolicy & HunterStatus.ActionPolicy.StartAction) != 0)
                    {
                        retGuide = guide;
                        break;
                    }
                }
                else if (condId == CannonCustomData.ModeChangeCondId.BossWaveStart)
                {
                    if ((status.NowActionPolicy & HunterStatus.ActionPolicy.StartAction) != 0 && battleMaster.MonsterCommon.IsBoss)
                    {
                        retGuide = guide;
                        break;
                    }
                }
            }
            return retGuide;
        }

        private bool DecideInvokePotion(BattleMaster battleMaster, Hunter hunter)
        {
            HunterStatus status = hunter.Status;
            if (status.WeaponGimmickLevel > 0)
            {
                SwordCustomData.MagicPotionGuide guide = CheckMagicPotionGuide(battleMaster, hunter);
                if (guide != null)
                {
                    // A NowAI beyond the rate array never triggers a potion.
                    if (status.NowAI < guide.invokeRates.Length)
                    {
                        int roulette = UnityEngine.Random.Range(1, 100);
                        return roulette <= guide.invokeRates[status.NowAI];
                    }
                }
            }
            return false;
        }

        private SwordCustomData.MagicPotionGuide CheckMagicPotionGuide(BattleMaster battleMaster, Hunter hunter)
        {
            SwordCustomData customData = HunterData.Instance.swordData;
            HunterStatus status = hunter.Status;
            int lifeRate = status.GetLifeRate();

            // The first matching guide in list order wins; null when none match.
            foreach (SwordCustomData.MagicPotionGuide guide in customData.potionGuides)
            {
                switch (guide.condId)
                {
                    case SwordCustomData.MagicPotionCondId.WaveStart:
                        if ((status.NowActionPolicy & HunterStatus.ActionPolicy.StartAction) != 0)
                        {
                            return guide;
                        }
                        break;

                    case SwordCustomData.MagicPotionCondId.BossWaveStart:
                        if ((status.NowActionPolicy & HunterStatus.ActionPolicy.StartAction) != 0 && battleMaster.MonsterCommon.IsBoss)
                        {
                            return guide;
                        }
                        break;

                    case SwordCustomData.MagicPotionCondId.BelowOwnHp:
                        if (lifeRate <= guide.condParam)
                        {
                            return guide;
                        }
                        break;
                }
            }
            return null;
        }

        private void CalcSkillWeightByMonsterAura(Simulation.SimJsonRodInfo rodInfo, Monster[] monsters, int skillSelectId, int[] weights)
        {
            int skillNum = weights.Length;
            for (int s = 0; s < skillNum; s++)
            {
                var rodInfoData = rodInfo.info[s];
                // Rotational bonus that ranks the current selection highest, then the skills after
                // it. For example, with 4 skills and selection 1, skill 1 gets 4, skill 2 gets 3,
                // skill 3 gets 2 and skill 0 gets 1.
                int prioritize = skillNum - (skillNum + s - skillSelectId) % skillNum;
                foreach (Monster monster in monsters)
                {
                    if (monster.Status.IsAlive)
                    {
                        for (int i = 0; i < rodInfoData.aura.Length; i++)
                        {
                            if (monster.Condition.Check((Monster.ConditionFactor)rodInfoData.aura[i]))
                            {
                                // Adds once for each living monster and each matching aura entry,
                                // so several matches stack.
                                weights[s] += 10 + prioritize;
                            }
                        }
                    }
                }
            }
        }

        private void CalcSkillWeightByHunterCondition(Simulation.SimJsonRodInfo rodInfo, Hunter[] hunters, int skillSelectId, int[] weights)
        {
            int skillNum = weights.Length;
            for (int s = 0; s < skillNum; s++)
            {
                var rodInfoData = rodInfo.info[s];
                int prioritize = skillNum - (skillNum + s - skillSelectId) % skillNum;
                foreach (var hunter in hunters)
                {
                    if (hunter.Status.IsAlive)
                    {
                        for (int i = 0; i < rodInfoData.stat.Length; i++)
                        {
                            if (hunter.Condition.Check((Hunter.ConditionFactor)rodInfoData.stat[i]))
                            {
                                // Same scoring as the aura pass, but over the conditions of living
                                // hunters.
                                weights[s] += 10 + prioritize;
                            }
                        }
                    }
                }
            }
        }

        private void CalcSkillWeightByGenre(Simulation.SimJsonRodInfo rodInfo, RodCustomData.SkillSelectGuide skillGuide, int[] weights)
        {
            for (int s = 0; s < weights.Length; s++)
            {
                var rodInfoData = rodInfo.info[s];
                int ids = skillGuide.genreIds.Length;
                for (int i = 0; i < ids; i++)
                {
                    if (skillGuide.genreIds[i] == rodInfoData.category)
                    {
                        // Earlier genres in the guide score more, and only the first match counts.
                        // With 3 genre ids, a match at index 0 adds 3 and a match at index 2 adds
                        // 1.
                        weights[s] += ids - i;
                        break;
                    }
                }
            }
        }

        private void CalcSkillWeightByRemain(Simulation.SimJsonRodInfo rodInfo, int[] invokedCounts, int[] weights)
        {
            if (invokedCounts != null)
            {
                // Only skills covered by both arrays are checked; a limit of 0 or less means
                // unlimited.
                int count = Mathf.Min(invokedCounts.Length, weights.Length);
                for (int i = 0; i < count; i++)
                {
                    int limit = rodInfo.info[i].limitNum;
                    if (limit > 0 && limit <= invokedCounts[i])
                    {
                        weights[i] = -1;
                    }
                }
            }
        }

        /// <summary>
        /// Bow tapping script stepped one frame per MoveNext by ControlAction. It releases the
        /// charge, presses the special attack, waits for the firing state, then taps button 2 a set
        /// number of times at the given interval.
        /// </summary>
        private IEnumerator DoTappingAction(BattleMaster battleMaster, Hunter hunter, int tappingNum, float interval)
        {
            HunterStatus status = hunter.Status;

            bool isLoop = true;
            // 先行入力
            while (isLoop)
            {
                // Waits until anim type 1 appears, then releases button 2 once.
                if (status.BiAttackIndex.Value1 == 1)
                {
                    operation.type = RpgOperationType.Release;
                    operation.buttonNo = 2;
                    DecideAction(battleMaster, hunter, operation);
                    isLoop = false;
                }
                yield return null;
            }

            // SP攻撃
            operation.type = RpgOperationType.Attack;
            operation.buttonNo = 2;
            DecideAction(battleMaster, hunter, operation);
            yield return null;

            // 発射準備まで待機
            isLoop = true;
            while (isLoop)
            {
                // Tapping starts only once the hunter state reads OnContinuous.
                if (string.Equals(hunter.NowState, "OnContinuous"))
                {
                    isLoop = false;
                }
                yield return null;
            }

            // SP連打
            float delayTime = Time.deltaTime;
            // delayTime starts at one frame's length, so the first tap waits at least one frame.
            while (tappingNum > 0)
            {
                while (delayTime >= 0f)
                {
                    // A held button 2 is released during each wait, so each tap is sent as a new
                    // press.
                    if (status.IsSpPress)
                    {
                        operation.type = RpgOperationType.Release;
                        operation.buttonNo = 2;
                        DecideAction(battleMaster, hunter, operation);
                    }

                    delayTime -= Time.deltaTime;
                    yield return null;
                }

                operation.type = RpgOperationType.Attack;
                operation.buttonNo = 2;
                DecideAction(battleMaster, hunter, operation);
                tappingNum--;
                // Overshoot carries into the next wait: an interval of 0.125 after ending at -0.01
                // gives 0.115, and the result never drops below 0.
                delayTime = Mathf.Max(0.0f, delayTime + interval);
                yield return null;
            }
        }
    }

}
