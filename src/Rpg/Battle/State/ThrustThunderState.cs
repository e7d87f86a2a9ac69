/*
 * Runs a capture action that bounces one held hunter, strikes it once and then damages it, with no
 * abort path. Success entry puts the first target in a bounce state timed to the length of the _e
 * clip. Each update then plays _e, _f and _g in turn, judging the hit once during _f and applying
 * the damage rate when _g starts. Failure plays _d. Both paths return the monster to "OnIdle" when
 * their last clip ends, and the phase field holds progress between calls.
 */
using System;
using Rpg.Battle.Data;
using UnityEngine;

namespace Rpg.Battle.State
{
    public class ThrustThunderState
    {
        /// <summary>
        /// 0 while _e plays, 1 while waiting for the _f hit frame, 2 while waiting for _f to end, 3
        /// while waiting for _g to end.
        /// </summary>
        protected int phase;
        private int damageRate;

        public void OnThrustThunder(BattleMaster battleMaster, Monster monster, Simulation.SimJsonMonsterActionParamData actionParam)
        {
            monster.SetState(battleMaster, "OnCapture", "OnThrustThunder", actionParam);
        }

        public Action OnThrustThunderSuccessEnter(BattleMaster battleMaster, Monster monster, Hunter[] targets, Simulation.SimJsonMonsterActionParamData actionParam)
        {
            MonsterStatus monsterStatus = monster.Status;
            Hunter hunter = targets[0];

            monsterStatus.CommonStatus.DamageCount = 0;
            this.phase = 0;
            this.damageRate = actionParam.extraParam2;
            monster.ChangeMotion(battleMaster, actionParam.name + "_e", actionParam.effectName, actionParam.speed, WrapMode.ClampForever);

            // Bounce duration in seconds is the _e clip length divided by its playback speed: a
            // 2-second clip at speed 0.5 gives 4 seconds. Falls back to 1 second when there is no
            // clip state.
            float bounceTime = 1.0f;
            if (monster.View.CurrentState != null)
            {
                bounceTime = monster.View.CurrentState.length / monster.View.CurrentState.speed;
            }
            hunter.SetState(battleMaster, "OnCapturedBounce", monster, BattlerView.EffectNodeId.EffectNode07, bounceTime);
            // Returns a cleanup action that frees the hunter only if it is still captured.
            return () =>
            {
                if (hunter.Status.IsCaptured)
                {
                    hunter.SetState(battleMaster, "OnCapturedEscape");
                }
            };
        }

        public void OnThrustThunderSuccess(BattleMaster battleMaster, Monster monster, Hunter[] targets, Simulation.SimJsonMonsterActionParamData actionParam)
        {
            MonsterView monsterView = monster.View;
            Hunter hunter = targets[0];

            if (monsterView.CurrentState != null)
            {
                switch (this.phase)
                {
                    case 0:
                        if (monsterView.IsAnimating == false)
                        {
                            monster.ChangeMotion(battleMaster, actionParam.name + "_f", actionParam.effectName, actionParam.speed, WrapMode.ClampForever);
                            this.phase = 1;
                        }
                        return;

                    case 1:
                        if (monsterView.IsAnimating)
                        {
                            // Clip frame from playback time, fraction dropped: 1.2 seconds at 30
                            // fps gives frame 36.
                            int frame = (int)(monsterView.CurrentState.time * monsterView.CurrentState.clip.frameRate);

                            Simulation.SimJsonMonsterAttackHitInfo hitInfo = actionParam.GetHitInfo(1);
                            // With no hit entry at index 1, or once _f has already stopped, the
                            // phase moves to 2 at once and no hit is judged.
                            if (hitInfo != null)
                            {
                                if (frame < hitInfo.frame)
                                {
                                    return;
                                }

                                int withoutDodgeMagicChance = battleMaster.Judgment.PlayRouletteWithSeed();
                                // The hit is judged only against the held hunter, with one fresh
                                // roll.
                                battleMaster.JudgeMonsterAttack(monster, hunter, hitInfo, withoutDodgeMagicChance, 0);
                                battleMaster.JudgeMonsterAffect(monster, hitInfo);
                            }
                        }

                        // Reached after the hit is judged or when there is nothing to wait for, so
                        // the hit fires at most once.
                        this.phase = 2;
                        return;

                    case 2:
                        if (monsterView.IsAnimating == false)
                        {
                            // After _f, _g starts and the held hunter takes damage once at the
                            // extraParam2 rate.
                            monster.ChangeMotion(battleMaster, actionParam.name + "_g", actionParam.effectName, actionParam.speed, WrapMode.ClampForever);
                            hunter.SetState(battleMaster, "OnCapturedDamage", monster, this.damageRate);
                            this.phase = 3;
                        }
                        return;
                }

                // Phase 3 waits for _g to end; a null animation state sends the monster idle at
                // once.
                if (monsterView.IsAnimating)
                {
                    return;
                }
            }

            monster.SetState(battleMaster, "OnIdle");
        }

        public void OnThrustThunderFailureEnter(BattleMaster battleMaster, Monster monster, Simulation.SimJsonMonsterActionParamData actionParam)
        {
            monster.ChangeMotion(battleMaster, actionParam.name + "_d", actionParam.effectName, actionParam.speed, WrapMode.ClampForever);
        }

        public void OnThrustThunderFailure(BattleMaster battleMaster, Monster monster, Simulation.SimJsonMonsterActionParamData actionParam)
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
