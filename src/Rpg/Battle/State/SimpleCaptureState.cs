/*
 * Runs a monster's single-target capture action as a set of state handlers, with transitions
 * requested through SetState by state name. The start handler hands control to the "OnCapture"
 * state. On success the enter method records an abort threshold and a damage rate and captures the
 * first target; the update method plays _e and then _f while the hunter takes damage, or switches
 * to the abort chain (_g, then _h) if the monster takes enough damage first. Failure plays _d, and
 * each update method sends the monster to "OnIdle" once its last clip ends. The phase field
 * carries progress between updates and is reset by the enter methods.
 */
using System;
using UnityEngine;

namespace Rpg.Battle.State
{
    public class SimpleCaptureState
    {
        /// <summary>
        /// 0 while the first clip of a path plays, 1 after the follow-up clip starts; in phase 1
        /// the update methods only wait for the clip to end.
        /// </summary>
        protected int phase;
        /// <summary>
        /// Damage the monster may take during the hold before the capture breaks, taken from its
        /// max life with extraParam1 as the rate.
        /// </summary>
        private long abortDamage;
        private int damageRate;

        public void OnSimpleCapture(BattleMaster battleMaster, Monster monster, Simulation.SimJsonMonsterActionParamData actionParam)
        {
            monster.SetState(battleMaster, "OnCapture", "OnSimpleCapture", actionParam);
        }

        /// <summary>
        /// Returns a cleanup action that frees the hunter only if it is still captured, so it does
        /// nothing once the abort path has already released it.
        /// </summary>
        public Action OnSimpleCaptureSuccessEnter(BattleMaster battleMaster, Monster monster, Hunter[] targets, Simulation.SimJsonMonsterActionParamData actionParam)
        {
            MonsterStatus monsterStatus = monster.Status;
            // Only the first target is captured; targets must hold at least one hunter.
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

        public void OnSimpleCaptureSuccess(BattleMaster battleMaster, Monster monster, Hunter[] targets, Simulation.SimJsonMonsterActionParamData actionParam)
        {
            MonsterStatus monsterStatus = monster.Status;
            MonsterView monsterView = monster.View;
            Hunter hunter = targets[0];

            // With no current animation state the switch is skipped and the monster goes idle at
            // once.
            if (monsterView.CurrentState != null)
            {
                switch (this.phase)
                {
                    case 0:
                        // Checked on every update while _e plays, ahead of the clip-end check, so
                        // reaching the threshold on the final frame still aborts.
                        if (monsterStatus.CommonStatus.DamageCount >= this.abortDamage)
                        {
                            monster.SetState(battleMaster, "OnSimpleCaptureAbort", hunter, actionParam);
                        }
                        else if (monsterView.IsAnimating == false)
                        {
                            monster.ChangeMotion(battleMaster, actionParam.name + "_f", actionParam.effectName, actionParam.speed, WrapMode.ClampForever);
                            // The hunter is damaged once, when _f starts, with extraParam2 as the
                            // rate.
                            hunter.SetState(battleMaster, "OnCapturedDamage", monster, this.damageRate);
                            this.phase = 1;
                        }
                        return;
                }

                // Phase 1 falls out of the switch and waits here for _f to end.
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
        public void OnSimpleCaptureAbortEnter(BattleMaster battleMaster, Monster monster, Hunter hunter, Simulation.SimJsonMonsterActionParamData actionParam)
        {
            this.phase = 0;
            monster.ChangeMotion(battleMaster, actionParam.name + "_g", actionParam.effectName, actionParam.speed, WrapMode.ClampForever);
            hunter.SetState(battleMaster, "OnCapturedEscape");
        }

        public void OnSimpleCaptureAbort(BattleMaster battleMaster, Monster monster, Hunter hunter, Simulation.SimJsonMonsterActionParamData actionParam)
        {
            MonsterView monsterView = monster.View;

            if (monsterView.CurrentState != null)
            {
                switch (this.phase)
                {
                    case 0:
                        if (monsterView.IsAnimating == false)
                        {
                            // After _g, cross-fades over 0.2 into _h; the monster goes idle when
                            // _h ends.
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

        public void OnSimpleCaptureFailureEnter(BattleMaster battleMaster, Monster monster, Simulation.SimJsonMonsterActionParamData actionParam)
        {
            monster.ChangeMotion(battleMaster, actionParam.name + "_d", actionParam.effectName, actionParam.speed, WrapMode.ClampForever);
        }

        public void OnSimpleCaptureFailure(BattleMaster battleMaster, Monster monster, Simulation.SimJsonMonsterActionParamData actionParam)
        {
            MonsterView monsterView = monster.View;

            if (monsterView.IsAnimating)
            {
                return;
            }

            monster.SetState(battleMaster, "OnIdle");
        }
    }
}
