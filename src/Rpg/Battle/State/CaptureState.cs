/*
 * Runs a monster's capture attack as a chain of named states that are switched with
 * monster.SetState. OnCapture plays the sequential motion. At the first hit frame of phase C or
 * C_lp it judges every hunter once and reports each result to JudgeMonsterCapture. When the
 * animation ends, it moves to OnCaptureWaitResponse. Replies that arrive through OnCaptureResponse
 * are collected in responseList. While the monster is responsible, a HunterCapturedResponse
 * command is queued once no live, non-invincible hunter is unanswered, or once captureLimitTime
 * has passed. OnCaptureEnter must run first, because it resets responseList and stores the name
 * that OnCaptureSuccess and OnCaptureFailure extend with "Success" or "Failure".
 */
using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using Rpg.Battle.Data;
using Rpg.Battle.Command;
using Simulation;
using Rpg.Battle.Effector;
using Random = UnityEngine.Random;

namespace Rpg.Battle.State
{
    /// <summary>
    /// 捕獲攻撃状態
    /// </summary>
    public class CaptureState : MonsterStateBase
    {
        /// <summary>
        /// 捕獲成功時の遷移先ステートメソッド名。
        /// </summary>
        private string redirectMethodName;

        /// <summary>
        /// 捕獲攻撃開始時刻
        /// </summary>
        private float captureStartTime;

        /// <summary>
        /// 捕獲攻撃応答リスト。
        /// </summary>
        private List<Tuple<int, bool>> responseList = new List<Tuple<int, bool>>(4);

        /// <summary>
        /// リストをシャッフルする。
        /// </summary>
        private void ShuffleList(List<int> list)
        {
            // Each position is swapped with a random index from 0 to Count-1, because the int
            // overload of Random.Range excludes its upper bound. An empty or one-element list
            // keeps its order.
            for (var i = 0; i < list.Count; i++)
            {
                var j = Random.Range(0, list.Count);
                var value = list[i];
                list[i] = list[j];
                list[j] = value;
            }
        }

        public System.Action OnCaptureEnter(BattleMaster battleMaster, Monster monster, string methodName, SimJsonMonsterActionParamData actionParam)
        {
            MonsterStatus status = monster.Status;

            // モンスター行動可能ステータス設定
            status.NowCapability = MonsterStatus.Capability.TargetArmor;

            // Kept for OnCaptureSuccess and OnCaptureFailure, which build the next state name from
            // it. For example, a name "X" leads to "XSuccess" or "XFailure".
            redirectMethodName = methodName;

            // Cleared on every capture start so that replies from an earlier capture are not
            // counted as answers to this one.
            responseList.Clear();

            // 簡易モーション設定
            InitSequentialMotion(battleMaster, monster, actionParam);

            // Exit action for this state: it clears the monster's attack responses and then sends
            // the OnCaptureExit message with the battle master and the monster.
            return delegate
            {
                monster.ClearAttackResponse();

                monster.SendMessage("OnCaptureExit", new object[] {battleMaster, monster});
            };
        }

        public void OnCapture(BattleMaster battleMaster, Monster monster, string methodName, SimJsonMonsterActionParamData actionParam)
        {
            MonsterView view = monster.View;

            if (view.CurrentState != null)
            {
                // Converts the state's playback time in seconds into a frame number, truncated
                // toward zero. For example, 0.5 s at 30 fps gives frame 15.
                int frameNo = (int) (view.CurrentState.time * view.CurrentState.clip.frameRate);

                // Only phases C and C_lp do hit judgment here. Every other phase goes straight to
                // the guard check and motion playback below.
                switch ((SequentialMotion) phase)
                {
                    case SequentialMotion.C:
                    case SequentialMotion.C_lp:
                        SimJsonMonsterAttackHitInfo hitInfo = actionParam.GetHitInfo(hitCount);
                        // hitCount == 0 limits judgment to the first hit entry, and the increment
                        // below keeps later frames of the same motion from judging again.
                        if (hitCount == 0 && hitInfo != null && frameNo >= hitInfo.frame)
                        {
                            // One roulette seed is drawn per hit and shared by every hunter's
                            // judgment.
                            var seed = battleMaster.Judgment.PlayRouletteWithSeed();
                            foreach (Hunter hunter in battleMaster.HunterList)
                            {
                                bool judgment = false;
                                // With a rate of 0 or less, JudgeMonsterAttack is not called and
                                // the hunter is reported with judgment false. Otherwise a negative
                                // return counts as true.
                                if (hitInfo.rate > 0)
                                {
                                    judgment = battleMaster.JudgeMonsterAttack(monster, hunter, hitInfo, seed, 0, false) < 0;
                                }

                                battleMaster.JudgeMonsterCapture(monster, hunter, judgment);
                            }

                            ++hitCount;

                            // Applied once per hit, after all hunters have been judged.
                            battleMaster.JudgeMonsterAffect(monster, hitInfo);
                        }
                        // アニメーションが終了したら応答待ちに移行
                        if (view.IsAnimating == false)
                        {
                            // Returns at once so that the guard check and motion playback below
                            // are skipped on the frame the state changes.
                            monster.SetState(battleMaster, "OnCaptureWaitResponse", new object[] { actionParam });
                            return;
                        }

                        break;
                }
            }

            monster.CheckCondGuardAction(battleMaster, actionParam, false);

            // 簡易モーション再生
            if (PlaySequentialMotion(battleMaster, monster, actionParam))
                return;

            // Reached only when PlaySequentialMotion reports that no motion is left to play.
            monster.SetState(battleMaster, "OnIdle");
        }

        public System.Action OnCaptureWaitResponseEnter(BattleMaster battleMaster, Monster monster, SimJsonMonsterActionParamData actionParam)
        {
            // The capture time limit is measured from entering the wait state, not from the start
            // of the capture motion.
            captureStartTime = Time.time;

            return delegate
            {
                monster.ClearAttackResponse();

                monster.SendMessage("OnCaptureWaitResponseExit", new object[] {battleMaster, monster});
            };
        }

        public void OnCaptureWaitResponse(BattleMaster battleMaster, Monster monster, SimJsonMonsterActionParamData actionParam)
        {
            MonsterStatus status = monster.Status;

            // Targets are gathered and commands queued only while the monster is responsible. The
            // guard check at the end runs every frame either way.
            if (status.IsResponsible)
            {
                var rules = BattleRules.Instance;

                // 生存中かつ無敵ではないハンターIDのリスト設定。
                var targetIds = new List<int>();
                var guardIds = new List<int>();
                foreach (Hunter hunter in battleMaster.HunterList)
                {
                    // Dead or invincible hunters land in neither list, so they never hold up the
                    // wait and are never sent as targets.
                    if (hunter.Status.IsAlive
                        && !hunter.IsInvincible)
                    {
                        var hunterId = hunter.Id;

                        var index = responseList.FindIndex(p => p.Value1 == hunterId);

                        // 応答リストに登録がなければ未応答。
                        if (index < 0)
                        {
                            targetIds.Add(hunterId);
                            continue;
                        }

                        // 回避でなければ、ガード応答ハンター。
                        if (!responseList[index].Value2)
                        {
                            guardIds.Add(hunterId);
                            continue;
                        }
                    }
                }

                // Every eligible hunter has answered, so only the shuffled guard responders are
                // sent as targets. This list may be empty.
                if (targetIds.Count == 0)
                {
                    var cmd = battleMaster.Enqueue<Rpg.Battle.Command.HunterCapturedResponse>();
                    cmd.AttackerId = monster.Id;
                    ShuffleList(guardIds);
                    cmd.SetTargetIds(guardIds.ToArray());
                }
                else if (Time.time - captureStartTime >= rules.captureLimitTime)
                {
                    ShuffleList(guardIds);
                    ShuffleList(targetIds);

                    targetIds.AddRange(guardIds);

                    var cmd = battleMaster.Enqueue<Rpg.Battle.Command.HunterCapturedResponse>();
                    cmd.AttackerId = monster.Id;
                    cmd.SetTargetIds(targetIds.ToArray());
                }
            }

            monster.CheckCondGuardAction(battleMaster, actionParam, false);
        }

        public void OnCaptureResponse(int id, bool isGuard)
        {
            // Only a hunter's first reply is stored, and later replies with the same id are
            // ignored.
            var index = responseList.FindIndex(p => p.Value1 == id);
            if (index < 0)
            {
                responseList.Add(new Tuple<int, bool>(id, isGuard));
            }
        }

        public void OnCaptureSuccess(BattleMaster battleMaster, Monster monster, Hunter[] targets, SimJsonMonsterActionParamData actionParam)
        {
            // The captured hunters and the action parameters become the arguments of the success
            // state.
            monster.SetState(battleMaster, redirectMethodName + "Success", new object[] {targets, actionParam});
        }

        public void OnCaptureFailure(BattleMaster battleMaster, Monster monster, SimJsonMonsterActionParamData actionParam)
        {
            monster.SetState(battleMaster, redirectMethodName + "Failure", new object[] {actionParam});
        }

        /// <summary>
        /// Entering phase C or C_lp starts the capture effect, once per phase change rather than
        /// every frame.
        /// </summary>
        protected override void OnChangeSequence(BattleMaster battleMaster, Monster monster, int phase)
        {
            switch ((SequentialMotion) phase)
            {
                case SequentialMotion.C:
                case SequentialMotion.C_lp:
                    monster.Effector.EffBeginCapture(battleMaster, monster);
                    break;
            }
        }
    }
}
