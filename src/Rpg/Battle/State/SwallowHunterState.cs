/*
 * Runs a capture action that can hold up to three hunters at once. Success entry captures targets
 * in array order, one per effect node, and records how many in captureNum; later handlers touch
 * only that many leading entries of targets, so they rely on receiving the same array in the same
 * order. The monster plays _e, then _f while every held hunter takes damage, or breaks off through
 * _g and _h, releasing all of them, when its damage since entry reaches the threshold. Failure
 * plays _d, and each path ends at "OnIdle". The phase field carries progress between updates.
 */
using System;
using UnityEngine;

namespace Rpg.Battle.State
{
    public class SwallowHunterState
    {
        /// <summary>
        /// 0 while the first clip of a path plays, 1 after the follow-up clip starts.
        /// </summary>
        protected int phase;
        /// <summary>
        /// Damage the monster may take during the hold before it lets go, taken from its max life
        /// with extraParam1 as the rate.
        /// </summary>
        private long abortDamage;
        private int damageRate;
        /// <summary>
        /// Number of hunters actually captured, at most captureNodes.Length; bounds every later
        /// loop over targets.
        /// </summary>
        private int captureNum;
        /// <summary>
        /// One attachment node per captured hunter, in capture order; its length caps how many
        /// hunters are held.
        /// </summary>
        private static readonly BattlerView.EffectNodeId[] captureNodes = {
            BattlerView.EffectNodeId.EffectNode06,
            BattlerView.EffectNodeId.EffectNode07,
            BattlerView.EffectNodeId.EffectNode08
        };

        public void OnSwallowHunter(BattleMaster battleMaster, Monster monster, Simulation.SimJsonMonsterActionParamData actionParam)
        {
            monster.SetState(battleMaster, "OnCapture", "OnSwallowHunter", actionParam);
        }

        public Action OnSwallowHunterSuccessEnter(BattleMaster battleMaster, Monster monster, Hunter[] targets, Simulation.SimJsonMonsterActionParamData actionParam)
        {
            MonsterStatus monsterStatus = monster.Status;

            // Zeroed so the abort threshold counts only damage taken after the capture starts.
            monsterStatus.CommonStatus.DamageCount = 0;
            this.phase = 0;
            this.abortDamage = monster.Status.GetMaxLifeWithRate(actionParam.extraParam1, Simulation.SimConfigData.VALUE_RATE_100);
            this.damageRate = actionParam.extraParam2;
            monster.ChangeMotion(battleMaster, actionParam.name + "_e", actionParam.effectName, actionParam.speed, WrapMode.ClampForever);
            this.captureNum = 0;
            // With five targets, the first three are captured on nodes 06, 07 and 08 and
            // captureNum ends at 3, leaving the rest untouched; with fewer targets, all of them
            // are captured.
            foreach (Hunter hunter in targets)
            {
                if (this.captureNum >= captureNodes.Length)
                {
                    break;
                }

                hunter.SetState(battleMaster, "OnCaptured", monster, SwallowHunterState.captureNodes[this.captureNum]);
                this.captureNum++;
            }
            // The cleanup reads captureNum when it runs, not when it is created, and frees each
            // held hunter that is still captured.
            return () =>
            {
                for (int index = 0; index < this.captureNum; index++)
                {
                    Hunter hunter = targets[index];
                    if (hunter.Status.IsCaptured)
                    {
                        hunter.SetState(battleMaster, "OnCapturedEscape");
                    }
                }
            };
        }

        public void OnSwallowHunterSuccess(BattleMaster battleMaster, Monster monster, Hunter[] targets, Simulation.SimJsonMonsterActionParamData actionParam)
        {
            MonsterStatus monsterStatus = monster.Status;
            MonsterView monsterView = monster.View;

            if (monsterView.CurrentState != null)
            {
                switch (this.phase)
                {
                    case 0:
                        // Checked on every update while _e plays, ahead of the clip-end check.
                        if (monsterStatus.CommonStatus.DamageCount >= this.abortDamage)
                        {
                            monster.SetState(battleMaster, "OnSwallowHunterAbort", targets, actionParam);
                        }
                        else if (monsterView.IsAnimating == false)
                        {
                            monster.ChangeMotion(battleMaster, actionParam.name + "_f", actionParam.effectName, actionParam.speed, WrapMode.ClampForever);
                            // Each held hunter is damaged once, when _f starts, with extraParam2
                            // as the rate.
                            for (int index = 0; index < this.captureNum; index++)
                            {
                                Hunter hunter = targets[index];
                                hunter.SetState(battleMaster, "OnCapturedDamage", monster, this.damageRate);
                            }
                            this.phase = 1;
                        }
                        return;
                }

                // Phase 1 waits for _f to end; a null animation state skips straight to idle.
                if (monsterView.IsAnimating)
                {
                    return;
                }
            }

            monster.SetState(battleMaster, "OnIdle");
        }

        public void OnSwallowHunterAbortEnter(BattleMaster battleMaster, Monster monster, Hunter[] targets, Simulation.SimJsonMonsterActionParamData actionParam)
        {
            this.phase = 0;
            monster.ChangeMotion(battleMaster, actionParam.name + "_g", actionParam.effectName, actionParam.speed, WrapMode.ClampForever);
            // Frees every held hunter as soon as the abort starts.
            for (int index = 0; index < this.captureNum; index++)
            {
                Hunter hunter = targets[index];
                hunter.SetState(battleMaster, "OnCapturedEscape");
            }
        }

        public void OnSwallowHunterAbort(BattleMaster battleMaster, Monster monster, Hunter[] targets, Simulation.SimJsonMonsterActionParamData actionParam)
        {
            MonsterView monsterView = monster.View;

            if (monsterView.CurrentState != null)
            {
                switch (this.phase)
                {
                    case 0:
                        if (monsterView.IsAnimating == false)
                        {
                            // After _g, cross-fades over 0.2 into _h, then goes idle when _h ends.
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

        public void OnSwallowHunterFailureEnter(BattleMaster battleMaster, Monster monster, Simulation.SimJsonMonsterActionParamData actionParam)
        {
            monster.ChangeMotion(battleMaster, actionParam.name + "_d", actionParam.effectName, actionParam.speed, WrapMode.ClampForever);
        }

        public void OnSwallowHunterFailure(BattleMaster battleMaster, Monster monster, Simulation.SimJsonMonsterActionParamData actionParam)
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
