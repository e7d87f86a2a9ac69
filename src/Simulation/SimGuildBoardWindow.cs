/*
 * Drives the guild board window. It first polls an HTTP fetch of the log, then builds the view
 * with the result. After that, an input loop sends button presses to the delete, post, reload and
 * stamp commands. Each click handler starts its command in parallel and stores the request in
 * cmdRequest_. cmdInput notices that request, removes its callbacks, waits for the command to
 * finish, and loops back to rebind callbacks and button numbers unless a window input result came
 * back. lastLogId_ is carried from fetch to fetch for reloads. The stamp history is kept
 * most-recent-first and persisted as a comma-separated string.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using DRAROTEC;

namespace Simulation
{
    public class SimGuildBoardWindow : SimWindowBase
    {
        /// <summary>
        /// Limits both how many history stamps are shown and how many are saved.
        /// </summary>
        const int NUM_HISTORY_STAMPS = 8;

        #region Variable

        /// <summary>
        /// A value of 0 means still waiting for a choice, a negative value means the stamp panel
        /// was closed, and a positive value is the chosen stamp id.
        /// </summary>
        private int stampId_;
        private List<int> stampHistories_ = new List<int>();
        private SimGuildBoardView view_;
        private SimWindowInputResult inputResult_;
        /// <summary>
        /// Set by the click handlers. When it is non-null, cmdInput knows a command is running and
        /// must be waited on.
        /// </summary>
        private SysCommandRequest cmdRequest_;

        private SimSeqHttpRequestGuildLogInfo httpRequest_;

        private SimJsonGuildLogInfo logInfo_;

        /// <summary>
        /// The last log id from the latest successful fetch, sent with each reload request.
        /// </summary>
        private long lastLogId_;

        /// <summary>
        /// Shared by cmdTalkDelete, cmdTalkInput and cmdStamp for their pending dialog or HTTP
        /// step.
        /// </summary>
        private SysCommandRequest tempRequest_;

        private SimGuildBoardType boardType_;

        /// <summary>
        /// Chooses which set setupStamp_ shows. It starts false, which selects the full stamp list.
        /// </summary>
        private bool isHistory_;

        #endregion
        #region Constructor

        public SimGuildBoardWindow(SimGuildBoardType boardType)
        {
            boardType_ = boardType;
            // Loads the saved stamp history before anything can use or save it.
            load_();

        }
        public override SimViewBase OnInitialize()
        {
            menuTitle = SysTextData.GetText("title_guild_board");

            // cmdCreate polls this request's isDone directly instead of waiting on it as a
            // sequence.
            httpRequest_ = new SimSeqHttpRequestGuildLogInfo { type = (int)boardType_ };
            view_ = new SimGuildBoardView();
            return view_;
        }

        #endregion
        #region Command

        public override void cmdCreate()
        {
            switch (phase)
            {
                // Phase 0 runs again on every call. After an error it replaces the request and
                // stays in phase 0, retrying with no limit.
                case 0:
                    if (!httpRequest_.request.isDone)
                        break;

                    if (httpRequest_.request.isError)
                    {
                        // HTTPで問題が起きたときはやり直し
                        httpRequest_.Destroy();
                        httpRequest_ = new SimSeqHttpRequestGuildLogInfo { type = (int)boardType_ };
                    }
                    else
                    {
                        logInfo_ = httpRequest_.jsonResult;
                        lastLogId_ = httpRequest_.jsonResult.lastLogId;
                        // Hands the fetched log to the base creation and keeps lastLogId_ for
                        // later reloads.
                        SelfCommand(base.cmdCreate, logInfo_);
                        ++phase;
                    }
                    break;

                case 1:
                    Done();
                    break;
            }
        }
        public override void cmdShow()
        {
            SimUIManager.ticker.Setup(10090); // ギルド掲示板ページのティッカーを開く

            //既読処理
            if (boardType_ == SimGuildBoardType.Normal) SimParamManager.jsonBadgeData.guildLog = 0;
            if (boardType_ == SimGuildBoardType.GvG) SimParamManager.jsonBadgeData.gvgGuildLog = 0; // GVG掲示板は別扱いなのでガードが必要
            SimParamManager.OnBadgeData();

            SelfCommand(base.cmdShow, args);
            Done();
        }

        /// <summary>
        /// Phase 0 resets state and binds callbacks. Phase 1 polls for either a running command or
        /// a window input result. Phases 100 and 101 unbind, wait for the command, and then either
        /// finish with its result or start over.
        /// </summary>
        public override void cmdInput()
        {
            switch (phase)
            {
                case 0:
                    phase = 0;  // 自分自身を回しているのでphaseが0になる可能性がある
                    inputResult_ = null;
                    cmdRequest_ = null;

                    // Rebinding on every pass through phase 0 gives cells added or removed by the
                    // last command fresh handlers and button numbers.
                    addCallback_();

                    // 操作ボタンが同時押しされるのを防ぐ
                    SimUIManager.BeginAcceptButtonPress();

                    ++phase;
                    break;

                case 1:
                    // A click handler started a command, so the loop goes on to wait for it.
                    if (cmdRequest_ != null)
                    {
                        goto case 100;
                    }

                    // WindowInput系コールバックを受け取った場合
                    if (inputResult_ == null)
                    {
                        // Polls the UI manager for a window-level input result. The loop stays in
                        // phase 1 until one appears.
                        inputResult_ = SimUIManager.inputResult;
                        if (inputResult_ == null)
                            break;
                    }

                    removeCallback_();
                    // 操作ボタン無効の解除
                    SimUIManager.EndAcceptButtonPress();
                    Done(inputResult_);
                    break;

                case 100:
                    //終了してよい

                    phase = 100;
                    removeCallback_();
                    // 操作ボタン無効の解除
                    SimUIManager.EndAcceptButtonPress();
                    WaitRequest(cmdRequest_);
                    ++phase;
                    break;

                // A command that returns a SimWindowInputResult ends the input loop. Any other
                // result loops back to phase 0.
                case 101:
                    // 終了した
                    inputResult_ = cmdRequest_.result as SimWindowInputResult;

                    if (inputResult_ != null)
                    {
                        Done(inputResult_);
                        return;
                    }

                    goto case 0;
            }
        }

        /// <summary>
        /// args[0] is the cell index. The steps are a yes/no dialog, a delete request for that
        /// cell's log id, removal of the cell from the view, and a result dialog. A "no" answer or
        /// a failed request ends the command with the cell left in place.
        /// </summary>
        public void cmdTalkDelete()
        {
            switch (phase)
            {
                case 0:
                    var buttonNo = (int)(args[0]);

                    tempRequest_ = WaitSequence(SimSeqMessageDialog.CreateYesNo(SysTextData.GetText("guild_board_delete_title"), SysTextData.GetText("guild_board_delete_detail")));
                    ++phase;
                    break;

                case 1:
                    var buttonNo0 = (int)tempRequest_.result;

                    if (buttonNo0 != 2)
                    {
                        // "はい" 以外が選択された場合は終了
                        Done();
                    }
                    else
                    {
                        // The cell index still matches its button number here, because callbacks
                        // were unbound while this command runs.
                        tempRequest_ = WaitSequence(new SimSeqHttpRequestGuildLogDelete { id = view_.cells[(int)args[0]].jsonData.id, type = (int)boardType_ });
                        ++phase;
                    }
                    break;
                case 2:
                    if (SimHttpUtil.IsFail(tempRequest_))
                    {
                        // 通信失敗による終了
                        Done();
                    }
                    else
                    {
                        // 表示消去処理
                        WaitCommand(view_, view_.cmdRemoveCell, ((int)(args[0])));

                        ++phase;
                    }
                    break;
                case 3:
                    WaitSequence(SimSeqMessageDialog.CreateConfirm(SysTextData.GetText("guild_board_delete_result")));
                    ++phase;
                    break;


                case 4:
                    // 終了
                    Done();
                    break;
            }
        }
        /// <summary>
        /// Empty input triggers a reload instead of a post. Otherwise the text is sent with
        /// trailing spaces and newlines trimmed. On success the input is cleared and the board is
        /// reloaded.
        /// </summary>
        public void cmdTalkInput()
        {
            switch (phase)
            {
                case 0:
                    if (view_.comment.input.value.IsNullOrEmpty())
                    {
                        // 入力がカラ

                        SelfCommand(cmdTalkReload); // 再取得を試みる

                        Done();
                        return;
                    }

                    tempRequest_ = WaitSequence(new SimSeqHttpRequestGuildLogPost { text = view_.comment.input.value.TrimEnd(' ', '\n'), type = (int)boardType_ });
                    ++phase;
                    break;

                case 1:
                    if (SimHttpUtil.IsFail(tempRequest_))
                    {
                        // 通信失敗
                        Done();
                        return;
                    }

                    view_.comment.input.value = string.Empty;
                    SelfCommand(cmdTalkReload); // 成功したら再取得
                    ++phase;
                    break;

                case 2:
                    Done();
                    break;


            }
        }

        /// <summary>
        /// Fetches with lastLogId_ and the loading icon shown at once. On success it updates
        /// lastLogId_ and passes the result to cmdAddCell. Only one argument is passed there, so
        /// the new cells animate.
        /// </summary>
        public void cmdTalkReload()
        {
            switch (phase)
            {
                case 0:
                    httpRequest_ = new SimSeqHttpRequestGuildLogInfo { lastLogId = lastLogId_, type = (int)boardType_ };
                    httpRequest_.loadingIconImmediate = true;
                    WaitSequence(httpRequest_);
                    ++phase;
                    break;

                case 1:
                    if (SimHttpUtil.IsFail(httpRequest_.request))
                    {
                        // 通信に失敗した場合はここで終了
                        Done();
                        return;
                    }

                    lastLogId_ = httpRequest_.jsonResult.lastLogId;
                    WaitCommand(view_, view_.cmdAddCell, httpRequest_.jsonResult);
                    ++phase;
                    break;

                case 2:
                    Done();
                    break;
            }
        }

        /// <summary>
        /// Phase 0 shows the stamp panel and binds its buttons. Phase 1 polls stampId_ until a
        /// stamp or close is clicked. A closed panel jumps to 100. A chosen stamp is posted: on
        /// failure the flow starts again from selection, and on success the history is updated,
        /// saved and reloaded.
        /// </summary>
        public void cmdStamp()
        {
            switch (phase)
            {
                case 0:
                    phase = 0;
                    setupStamp_();
                    view_.comment.showStamp = true;
                    stampId_ = 0;
                    addCallback2_();
                    ++phase;
                    break;

                case 1:
                    if (stampId_ == 0)
                    {
                        break;
                    }
                    removeCallback2_();
                    if (stampId_ < 0)
                    {
                        goto case 100;
                    }
                    tempRequest_ = WaitSequence(new SimSeqHttpRequestGuildLogPost { stamp = stampId_, type = (int)boardType_ });
                    ++phase;
                    break;
                case 2:
                    if (SimHttpUtil.IsFail(tempRequest_))
                    {
                        // スタンプ選択からやり直す
                        goto case 0;
                    }

                    // Moves the sent stamp to the front without duplicates. For example, history
                    // [5, 3, 9] with stamp 3 sent becomes [3, 5, 9].
                    stampHistories_.RemoveAll(p => p == stampId_);
                    stampHistories_.Insert(0, stampId_);
                    save_();

                    SelfCommand(cmdTalkReload); // 成功したら再取得
                    ++phase;
                    break;
                case 3:
                    goto case 100;
                case 100:
                    phase = 100;
                    view_.comment.showStamp = false;
                    Done();
                    break;
            }
        }
        #endregion
        #region Call Back
        /// <summary>
        /// Binds to the stamp icons that exist now. SetupStamp replaces those icons, so onClickAll
        /// and onClickHistory unbind, rebuild and rebind in that order.
        /// </summary>
        private void addCallback2_()
        {
            foreach (var stamp in view_.stamps)
            {
                stamp.button.onClick += onClickStamp;
            }
            view_.comment.buttonStampClose.onClick += onClickStampClose;
            view_.comment.buttonAll.onClick += onClickAll;
            view_.comment.buttonHistory.onClick += onClickHistory;
        }
        private void removeCallback2_()
        {
            foreach (var stamp in view_.stamps)
            {
                stamp.button.onClick -= onClickStamp;
            }
            view_.comment.buttonStampClose.onClick -= onClickStampClose;
            view_.comment.buttonAll.onClick -= onClickAll;
            view_.comment.buttonHistory.onClick -= onClickHistory;
        }

        /// <summary>
        /// Any negative value makes cmdStamp close the panel without posting.
        /// </summary>
        private void onClickStampClose(int buttonNo)
        {
            stampId_ = -1;
        }
        /// <summary>
        /// buttonNo is the stamp id, because SetupStamp sets each icon's button number to its id.
        /// </summary>
        private void onClickStamp(int buttonNo)
        {
            stampId_ = buttonNo;
        }
        private void onClickAll(int buttonNo)
        {
            removeCallback2_();
            isHistory_ = false;
            setupStamp_();
            addCallback2_();
        }
        private void onClickHistory(int buttonNo)
        {
            removeCallback2_();
            isHistory_ = true;
            setupStamp_();
            addCallback2_();
        }
        /// <summary>
        /// History mode shows up to 8 most recent stamps. Otherwise it shows every stamp id from
        /// the initial log fetch.
        /// </summary>
        void setupStamp_()
        {
            if (isHistory_)
            {
                view_.SetStampHistory(true);
                view_.SetupStamp(stampHistories_.Take(NUM_HISTORY_STAMPS).ToArray());
            }
            else
            {
                view_.SetStampHistory(false);
                view_.SetupStamp(logInfo_.stampId);
            }
        }

        /// <summary>
        /// Gives each cell's buttons its current position in view_.cells, which the delete and
        /// board handlers use as an index.
        /// </summary>
        private void addCallback_()
        {
            int i = 0;
            foreach (SimUICellBoard cell in view_.cells)
            {
                if (cell.buttonDelete != null)
                {
                    cell.buttonDelete.buttonNo = i;
                    cell.buttonDelete.onClick += OnClickDelete;
                }
                if (cell.buttonBoard != null)
                {
                    cell.buttonBoard.buttonNo = i;
                    cell.buttonBoard.onClick += onClickBoard;
                }
                ++i;
            }
            view_.comment.button.onClick += onClickInput;
            view_.comment.buttonReload.onClick += onClickReload;
            view_.comment.buttonStamp.onClick += onClickStampOpen;

        }
        /// <summary>
        /// Cells without a delete or board button are skipped, as in addCallback_.
        /// </summary>
        private void removeCallback_()
        {
            foreach (SimUICellBoard cell in view_.cells)
            {
                if (cell.buttonDelete != null)
                {
                    cell.buttonDelete.onClick -= OnClickDelete;
                }
                if (cell.buttonBoard != null)
                {
                    cell.buttonBoard.onClick -= onClickBoard;
                }
            }
            view_.comment.button.onClick -= onClickInput;
            view_.comment.buttonReload.onClick -= onClickReload;
            view_.comment.buttonStamp.onClick -= onClickStampOpen;
        }

        private void OnClickDelete(int buttonNo)
        {
            cmdRequest_ = SelfCommandParallel(cmdTalkDelete, buttonNo);
        }

        private void onClickInput(int buttonNo)
        {
            cmdRequest_ = SelfCommandParallel(cmdTalkInput);
        }

        private void onClickReload(int buttonNo)
        {
            cmdRequest_ = SelfCommandParallel(cmdTalkReload);
        }

        private void onClickStampOpen(int buttonNo)
        {
            cmdRequest_ = SelfCommandParallel(cmdStamp);
        }
        private void onClickBoard(int buttonNo)
        {
            string name = "@" + view_.cells[buttonNo].jsonData.name;

            if (!view_.comment.input.value.Contains(name)) view_.comment.input.value = name + " " + view_.comment.input.value;


        }
        private void onLongTapBoard(int buttonNo)
        {

        }
        #endregion
        protected override void OnDestroy()
        {
            release_();
            base.OnDestroy();
        }
        protected void release_()
        {

        }
        /// <summary>
        /// Saves at most 8 ids, so history [3, 5, 9] is stored as "3,5,9".
        /// </summary>
        void save_()
        {
            var joinedString = string.Join(",", stampHistories_.Take(NUM_HISTORY_STAMPS).Select(p => p.ToString()).ToArray());
            SysUserSaveData.SetString("guild_board_stamp_history", joinedString);
        }
        /// <summary>
        /// Empty pieces are dropped, so an empty saved string gives an empty list. int.Parse throws
        /// if any piece is not a number.
        /// </summary>
        void load_()
        {
            var joinedString = SysUserSaveData.GetString("guild_board_stamp_history", string.Empty);
            stampHistories_ = joinedString.Split(',').Where(p => !p.IsNullOrEmpty()).Select(p => int.Parse(p)).ToList();
        }
    }
}
