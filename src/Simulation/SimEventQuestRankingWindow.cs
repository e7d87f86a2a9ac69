/*
 * Shows the event quest ranking screen: it builds a SimEventQuestRankingView, fetches a ranking
 * list for a chosen round and range, and hands each button press back to the window manager as a
 * SimWindowInputResult. cmdCreate builds the view and then runs cmdSetup for the current round
 * over the All range. The tab and range buttons re-run cmdSetup as a parallel command. cmdInput
 * subscribes the button handlers, then finishes with either a result a handler set directly or the
 * result of the command a handler stored in cmdRequest_. Player and guild buttons fetch details
 * over HTTP and open detail windows, and the reward button opens a dialog built from the last
 * ranking response.
 */
using System;
using DRAROTEC;

namespace Simulation
{

    public class SimEventQuestRankingWindow : SimWindowBase
    {
        private SimEventQuestRankingView view_;
        private SimSeqHttpRequestGetPlayerData requestPlayerData_;
        private SimSeqHttpRequestGuildInfo requestGuildInfo_;
        /// <summary>
        /// Latest ranking request. Its jsonResult feeds both the view and the reward dialog, and it
        /// is replaced on every cmdSetup run.
        /// </summary>
        private SimSeqHttpRequestRankingList2 ranking_;
        /// <summary>
        /// Shared result slot, written by the button handlers and the detail commands and read by
        /// cmdInput when it finishes.
        /// </summary>
        private SimWindowInputResult inputResult_;
        /// <summary>
        /// Round and range currently shown. The tab handler keeps range_ and the range handler
        /// keeps round_ when they re-run cmdSetup.
        /// </summary>
        private SimPvpRankingRange range_ = SimPvpRankingRange.Rival;
        private SimPvpRankingRound round_;
        /// <summary>
        /// Parallel command started by a handler; while it is set, cmdInput stops taking input and
        /// waits for it.
        /// </summary>
        private SysCommandRequest cmdRequest_;

        public SimEventQuestRankingWindow()
        {
        }

        /// <summary>
        /// The view is created here so that cmdCreate can wait on the view's own cmdCreate before
        /// loading data.
        /// </summary>
        public override SimViewBase OnInitialize()
        {
            this.menuTitle = SysTextData.GetText("title_guild_ranking");
            this.bgType = SimBGType.BgQuestEvent;
            view_ = new SimEventQuestRankingView();
            return view_;
        }

        public override void cmdCreate()
        {
            switch (this.phase)
            {
            case 0:
                // Phase 0 waits for the view to build its objects before any ranking data is put
                // into it.
                WaitCommand(view_, view_.cmdCreate);
                this.phase++;
                break;
            case 1:
                // The first load uses the current round over the whole range, replacing the Rival
                // default of range_.
                round_ = SimPvpRankingRound.Now;
                range_ = SimPvpRankingRange.All;
                SelfCommand(cmdSetup, round_, range_);
                this.phase++;
                break;
            case 2:
                // Phase 2 reads what cmdSetup finished with. A non-null SimWindowInputResult comes
                // only from the ban branch and is passed on so that the screen is left.
                inputResult_ = this.lastRequest.result as SimWindowInputResult;
                if (inputResult_ != null)
                {
                    Done(inputResult_);
                }
                else
                {
                    Done(null);
                }
                break;
            }
        }

        public void cmdSetup()
        {
            switch (this.phase)
            {
            case 0:
                // args[0] is the round and args[1] the range, each unboxed to int and cast back to
                // its enum, so callers pass either the enum or a plain button number.
                round_ = (SimPvpRankingRound)(int)args[0];
                range_ = (SimPvpRankingRange)(int)args[1];
                // No separate send step follows; phase 1 polls this object's request until isDone.
                ranking_ = new SimSeqHttpRequestRankingList2()
                {
                    round = (int)round_,
                    range = (int)range_
                };
                this.phase++;
                break;
            case 1:
                // Returns without advancing the phase, so the check repeats on the next call until
                // the request completes.
                if (!this.ranking_.request.isDone)
                {
                    break;
                }
                if (!this.ranking_.isFail)
                {
                    // When SimHttpUtil.IsBan accepts the response's res, the screen is replaced at
                    // the top by a SimHomeQuestWindow with Home selected, and the view is never
                    // filled.
                    if (SimHttpUtil.IsBan(ranking_.jsonResult.res))
                    {
                        SimWindowInputResult input = new SimWindowInputResult()
                        {
                            changeType = SimWindowChangeType.Top,
                            nextWindow = new SimHomeQuestWindow(null),
                            select = SimMenuButtonSelect.Home
                        };
                        Done(input);
                        break;
                    }
                    // The view receives the raw response together with the round and range, so it
                    // can draw both the list and the tab state.
                    WaitCommand(view_, view_.cmdSetup, ranking_.jsonResult, round_, range_);
                    UILabel comp = view_.buttonReward.GetComponent<UILabel>();
                    // Relabels each UILabel found directly under a child named root of the reward
                    // button with the guild_gvg_reward text. Deeper labels, and labels under other
                    // children, keep their text.
                    for (int i = 0; i < view_.buttonReward.transform.childCount; i++)
                    {
                        if (view_.buttonReward.transform.GetChild(i).name == "root")
                        {
                            for (int j = 0; j < view_.buttonReward.transform.GetChild(i).childCount; j++)
                            {
                                if (view_.buttonReward.transform.GetChild(i).GetChild(j).GetComponent<UILabel>() != null)
                                {
                                    view_.buttonReward.transform.GetChild(i).GetChild(j).GetComponent<UILabel>().text =
                                    SysTextData.GetText("guild_gvg_reward");
                                }
                            }
                        }
                    }

                    this.phase++;
                }
                else
                {
                    // On failure the request is replaced by an identical one and the phase stays
                    // 1, so the fetch retries on later calls with no limit.
                    this.ranking_ = new SimSeqHttpRequestRankingList2()
                    {
                        round = (int)round_,
                        range = (int)range_
                    };
                }
                break;
            case 2:
                // Finishing with null lets cmdInput's wait fall back to accepting input instead of
                // changing windows.
                Done(null);
                break;
            }
        }

        public override void cmdShow()
        {
            // Runs the base show with the same arguments, then sets up the ticker with the fixed
            // id 10136.
            SelfCommand(base.cmdShow, args);
            SimUIManager.ticker.Setup(10136);
            Done(null);
        }

        public override void cmdInput()
        {
            switch (this.phase)
            {
            case 0:
                // Setting phase to 0 explicitly matters when case 101 jumps here with goto,
                // because the phase is still 101 at that point.
                this.phase = 0;
                this.inputResult_ = null;
                this.cmdRequest_ = null;
                // Scrolling and handlers are restored on every entry, because case 100 removes the
                // handlers before each wait.
                this.view_.scrollView.enabled = true;
                this.addCallback_();
                SimUIManager.BeginAcceptButtonPress();
                this.phase++;
                break;
            case 1:
                // A started parallel command is checked before any result set directly by a
                // handler.
                if (this.cmdRequest_ != null)
                {
                    goto case 100;
                }
                if (this.inputResult_ == null)
                {
                    // With no handler result, this falls back to SimUIManager.inputResult. If that
                    // is also null, it returns and checks again on the next call.
                    this.inputResult_ = SimUIManager.inputResult;
                    if (this.inputResult_ == null)
                    {
                        return;
                    }
                }
                this.removeCallback_();
                SimUIManager.EndAcceptButtonPress();
                Done(this.inputResult_);
                return;
            case 100:
                // Handlers are removed before the wait, so a second press cannot start another
                // command or overwrite inputResult_ in the meantime.
                this.phase = 100;
                this.removeCallback_();
                SimUIManager.EndAcceptButtonPress();
                WaitRequest(this.cmdRequest_);
                this.phase++;
                break;
            case 101:
                // A null result, such as the one cmdSetup gives after a tab or range change,
                // returns to case 0 to accept input again.
                this.inputResult_ = (this.cmdRequest_.result as SimWindowInputResult);
                if (this.inputResult_ != null)
                {
                    Done(this.inputResult_);
                    return;
                }
                goto case 0;
            }
        }

        private void addCallback_()
        {
            // Each subscription here has a matching removal in removeCallback_, and cmdInput pairs
            // the two so that each handler is attached once at a time.
            this.view_.buttonReward.onPressOn += new Action<int>(this.OnPressReward);
            foreach (SimUIEventQuestRankingCell cell in this.view_.cells)
            {
                // A cell button's reported number is used unchanged as a user id by
                // cmdPlayerDetail, and a guild button's number as a guild id by cmdGuildButton.
                cell.button.onClick += new Action<int>(this.OnPressPlayer);
                cell.buttonGuild.onClick += new Action<int>(this.OnPressGuild);
            }
            this.view_.first.button.onClick += new Action<int>(this.OnPressPlayer);
            this.view_.first.buttonGuild.onClick += new Action<int>(this.OnPressGuild);
            // Both tab buttons share OnPressTab, where the reported button number becomes the
            // round.
            this.view_.tab.buttonNow.onPressOn += new Action<int>(this.OnPressTab);
            this.view_.tab.buttonLast.onPressOn += new Action<int>(this.OnPressTab);

            // Each range button's number becomes the range passed to cmdSetup.
            foreach (SimUIButton i in this.view_.ranking.buttonRange)
            {
                i.onClick += new Action<int>(this.OnPressButton);
            }
        }

        private void removeCallback_()
        {
            // Removal matches delegates by target and method, so these new Action instances detach
            // the ones added in addCallback_.
            this.view_.buttonReward.onPressOn -= new Action<int>(this.OnPressReward);
            foreach (SimUIEventQuestRankingCell cell in this.view_.cells)
            {
                cell.button.onClick -= new Action<int>(this.OnPressPlayer);
                cell.buttonGuild.onClick -= new Action<int>(this.OnPressGuild);
            }
            this.view_.first.button.onClick -= new Action<int>(this.OnPressPlayer);
            this.view_.first.buttonGuild.onClick -= new Action<int>(this.OnPressGuild);
            this.view_.tab.buttonNow.onPressOn -= new Action<int>(this.OnPressTab);
            this.view_.tab.buttonLast.onPressOn -= new Action<int>(this.OnPressTab);
            foreach (SimUIButton i in this.view_.ranking.buttonRange)
            {
                i.onClick -= new Action<int>(this.OnPressButton);
            }
        }

        private void OnPressReward(int buttonNo)
        {
            // Sets the result directly instead of starting a command. cmdInput then opens the
            // reward dialog with change type Open, using the three reward lists from the last
            // ranking response.
            inputResult_ = new SimWindowInputResult()
            {
                changeType = SimWindowChangeType.Open,
                nextWindow = new SimEventQuestRankingRewardDialogWindow(this.ranking_.jsonResult.rankingReward, this.ranking_.jsonResult.timeRankingReward, this.ranking_.jsonResult.guildRankingReward)
            };
        }

        private void OnPressPlayer(int buttonNo)
        {
            // The command is stored so that cmdInput waits for it, and its Done value becomes the
            // input result.
            cmdRequest_ = SelfCommandParallel(cmdPlayerDetail, buttonNo);
        }

        private void cmdPlayerDetail()
        {
            switch (this.phase)
            {
            case 0:
            {
                int userId = (int)args[0];
                requestPlayerData_ = new SimSeqHttpRequestGetPlayerData()
                {
                    userId = userId
                };
                this.phase++;
                break;
            }
            case 1:
                if (!this.requestPlayerData_.request.isDone)
                {
                    return;
                }
                // Only a successful fetch sets a result. Otherwise inputResult_ is left as it was,
                // and case 2 finishes with that value.
                if (requestPlayerData_.isSuccess)
                {
                    inputResult_ = new SimWindowInputResult()
                    {
                        changeType = SimWindowChangeType.Next,
                        nextWindow = new SimHunterDetailWindow(requestPlayerData_.jsonResult.player, true)
                    };
                }
                this.phase++;
                break;
            case 2:
                Done(inputResult_);
                break;
            }
        }

        private void OnPressGuild(int buttonNo)
        {
            cmdRequest_ = SelfCommandParallel(cmdGuildButton, buttonNo);
        }

        private void cmdGuildButton()
        {
            switch (this.phase)
            {
            case 0:
                int guildId = (int)args[0];
                this.requestGuildInfo_ = new SimSeqHttpRequestGuildInfo()
                {
                    id = guildId
                };
                this.phase++;
                break;
            case 1:
                if (!requestGuildInfo_.request.isDone)
                {
                    return;
                }
                if (requestGuildInfo_.isSuccess)
                {
                    // Picks window type 3 when the player's guildStatus is 2 and type 1 otherwise,
                    // casting the raw number to SimGuildWinodwType.
                    SimGuildWinodwType type = (SimGuildWinodwType)(SimParamManager.jsonPlayerData.guildStatus == 2 ? 3 : 1);
                    this.inputResult_ = new SimWindowInputResult()
                    {
                        changeType = SimWindowChangeType.Next,
                        nextWindow = new SimGuildWindow(this.requestGuildInfo_.jsonResult, type, true)
                    };
                }
                // Unlike cmdPlayerDetail, this finishes in the same step. If the fetch failed, it
                // finishes with whatever inputResult_ holds.
                Done(inputResult_);
                break;
            }
        }

        private void OnPressTab(int buttonNo)
        {
            // Keeps the current range and sets the round to the tab's button number, rebuilding
            // the list through the same cmdSetup used on creation.
            cmdRequest_ = SelfCommandParallel(cmdSetup, buttonNo, range_);
        }

        private void OnPressButton(int buttonNo)
        {
            // Keeps the current round and sets the range to the pressed button's number.
            cmdRequest_ = SelfCommandParallel(cmdSetup, round_, buttonNo);
        }
    }
}
