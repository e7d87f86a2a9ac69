/*
 * Runs the event quest menu. It loads the event quest list, plus the general quest list when
 * SimParamManager has none cached, builds a SimEventQuestView on the requested tab and turns
 * presses into window changes. Fetched lists are stored in SimParamManager, where
 * setItemPossession_ later updates key counts. cmdInput finishes with either a result a handler
 * set directly or the result of a command stored in cmdRequest_: cmdUnlock for locked quests,
 * cmdRegion for location quests, or the view's tab rebuild. A multi-mission tutorial arrow is
 * placed on the first cell while its flag is set.
 */
using System;
using DRAROTEC;
using UnityEngine;

namespace Simulation
{

    public class SimEventQuestWindow : SimWindowBase
    {
        private SimEventQuestView view_;
        private SimWindowInputResult inputResult_;
        private SimSeqHttpRequestEventQuestList eventQuestList_;
        private SysCommandRequest cmdRequest_;
        private SimSeqHttpRequestQuestList questList_;
        private SimLocationResult location_;
        private SimJsonRegionQuestList regionList_;
        /// <summary>
        /// Tab id being shown. It starts from the constructor argument and changes on each tab
        /// press.
        /// </summary>
        private int tab_;

        public SimEventQuestWindow(int tab = 1)
        {
            tab_ = tab;
        }

        public override SimViewBase OnInitialize()
        {
            this.menuTitle = SysTextData.GetText("title_event_quest");

            this.SetBGM("bgm_sim_quest");
            this.bgType = SimBGType.BgQuestEvent;

            // The event quest list is always requested again. The general quest list is requested
            // only when none is cached; otherwise questList_ stays null.
            eventQuestList_ = new SimSeqHttpRequestEventQuestList()
            {
                potato = SysAccount.accountId
            };
            if (SimParamManager.jsonQuestList == null)
            {
                this.questList_ = new SimSeqHttpRequestQuestList()
                {
                    potato = SysAccount.accountId
                };
            }
            this.view_ = new SimEventQuestView();
            return this.view_;
        }

        public override void cmdCreate()
        {
            switch (this.phase)
            {
                case 0:
                    // Polls until the request completes. On failure a fresh request replaces it
                    // and the phase stays 0, so the fetch retries.
                    if (!eventQuestList_.request.isDone)
                    {
                        break;
                    }
                    if (eventQuestList_.isFail)
                    {
                        eventQuestList_ = new SimSeqHttpRequestEventQuestList()
                        {
                            potato = SysAccount.accountId
                        };
                    }
                    else
                    {
                        // The list is cached before the view is built, because the view receives
                        // this cached copy and the item helpers read it.
                        SimParamManager.jsonEventQuestList = eventQuestList_.jsonResult;
                        goto case 1;
                    }
                    break;
                case 1:
                    // The goto arrives with phase still 0. Setting 1 here makes a later call, made
                    // while the quest list is still loading, resume at this case instead of case
                    // 0.
                    this.phase = 1;
                    // This check matches the one in OnInitialize that created questList_.
                    if (SimParamManager.jsonQuestList == null)
                    {
                        if (!questList_.request.isDone)
                        {
                            break;
                        }
                        if (questList_.isFail)
                        {
                            this.questList_ = new SimSeqHttpRequestQuestList()
                            {
                                potato = SysAccount.accountId
                            };
                            break;
                        }
                        SimParamManager.jsonQuestList = this.questList_.jsonResult;
                    }
                    goto case 2;
                case 2:
                    this.phase = 2;
                    // The view gets the cached event list and the starting tab.
                    WaitCommand(this.view_, this.view_.cmdCreate, SimParamManager.jsonEventQuestList, tab_);
                    this.phase++;
                    break;
                case 3:
                    // チュートリアルアローを表示する
                    if (SimParamManager.isSelectMultiMission != null && SimParamManager.isSelectMultiMission[0])
                    {
                        // The arrow is attached under the first quest cell's button at offset (0,
                        // -130).
                        Vector2 tutorialPos = new Vector2(0.0f , -130f);
                        WaitCommand(SimUIManager.tutorialArrow, SimUIManager.tutorialArrow.cmdCreateAsChild, view_.cells[0].button.transform, true , tutorialPos);
                    }
                    Done();
                    break;
            }
        }

        public override void cmdShow()
        {
            SimUIManager.ticker.Setup(10022);
            // Only the first argument is passed on to the base show, after the ticker is set up
            // with the fixed id 10022.
            SelfCommand(base.cmdShow, args[0]);
            Done();
        }

        public override void cmdRelease()
        {
            // チュートリアルアロー解放
            if (SimUIManager.tutorialArrow != null)
            {
                WaitCommand(SimUIManager.tutorialArrow, SimUIManager.tutorialArrow.cmdDestroy);
            }
            WaitCommand(this.view_, this.view_.cmdRelease);
            Done();
        }

        public override void cmdInput()
        {
            switch (this.phase)
            {
                case 0:
                    // Setting phase to 0 explicitly is needed when case 101 jumps back here with
                    // goto.
                    this.phase = 0;
                    this.inputResult_ = null;
                    this.cmdRequest_ = null;
                    // Subscribing on every entry matters after a tab change, because the view then
                    // holds new cells.
                    this.addCallback_();
                    SimUIManager.BeginAcceptButtonPress();
                    this.phase++;
                    break;
                case 1:
                    if (this.cmdRequest_ != null)
                    {
                        goto case 100;
                    }
                    if (this.inputResult_ == null)
                    {
                        this.inputResult_ = SimUIManager.inputResult;
                        if (this.inputResult_ == null)
                        {
                            return;
                        }
                    }
                    // Before leaving, the multi-mission flag is cleared unless the result's change
                    // type is Open.
                    this.MultiTutorialBack();
                    this.removeCallback_();
                    SimUIManager.EndAcceptButtonPress();
                    Done(this.inputResult_);
                    return;
                case 100:
                    // Handlers are detached before the wait, so presses during the command cannot
                    // start another one.
                    this.phase = 100;
                    this.removeCallback_();
                    SimUIManager.EndAcceptButtonPress();
                    WaitRequest(this.cmdRequest_);
                    this.phase++;
                    break;
                case 101:
                    // A null result, as from a tab rebuild, a declined unlock or a region lookup
                    // with nothing to show, returns to case 0. There the state is cleared and the
                    // handlers are attached to the current cells.
                    this.inputResult_ = (this.cmdRequest_.result as SimWindowInputResult);
                    if (this.inputResult_ != null)
                    {
                        Done(this.inputResult_);
                        return;
                    }
                    goto case 0;
            }
        }

        private void cmdUnlock()
        {
            // args[0] is the cell index set as buttonNo in addCallback_, and the quest is read
            // from that cell on every call.
            var i = (int)args[0];
            SimJsonEventQuestData question = this.view_.cells[i].jsonData;
            switch (phase)
            {
                case 0:
                    phase = 0;
                    // Keyが足りない場合は終了
                    if (question.unlockItemNum > this.getItemPossession_(question.unlockItemId))
                    {
                        // Example: an unlockItemNum of 3 with 2 held goes to the shortage dialog,
                        // while 3 held is enough to continue.
                        goto case 300;
                    }
                    else
                    {
                        goto case 100;
                    }
                case 100:
                    phase = 100;
                    // A quest with a positive unlockCount gets the count-based prompt, and any
                    // other quest shows unlockTime. Both prompts list the item name, the cost and
                    // the amount held.
                    if (question.unlockCount > 0)
                    {
                        this.WaitSequence(SimSeqMessageDialog.CreateYesNo(SysTextData.GetText("quest_dialog_event_unlock_count"
                            , new object[]{SimItemUtil.GetItemName(question.unlockItemId)
                                , SimItemUtil.GetItemNum(question.unlockItemId, question.unlockItemNum)
                                , question.unlockCount
                                , SimItemUtil.GetItemNum(question.unlockItemId, this.getItemPossession_(question.unlockItemId))})
                            , SysUIPanelId.Dialog));
                    }
                    else
                    {
                        this.WaitSequence(SimSeqMessageDialog.CreateYesNo(SysTextData.GetText("quest_dialog_event_unlock"
                            , new object[]{SimItemUtil.GetItemName(question.unlockItemId)
                                , SimItemUtil.GetItemNum(question.unlockItemId, question.unlockItemNum)
                                , question.unlockTime
                                , SimItemUtil.GetItemNum(question.unlockItemId, this.getItemPossession_(question.unlockItemId))})
                            , SysUIPanelId.Dialog));
                    }
                    this.phase++;
                    break;
                case 101:
                    // Yes sets phase 200 for the next call. No, or any other result, ends the
                    // command without a window change.
                    switch ((int)this.lastRequest.result)
                    {
                        case (int)SimSeqMessageDialog.Result.Yes:
                            phase = 200;
                            break;
                        case (int)SimSeqMessageDialog.Result.No:
                        default:
                            this.Done();
                            break;
                    }
                    break;
                case 200:
                    phase = 200;
                    // Only the quest id is sent; the item cost is deducted locally after success.
                    WaitSequence(new SimSeqHttpRequestEventQuestOpen()
                    {
                        eventQuestId = question.eventQuestId
                    });
                    phase++;
                    break;
                case 201:
                    if (!SimHttpUtil.IsSuccess(this.lastRequest))
                    {
                        Done();
                        return;
                    }
                    // Example: with 5 keys held and an unlockItemNum of 2, the cached count
                    // becomes 5 - 2 = 3, and setItemPossession_ redraws the key display.
                    this.setItemPossession_(question.unlockItemId, this.getItemPossession_(question.unlockItemId) - question.unlockItemNum);
                    // The cached quest data and the cell are updated together, so the cell shows
                    // as unlocked without a refetch.
                    this.view_.cells[i].locked = question.isLock = false;
                    if (question.unlockCount > 0)
                    {
                        // The limit text is the count followed by 回 for count-based unlocks, or
                        // unlockTime otherwise.
                        this.view_.cells[i].limit = question.unlockLimit = SysTextData.GetText("quest_invasion_time", new object[]{question.unlockCount + "回"});
                    }
                    else
                    {
                        this.view_.cells[i].limit = question.unlockLimit = SysTextData.GetText("quest_invasion_time", new object[]{question.unlockTime});
                    }
                    question.unlockByKey = true;
                    // Finishing with this result makes cmdInput open the difficulty window for the
                    // newly unlocked quest.
                    Done(new SimWindowInputResult()
                    {
                        nextWindow = new SimQuestDifficultyWindow(question, SimCallFrom.EventQuest, false),
                        changeType = SimWindowChangeType.Open
                    });
                    return;
                case 300:
                    phase = 300;
                    // The shortage dialog shows the item name, the required amount and the amount
                    // held; closing it ends the command with no result.
                    WaitSequence(SimSeqMessageDialog.CreateClose(SysTextData.GetText("quest_dialog_event_luck_item", new object[]
                    {
                        SimItemUtil.GetItemName(question.unlockItemId)
                        , SimItemUtil.GetItemNum(question.unlockItemId, question.unlockItemNum)
                        , SimItemUtil.GetItemNum(question.unlockItemId, this.getItemPossession_(question.unlockItemId))
                    })
                    , SysUIPanelId.Dialog));
                    phase++;
                    break;
                case 301:
                    Done();
                    return;
            }
        }

        private int getItemPossession_(int itemId)
        {
            // Looks the item up in the cached event quest list. An id that is not present counts
            // as 0 held.
            var item = SimParamManager.jsonEventQuestList.items.Find(p => p.id == itemId);
            return item != null ? item.num : 0;
        }

        private void setItemPossession_(int itemId, int num)
        {
            var item = SimParamManager.jsonEventQuestList.items.Find(p => p.id == itemId);
            // Unknown ids are ignored, so nothing is written and the key display is not redrawn.
            if (item != null)
            {
                item.num = num;
                this.view_.key.Setup(SimParamManager.jsonEventQuestList);
            }
        }

        private void cmdRegion()
        {
            switch (this.phase)
            {
                case 0:
                    this.phase = 0;
                    // The device location is fetched first, and a failure ends the command with no
                    // window change.
                    WaitSequence(new SimSeqGetLocation(false));
                    phase++;
                    break;
                case 1:
                    this.location_ = (SimLocationResult)this.lastRequest.result;
                    if (!this.location_.succeed)
                    {
                        Done();
                        break;
                    }
                    goto case 100;
                case 100:
                    this.phase = 100;
                    // Latitude is sent as pos_x and longitude as pos_y.
                    WaitSequence(new SimSeqHttpRequestRegionQuestList()
                    {
                        pos_x = this.location_.latitude,
                        pos_y = this.location_.longitude
                    });
                    phase++;
                    break;
                case 101:
                    if (SimHttpUtil.IsFail(this.lastRequest))
                    {
                        Done();
                        return;
                    }
                    this.regionList_ = (SimJsonRegionQuestList)this.lastRequest.result;
                    // If any region quests exist, the region quest window opens. Otherwise the
                    // response's message and url decide what happens next.
                    if (regionList_.questData.Length > 0)
                    {
                        Done(new SimWindowInputResult()
                        {
                            changeType = SimWindowChangeType.Next, nextWindow =
                        new SimRegionQuestWindow(regionList_)
                        });
                        return;
                    }
                    goto case 200;
                case 200:
                    this.phase = 200;
                    // An empty message skips the dialog. Otherwise a confirm dialog runs, and case
                    // 201 follows on the next call.
                    if (string.IsNullOrEmpty(regionList_.message))
                    {
                        goto case 201;
                    }
                    WaitSequence(SimSeqMessageDialog.CreateConfirm(regionList_.message, SysUIPanelId.Dialog));
                    phase++;
                    break;
                case 201:
                    this.phase = 201;
                    // A url is opened in a web view window; without one the command ends with no
                    // result.
                    if (string.IsNullOrEmpty(regionList_.url))
                    {
                        goto case 202;
                    }
                    Done(new SimWindowInputResult()
                    {
                        changeType = SimWindowChangeType.Next
                        , nextWindow = new SimWebViewWindow(SysTextData.GetText("title_region_quest"), regionList_.url, WebViewSize.Window)
                    });
                    return;
                case 202:
                    this.phase = 202;
                    Done();
                    break;
            }
        }

        private void addCallback_()
        {
            int i = 0;
            foreach (SimUIEventQuestCell cell in this.view_.cells)
            {
                // buttonNo is the cell's index into view_.cells, which OnPressQuest and cmdUnlock
                // use to find the quest.
                cell.button.buttonNo = i;
                cell.button.onClick += new Action<int>(this.OnPressQuest);
                i++;
            }
            foreach (var info in this.view_.questTab.buttonInfo)
            {
                // Tab buttons report their tab id, so OnPressTab receives the tab to show.
                info.button.buttonNo = info.id;
                info.button.onClick += this.OnPressTab;
            }

            this.view_.buttonRegion.onPressOn += new Action<int>(this.OnPressRegion);
            this.view_.buttonRanking.onPressOn += new Action<int>(this.OnPressRanking);
            this.view_.buttonAlchemy.onPressOn += new Action<int>(this.OnPressAlchemy);
        }

        private void removeCallback_()
        {
            foreach (SimUIEventQuestCell cell in this.view_.cells)
            {
                // New delegate instances still detach these handlers, because removal compares
                // target and method.
                cell.button.onClick -= new Action<int>(this.OnPressQuest);
            }

            foreach (var info in this.view_.questTab.buttonInfo)
            {
                info.button.onClick -= this.OnPressTab;
            }

            this.view_.buttonRegion.onPressOn -= new Action<int>(this.OnPressRegion);
            this.view_.buttonRanking.onPressOn -= new Action<int>(this.OnPressRanking);
            this.view_.buttonAlchemy.onPressOn -= new Action<int>(this.OnPressAlchemy);
        }

        private void OnPressQuest(int buttonNo)
        {
            // A locked quest goes through the unlock dialog as a parallel command. An unlocked
            // quest sets the result directly and releases any tutorial arrow.
            if (this.view_.cells[buttonNo].jsonData.isLock)
            {
                this.cmdRequest_ = SelfCommandParallel(this.cmdUnlock, buttonNo);
            }
            else
            {
                this.inputResult_ = new SimWindowInputResult()
                {
                    nextWindow = new SimQuestDifficultyWindow(this.view_.cells[buttonNo].jsonData, SimCallFrom.EventQuest, false),
                    changeType = SimWindowChangeType.Open
                };

                // チュートリアルアロー解放
                if (SimUIManager.tutorialArrow != null)
                {
                    SimUIManager.tutorialArrow.Release();
                }
            }

        }

        private void OnPressRegion(int buttonNo)
        {
            this.cmdRequest_ = SelfCommandParallel(new Action(this.cmdRegion));
        }

        private void OnPressRanking(int buttonNo)
        {
            this.inputResult_ = new SimWindowInputResult()
            {
                changeType = SimWindowChangeType.Next,
                nextWindow = new SimEventQuestRankingWindow()
            };
        }

        private void OnPressTab(int tab)
        {
            this.tab_ = tab;
            // The tab rebuild runs as a command on the view. Storing it in cmdRequest_ makes
            // cmdInput detach the handlers, wait for the rebuild, then attach them to the rebuilt
            // cells.
            cmdRequest_ = this.view_.Command(this.view_.cmdSetupTab, this.tab_);
        }

        private void MultiTutorialBack()
        {
            // Nothing is changed while no result is set.
            if (this.inputResult_ == null)
            {
                return;
            }

            // マルチ用チュートリアル戻る判定
            if(this.inputResult_.changeType != SimWindowChangeType.Open && SimParamManager.isSelectMultiMission != null)
            {
                // Clearing the flag stops a later cmdCreate from creating the tutorial arrow
                // again.
                SimParamManager.isSelectMultiMission[0] = false;
            }
        }

        private void OnPressAlchemy(int buttonNo)
        {
            this.inputResult_ = new SimWindowInputResult()
            {
                nextWindow = new SimAlchemyTopWindow(2),
                changeType = SimWindowChangeType.Top
            };
        }
    }
}
