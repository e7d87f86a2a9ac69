/*
 * Runs a capture-and-throw action on one hunter. Success entry captures the first target and
 * records an abort threshold and a damage rate. Each update then waits for the hit frame of _e,
 * judges that hit once against every living hunter in the battle, and when _e ends plays _f and
 * damages the held hunter. If the monster's damage reaches the threshold during _e, the action
 * switches to the abort chain (_g, then _h) and releases the hunter. Failure plays _d, every path
 * returns the monster to "OnIdle", and the phase field carries progress between updates.
 */
using System;
using Rpg.Battle.Data;
using UnityEngine;

namespace Rpg.Battle.State
{
    public class ThrowHunterState
    {
        /// <summary>
        /// Success path: 0 before the _e hit is judged, 1 after it, 2 once _f has started; the
        /// abort path reuses 0 and 1 for _g and _h.
        /// </summary>
        protected int phase;
        private long abortDamage;
        private int damageRate;

        public void OnThrowHunter(BattleMaster battleMaster, Monster monster, Simulation.SimJsonMonsterActionParamData actionParam)
        {
            monster.SetState(battleMaster, "OnCapture", "OnThrowHunter", actionParam);
        }

        /// <summary>
        /// Returns a cleanup action that frees the hunter only if it is still captured.
        /// </summary>
        public Action OnThrowHunterSuccessEnter(BattleMaster battleMaster, Monster monster, Hunter[] targets, Simulation.SimJsonMonsterActionParamData actionParam)
        {
            MonsterStatus monsterStatus = monster.Status;
            Hunter hunter = targets[0];

            // Zeroed so the abort threshold counts only damage taken after the capture starts.
            monsterStatus.CommonStatus.DamageCount = 0;
            this.phase = 0;
            this.abortDamage = monster.Status.GetMaxLifeWithRate(actionParam.extraParam1, Simulation.SimConfigData.VALUE_RATE_100);
            this.damageRate = actionParam.extraParam2;
            monster.ChangeMotion(battleMaster, actionParam.name + "_e", actionParam.effectName, actionParam.speed, WrapMode.ClampForever);
            hunter.SetState(battleMaster, "OnCaptured", monster, BattlerView.EffectNodeId.EffectNode06);
            return () =>
            {
                if (hunter.Status.IsCaptured)
                {
                    hunter.SetState(battleMaster, "OnCapturedEscape");
                }
            };
        }

        public void OnThrowHunterSuccess(BattleMaster battleMaster, Monster monster, Hunter[] targets, Simulation.SimJsonMonsterActionParamData actionParam)
        {
            MonsterStatus monsterStatus = monster.Status;
            MonsterView monsterView = monster.View;
            Hunter hunter = targets[0];

            if (monsterView.CurrentState != null)
            {
                switch (this.phase)
                {
                    case 0:
                    // Both pre-throw phases keep checking the abort threshold, so the hold can
                    // still break after the hit has landed while _e plays.
                    case 1:
                        if (monsterStatus.CommonStatus.DamageCount >= this.abortDamage)
                        {
                            monster.SetState(battleMaster, "OnThrowHunterAbort", hunter, actionParam);
                        }
                        else if (monsterView.IsAnimating)
                        {
                            if(this.phase == 0)
                            {
                                // Clip frame from playback time: 0.5 seconds into a 30 fps clip
                                // gives frame 15; the cast drops the fraction.
                                int frame = (int)(monsterView.CurrentState.time * monsterView.CurrentState.clip.frameRate);


                                // With no hit entry at index 1 the phase stays 0 and _e plays out
                                // with no hit judged.
                                Simulation.SimJsonMonsterAttackHitInfo hitInfo = actionParam.GetHitInfo(1);

                                if (hitInfo != null)
                                {
                                    if (frame < hitInfo.frame)
                                    {
                                        // Returns until the hit frame; once it is reached the hit
                                        // is judged in this call, and phase 1 keeps it from
                                        // repeating.
                                        return;
                                    }

                                    // One roll is shared by every hunter judged for this hit.
                                    int withoutDodgeMagicChance = battleMaster.Judgment.PlayRouletteWithSeed();
                                    // Every living hunter in the battle is judged, not only the
                                    // held one.
                                    foreach (Hunter checkHunter in battleMaster.HunterList)
                                    {
                                        if (checkHunter.Status.IsAlive)
                                        {
                                            battleMaster.JudgeMonsterAttack(monster, checkHunter, hitInfo, withoutDodgeMagicChance, 0);
                                        }
                                    }
                                    battleMaster.JudgeMonsterAffect(monster, hitInfo);

                                    this.phase = 1;
                                }
                            }
                        }
                        else
                        {
                            // _e has ended, whether or not its hit frame was reached: start _f and
                            // damage the held hunter once.
                            monster.ChangeMotion(battleMaster, actionParam.name + "_f", actionParam.effectName, actionParam.speed, WrapMode.ClampForever);
                            hunter.SetState(battleMaster, "OnCapturedDamage", monster, this.damageRate);
                            this.phase = 2;
                        }
                        return;
                }

                // Phase 2 waits for _f to end; a null animation state sends the monster idle at
                // once.
                if (monsterView.IsAnimating)
                {
                    return;
                }
            }

            monster.SetState(battleMaster, "OnIdle");
        }

        /// <summary>
        /// Frees the hunter as soon as the abort starts, while _g plays.
        /// </summary>
        public void OnThrowHunterAbortEnter(BattleMaster battleMaster, Monster monster, Hunter hunter, Simulation.SimJsonMonsterActionParamData actionParam)
        {
            this.phase = 0;
            monster.ChangeMotion(battleMaster, actionParam.name + "_g", actionParam.effectName, actionParam.speed, WrapMode.ClampForever);
            hunter.SetState(battleMaster, "OnCapturedEscape");
        }

        public void OnThrowHunterAbort(BattleMaster battleMaster, Monster monster, Hunter hunter, Simulation.SimJsonMonsterActionParamData actionParam)
        {
            MonsterView monsterView = monster.View;

            if (monsterView.CurrentState != null)
            {
                switch (this.phase)
                {
                    case 0:
                        if (monsterView.IsAnimating == false)
                        {
                            // After _g, cross-fades over 0.2 into _h; idle follows when _h ends.
                            monster.ChangeMotionCrossFade(battleMaster, actionParam.name + "_h", actionParam.effectName, actionParam.speed, 0.2f, WrapMode.ClampForever);
                            this.phase = 1;
                        }
                        return;
                }

                if (monsterView.IsAnimating)
                {
                    return;
                }
            }

            monster.SetState(battleMaster, "OnIdle");
        }

        public void OnThrowHunterFailureEnter(BattleMaster battleMaster, Monster monster, Simulation.SimJsonMonsterActionParamData actionParam)
        {
            monster.ChangeMotion(battleMaster, actionParam.name + "_d", actionParam.effectName, actionParam.speed, WrapMode.ClampForever);

        }

        public void OnThrowHunterFailure(BattleMaster battleMaster, Monster monster, Simulation.SimJsonMonsterActionParamData actionParam)
        {
            MonsterView monsterView = monster.View;

            // Waits for _d to end, then goes idle.
            if (monsterView.IsAnimating)
            {
                return;
            }

            monster.SetState(battleMaster, "OnIdle");
        }
    }
}
