/*
 * Drives the rookie login-bonus window, which can grant two prizes: today's daily reward and a
 * continuation reward. OnInitialize takes the rookie data out of SimParamManager, nulling it
 * there, and reads the shared continuation data and total login days. cmdCreate builds the view,
 * labels the cells and totals, and sets everydayRewardGet_ and continueRewardGet_ to mark which
 * prizes are due. cmdInput runs the first matching branch. If the daily prize is due, it stamps
 * today's cell, waits and opens a dialog. Otherwise, if the continuation prize is due, it stamps
 * the special cell, waits and opens a dialog. Otherwise it waits for a touch and closes.
 */
namespace Simulation
{
    public class SimLoginBonusRookieWindow : SimWindowBase
    {
        private const int Phase0 = 0;
        private const int Phase1 = 1;
        private const int Phase2 = 2;
        private const int P_NORMAL_START = 100;
        private const int P_STAMP_START = 101;
        private const int P_STAMP_WAIT = 102;
        private const int P_STAMP_DISPLAY_WAIT = 103;
        private const int P_ITEM_OPEN = 104;
        private const int P_ITEM_RESULT = 105;
        /// <summary>
        /// The continuation branch mirrors the daily branch at 200–204, so ++phase steps through it
        /// in the same way.
        /// </summary>
        private const int P_CONTINUE_START = 200;
        private const int P_CONTINUE_WAIT = 201;
        private const int P_CONTINUE_DISPLAY_WAIT = 202;
        private const int P_CONTINUE_OPEN = 203;
        private const int P_CONTINUE_RESULT = 204;
        private const int P_END = 300;
        private SimLoginBonusRookieView view_ = null;
        public SimJsonRookieLoginBonusData loginBonus_ = null;
        private SimWindowInputResult inputResult_ = null;
        private SimJsonRewardData everydayReward_ = null;
        private SimJsonRewardData continueReward_ = null;
        private bool everydayRewardGet_ = false;
        private bool continueRewardGet_ = false;
        private SimJsonContinueLoginBonusData continuation_ = null;
        private int totalDays_ = 0;
        private float waitTime_ = 1.0f;

        public override SimViewBase OnInitialize()
        {
            loginBonus_ = SimParamManager.loginBonus.rookie;
            SimParamManager.loginBonus.rookie = null;
            // Unlike the rookie data, continuation is left in SimParamManager and only read here.
            continuation_ = SimParamManager.loginBonus.continuation;
            totalDays_ = SimParamManager.loginBonus.totalDays;
            view_ = new SimLoginBonusRookieView();
            return view_;
        }

        public override void cmdCreate()
        {
            switch (phase)
            {
                case Phase0:
                    // The view reads these as args[0], args[1] and args[2], so the order must stay
                    // rewards, days, continuation.
                    WaitCommand(view_, view_.cmdCreate, loginBonus_.rewards, loginBonus_.days, continuation_);
                    ++phase;
                    break;

                case Phase1:
                    view_.Base.Setup(loginBonus_.banner, loginBonus_.bg);
                    // Inserts the remaining count into the localized "login_remain" text.
                    view_.Base.strRemainDate = DRAROTEC.SysTextData.GetText("login_remain", loginBonus_.remain.ToString());
                    for (var i = 0; i < view_.Cell.Count; ++i)
                    {
                        view_.Cell[i].isGet = loginBonus_.rewards[i].status == SimJsonRewardData.REWARD_STATE_GET;
                        view_.Cell[i].strDate = loginBonus_.rewards[i].day.ToString() + DRAROTEC.SysTextData.GetText("login_date");
                        // If several entries are in receive state, the last one checked becomes
                        // today's prize.
                        if (loginBonus_.rewards[i].status == SimJsonRewardData.REWARD_STATE_RECEIVE)
                        {
                            everydayReward_ = loginBonus_.rewards[i].rewards[0];
                        }
                    }
                    view_.Base.strLoginTotal = DRAROTEC.SysTextData.GetText("login_total", totalDays_.ToString());
                    continueReward_ = continuation_.reward;
                    // SpCell exists only when the continuation reward's itemId is nonzero. In that
                    // case the label becomes total days plus remaining days: 10 + 3 gives "13".
                    if (view_.SpCell != null)
                        view_.SpCell.strDate = (totalDays_ + continuation_.days).ToString() + DRAROTEC.SysTextData.GetText("login_date");
                    // everydayReward_ stays null when the loop above finds no entry with receive
                    // status; then there is no prize today.
                    everydayRewardGet_ = everydayReward_ != null && everydayReward_.itemId != 0;
                    // Due only when no days remain and the reward is real. These are the same
                    // conditions under which the view creates SpStamp, so SpStamp exists whenever
                    // this flag is true.
                    continueRewardGet_ = (continuation_.days == 0 && continueReward_.itemId != 0);

                    ++phase;
                    break;

                case Phase2:
                    SimUIManager.ticker.isDisplay = false;
                    SimUIManager.menuButtons.isDisplay = false;

                    Done();
                    break;
            }
        }

        public override void cmdInput()
        {
            switch (phase)
            {
                case Phase0:
                    phase = P_NORMAL_START;
                    // With no daily prize due, control goes straight to the continuation check.
                    if (!everydayRewardGet_)
                        goto case P_CONTINUE_START;
                    goto case P_STAMP_START;

                case P_STAMP_START:
                    phase = P_STAMP_START;
                    // Starts the one-second delay before today's stamp appears.
                    waitTime_ = 1.0f;
                    ++phase;
                    break;
                case P_STAMP_WAIT:
                    waitTime_ -= UnityEngine.Time.deltaTime;
                    if (waitTime_ <= 0.0f)
                    {
                        // Reveals the stamp the view placed on the cell for today's login day.
                        view_.Stamp.gameObject.SetActive(true);

                        waitTime_ = 1.0f;
                        ++phase;
                    }
                    break;
                case P_STAMP_DISPLAY_WAIT:
                    waitTime_ -= UnityEngine.Time.deltaTime;
                    // The second one-second wait can be cut short by a touch.
                    if (waitTime_ <= 0.0f || SimTouch.isTouchBegin)
                    {
                        ++phase;
                    }
                    break;
                case P_ITEM_OPEN:
                    inputResult_ = new SimWindowInputResult()
                    {
                        changeType = SimWindowChangeType.Open,
                        nextWindow = new SimItemGetDialogWindow(everydayReward_),
                    };
                    // Raises raycast priority to the dialog layer before the item-get dialog
                    // opens.
                    DRAROTEC.SysUIPanelManager.PushRaycastPriority(DRAROTEC.SysUILayerId.Dialog);
                    ++phase;
                    break;

                case P_ITEM_RESULT:
                    // 結果
                    if (null == inputResult_)
                    {
                        // Normally already set by P_ITEM_OPEN. Otherwise this step retries on each
                        // call until SimUIManager has a result.
                        inputResult_ = SimUIManager.inputResult;
                        if (null == inputResult_)
                        {
                            return;
                        }
                    }
                    // Clearing the flag means that, if cmdInput restarts from Phase0, it goes to
                    // the continuation check instead of reopening the daily dialog.
                    everydayRewardGet_ = false;
                    Done(inputResult_);
                    return;
                case P_CONTINUE_START:
                    phase = P_CONTINUE_START;
                    // With nothing left to grant, control falls through to the close-on-touch
                    // phase.
                    if (!continueRewardGet_)
                        goto case P_END;
                    waitTime_ = 1.0f;
                    ++phase;
                    break;
                case P_CONTINUE_WAIT:
                    waitTime_ -= UnityEngine.Time.deltaTime;
                    if (waitTime_ <= 0.0f)
                    {
                        // Reveals the stamp on the special continuation cell.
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
                        nextWindow = new SimItemGetDialogWindow(continueReward_),
                    };
                    // Raises raycast priority to the dialog layer before the continuation reward
                    // dialog opens.
                    DRAROTEC.SysUIPanelManager.PushRaycastPriority(DRAROTEC.SysUILayerId.Dialog);
                    ++phase;
                    break;

                case P_CONTINUE_RESULT:
                    // 結果
                    if (null == inputResult_)
                    {
                        inputResult_ = SimUIManager.inputResult;
                        if (null == inputResult_)
                        {
                            return;
                        }
                    }
                    // Clearing this flag means a restart from Phase0 reaches P_END once both
                    // prizes have been shown.
                    continueRewardGet_ = false;
                    Done(inputResult_);
                    return;

                case P_END:
                    phase = P_END;
                    if (SimTouch.isTouchBegin)
                    {
                        var inputResult = new SimWindowInputResult()
                        {
                            changeType = SimWindowChangeType.Close,
                        };

                        // Restores the ticker and menu buttons hidden in cmdCreate.
                        SimUIManager.ticker.isDisplay = true;
                        SimUIManager.menuButtons.isDisplay = true;

                        Done(inputResult);
                        return;
                    }
                    break;
            }
        }

    }
}
