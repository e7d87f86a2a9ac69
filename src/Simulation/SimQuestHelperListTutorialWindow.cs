/*
 * Takes over the helper list's input while a tutorial is active. It wires the list view that
 * SimQuestHelperListWindow already built, so its own create and show commands only step one phase
 * and finish. cmdInput disables the menu buttons, plays a scenario when the next tutorial id is 9,
 * attaches handlers to each friend cell and waits for a result from a press, a long tap, a guild
 * lookup or the UI manager. A friend press opens deck selection with zeros and false for the
 * breeding and PvP arguments. A long tap opens hunter detail, and the guild button fetches guild
 * info in a parallel command.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
    /// <summary>
    /// クエストヘルパー選択(チュートリアル) ウィンドウ
    /// </summary>
    public class SimQuestHelperListTutorialWindow : SimWindowBase
    {
        /// <summary>ビュー</summary>
        private SimQuestHelperListView baseView_;
        /// <summary>一時的な結果</summary>
        private SimWindowInputResult inputResult_ = null;
        /// <summary>コマンド・リクエスト</summary>
        private SysCommandRequest cmdRequest_ = null;
        /// <summary>クエストデータ</summary>
        private SimJsonQuestData questData_ = null;
        /// <summary> ギルド情報取得リクエスト</summary>
        private SimSeqHttpRequestGuildInfo requestGuildInfo_;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="view">ヘルパー一覧ビュー</param>
        /// <param name="questData">クエストデータ</param>
        public SimQuestHelperListTutorialWindow(SimQuestHelperListView view, SimJsonQuestData questData)
        {
            // The view is not created here. The caller passes a view whose cells already exist,
            // and this window only attaches handlers to them.
            baseView_ = view;
            questData_ = questData;
        }

        /// <summary>
        /// 初期化
        /// </summary>
        public override void cmdCreate()
        {
            switch (phase)
            {
                // There is nothing to build, so create finishes on the second pass.
                case 0:
                    phase++;
                    break;

                case 1:
                    Done(null);
                    break;
            }
        }

        /// <summary>
        /// コマンドシーケンス
        /// ※wait
        /// </summary>
        public override void cmdShow()
        {
            switch (phase)
            {
                case 0:
                    phase++;
                    break;

                case 1:
                    Done(null);
                    break;
            }
        }

        /// <summary>
        /// 入力コマンド
        /// </summary>
        public override void cmdInput()
        {
            switch (phase)
            {
                case 0:
                    // Case 0 is re-entered from case 101, so it clears the stored result and
                    // request and re-attaches handlers each time.
                    phase = 0;
                    inputResult_ = null;
                    cmdRequest_ = null;
                    addCallback_();

                    SimUIManager.BeginAcceptButtonPress();
                    // Menu buttons are disabled while this tutorial selection takes input.
                    SimUIManager.menuButtons.isEnable = false;

                    // The scenario runs only when the next tutorial id is 9. The phase still
                    // advances, so polling starts after the sequence.
                    if (SimParamManager.jsonLoginData.nextTutorialId == 9)
                    {
                        WaitSequence(new SimSeqScenario(10013));
                    }
                    phase++;
                    break;

                case 1:
                    // A non-null cmdRequest_ takes priority. Setting phase to 100 and then
                    // incrementing leaves 101, so after the wait case 101 reads that request's
                    // result.
                    if(cmdRequest_ != null)
                    {
                        phase = 100;

                        removeCallback_();
                        SimUIManager.EndAcceptButtonPress();

                        WaitRequest(cmdRequest_);
                        phase++;
                    } else
                    {
                        // A result from a cell callback is used first, and otherwise the UI
                        // manager's shared result is polled.
                        if (inputResult_ == null)
                        {
                            inputResult_ = SimUIManager.inputResult;
                            if (inputResult_ == null)
                            {
                                break;
                            }
                        }
                        removeCallback_();
                        SimUIManager.EndAcceptButtonPress();

                        Done(inputResult_);
                    }
                    break;

                case 100:
                    removeCallback_();
                    SimUIManager.EndAcceptButtonPress();

                    WaitRequest(cmdRequest_);
                    phase++;
                    break;

                case 101:
                    // The result is read from cmdRequest_ itself. A null result returns to case 0
                    // and re-opens input.
                    inputResult_ = cmdRequest_.result as SimWindowInputResult;
                    if (inputResult_ != null)
                    {
                        Done(inputResult_);
                    }
                    else
                    {
                        goto case 0;
                    }
                    break;
            }
        }

        /// <summary>
        /// コールバックの追加
        /// </summary>
        private void addCallback_()
        {
            int i = 0;
            // buttonNo is the cell's position in cellFriends, not the helper index. The handlers
            // map it to a helper through the cell's listIndex.
            foreach (var cellFriend in baseView_.cellFriends)
            {
                // 通常ボタン
                cellFriend.button.buttonNo = i;
                cellFriend.button.onClick += OnPressFriend;
                cellFriend.button.onLongTap += OnLongTapFriend;
                // ギルドボタン
                cellFriend.buttonGuildInfo.buttonNo = i;
                cellFriend.buttonGuildInfo.onClick += OnClickGuild;

                i++;
            }
        }

        /// <summary>
        /// コールバックの除去
        /// </summary>
        private void removeCallback_()
        {
            foreach (var cellFriend in baseView_.cellFriends)
            {
                // 通常ボタン
                cellFriend.button.onClick -= OnPressFriend;
                cellFriend.button.onLongTap -= OnLongTapFriend;
                // ギルドボタン
                cellFriend.buttonGuildInfo.onClick -= OnClickGuild;
            }
        }

        /// <summary>
        /// フレンドボタン押下時
        /// </summary>
        /// <param name="buttonNo">ボタン番号</param>
        private void OnPressFriend(int buttonNo)
        {
            // The cell's listIndex, not buttonNo, selects the helper, because the scroll view's
            // wrapping reuses cells across the list.
            var listIndex   = baseView_.cellFriends[buttonNo].listIndex;

            // Passes 0, 0, false and 0 in the positions where SimQuestHelperListWindow passes
            // breed id, owner id, PvP flag and rival id.
            inputResult_ = new SimWindowInputResult
            {
                changeType = SimWindowChangeType.Next,
                nextWindow = new SimQuestDeckSelectWindow(
                                                            questData_,
                                                            SimParamManager.jsonQuestHelper.helper[listIndex],
                                                            0,
                                                            0,
                                                            false,
                                                            0)
            };
        }

        /// <summary>
        /// フレンドボタン長押し時
        /// </summary>
        /// <param name="buttonNo">ボタン番号</param>
        private void OnLongTapFriend(int buttonNo)
        {
            var listIndex   = baseView_.cellFriends[buttonNo].listIndex;

            inputResult_ = new SimWindowInputResult
            {
                changeType = SimWindowChangeType.Next,
                nextWindow = new SimHunterDetailWindow(SimParamManager.jsonQuestHelper.helper[listIndex], true)
            };
        }

        /// <summary>
        /// ギルドボタン押下時
        /// </summary>
        /// <param name="buttonNo">ボタン番号</param>
        private void OnClickGuild(int buttonNo)
        {
            var listIndex   = baseView_.cellFriends[buttonNo].listIndex;
            int id          = SimParamManager.jsonQuestHelper.helper[listIndex].guildId;
            // The helper's guild id, not the button number, goes to the parallel command as
            // args[0].
            SelfCommandParallel(cmdGuildButton, id);
        }

        /// <summary>
        /// ギルドボタン押下時
        /// </summary>
        private void cmdGuildButton()
        {
            switch (phase)
            {
                case 0:
                    // The request object is created here, and the pass ends so case 1 can poll it
                    // on later passes.
                    int id = (int)args[0];
                    requestGuildInfo_ = new SimSeqHttpRequestGuildInfo()
                    {
                        id = id,
                    };

                    phase++;
                    break;

                case 1:
                    // On failure inputResult_ is left unchanged and the list stays open. On
                    // success, cmdInput sees the guild window result on its next poll.
                    if (!requestGuildInfo_.request.isDone) break;

                    if (requestGuildInfo_.isSuccess)
                    {
                        inputResult_ = new SimWindowInputResult
                        {
                            changeType = SimWindowChangeType.Next,
                            nextWindow = new SimGuildWindow(requestGuildInfo_.jsonResult, SimGuildWinodwType.Browse, true)
                        };
                    }

                    phase++;
                    break;

                case 2:
                    Done(null);
                    break;
            }
        }
    }
}
