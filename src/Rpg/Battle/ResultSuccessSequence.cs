/*
 * Shows the success result. It resets the combo display, removes the monsters, and places each
 * hunter in the result view in rank order with the joy state. After two seconds it shows the
 * details. It then polls the view's flags each frame until the screen is clicked or maxWaitTime
 * runs out, opening and closing the extra dialog in between.
 */
using UnityEngine;
using System.Collections;
using Rpg.Battle.Data;

namespace Rpg.Battle
{
    namespace MicroThread
    {
        /// <summary>
        /// 冒険制覇演出用 シーケンスクラス
        /// </summary>
        public class ResultSuccessSequence : MicroThread
        {

            public ResultSuccessSequence(BattleMaster battleMaster)
            {
                task = Build(battleMaster);
            }

            /// <summary>
            /// Can be called ahead of the sequence so the result view is loaded before Create.
            /// </summary>
            public static void Prepare()
            {
                ResultSuccessView.Preload();
            }

            private IEnumerator Build(BattleMaster battleMaster)
            {
                RpgUIManager.comboCtrl.Reset();

                ResultSuccessView resultView = ResultSuccessView.Create();
                battleMaster.ClearMonsters();
                // The index i is the rank slot passed to PlaceHunter.
                for (int i = 0; i < battleMaster.HunterRankList.Length; ++i) {
                    Hunter hunter = battleMaster.HunterRankList[i];
                    resultView.PlaceHunter(i, hunter);
                    hunter.SetActivity(battleMaster, "IdleAction");
                    hunter.SetState(battleMaster, "OnJoy");
                    hunter.View.ShowSub(false);
                    hunter.View.ShowInfo(false);
                }
                float startTime = Time.time;
                // キャラクター勝利モーション待ち
                while (Time.time - startTime < 2.0f) {
                    yield return null;
                }
                resultView.ShowDetail();

                float maxWaitTime = BattleRules.Instance.maxWaitTime;
                // maxWaitTime counts down by Time.deltaTime, so the screen closes by itself once
                // it reaches zero.
                while (!resultView.DetailView.onClickScreen && maxWaitTime > 0.0f) {
                    if (resultView.DialogView.gameObject.activeSelf) {
                        //--------
                        // EXTRA
                        if (resultView.DialogView.isClose) {
                            // Each flag is reset after it is handled so it acts only once. The
                            // detail button is disabled while the dialog is open and enabled again
                            // when it closes.
                            resultView.HideDialog();
                            resultView.DialogView.isClose = false;
                            resultView.DetailView.Button.isEnable = true;
                        }
                    } else {
                        //--------
                        // NORMAL
                        if (resultView.DetailView.onClick) {
                            resultView.ShowDialog(battleMaster.HunterRankList);
                            resultView.DetailView.onClick = false;
                            resultView.DetailView.Button.isEnable = false;
                        }
                    }
                    maxWaitTime -= Time.deltaTime;
                    yield return null;
                }
                yield break;
            }
        }
    }
}
