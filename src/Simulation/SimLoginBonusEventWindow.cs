/*
 * Drives one event login-bonus window, chosen by the index given to the constructor. OnInitialize
 * takes that event's data out of SimParamManager.loginBonus.events and nulls the slot. cmdCreate
 * has the view build with the event's rewards and login day, marks each cell as got or not, labels
 * its day, and keeps the first reward of the last entry in receive state as today's prize.
 * cmdInput then runs one of two paths. With a prize it reveals today's stamp, waits, and opens an
 * item-get dialog. Without one it waits for a touch, restores the ticker and menu buttons, and
 * closes.
 */
namespace Simulation
{
    public class SimLoginBonusEventWindow : SimWindowBase
    {
        private const int Phase0 = 0;
        private const int Phase1 = 1;
        private const int Phase2 = 2;
        /// <summary>
        /// Input phases from 100 follow one another, so ++phase steps from the stamp delay to the
        /// display wait, to the dialog and then to its result.
        /// </summary>
        private const int P_NORMAL_START = 100;
        private const int P_STAMP_START = 101;
        private const int P_STAMP_WAIT = 102;
        private const int P_STAMP_DISPLAY_WAIT = 103;
        private const int P_ITEM_OPEN = 104;
        private const int P_ITEM_RESULT = 105;
        private const int P_END = 300;
        private SimLoginBonusEventView view_ = null;
        public SimJsonEventLoginBonusData loginBonus_ = null;
        private SimWindowInputResult inputResult_ = null;
        private SimJsonRewardData eventReward_ = null;
        /// <summary>
        /// Index into SimParamManager.loginBonus.events, fixed at construction.
        /// </summary>
        int eventNum_ = 0;

        private float waitTime_ = 1.0f;

        public SimLoginBonusEventWindow(int num)
        {
            eventNum_ = num;
        }

        public override SimViewBase OnInitialize()
        {
            loginBonus_ = SimParamManager.loginBonus.events[eventNum_];
            // Nulling the slot means this event's data is taken by one window only.
            SimParamManager.loginBonus.events[eventNum_] = null;
            view_ = new SimLoginBonusEventView();
            return view_;
        }

        public override void cmdCreate()
        {
            switch (phase)
            {
                case Phase0:
                    // The view reads these as args[0] and args[1], so the order must stay rewards,
                    // then days.
                    WaitCommand(view_, view_.cmdCreate, loginBonus_.rewards, loginBonus_.days);
                    ++phase;
                    break;

                case Phase1:
                    view_.Base.Setup(loginBonus_.banner, loginBonus_.bg);
                    // Iterates over the built cells rather than the rewards. Cells were created in
                    // reward order, so index i matches loginBonus_.rewards[i].
                    for (var i = 0; i < view_.Cell.Count; ++i)
                    {
                        view_.Cell[i].isGet = loginBonus_.rewards[i].status == SimJsonRewardData.REWARD_STATE_GET;
                        view_.Cell[i].strDate = loginBonus_.rewards[i].day.ToString() + DRAROTEC.SysTextData.GetText("login_date");
                        // If several entries are in receive state, the last one checked becomes
                        // the prize.
                        if (loginBonus_.rewards[i].status == SimJsonRewardData.REWARD_STATE_RECEIVE)
                        {
                            eventReward_ = loginBonus_.rewards[i].rewards[0];
                        }
                    }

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
                    // A null prize or an itemId of 0 means nothing to grant. Both targets set
                    // phase themselves, so P_NORMAL_START is overwritten straight away.
                    if (eventReward_ == null || eventReward_.itemId == 0)
                        goto case P_END;
                    goto case P_STAMP_START;

                case P_STAMP_START:
                    phase = P_STAMP_START;
                    // Restarts the one-second delay before the stamp appears.
                    waitTime_ = 1.0f;
                    ++phase;
                    break;
                case P_STAMP_WAIT:
                    waitTime_ -= UnityEngine.Time.deltaTime;
                    if (waitTime_ <= 0.0f)
                    {
                        // Shows the stamp the view placed on the cell for the current login day.
                        view_.Stamp.gameObject.SetActive(true);

                        // Starts a second one-second wait, which a touch can cut short.
                        waitTime_ = 1.0f;
                        ++phase;
                    }
                    break;
                case P_STAMP_DISPLAY_WAIT:
                    waitTime_ -= UnityEngine.Time.deltaTime;
                    if (waitTime_ <= 0.0f || SimTouch.isTouchBegin)
                    {
                        ++phase;
                    }
                    break;
                case P_ITEM_OPEN:
                    inputResult_ = new SimWindowInputResult()
                    {
                        changeType = SimWindowChangeType.Open,
                        nextWindow = new SimItemGetDialogWindow(eventReward_),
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
                        // Usually already set by P_ITEM_OPEN. Otherwise this step waits for
                        // SimUIManager to supply a result and retries on each call.
                        inputResult_ = SimUIManager.inputResult;
                        if (null == inputResult_)
                        {
                            return;
                        }
                    }
                    // Zeroing the item id marks the prize as taken. If cmdInput starts again from
                    // Phase0, this sends it to P_END instead of reopening the dialog.
                    eventReward_.itemId = 0;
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
