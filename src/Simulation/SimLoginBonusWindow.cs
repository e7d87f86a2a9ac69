/*
 * Drives the normal login bonus window as two step machines run by the window base. cmdCreate
 * builds the view and marks earlier days as claimed in the grid. It also finds today's rewards and
 * hides the ticker and menu buttons. cmdInput then stamps and opens an item dialog for each of
 * today's rewards in turn, then does the same once for the continuation reward if the view has its
 * stamp. After that it waits for a touch to close. Each dialog ends the input step with an Open
 * result, and rewardIndex_ and continueRewardGet_ record how far the sequence has got.
 */
namespace Simulation
{
    /// <summary>
    /// 通常ログインボーナス：今日の日の特典ごとにスタンプと受け取りダイアログ、続けて継続ログイン特典
    /// Built like SimLoginBonusRookieWindow. Every item dialog is opened over this window and
    /// closes back into cmdInput, which then resumes with the next prize.
    /// </summary>
    public class SimLoginBonusWindow : SimWindowBase
    {
        /// <summary>
        /// Phase0 to Phase2 are the cmdCreate steps and the entry step of cmdInput. The 1xx values
        /// run one daily prize, the 2xx values the continuation prize, and 300 the final wait for a
        /// touch.
        /// </summary>
        private const int Phase0 = 0;
        private const int Phase1 = 1;
        private const int Phase2 = 2;
        private const int P_STAMP_START = 101;
        private const int P_STAMP_WAIT = 102;
        private const int P_STAMP_DISPLAY_WAIT = 103;
        private const int P_ITEM_OPEN = 104;
        private const int P_ITEM_RESULT = 105;
        private const int P_CONTINUE_START = 200;
        private const int P_CONTINUE_WAIT = 201;
        private const int P_CONTINUE_DISPLAY_WAIT = 202;
        private const int P_CONTINUE_OPEN = 203;
        private const int P_CONTINUE_RESULT = 204;
        private const int P_END = 300;
        /// <summary>
        /// The view is created in OnInitialize, and cmdCreate and cmdInput both read its cells and
        /// stamps.
        /// </summary>
        private SimLoginBonusView view_ = null;
        /// <summary>
        /// This holds the normal bonus entry taken from SimParamManager. Its days value is the
        /// current day, which is compared against each row's day.
        /// </summary>
        private SimJsonNormalLoginBonusData loginBonus_ = null;
        private SimJsonContinueLoginBonusData continuation_ = null;
        private int totalDays_ = 0;
        private SimWindowInputResult inputResult_ = null;
        /// <summary>
        /// The array starts empty, so if no row matches today, cmdInput skips straight to the
        /// continuation step.
        /// </summary>
        private SimJsonRewardData[] todayRewards_ = new SimJsonRewardData[0];
        /// <summary>
        /// Index into todayRewards_ and into the view's Stamps, counting prizes already handed out
        /// today.
        /// </summary>
        private int rewardIndex_ = 0;
        /// <summary>
        /// This is set in cmdCreate when the view has a continuation stamp, and cleared once that
        /// prize's dialog has been opened.
        /// </summary>
        private bool continueRewardGet_ = false;
        /// <summary>
        /// Seconds left in the current wait, counted down by frame time.
        /// </summary>
        private float waitTime_ = 1.0f;

        public override SimViewBase OnInitialize()
        {
            // The normal entry is cleared after taking it, so the bonus is shown once.
            loginBonus_ = SimParamManager.loginBonus.normal;
            SimParamManager.loginBonus.normal = null;
            continuation_ = SimParamManager.loginBonus.continuation;
            totalDays_ = SimParamManager.loginBonus.totalDays;
            view_ = new SimLoginBonusView();
            return view_;
        }

        /// <summary>
        /// Phase0 hands the bonus data to the view's own cmdCreate. Phase1 fills the cells and
        /// stores today's rewards. Phase2 hides the shared UI and finishes.
        /// </summary>
        public override void cmdCreate()
        {
            switch (phase)
            {
                case Phase0:
                    // WaitCommand is given the view's cmdCreate with the bonus data. Phase1 then
                    // fills view_.Cell, so it depends on this step having built the cells.
                    WaitCommand(view_, view_.cmdCreate, loginBonus_, continuation_);
                    ++phase;
                    break;

                case Phase1:
                    {
                        // Cells run row by row as the view made them; days before today are taken.
                        int cell = 0;
                        // cell runs over every reward of every row, so a row with two rewards uses
                        // two consecutive cells.
                        foreach (SimJsonLoginBonusRewardData row in loginBonus_.rewards)
                        {
                            foreach (SimJsonRewardData reward in row.rewards)
                            {
                                // With days = 3, the cells of rows for day 1 and day 2 get isGet
                                // true, and day 3 and later stay unclaimed.
                                view_.Cell[cell].isGet = row.day < loginBonus_.days;
                                view_.Cell[cell].strDate = row.day.ToString() + DRAROTEC.SysTextData.GetText("login_date");
                                ++cell;
                            }
                            // Today's row gives the prizes that cmdInput stamps one by one.
                            if (row.day == loginBonus_.days)
                            {
                                todayRewards_ = row.rewards;
                            }
                        }
                        view_.Base.strLoginTotal = DRAROTEC.SysTextData.GetText("login_total", totalDays_.ToString());
                        // A view without SpStamp has no continuation prize, and the 2xx steps are
                        // then skipped.
                        continueRewardGet_ = view_.SpStamp != null;
                        ++phase;
                    }
                    break;

                case Phase2:
                    // The ticker and menu buttons stay hidden while the bonus plays, and are shown
                    // again in P_END.
                    SimUIManager.ticker.isDisplay = false;
                    SimUIManager.menuButtons.isDisplay = false;
                    Done();
                    break;
            }
        }

        /// <summary>
        /// Each call advances at most one step, except where goto case jumps into the next branch
        /// on the same frame.
        /// </summary>
        public override void cmdInput()
        {
            switch (phase)
            {
                // Every entry, including the return after an item dialog, goes through here. The
                // choice depends only on rewardIndex_ against the number of today's prizes.
                case Phase0:
                    if (rewardIndex_ < todayRewards_.Length)
                        goto case P_STAMP_START;
                    goto case P_CONTINUE_START;

                case P_STAMP_START:
                    // phase is set explicitly because goto case does not change it. The ++ then
                    // makes P_STAMP_WAIT the step for the next frame.
                    phase = P_STAMP_START;
                    waitTime_ = 1.0f;
                    ++phase;
                    break;
                // After about one second the stamp for the current prize is shown, and a new
                // one-second display wait begins.
                case P_STAMP_WAIT:
                    waitTime_ -= UnityEngine.Time.deltaTime;
                    if (waitTime_ <= 0.0f)
                    {
                        // Stamps is indexed by rewardIndex_, so it needs at least as many entries
                        // as today has rewards.
                        view_.Stamps[rewardIndex_].gameObject.SetActive(true);
                        waitTime_ = 1.0f;
                        ++phase;
                    }
                    break;
                case P_STAMP_DISPLAY_WAIT:
                    waitTime_ -= UnityEngine.Time.deltaTime;
                    // A touch ends the display wait early.
                    if (waitTime_ <= 0.0f || SimTouch.isTouchBegin)
                    {
                        ++phase;
                    }
                    break;
                case P_ITEM_OPEN:
                    // The result is stored, not returned, and is handed to Done on the next step,
                    // P_ITEM_RESULT.
                    inputResult_ = new SimWindowInputResult()
                    {
                        changeType = SimWindowChangeType.Open,
                        nextWindow = new SimItemGetDialogWindow(todayRewards_[rewardIndex_]),
                    };
                    // Raycast priority is moved to the dialog layer before the item dialog opens.
                    DRAROTEC.SysUIPanelManager.PushRaycastPriority(DRAROTEC.SysUILayerId.Dialog);
                    ++phase;
                    break;
                case P_ITEM_RESULT:
                    // The index advances before Done, so the next entry through Phase0 picks the
                    // next prize. With two rewards, the sequence is stamp 0 and dialog, then stamp
                    // 1 and dialog, then the continuation step.
                    ++rewardIndex_;
                    Done(inputResult_);
                    return;

                case P_CONTINUE_START:
                    phase = P_CONTINUE_START;
                    // If there is no continuation prize, the window goes straight to waiting for
                    // the closing touch.
                    if (!continueRewardGet_)
                        goto case P_END;
                    waitTime_ = 1.0f;
                    ++phase;
                    break;
                case P_CONTINUE_WAIT:
                    waitTime_ -= UnityEngine.Time.deltaTime;
                    if (waitTime_ <= 0.0f)
                    {
                        // The continuation stamp is shown after the same one-second delay used for
                        // daily stamps.
                        view_.SpStamp.gameObject.SetActive(true);
                        waitTime_ = 1.0f;
                        ++phase;
                    }
                    break;
                case P_CONTINUE_DISPLAY_WAIT:
                    waitTime_ -= UnityEngine.Time.deltaTime;
                    if (waitTime_ <= 0.0f || SimTouch.isTouchBegin)
                    {
                        ++phase;
                    }
                    break;
                case P_CONTINUE_OPEN:
                    inputResult_ = new SimWindowInputResult()
                    {
                        changeType = SimWindowChangeType.Open,
                        nextWindow = new SimItemGetDialogWindow(continuation_.reward),
                    };
                    DRAROTEC.SysUIPanelManager.PushRaycastPriority(DRAROTEC.SysUILayerId.Dialog);
                    ++phase;
                    break;
                case P_CONTINUE_RESULT:
                    // The flag is cleared before the dialog opens, so on return Phase0 sends
                    // P_CONTINUE_START directly on to P_END.
                    continueRewardGet_ = false;
                    Done(inputResult_);
                    return;

                case P_END:
                    phase = P_END;
                    // The window stays open until a touch, then brings back the UI hidden in
                    // cmdCreate and returns a Close result.
                    if (SimTouch.isTouchBegin)
                    {
                        SimUIManager.ticker.isDisplay = true;
                        SimUIManager.menuButtons.isDisplay = true;
                        Done(new SimWindowInputResult() { changeType = SimWindowChangeType.Close });
                        return;
                    }
                    break;
            }
        }
    }
}
