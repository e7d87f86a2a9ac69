/*
 * Runs the continue prompt after a failed adventure as a coroutine that MicroThread.Execute steps
 * through. A first loop asks whether to continue. If the player accepts, it spends a remaining
 * continue through the negotiator, or runs a gear purchase when none remain. If the player
 * declines, it asks for confirmation before giving up. In multiplayer, when no continue was
 * invoked, a second loop keeps a notice dialog up until the player declines it or confirms a
 * retire. Dialogs and the purchase sequence are kept in fields so that Dispose can close whatever
 * is still open.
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
        /// 冒険失敗時連続チャレンジ用 シーケンスクラス
        /// </summary>
        public class ContinueSequence : MicroThread
        {
            /// <summary>
            /// Each field holds the object currently on screen, or null, and Build clears it as
            /// soon as that step ends.
            /// </summary>
            private ContinueDialog continueDialog = null;
            private TipsDialog tipsDialog = null;
            private BuyContinueGearSequence buySeq = null;
            private Simulation.SimSeqMessageDialog retireDialog = null;

            /// <summary>
            /// Options stay disabled for the whole sequence, and Dispose turns them back on.
            /// </summary>
            public ContinueSequence(BattleMaster battleMaster)
            {
                RpgUIManager.IsEnableOptions = false;
                task = Build(battleMaster);
            }

            /// <summary>
            /// False while a purchase sequence is running, so callers can hold off Dispose until
            /// the purchase has finished.
            /// </summary>
            public bool CanDispose { get { return (buySeq == null); } }

            public void Dispose()
            {
                if (continueDialog != null) {
                    continueDialog.Close(continueDialog.Dispose);
                    continueDialog = null;
                }
                if (tipsDialog != null) {
                    tipsDialog.Close(tipsDialog.Dispose);
                    tipsDialog = null;
                }
                if (buySeq != null) {
                    buySeq.Dispose();
                    buySeq = null;
                }
                if (retireDialog != null) {
                    retireDialog.Destroy();
                    retireDialog = null;
                }
                RpgUIManager.IsEnableOptions = true;
            }

            private IEnumerator Build(BattleMaster battleMaster)
            {
                // クリア前にアイテムを取得している場合ダイアログの表示文言を変更する
                bool isGetItemWithoutClear = battleMaster.Judgment.BattleData.isGetItemWithoutClear;
                RpgNegotiator negotiator = battleMaster.Negotiator;
                // In multiplayer with no continues left the ask loop is skipped, and control goes
                // straight to the notice loop.
                bool isLoop = (!negotiator.IsMultiPlay || negotiator.RemainContinueNum > 0);
                while (isLoop) {
                    continueDialog = ContinueDialog.Open(ContinueDialog.Mode.Ask, isGetItemWithoutClear);
                    continueDialog.Count = -1;
                    continueDialog.RemainContinueNum = negotiator.RemainContinueNum;
                    // Waits for a button press. An IsInvokeContinue raised elsewhere ends the wait
                    // with the response still None, so the prompt counts as not confirmed and the
                    // later checks leave the loop.
                    while (Widget.ConfirmDialog.Response.None == continueDialog.NowResponse) {
                        if (negotiator.IsInvokeContinue) break;
                        yield return null;
                    }
                    // The response is read before Close because the dialog field is cleared right
                    // after.
                    bool isConfirmOk = (continueDialog.NowResponse == ConfirmDialog.Response.Ok);
                    continueDialog.Close(continueDialog.Dispose);
                    continueDialog = null;
                    if (isConfirmOk) {
                        if (negotiator.RemainContinueNum > 0) {
                            // After SendContinue the negotiator reports IsWaitContinue until it
                            // answers. If the continue did not go through, the ask dialog opens
                            // again.
                            negotiator.SendContinue();
                            // 待機応答中
                            while (negotiator.IsWaitContinue) {
                                yield return null;
                            }
                            // 続行は完了した
                            if (negotiator.IsInvokeContinue) break;
                            // 続行は失敗した場合はダイアログを表示する
                            continue;
                        } else {
                            // With OK but no continues left, the purchase sequence is stepped to
                            // completion and the ask dialog is shown again, so a bought continue
                            // can then be used.
                            buySeq = new BuyContinueGearSequence(battleMaster);
                            while (buySeq.Execute()) {
                                yield return null;
                            }
                            buySeq.Dispose();
                            buySeq = null;
                            continue;
                        }
                    }
                    // 継続する
                    if (negotiator.IsInvokeContinue) break;
                    // はい: 帰還進行
                    continueDialog = ContinueDialog.Open(ContinueDialog.Mode.Confirm, isGetItemWithoutClear);
                    // On the decline path, OK on this confirmation ends the ask loop and any other
                    // answer brings the ask dialog back.
                    while (Widget.ConfirmDialog.Response.None == continueDialog.NowResponse) {
                        if (negotiator.IsInvokeContinue) break;
                        yield return null;
                    }
                    if (continueDialog.NowResponse == ConfirmDialog.Response.Ok) {
                        isLoop = false;
                    }
                    continueDialog.Close(continueDialog.Dispose);
                    continueDialog = null;
                    if (negotiator.IsInvokeContinue) break;
                }
                // IsExitContinue stays true for the whole notice loop and is reset only when the
                // sequence ends.
                negotiator.IsExitContinue = true;
                // For example, multiplayer where nobody continued gives true and the notice loop
                // runs, while single play gives false and the sequence ends here.
                isLoop = (!negotiator.IsInvokeContinue && negotiator.IsMultiPlay);
                while (isLoop) {
                    float waitTime = 0.0f;
                    continueDialog = ContinueDialog.Open(ContinueDialog.Mode.Notice, isGetItemWithoutClear);
                    // The OR keeps the notice up for at least 0.5 seconds even when a button is
                    // pressed sooner, and the response is read only after that.
                    while ((Widget.ConfirmDialog.Response.None == continueDialog.NowResponse) || (waitTime < 0.5f)) {
                        if (negotiator.IsExitContinueAll || negotiator.IsInvokeContinue) break;
                        waitTime += Time.deltaTime;
                        yield return null;
                    }
                    // Any answer other than OK, including an early exit with no response, ends the
                    // notice loop.
                    bool isRetireOk = (continueDialog.NowResponse == ConfirmDialog.Response.Ok);
                    continueDialog.Close(continueDialog.Dispose);
                    continueDialog = null;
                    if (isRetireOk) {
                        string message = string.Format("{0}\n\n{1}", DRAROTEC.SysTextData.GetText("battle_title_retire"), DRAROTEC.SysTextData.GetText("battle_msg_retire"));
                        retireDialog = Simulation.SimSeqMessageDialog.CreateYesNo(message, DRAROTEC.SysUIPanelId.Dialog);
                        // The same negotiator flags can cut the retire question short, so its
                        // result is read only when the request has completed.
                        while (!retireDialog.request.isDone) {
                            if (negotiator.IsExitContinueAll || negotiator.IsInvokeContinue) break;
                            yield return null;
                        }
                        if (retireDialog.request.isDone) {
                            Simulation.SimSeqMessageDialog.Result result = (Simulation.SimSeqMessageDialog.Result)retireDialog.request.result;
                            // Retire runs on Yes; any other result shows the notice again.
                            if (result == Simulation.SimSeqMessageDialog.Result.Yes) {
                                battleMaster.Retire();
                                isLoop = false;
                            }
                        }
                    } else {
                        isLoop = false;
                    }

                }
                negotiator.IsExitContinue = false;
                yield break;
            }
        }
    }
}
