/*
 * Drives the home screen through a set of phase-stepped commands that share one view and several
 * counters. OnInitialize starts a home refresh request and builds the view. cmdCreate waits for
 * that request, copies the home data into shared settings and the player list, and then lays out
 * the view and the tutorial state. cmdInput first works through a chain of pending pop-ups taken
 * from SimParamManager, then reaches phase 1000, where it attaches the button handlers and polls.
 * The handlers only store an inputResult_ or a cmdRequest_; the polling phases pick these up,
 * detach the handlers and finish the command.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
    public class SimHomeWindow : SimWindowBase
    {
        /// <summary>
        /// Created in OnInitialize; every layout change and button wiring in this window goes
        /// through it.
        /// </summary>
        SimHomeView view_;
        /// <summary>
        /// Written by the button handlers and read by the polling in phases 1001 and later; the
        /// pop-up chain also reuses it to hold a child's window-change result.
        /// </summary>
        SimWindowInputResult inputResult_;
        /// <summary>
        /// Set by handlers that must run a view command or dialog before a window change is known;
        /// phase 1001 checks it before inputResult_ and waits on it through phases 1100 and 1101.
        /// </summary>
        SysCommandRequest cmdRequest_;
		/// <summary>
		/// Refresh request started in OnInitialize; cmdCreate phase 0 returns without advancing
		/// until it reports isDone, then sets it to null.
		/// </summary>
		SysCommandRequest updateHome_;
      	float updateCounter_ = 0f;
        int updatePhase_ = 0;
        SimSeqHttpRequestFriendRoom friendRoom_;
        /// <summary>
        /// Set only by the room-search press, so MultiTutorialDelete keeps the multi-mission
        /// tutorial flag when the player leaves through that button.
        /// </summary>
        bool isMultiTutorial_;
		/// <summary>
		/// Index of the next SimParamManager.monpediaReward entry; phase 400 advances it each time
		/// it opens a reward window.
		/// </summary>
		int monpediaRewardCounter_;
        /// <summary>
        /// Index of the next event login bonus to try; phase 101 advances it after each event bonus
        /// window it opens.
        /// </summary>
        int eventLoginBonusNum_;
        /// <summary>
        /// Scenario started in phase 600, kept so phase 601 can read its request result.
        /// </summary>
        SimSeqScenario eventScenario = null;
        /// <summary>
        /// Counts the degree dialogs shown, while degreeRewardCounter_ counts the rewards opened.
        /// Phase 800 compares the two counters to decide which comes next for the same degree.
        /// </summary>
        int degreeCounter_;
        int degreeRewardCounter_;
        /// <summary>
        /// Index of the next premium bonus entry that phase 150 shows.
        /// </summary>
        int premiumBonusNum_;
		/// <summary>
		/// Friend list taken from the home data in cmdCreate; it is used for the ranking index and
		/// passed to the profile window.
		/// </summary>
		SimJsonPlayerData[] playerDatas_;

        /// <summary>
        /// Only creates the refresh request here. Its completion is awaited in cmdCreate, so the
        /// request runs while the view is being set up. The guild-member flag is sent as 1 or 0.
        /// </summary>
        public override SimViewBase OnInitialize()
        {
            SetBGM("bgm_sim_common");

			// 施設情報を更新する
			updateHome_ = new SimSeqUpdateHome(SimParamManager.showGuildMemberOnHome ? 1 : 0, false).request;

            bgType = SimBGType.Bg;
            isMultiTutorial_ = false;
            eventScenario = null;

            view_ = new SimHomeView();
            return view_;
        }

        /// <summary>
        /// Each call runs the step selected by phase. A step that starts a wait raises phase, so
        /// the next call continues at the following step.
        /// </summary>
        public override void cmdCreate()
        {
			switch (phase)
            {
				// 施設情報を更新する
				case 0:
	                // Until the request is done, a return that leaves phase unchanged makes the
	                // next call check again.
	                if (updateHome_ != null)
	                {
		            	if (!updateHome_.isDone)
			            {
			                // まだ wait
			                return;
			            }
			            // 次へ
			            updateHome_ = null;
	                }

					// メンバー表示設定保存
					SimParamManager.showGuildMemberOnHome = SimParamManager.jsonHome.member == 1;
					// 新しいプレイヤーリスト用意
					playerDatas_ = SimParamManager.jsonHome.friendList;
					
					// 再生
					WaitSequence(new SimSeqUpdateBadgeData());
					
					// The badge update is waited on before the view is laid out in phase 1.
					phase++;
					break;
				// ↓更新終わり
				case 1:
                {
					// トップにスカウトが出ていたらそっちを表示
                    SimUIHomeCharaCenter.StepNextGear();

					// リストの順でポジションセット
                    WaitCommand(view_, view_.cmdCreate, GetSelfRankingIndex(), playerDatas_);

					// The view receives the index of the local player in playerDatas_. If the
					// player is not listed, that index equals the list length.
					phase++;
                }break;
                case 2:	// チュートリアルボタンレイアウト
					// Both tutorial set-ups run after the view exists, because they change the
					// view's buttons or attach an arrow to them.
					TutorialLayout(SimParamManager.jsonLoginData.nextTutorialId);
					MultiTutorialLayout();
                    Done(null);
                    break;
            }
        }

		/// <summary>
		/// The ticker texts are set before the base show runs, and args[0] is passed through to it.
		/// </summary>
		public override void cmdShow()
        {
            switch (phase)
            {
                case 0:
					SimUIManager.ticker.texts = SimParamManager.jsonHome.tickers;
                    SelfCommand(base.cmdShow, args[0]);
                    phase++;
                    break;

                case 1:
                    Done(null);
                    break;
            }
        }
        /// <summary>
        /// Works in two stages. First it runs a chain of checks, each of which jumps to the next
        /// one with goto when nothing is pending. A pending item either waits on a sequence inside
        /// this window or calls Done with an Open result so another window is shown. Shown items
        /// are removed, set to null or counted, so a later pass through the same checks moves on to
        /// the next item. After the chain, phase 1000 starts the polling for button input.
        /// </summary>
        public override void cmdInput()
        {
            switch (phase)
            {
            	// 更新ロード終わり
                case 0:
                    // Entry point; the chain always starts with the pending messages at 180.
                    phase = 0;
                    goto case 180;

				// お知らせ
                case 180:
                    phase = 180;
                    // Messages are always taken from index 0. When the list is empty, control
                    // moves on to the GvG result at 190.
                    if (SimParamManager.jsonHome.gmMessageList.Length == 0)
                    {
                        goto case 190;
                    }

                    {
                        SimSeqMessageDialog dlg = SimSeqMessageDialog.CreateConfirm(SimParamManager.jsonHome.gmMessageList[0].title, SimParamManager.jsonHome.gmMessageList[0].message, SysUIPanelId.Dialog);
                        // The message's is_warning value becomes the dialog's isToggle setting.
                        dlg.isToggle = SimParamManager.jsonHome.gmMessageList[0].is_warning;
                        WaitSequence(dlg);
                        phase++;
                    }break;

                // 画面閉じたとき
                case 181:
                    {
                        // Sent after the confirm dialog closes, with the id of the message that
                        // was just shown.
                        var req = new SimSeqHttpRequestMessageAgree();
                        req.id = SimParamManager.jsonHome.gmMessageList[0].id;
                        
                        WaitSequence(req);
                        phase++;
                    }
                    break;

                // 画面閉じたとき
                case 182:
                    // On success, drops the first message by copying the rest into an array one
                    // shorter. For example, 3 messages leave a new array of 2 that holds the old
                    // [1] and [2]. If the request fails, the list is unchanged and 180 shows the
                    // same message again.
                    if (SimHttpUtil.IsSuccess(lastRequest))
                    {
                        SimJsonGmMessageData[] list = new SimJsonGmMessageData[SimParamManager.jsonHome.gmMessageList.Length - 1];
                        for (int i = 0; i < list.Length; ++i)
                        {
                            list[i] = SimParamManager.jsonHome.gmMessageList[i + 1];
                        }
                        SimParamManager.jsonHome.gmMessageList = list;
                    }
                    goto case 180;

                // GVG結果ウィンドウ
                case 190:
                    phase = 190;
                    // The result is cleared when its dialog starts, so it is shown only once.
                    if (SimParamManager.gvgResultData == null)
                    {
                        goto case 100;
                    }
                    WaitSequence(new SimSeqGvGResult(SimParamManager.gvgResultData));
                    SimParamManager.gvgResultData = null;
                    phase++;
                    break;

                case 191:
                    goto case 100;


                case 100:
                    phase = 100;
                    // When no login bonus is pending, control skips the whole 100–104 group and
                    // goes to the premium bonus at 150.
                    if (SimParamManager.loginBonus == null)
                    {
                        goto case 150;
                    }
                    // A comeback bonus with rewards for today opens its own window and ends this
                    // command while phase stays at 100.
                    if ((SimParamManager.loginBonus.comeback != null) && (SimParamManager.loginBonus.comeback.todayRewards.Length > 0))
                    {
                        Done(new SimWindowInputResult() { changeType = SimWindowChangeType.Open, nextWindow = new SimLoginBonusComebackWindow() });
                        return;
                    }
                    goto case 101;


                case 101:
                    phase = 101;
                    // Bounds-checks eventLoginBonusNum_ before indexing. An entry that is null or
                    // has no rewards ends the event stage and control moves to the rookie bonus.
                    if ((SimParamManager.loginBonus.events != null) && (SimParamManager.loginBonus.events.Length > eventLoginBonusNum_) && (SimParamManager.loginBonus.events[eventLoginBonusNum_] != null) && (SimParamManager.loginBonus.events[eventLoginBonusNum_].rewards.Length > 0))
                    {
                        Done(new SimWindowInputResult() { changeType = SimWindowChangeType.Open, nextWindow = new SimLoginBonusEventWindow(eventLoginBonusNum_) });
                        eventLoginBonusNum_++;
                        return;
                    }
                    goto case 102;


                case 102:
                    phase = 102;
                    // The rookie and normal bonuses each open their own window when they have
                    // rewards, in that order.
                    if ((SimParamManager.loginBonus.rookie != null) && (SimParamManager.loginBonus.rookie.rewards.Length > 0))
                    {
                        Done(new SimWindowInputResult() { changeType = SimWindowChangeType.Open, nextWindow = new SimLoginBonusRookieWindow() });
                        return;
                    }
                    goto case 103;


                case 103:
                    phase = 103;
                    if ((SimParamManager.loginBonus.normal != null) && (SimParamManager.loginBonus.normal.rewards.Length > 0))
                    {
                        Done(new SimWindowInputResult() { changeType = SimWindowChangeType.Open, nextWindow = new SimLoginBonusWindow() });
                        return;
                    }
                    goto case 104;


                case 104:
                    phase = 104;
                    // Clearing loginBonus makes later passes skip the 100–104 group.
                    SimParamManager.loginBonus = null;
                    goto case 150;


                case 150:
                    phase = 150;
                    // One dialog is shown per premium entry. The command returns without moving
                    // phase past 150, so the next call returns here with the next index. After the
                    // last entry the list is set to null.
                    if (SimParamManager.premiumBonus == null)
                    {
                        goto case 200;
                    }
                    if (SimParamManager.premiumBonus.Length > premiumBonusNum_)
                    {
                        WaitSequence(new SimSeqItemMultiDialog(SimParamManager.premiumBonus[premiumBonusNum_]));
                        premiumBonusNum_++;
                        return;
                    }
                    SimParamManager.premiumBonus = null;
                    goto case 200;


                case 200:
                    phase = 200;
                    if (SimParamManager.rentalBonus != null)
                    {
                        // The text takes the rental count and the reward count as its two
                        // arguments. The dialog's answer is not read, so phase jumps straight to
                        // 300.
                        WaitSequence(SimSeqMessageDialog.CreateConfirm(SysTextData.GetText("login_hunter_rental", new object[] { SimParamManager.rentalBonus.rentalNum.ToString(), SimParamManager.rentalBonus.rewardNum.ToString() }), SysUIPanelId.Dialog));
                        SimParamManager.rentalBonus = null;
                        phase = 300;
                        break;
                    }
                    goto case 300;


                case 300:
                    phase = 300;
					// Uses the same tutorial ids as TutorialLayout. For these ids the home
					// tutorial window opens and receives this window's view.
					if ( SimParamManager.jsonLoginData.nextTutorialId == 6 || SimParamManager.jsonLoginData.nextTutorialId == 9 || SimParamManager.jsonLoginData.nextTutorialId == 12 )
                    {
						// チュートリアルボタンのロック解除
						MultiTutorialDelete();
						Done(new SimWindowInputResult() { changeType = SimWindowChangeType.Open, nextWindow = new SimHomeTutorialWindow(view_) });
                        return;
                    }
                    goto case 400;


                case 400:
                    phase = 400;
                    if (SimParamManager.monpediaReward != null)
                    {
                        // Opens one reward window per entry. When the counter reaches the array
                        // length, the array is set to null so this phase is skipped later.
                        Done(new SimWindowInputResult { changeType = SimWindowChangeType.Open, nextWindow = new SimItemGetDialogWindow(SimParamManager.monpediaReward[monpediaRewardCounter_].reward, SimParamManager.monpediaReward[monpediaRewardCounter_].msg) });
                        monpediaRewardCounter_++;
                        if (SimParamManager.monpediaReward.Length == monpediaRewardCounter_)
                        {
                            SimParamManager.monpediaReward = null;
                        }
                        return;
                    }
                    goto case 500;


                case 500:
                    phase = 500;
                    // The flag is cleared before the web view opens, so the notice is shown once
                    // per time the flag is set.
                    if (!SimParamManager.info)
                    {
                        goto case 900;
                    }
                    SimParamManager.info = false;

                    {
                        SimJsonWebBaseData data = SimBaseDataUtil.GetWebBaseData(1);
                        // guardTime converts the frame count into seconds by dividing by 60. For
                        // example, 30 frames give 0.5 seconds.
                        WaitSequence(new SimSeqWebViewDialog(SysTextData.GetText("webview_info"), data.url, WebViewSize.Dialog) { guardTime = (float)SimParamManager.jsonHome.systemInfo.webviewWaitFrame / 60 });

                        phase++;
                    }break;

                case 501:
                    phase = 501;
                    // The web view can request a window change. When it does, this window finishes
                    // with that result.
                    inputResult_ = lastRequest.result as SimWindowInputResult;
                    if (inputResult_ != null)
                    {
                        Done(inputResult_);
                        return;
                    }
                    goto case 900;


                case 900:
                    phase = 900;
                    // The alert is shown once, when gold reaches the threshold. The saved
                    // "_MONEY_ALERT" value stays at 1 afterwards, so it never repeats.
                    if ((SimParamManager.jsonHome.userParam.gold >= 1932735232) && (SysUserSaveData.GetInt("_MONEY_ALERT") == 0))
                    {
                        SysUserSaveData.SetInt("_MONEY_ALERT", 1);
                        WaitSequence(SimSeqMessageDialog.CreateConfirm(SysTextData.GetText("home_dialog_money"), SysUIPanelId.Dialog));
                        // The dialog's answer is not needed, so phase goes directly to the degree
                        // check at 800.
                        phase = 800;
                        break;
                    }
                    goto case 800;


                case 800:
                    phase = 800;
                    if (SimParamManager.newDegrees == null)
                    {
                        goto case 600;
                    }

                    // The priority push here is matched by the pop in 802.
                    SysUIPanelManager.PushRaycastPriority(SysUILayerId.Dialog);
                    // For each degree, the reward window opens first and the degree dialog
                    // follows. Example: with both counters at 0, reward 0 opens and
                    // degreeRewardCounter_ becomes 1. On the next entry the counters are 1 and 0,
                    // so 801 shows degree 0 and degreeCounter_ becomes 1. Then 802 returns here
                    // with both counters at 1, and reward 1 opens.
                    if (degreeRewardCounter_ == degreeCounter_)
                    {
                        SimJsonRewardData reward = SimParamManager.newDegrees[degreeRewardCounter_].reward;
                        // The text takes the item's name and its formatted count.
                        string text = SysTextData.GetText("degree_get_reward", new string[] { SimItemUtil.GetItemName(reward.itemId).ToString(), SimItemUtil.GetItemNum(reward.itemId,reward.num)});
                        Done(new SimWindowInputResult { changeType = SimWindowChangeType.Open, nextWindow = new SimItemGetDialogWindow(reward, text) });

                        degreeRewardCounter_++;
                    }
                    else
                    {
                        phase++;
                    }
                    break;

                case 801:
                    WaitSequence(new SimSeqDegreeDialog(SimParamManager.newDegrees[degreeCounter_]));

                    degreeCounter_++;
                    // When the last degree has been shown, the list is set to null so 802 and
                    // later passes leave the degree group.
                    if (SimParamManager.newDegrees.Length == degreeCounter_)
                    {
                        SimParamManager.newDegrees = null;
                    }
                    phase++;
                    break;

                case 802:
                    inputResult_ = lastRequest.result as SimWindowInputResult;
                    SysUIPanelManager.PopRaycastPriority(SysUILayerId.Dialog);   // popしないと、次のpushで例外がでてしまう
                    if (inputResult_ != null)
                    {
                        Done(inputResult_);
                        return;
                    }
                    // While degrees remain, control loops back to 800 for the next reward.
                    if (SimParamManager.newDegrees == null)
                    {
                        goto case 600;
                    }
                    goto case 800;


                case 600:
                    phase = 600;

                    // The first scenario is removed from the queue before it is waited on, so each
                    // queued scenario plays once.
                    if (SimParamManager.eventNewsScenario.Count == 0)
                        goto case 700;

                    eventScenario = new SimSeqScenario(SimParamManager.eventNewsScenario[0]);
                    SimParamManager.eventNewsScenario.RemoveAt(0);
                    WaitSequence(eventScenario);
                    phase++;
                    break;

                case 601:
                    // The scenario's result is converted to a window change. A non-null change
                    // ends this command; otherwise control goes back to 600 for the next scenario.
                    int test = (int)eventScenario.request.result;
                    inputResult_ = SimSeqScenario.ToInputResult(test);
                    if (inputResult_ != null)
                    {
                        Done(inputResult_);
                        return;
                    }
                    goto case 600;

                case 700:
                    phase = 700;

                    // When the view has no mission cut-in, control skips to the input polling at
                    // 1000.
                    if (view_.missionCutIn == null)
                        goto case 1000;

                    view_.missionCutIn.gameObject.SetActive(true);

                    view_.missionCutIn.cutInAnimation.Play();
                    phase++;
                    break;
                case 701:

                    // While the animation plays, break keeps phase at 701, so each call checks
                    // again until it stops.
                    if (view_.missionCutIn.cutInAnimation.isPlaying)
                        break;

                    // The first mission-open scenario is played and removed from its list.
                    WaitSequence(new SimSeqScenario(SimParamManager.eventMissionOpenScenario[0]));
                    SimParamManager.eventMissionOpenScenario.RemoveAt(0);

                    phase++;
                    break;
                case 702:
                    // After the scenario, this window always finishes and opens the extra daily
                    // missions window as the new top.
                    inputResult_ = new SimWindowInputResult { changeType = SimWindowChangeType.Top, nextWindow = new SimDailyMissionWindow(MissionType.Extra) };

                    Done(inputResult_);
                    break;
                case 1000:
                    phase = 1000;
                    // Old results are cleared before the handlers are attached, so only presses
                    // made from now on are seen.
                    inputResult_ = null;
                    cmdRequest_ = null;
                    addCallback_();
                    SimUIManager.BeginAcceptButtonPress();
                    goto case 1001;


                case 1001:
                    phase = 1001;
                    // Refreshed on every poll so the ranking button follows the character
                    // currently in the centre.
                    updateRankingButton_();
                    // A pending request takes priority over any window change.
                    if (cmdRequest_ != null)
                    {
                        goto case 1100;
                    }
                    // Sources are checked in order: a handler's result, then SimUIManager's
                    // result, then the scroll banner's. If none is set, break leaves phase at 1001
                    // so the next call polls again.
                    if (inputResult_ == null)
                    {
                        inputResult_ = SimUIManager.inputResult;
                        if (inputResult_ == null)
                        {
                            if (view_.scrollBanner != null)
                            {
                                inputResult_ = view_.scrollBanner.inputResult;
                            }
                            if (inputResult_ == null)
                            {
                                break;
                            }
                        }
                    }
                    // Handlers are detached and button acceptance ends before Done, so no press is
                    // recorded after this window has finished.
                    MultiTutorialDelete();
                    removeCallback_();
                    SimUIManager.EndAcceptButtonPress();
                    Done(inputResult_);
                    return;

                case 1100:
                    phase = 1100;
                    // Handlers are detached while the request runs. The polling restarts at 1000,
                    // which attaches them again.
                    removeCallback_();
                    SimUIManager.EndAcceptButtonPress();
                    WaitRequest(cmdRequest_);
                    phase++;
                    break;

                case 1101:
                    phase = 1101;
                    // A null result sends control back to 1000, which clears both fields and
                    // attaches the handlers again.
                    inputResult_ = cmdRequest_.result as SimWindowInputResult;
                    if (inputResult_ != null)
                    {
                        Done(inputResult_);
                        return;
                    }
                    goto case 1000;
            }
            return;
        }
        /// <summary>
        /// Destroys any tutorial arrow before the base hide runs.
        /// </summary>
        public override void cmdHide()
        {
            if (SimUIManager.tutorialArrow != null)
            {
                WaitCommand(SimUIManager.tutorialArrow, SimUIManager.tutorialArrow.cmdDestroy);
            }
            SelfCommand(base.cmdHide, args);
            Done();
        }

		// -------------------------------------
		// ボタンアクション
		// -------------------------------------

        private void cmdDownload()
        {
            // Asks yes or no. Yes finishes with a move to the download window; No finishes without
            // a result. SimOptionDownloadUtil.Complete runs in both cases.
            switch (phase)
            {
                case 0:
                    WaitSequence(SimSeqMessageDialog.CreateYesNo(SysTextData.GetText("option_download_confirm"), SysUIPanelId.Dialog));
                    phase++;
                    break;

                case 1:
                    if (((SysIntSelect)lastRequest.result) == SysIntSelect.Yes)
                    {
                        Done(new SimWindowInputResult { changeType = SimWindowChangeType.Next, nextWindow = new SimOptionDownloadWindow() });
                    }
                    else
                    {
                        Done();
                    }
                    SimOptionDownloadUtil.Complete();
                    break;
            }
        }

		// ランキング更新
        void updateRankingButton_()
        {
            // When the centre character's ranking index equals the local player's index, the
            // button type becomes Top3; otherwise it becomes Self. OnPressTopRanking uses this
            // type to choose where to scroll.
            SimUIHomeCharaCenter home = view_.centerChara;
            if (home.rankingIndex == GetSelfRankingIndex())
            {
                view_.rankingButtons.buttonType = RankingButtonType.Top3;
            }
            else
            {
                view_.rankingButtons.buttonType = RankingButtonType.Self;
            }
        }

        /// <summary>
        /// Attaches each handler that removeCallback_ detaches. It must be paired with
        /// removeCallback_, because attaching twice would make each press call the handler twice.
        /// </summary>
        void addCallback_()
        {
            if (view_.leadButtons.buttonQuest != null)
            {
                view_.leadButtons.buttonQuest.onPressOn += OnPressQuest;
            }
            if (view_.leadButtons.buttonSearch != null)
            {
                view_.leadButtons.buttonSearch.onPressOn += OnPressRoomSearch;
            }
            if (view_.leadButtons.buttonDailyMission != null)
            {
                view_.leadButtons.buttonDailyMission.onPressOn += OnPressDailyMission;
            }
            if (view_.topButtons.buttonPresent != null)
            {
                view_.topButtons.buttonPresent.onPressOn += OnPressPresentBox;
            }
			if (view_.topButtons.buttonMiniMenu != null)
			{
				view_.topButtons.buttonMiniMenu.onPressOn += OnPressMiniMenu;
			}
			if (view_.topButtons.buttonDailyMission != null)
			{
				view_.topButtons.buttonDailyMission.onPressOn += OnPressDailyMission;
			}
            if (view_.scrollBanner != null)
            {
                view_.scrollBanner.BeginAcceptButtonPress();
            }
			// These buttons are not null-checked here or in removeCallback_, so the view must
			// provide them.
			view_.rankingButtons.button.onPressOn += OnPressTopRanking;
			view_.rankingButtons.buttonMember.onPressOn += OnPressMemberChange;
            view_.infoButton.onPressOn += OnPressInfo;
			view_.friendButton.onPressOn += OnPressFriendList;
            view_.premiumButton.onPressOn += OnPressPremium;
            view_.alchemyButton.onPressOn += OnPressAlchemy;

            // Every button of a character slot gets that slot's position in view_.charas as
            // buttonNo, which is the index OnClickChara receives.
            int index = 0;
            foreach (var center in view_.charas)
            {
                center.buttonSuguFriend.onClick += OnClickSuguFriend;
                center.buttonFriend.onClick += OnClickFriend;
				
				// スカウト
				if (center.buttonScout != null)
					center.buttonScout.onClick += OnClickScout;
				
                foreach (var button in center.buttons)
                {
                    button.buttonNo = index;
                    button.onClick += OnClickChara;
                }
                index++;
            }
        }

        /// <summary>
        /// Mirrors addCallback_ handler for handler, so each subscription it added is removed.
        /// </summary>
        void removeCallback_()
        {
            if (view_.leadButtons.buttonQuest != null)
            {
                view_.leadButtons.buttonQuest.onPressOn -= OnPressQuest;
            }
            if (view_.leadButtons.buttonSearch != null)
            {
                view_.leadButtons.buttonSearch.onPressOn -= OnPressRoomSearch;
            }
            if (view_.leadButtons.buttonDailyMission != null)
            {
                view_.leadButtons.buttonDailyMission.onPressOn -= OnPressDailyMission;
            }
            if (view_.topButtons.buttonPresent != null)
            {
                view_.topButtons.buttonPresent.onPressOn -= OnPressPresentBox;
            }
			if (view_.topButtons.buttonMiniMenu != null)
			{
				view_.topButtons.buttonMiniMenu.onPressOn -= OnPressMiniMenu;
			}
			if (view_.topButtons.buttonDailyMission != null)
			{
				view_.topButtons.buttonDailyMission.onPressOn -= OnPressDailyMission;
			}
            if (view_.scrollBanner != null)
            {
                view_.scrollBanner.EndAcceptButtonPress();
            }
			view_.rankingButtons.button.onPressOn -= OnPressTopRanking;
			view_.rankingButtons.buttonMember.onPressOn -= OnPressMemberChange;
            view_.infoButton.onPressOn -= OnPressInfo;
			view_.friendButton.onPressOn -= OnPressFriendList;
            view_.premiumButton.onPressOn -= OnPressPremium;
			view_.alchemyButton.onPressOn -= OnPressAlchemy;

            foreach (var center in view_.charas)
            {
                center.buttonSuguFriend.onClick -= OnClickSuguFriend;
                center.buttonFriend.onClick -= OnClickFriend;
				
				// スカウト
				if (center.buttonScout != null)
					center.buttonScout.onClick -= OnClickScout;
				
                foreach (var button in center.buttons)
                {
                    button.onClick -= OnClickChara;
                }
            }
        }

		// -------------------------------------
		// ボタンコールバック
		// -------------------------------------

        void OnPressQuest(int buttonNo)
        {
            // 野良クエストの選択画面をはさむ
			inputResult_ = new SimWindowInputResult { changeType = SimWindowChangeType.Top, nextWindow = new SimHomeQuestWindow(null) };

        }

		/// <summary>
		/// Only this press sets isMultiTutorial_, which makes MultiTutorialDelete keep the
		/// multi-mission flag.
		/// </summary>
		void OnPressRoomSearch(int buttonNo)
		{
			isMultiTutorial_ = true;
			inputResult_ = new SimWindowInputResult { changeType = SimWindowChangeType.Next, nextWindow = new SimQuestRoomSearchWindow(false) };
		}

        void OnPressPresentBox(int buttonNo)
        {
			inputResult_ = new SimWindowInputResult { changeType = SimWindowChangeType.Next, nextWindow = new SimPresentWindow() };
        }
		
		void OnPressMiniMenu(int buttonNo)
		{
			inputResult_ = new SimWindowInputResult { changeType = SimWindowChangeType.Next, nextWindow = new SimHomeOptionListWindow() };
		}

        void OnPressDailyMission(int buttonNo)
        {
			inputResult_ = new SimWindowInputResult { changeType = SimWindowChangeType.Next, nextWindow = new SimDailyMissionWindow(MissionType.Normal) };
        }

        /// <summary>
        /// A slot whose ranking index is at or past rankingLength has no player, so the press is
        /// ignored.
        /// </summary>
        void OnClickChara(int index)
        {
            // 未設定はダメ
            if ( view_.charas[index].rankingIndex >= view_.rankingLength )
            {
                return;
            }

            inputResult_ = new SimWindowInputResult { changeType = SimWindowChangeType.Open, nextWindow = new SimHomeProfileEasyWindow(view_, index, playerDatas_) };
        }

		// ランキング
        void OnPressTopRanking(int index)
        {
            // While the type is Top3, the press scrolls towards the top of the ranking; otherwise
            // it scrolls to the local player's index. The command request makes phase 1001 wait
            // for the scroll.
            if (view_.rankingButtons.buttonType == RankingButtonType.Top3)
            {
                cmdRequest_ = view_.Command(view_.cmdScrollRanking, 1); // index1はランキング3位の位置なのでそれに合わせる
            }
            else
            {
                cmdRequest_ = view_.Command(view_.cmdScrollRanking, GetSelfRankingIndex());
            }
        }

		// メンバー表示変更
		void OnPressMemberChange(int index)
		{
			// Flips the flag and opens a fresh home window as the new top. Its OnInitialize sends
			// the new setting with its refresh request.
			SimParamManager.showGuildMemberOnHome = ! SimParamManager.showGuildMemberOnHome;
			inputResult_ = new SimWindowInputResult { changeType = SimWindowChangeType.Top, nextWindow = new SimHomeWindow() };
		}

        /// <summary>
        /// Linear search by userId. When the player is not listed, the result is
        /// playerDatas_.Length; for example, 5 entries with no match return 5.
        /// </summary>
        int GetSelfRankingIndex()
        {
            int result = 0;
            for (; result < playerDatas_.Length; ++result)
            {
                if ( playerDatas_[result].userId == SimParamManager.jsonPlayerData.userId )
                {
                    break;
                }
            }
            return result;
        }

        void OnClickSuguFriend(int index)
        {
            inputResult_ = new SimWindowInputResult { changeType = SimWindowChangeType.Next, nextWindow = new SimFriendSuguWindow() };
        }

        void OnClickFriend(int index)
        {
            inputResult_ = new SimWindowInputResult { changeType = SimWindowChangeType.Next, nextWindow = new SimFriendSearchTopWindow() };
        }

		void OnClickScout(int index)
		{
			inputResult_ = new SimWindowInputResult{ changeType = SimWindowChangeType.Next, nextWindow = new SimGuildScoutTopWindow() };
		}

        // チュートリアル関連
        void TutorialLayout(int tutorialId)
        {
            // For ids 6 and 9, every optional button that exists is dimmed, along with the ranking
            // button and each slot's friend buttons.
            if (tutorialId == 6 || tutorialId == 9)
            {
				if ( view_.leadButtons.buttonSearch != null )
					view_.leadButtons.buttonSearch.isDim = true;

				if ( view_.topButtons.buttonMiniMenu != null )
					view_.topButtons.buttonMiniMenu.isDim = true;
				
				if ( view_.topButtons.buttonPresent != null )
					view_.topButtons.buttonPresent.isDim = true;

				if ( view_.infoButton != null )
					view_.infoButton.isDim = true;

				if ( view_.friendButton != null )
					view_.friendButton.isDim = true;
				
				if ( view_.premiumButton != null )
                    view_.premiumButton.isDim = true;
				
				if ( view_.alchemyButton != null )
					view_.alchemyButton.isDim = true;

                view_.rankingButtons.button.isDim = true;

                foreach (var center in view_.charas)
                {
                    center.buttonSuguFriend.isDim = true;
                    center.buttonFriend.isDim = true;
                }
            }
            // For ids 6, 9 and 12, a 250 by 150 area around the daily mission button is kept, and
            // the quest button is disabled.
            if ( tutorialId == 6 || tutorialId == 9 || tutorialId == 12 ){

                // 特定ボタンを残す
                SimUIManager.tutorialArea.setSave(0, view_.leadButtons.buttonDailyMission.transform
                    , 250, 150, Vector2.zero);
                

                if ( view_.leadButtons.buttonQuest != null )
                    view_.leadButtons.buttonQuest.isEnable = false;
            }

			if ( tutorialId == 12 )
			{
				// Only id 12 turns the menu buttons back on.
				SimUIManager.menuButtons.isEnable = true;
			}
        }

		// マルチチュートリアル
		void MultiTutorialLayout()
		{
			// The arrow is attached to the room search button only while entry 1 of the
			// multi-mission flags is set.
			if ( SimParamManager.isSelectMultiMission != null && SimParamManager.isSelectMultiMission[1] )
			{
				WaitCommand(SimUIManager.tutorialArrow, SimUIManager.tutorialArrow.cmdCreateAsChild, view_.leadButtons.buttonSearch.transform, true );
			}
		}

		void MultiTutorialDelete()
		{
			// Clears entry 1 of the flags unless the room search button was pressed.
			if ( ! isMultiTutorial_ && SimParamManager.isSelectMultiMission != null && SimParamManager.isSelectMultiMission[1] )
			{
				SimParamManager.isSelectMultiMission[1] = false;
			}
		}

		void OnPressInfo(int index)
		{
			// Opens the same notice web view as phase 500, but through cmdRequest_, so phase 1100
			// waits for it to close.
			SimJsonWebBaseData data = SimBaseDataUtil.GetWebBaseData(1);
			cmdRequest_ = new SimSeqWebViewDialog(SysTextData.GetText("webview_info"), data.url, WebViewSize.Dialog){ guardTime=(float)SimParamManager.jsonHome.systemInfo.webviewWaitFrame/60 }.request;
		}

		void OnPressFriendList(int index)
		{
			inputResult_ = new SimWindowInputResult { changeType = SimWindowChangeType.Next, nextWindow = new SimFriendListWindow() };
		}

		void OnPressPremium(int index)
		{
            // The select value chooses the menu button to mark, Shop here and Gacha for the
            // alchemy button.
            inputResult_ = new SimWindowInputResult { changeType = SimWindowChangeType.Top, nextWindow = new SimShopWindow(false, true), select = SimMenuButtonSelect.Shop };
		}

		void OnPressAlchemy(int index)
		{
			inputResult_ = new SimWindowInputResult { changeType = SimWindowChangeType.Top, nextWindow = new SimAlchemyTopWindow(), select = SimMenuButtonSelect.Gacha };
		}
    }
}
