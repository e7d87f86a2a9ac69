/*
 * Plays the monster death presentation: every monster fades to white while, on the final stage, a
 * finish flash is shown on the leader. Build steps both coroutines once per frame in lockstep and
 * ends only when both have finished. The finish step changes Time.timeScale, which also slows the
 * whiteout, since both count time with Time.deltaTime.
 */
using UnityEngine;
using System.Collections;
using Rpg.Battle.Data;

namespace Rpg.Battle
{
    namespace MicroThread
    {
        /// <summary>
        /// モンスター死亡演出用シーケンスクラス
        /// </summary>
        public class DeathThroesSequence : MicroThread
        {
            public DeathThroesSequence(BattleMaster battleMaster)
            {
                task = Build(battleMaster);
            }

            private IEnumerator Build(BattleMaster battleMaster)
            {
                // With no monsters nothing is played, and the sequence ends on its first step.
                if (0 < battleMaster.MonsterList.Length) {
                    IEnumerator finishEffect = null;
                    if (battleMaster.Judgment.NowStage == battleMaster.Judgment.MaxStage) {
                        // 最終ステージのリーダー討伐時のみ
                        finishEffect = DoFinishEffect(battleMaster);
                    }
                    IEnumerator deathThroesEffect = DoDeathThroesEffect(battleMaster);
                    bool isLoop = true;
                    // Both iterators are advanced every frame. MoveNext is called on each
                    // separately, so one finishing does not stop the other.
                    while (isLoop) {
                        bool tf1 = deathThroesEffect.MoveNext();
                        bool tf2 = (finishEffect != null) ? finishEffect.MoveNext() : false;
                        isLoop = tf1 || tf2;
                        yield return null;
                    }
                }
            }

            //----------------------------------------------------------
            // フェイズ終了演出(最終フェイズのリーダー座標にカットイン表示)

            private IEnumerator DoFinishEffect(BattleMaster battleMaster)
            {
                // 最終フェーズのリーダー討伐時のみ
                if (battleMaster.LeaderMonster != null) {
                    System.Action<BattleEffectNode[]> modifyAction = null;
                    bool waitEffect = false;
                    // Only in the tutorial is the flash tracked: the callback raises waitEffect
                    // and the bundle's purge handler clears it, so the last loop waits until the
                    // effect is removed.
                    if (TutorialUtil.IsTutorial()) {
                        modifyAction = delegate(BattleEffectNode[] nodes) {
                            waitEffect = true;
                            nodes.Bundle().onPurge += delegate() {
                                waitEffect = false;
                            };
                        };
                    }
                    // ファイナルフラッシュ
                    battleMaster.LeaderMonster.CreateEffect(battleMaster, Battle.Data.MonsterBaseData.Instance.GetEffectPack("MON_FINAL_FLASH"), modifyAction, null);

                    // Time.deltaTime is scaled by timeScale, so finishDuration counts scaled time.
                    // For example, a scale of 0.5 with a duration of 1 takes about two real
                    // seconds.
                    Time.timeScale = BattleRules.Instance.finishTimeScale;
                    float waitTime = 0.0f;
                    while (waitTime < BattleRules.Instance.finishDuration) {
                        waitTime += Time.deltaTime;
                        yield return null;
                    }
                    // Normal speed is restored before the tutorial wait, not after it.
                    Time.timeScale = 1.0f;
                    while (waitEffect) {
                        yield return null;
                    }
                }
            }

            //----------------------------------------------------------
            // リーダー死亡演出(体全体を白くしていく)

            private IEnumerator DoDeathThroesEffect(BattleMaster battleMaster)
            {
                // ホワイトアウトSE
                DRAROTEC.SysAudioPlayer.PlaySE("se_enemy_whiteout");

                // ホワイトアウト
                float waitTime = 0f;
                const float DispTime = 3.0f;
                while (waitTime < DispTime) {
                    foreach (Monster Monsters in battleMaster.MonsterList) {
                        // rate grows from 0 to 1 over three seconds. At 1.5 seconds the added
                        // color is (0.5, 0.5, 0.5), so the monsters are halfway to white.
                        float rate = Mathf.Clamp(waitTime / DispTime, 0, 1);
                        Color color = new Color(rate, rate, rate);
                        Monsters.View.SetAddColor(color);
                    }
                    waitTime += Time.deltaTime;
                    yield return null;
                }

                // 演出終了待ち
                foreach (Monster Monsters in battleMaster.MonsterList) {
                    while (Monsters.View.IsAnimating) yield return null;
                }
            }
        }
    }
}
