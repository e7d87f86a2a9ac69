/*
 * Drives the revival prompt for the player's own hunter as a coroutine. In multiplayer with no
 * continues left, it only idles until IsAbort is set. Otherwise it loops while no continue has
 * been invoked and the hunter is dead. An accepted prompt spends a continue through the negotiator
 * or runs a gear purchase. A declined prompt shows a small in-scene button that brings the prompt
 * back when pressed. IsRebirth reports a successful continue, and Dispose closes whatever dialog,
 * button or purchase is still open.
 */
using UnityEngine;
using System.Collections;
using Rpg.Battle.Data;
using Rpg.Battle.Widget;

namespace Rpg.Battle
{
    namespace MicroThread
    {
        /// <summary>
        /// 復活演出用 シーケンスクラス
        /// </summary>
        public class RebirthSequence : MicroThread
        {
            private RebirthDialog dialog = null;
            private GameObject tinyDialog = null;
            private BuyContinueGearSequence buySeq = null;

            public RebirthSequence(BattleMaster battleMaster)
            {
                RpgUIManager.IsEnableOptions = false;
                task = Build(battleMaster);
            }

            /// <summary>
            /// Set from outside to end the sequence; most waits in Build check it every frame.
            /// </summary>
            public bool IsAbort { get; set; }
            public bool IsRebirth { get; private set; }

            /// <summary>
            /// Build also calls this at the start of each pass of the prompt loop, where it removes
            /// a leftover mini dialog and turns options back on.
            /// </summary>
            public void Dispose()
            {
                if (dialog != null) {
                    dialog.Close(dialog.Dispose);
                    dialog = null;
                }
                if (tinyDialog != null) {
                    UnityEngine.Object.Destroy(tinyDialog);
                    tinyDialog = null;
                }
                if (buySeq != null) {
                    buySeq.Dispose();
                    buySeq = null;
                }
                RpgUIManager.IsEnableOptions = true;
            }

            private IEnumerator Build(BattleMaster battleMaster)
            {
                RpgNegotiator negotiator = battleMaster.Negotiator;
                if (negotiator.IsMultiPlay && (negotiator.RemainContinueNum <= 0)) {
                    // マルチプレイ時はその場に止まる
                    RpgUIManager.IsEnableOptions = true;
                    // This wait ends only through IsAbort, and options are enabled while it lasts.
                    while (true) {
                        if (IsAbort) yield break;
                        yield return null;
                    }
                }
                bool isLoop;
                // Checked at the start of each pass: the loop ends once a continue is invoked or
                // the hunter is alive again.
                while (!negotiator.IsInvokeContinue && !battleMaster.MyOwnHunter.Status.IsAlive) {
                    Dispose();
                    if (IsAbort) yield break;
                    dialog = RebirthDialog.Open();
                    dialog.RemainContinueNum = negotiator.RemainContinueNum;
                    while (Widget.ConfirmDialog.Response.None == dialog.NowResponse) {
                        if (IsAbort) yield break;
                        yield return null;
                    }
                    bool isConfirmOk = (dialog.NowResponse == ConfirmDialog.Response.Ok);
                    dialog.Close(dialog.Dispose);
                    dialog = null;
                    if (isConfirmOk) {
                        if (negotiator.RemainContinueNum > 0) {
                            // The wait for the negotiator's reply does not check IsAbort. On a
                            // failed continue, the next pass shows the prompt again.
                            negotiator.SendContinue();
                            // 待機応答中
                            while (negotiator.IsWaitContinue) {
                                yield return null;
                            }
                            // 続行は完了した
                            if (negotiator.IsInvokeContinue) {
                                IsRebirth = true;
                                break;
                            }
                            // 続行は失敗した場合は次ループでダイアログを表示する
                            continue;
                        } else {
                            // With no continues left, the purchase runs to completion and the loop
                            // goes round to show the prompt again.
                            buySeq = new BuyContinueGearSequence(battleMaster);
                            while (buySeq.Execute()) {
                                yield return null;
                            }
                            buySeq.Dispose();
                            buySeq = null;
                        }
                    } else {
                        // ミニダイアログ対応
                        string path = BattleResources.CommonModelPath("RebirthMiniDialog");
                        // If the prefab is missing, the next pass reopens the full prompt at once.
                        GameObject prefab = BattleResources.GetPrefab(path);
                        if (prefab != null) {
                            isLoop = true;
                            // The mini dialog is placed at the own hunter's position, and a click
                            // on its button clears isLoop through the closure.
                            tinyDialog = DRAROTEC.SysUIPanelManager.Instantiate3d(RpgUIManager.GetPanelId(RpgUIPanelId.Above), prefab, battleMaster.MyOwnHunter.View.ParentTrans.position);
                            Simulation.SimUIButton button = tinyDialog.GetComponentInChildren<Simulation.SimUIButton>();
                            if (button != null) {
                                button.onClick += (buttonNo) => {
                                    isLoop = false;
                                };
                            }
                            // Options can be used while the mini dialog waits and are disabled
                            // again before the prompt returns.
                            RpgUIManager.IsEnableOptions = true;
                            while (isLoop) {
                                if (IsAbort) yield break;
                                yield return null;
                            }
                            RpgUIManager.IsEnableOptions = false;
                        }
                    }
                }
            }
        }
    }
}
