/*
 * Drives the comeback login-bonus window. OnInitialize takes the pending comeback data out of
 * SimParamManager, nulling it there, and queues today's rewards in listReward_. cmdCreate waits
 * for the view to build, fills the banner, period, title and day count, and hides the ticker and
 * menu buttons. cmdInput then runs one of two paths. With rewards queued it waits a second or for
 * a touch, opens an item-get dialog for the first reward, removes that reward and finishes with
 * the open result. With none it waits for a touch, restores the ticker and menu buttons, and
 * closes.
 */
using System.Collections.Generic;

namespace Simulation
{
    public class SimLoginBonusComebackWindow : SimWindowBase
    {
        private const int Phase0 = 0;
        private const int Phase1 = 1;
        private const int Phase2 = 2;
        /// <summary>
        /// Input phases are numbered apart from the 0–2 creation phases, so cmdInput can reach them
        /// with goto case and step through 100→101→102 with ++phase.
        /// </summary>
        private const int P_END = 300;
        private const int P_REWARD_WAIT = 100;
        private const int P_REWARD_OPEN = 101;
        private const int P_REWARD_RESULT = 102;

        private SimLoginBonusComebackView view_ = null;
        private SimJsonComebackLoginBonusData loginBonus_ = null;
        private SimWindowInputResult inputResult_ = null;

        /// <summary>
        /// Only set here, so once it has run down, any later pass through P_REWARD_WAIT advances on
        /// its first call.
        /// </summary>
        private float waitTime_ = 1.0f;
        private List<SimJsonRewardData> listReward_ = new List<SimJsonRewardData>();

        public override SimViewBase OnInitialize()
        {
            loginBonus_ = SimParamManager.loginBonus.comeback;
            SimParamManager.loginBonus.comeback = null;
            // listReward_ works as a queue. The dialog always shows index 0, and that entry is
            // removed once the dialog result is handed on.
            listReward_.AddRange(loginBonus_.todayRewards);
            view_ = new SimLoginBonusComebackView();
            return view_;
        }

        public override void cmdCreate()
        {
            switch (phase)
            {
                case Phase0:
                    // loginBonus_ becomes args[0] of the view's cmdCreate. Phase1 reads
                    // view_.Base, so it relies on that command having instantiated the panel.
                    WaitCommand(view_, view_.cmdCreate, loginBonus_);
                    ++phase;
                    break;

                case Phase1:
                    view_.Base.Setup(loginBonus_.banner, loginBonus_.bg);
                    view_.Base.labelPeriod.text = loginBonus_.period;
                    view_.Base.strTitle = loginBonus_.title;
                    // With loginDays 3, the text is "3" followed by the localized "login_date"
                    // string.
                    view_.Base.strDays = loginBonus_.loginDays.ToString() + DRAROTEC.SysTextData.GetText("login_date");
                    // The tomorrow section is shown only while remainDays is above zero.
                    view_.Base.tomorrowBonus.SetActive(loginBonus_.remainDays > 0);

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
                    if (listReward_.Count > 0)
                        goto case P_REWARD_WAIT;
                    else
                        goto case P_END;

                case P_REWARD_WAIT:
                    // Setting phase explicitly matters when this case is reached by goto from
                    // Phase0: the next call then resumes here instead of at Phase0.
                    phase = P_REWARD_WAIT;
                    /// 表示待ち
                    waitTime_ -= UnityEngine.Time.deltaTime;
                    // The timer drops by each frame's delta, so at 60 fps it takes about 60 calls
                    // to reach zero unless a touch starts first.
                    if (waitTime_ <= 0.0f || SimTouch.isTouchBegin)
                    {
                        ++phase;
                    }
                    break;
                case P_REWARD_OPEN:
                    inputResult_ = new SimWindowInputResult()
                    {
                        changeType = SimWindowChangeType.Open,
                        nextWindow = new SimItemGetDialogWindow(listReward_[0]),
                    };
                    // Raises raycast priority to the dialog layer before the item-get dialog
                    // opens.
                    DRAROTEC.SysUIPanelManager.PushRaycastPriority(DRAROTEC.SysUILayerId.Dialog);
                    ++phase;
                    break;

                case P_REWARD_RESULT:
                    // 結果
                    if (null == inputResult_)
                    {
                        // inputResult_ is normally already set by P_REWARD_OPEN. Otherwise the
                        // result is read from SimUIManager, and the step retries on each call
                        // until one appears.
                        inputResult_ = SimUIManager.inputResult;
                        if (null == inputResult_)
                        {
                            return;
                        }
                    }
                    // The reward is dropped from the queue only once a result is available, just
                    // before finishing with that result.
                    listReward_.RemoveAt(0);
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

                        // Restores the ticker and menu buttons that cmdCreate's Phase2 hid.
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
