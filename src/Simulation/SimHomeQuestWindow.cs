/*
 * Runs the home quest screen as a phased window. Initialization starts any needed home and quest
 * menu requests, cmdCreate waits for them and builds the main view (and a top view when none was
 * supplied), and cmdShow displays them. cmdInput first runs cmdInformation as a sub-command, which
 * works through pending notices, rewards, results and scenarios held in SimParamManager and
 * returns any screen change as a window result. It then registers button callbacks and polls for a
 * result from them, from the UI manager or from the top view. hasTopView_ records whether this
 * window hides, releases and destroys the top view.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
	public class SimHomeQuestWindow : SimWindowBase
	{
		// 周回報酬用カウンタ
		private int monpediaRewardCounter_ = 0;

		// イベントログボーナス連続表示判定用ID
		private int eventLoginBonusNum_ = 0;

		// イベントシナリオ用
		private SimSeqScenario eventScenario = null;

		// 度数表示用カウンタ
		private int degreeCounter_ = 0;
		private int degreeRewardCounter_ = 0;

		// 特典ログボカウンタ
		private int premiumBonusNum_ = 0;

		// 各UIへの参照
		private SimHomeQuestView view_		= null;
		private SimHomeTopView topView_		= null;
		/// <summary>
		/// True while this window owns topView_. It is set when cmdCreate builds the view or when
		/// input starts, and cleared when the friend button hands the view on.
		/// </summary>
		private bool hasTopView_			= false;

		// シーケンス用
		private SimWindowInputResult inputResult_		= null;
		/// <summary>
		/// Pending requests awaited in cmdCreate; each is set to null once it finishes.
		/// </summary>
		private SysCommandRequest updateHome_			= null;
		private SimSeqHttpRequestQuestMenu questMenu_	= null;
		/// <summary>
		/// Request from a quest check sequence; while it is set, the input loop stops polling and
		/// waits for it.
		/// </summary>
		private SysCommandRequest cmdRequest_			= null;

		// マルチファーストミッションチュートリアル
		private bool isMultiTutorial_		= false;

		//------------------------------------------------------------------
		// ● 外部からのTopView設定込みのコンストラクタ
		//------------------------------------------------------------------
		public SimHomeQuestWindow(SimHomeTopView topView = null) {
			// With a supplied top view, OnInitialize skips the home update and cmdCreate builds no
			// new view. hasTopView_ stays false until input starts.
			topView_ = topView;
		}
		

		//------------------------------------------------------------------
		// ● 初期化
		//------------------------------------------------------------------
		public override SimViewBase OnInitialize()
		{
			// BGM再生
			SetBGM("bgm_sim_common");

			// 背景種別設定
			bgType = SimBGType.BgBlack;
			
			// 通信する
			if (topView_ == null) {
				// The home update is requested only when no top view was supplied; the argument is
				// 1 when guild members are shown on home and 0 otherwise.
				updateHome_ = new SimSeqUpdateHome(SimParamManager.showGuildMemberOnHome ? 1 : 0).request;
			}
			// The quest menu is fetched only when nothing is cached; cmdCreate stores the result,
			// so later openings skip the request.
			if (SimParamManager.jsonQuestMenu == null) {
				questMenu_ = new SimSeqHttpRequestQuestMenu();
			}

			// 初期化
			isMultiTutorial_ = false;
			eventScenario = null;

			// 表示処理の作成
			view_ = new SimHomeQuestView();

			return view_;
		}

		//------------------------------------------------------------------
		// ● 作成完了待機
		//------------------------------------------------------------------
		public override void cmdCreate()
		{
			// Each call advances at most one phase. Returning early in phase 0 keeps the phase, so
			// the wait is retried on the next call.
			switch(phase) {
			case 0:
				// Homeデータの更新待ち
				if (updateHome_ != null) {
					if (updateHome_.isDone == false) {
						return;
					}
					updateHome_ = null;
				}
				
				// クエスト情報の取得待ち
				if (questMenu_ != null) {
					if (questMenu_.request.isDone == false) {
						return;
					}
					// Caching the result here is what lets a later OnInitialize skip the request.
					SimParamManager.jsonQuestMenu = questMenu_.jsonResult;
					questMenu_ = null;
				}

				// バッジの情報更新
				WaitSequence(new SimSeqUpdateBadgeData());
				phase++;
				break;

			case 1:
				// メインビューの作成
				WaitCommand(view_, view_.cmdCreate, args);
				phase++;
				break;

			case 2:
				// トップビューの作成
				if (topView_ == null) {
					// Only a top view created here is marked as owned, so a supplied one is not
					// shown by cmdShow.
					topView_ = new SimHomeTopView();
					hasTopView_ = true;
					WaitCommand(topView_, topView_.cmdCreate, args);
				}
				phase++;
				break;

			case 3:
				// チュートリアルレイアウトへ
				TutorialLayout(SimParamManager.jsonLoginData.nextTutorialId);
				MultiTutorialLayout();

				Done();
				break;
			}
		}
		
		//------------------------------------------------------------------
		// ● 表示開始指令
		//------------------------------------------------------------------
		public override void cmdShow()
		{
			switch (phase) {
			// Deck numbers are 1-based, so mainDeckNo 1 reads jsonDeckDatas[0], whose first hunter
			// becomes the player's home model. topView_ is used without a null check here, so
			// cmdCreate must already have run.
			case 0:
				// ティッカー情報の設定
				SimUIManager.ticker.texts = SimParamManager.jsonHome.tickers;

				// フレンドボタン許可する
				topView_.leadButtons.buttonFriend.isDisplay = true;

				// クエストつうしん表示しない
				topView_.leadButtons.buttonQuest.isDisplay = false;


				// ハンターモデルの指定
				SimParamManager.jsonPlayerData.hunter = SimParamManager.jsonDeckDatas[SimParamManager.mainDeckNo-1].hunterData[0];
				
				// 表示処理の指令
				WaitCommand(view_, view_.cmdShow, args);

				// A supplied top view is not shown here because this window does not own it yet.
				if (hasTopView_) {
					WaitCommand(topView_, topView_.cmdShow, args);
				}
				phase++;
				break;

			case 1:
				Done();
				break;
			}
		}
		
		//------------------------------------------------------------------
		// ● 入力処理指令
		//------------------------------------------------------------------
		public override void cmdInput()
		{
			// Phases 0 and 1 run the notices; 100 and 101 register callbacks and poll each call;
			// 200 and 201 wait for a quest check request and return to 100 if it yields no window
			// change.
			switch (phase) {
			case 0:
				// 初期状態
				phase = 0;
				// From here the window owns the top view, including one supplied through the
				// constructor.
				hasTopView_ = true;
				cmdRequest_ = SelfCommand(cmdInformation);
				phase++;
				break;
			case 1:
				// お知らせ周り
				inputResult_ = cmdRequest_.result as SimWindowInputResult;
				if (inputResult_ != null) {
					Done(inputResult_);
					break;
				}
				// No screen change was requested, so normal input begins.
				goto case 100;
			case 100:
				// 入力開始
				phase = 100;
				inputResult_ = null;
				cmdRequest_ = null;

				// Callbacks are added on every entry to phase 100 and removed before leaving 101
				// or entering 200. Skipping a removal would subscribe a handler twice and run it
				// twice per press.
				addCallback_();
				SimUIManager.BeginAcceptButtonPress();
				topView_.BeginAcceptButtonPress();
				goto case 101;
			case 101:
				// メイン処理
				phase = 101;

				// A quest check started by onPressQuest_ takes priority over any window result.
				if (cmdRequest_ != null) {
					goto case 200;
				}

				// Handlers set inputResult_ directly. Otherwise the UI manager and then the top
				// view are polled; if none has a result, the phase stays 101 for the next call.
				if (inputResult_ == null) {
					inputResult_ = SimUIManager.inputResult;
					if (inputResult_ == null) {
						inputResult_ = topView_.inputResult;
						if (inputResult_ == null) {
							break;
						}
					}
				}

				MultiTutorialDelete();
				removeCallback_();
				SimUIManager.EndAcceptButtonPress();
				topView_.EndAcceptButtonPress();
				Done(inputResult_);
				break;
			case 200:
				// ウインドウ遷移
				phase = 200;
				removeCallback_();
				SimUIManager.EndAcceptButtonPress();
				topView_.EndAcceptButtonPress();
				// The buttons stay unresponsive while the check sequence runs.
				WaitRequest(cmdRequest_);
				phase++;
				break;
			case 201:
				// 遷移待機中
				inputResult_ = cmdRequest_.result as SimWindowInputResult;
				if (inputResult_ != null) {
					Done(inputResult_);
					break;
				}
				// The check produced no window change, so callbacks are registered again and input
				// resumes.
				goto case 100;
			}
		}
		
		//------------------------------------------------------------------
		// ● 表示終了指令
		//------------------------------------------------------------------
		public override void cmdHide()
		{
			// An arrow created by MultiTutorialLayout is destroyed before the views are hidden.
			if (SimUIManager.tutorialArrow != null) {
				WaitCommand(SimUIManager.tutorialArrow, SimUIManager.tutorialArrow.cmdDestroy);
			}
			WaitCommand(view_, view_.cmdHide, args);
			// The top view is hidden only while owned; after the friend button hands it over, it
			// stays visible.
			if (hasTopView_) {
				WaitCommand(topView_, topView_.cmdHide, args);
			}
			Done();
		}
		
		//------------------------------------------------------------------
		// ● 解放指令
		//------------------------------------------------------------------
		public override void cmdRelease()
		{
			WaitCommand(view_, view_.cmdRelease, args);
			if (hasTopView_) {
				WaitCommand(topView_, topView_.cmdRelease, args);
			}
			Done();
		}


		//------------------------------------------------------------------
		// ● 破棄一時処理
		//------------------------------------------------------------------
		protected override void OnDestroy()
		{
			// Destroyed only while owned. After onPressFriend_ hands the view to the friend
			// window, it is left alive.
			if (hasTopView_) {
				topView_.Destroy();
				topView_ = null;
			}
			base.OnDestroy();
		}


		//------------------------------------------------------------------
		// ● お知らせ処理
		//------------------------------------------------------------------
		private void cmdInformation()
		{
			// Handles pending home notices in a fixed order: GM messages, contest result, guild
			// battle result, login bonuses, premium bonus, rental reward, travel record rewards,
			// money alert, tutorial, info page, degrees, event scenarios and the daily mission
			// cut-in. Each case waits on a sequence and advances, passes a window result to Done
			// so the caller opens it, or jumps on when nothing is pending. Cleared data and
			// counter fields make the next pass resume at the following item.
			switch (phase) {
			case 0:
				// 初期化
				phase = 0;
				goto case 180;
			case 180:
				// ホームGMメッセージ
				phase = 180;
				// Only the first message is shown; case 182 removes it and loops back, so the list
				// is worked through from the front.
				if (SimParamManager.jsonHome.gmMessageList.Length > 0) {
					var dialog = SimSeqMessageDialog.CreateConfirm(SimParamManager.jsonHome.gmMessageList[0].title, SimParamManager.jsonHome.gmMessageList[0].message, SysUIPanelId.Dialog);
					dialog.isToggle = SimParamManager.jsonHome.gmMessageList[0].is_warning;
					WaitSequence(dialog);
					phase++;
					break;
				}
				goto case 1000;
			case 181:
				// ホームGMメッセージ通信
				WaitSequence(new SimSeqHttpRequestMessageAgree {
					id = SimParamManager.jsonHome.gmMessageList[0].id
				});
				phase++;
				break;
			case 182:
				// ホームGMメッセージ通信結果
				if (SimHttpUtil.IsSuccess(lastRequest)) {
					// メッセージリストから削除
					var newmess = new SimJsonGmMessageData[SimParamManager.jsonHome.gmMessageList.Length - 1];
					// On a successful agreement the list shrinks by one: with 3 messages, newmess
					// receives the former entries 1 and 2.
					for (int i = 0; i < newmess.Length; ++i) {
						newmess[i] = SimParamManager.jsonHome.gmMessageList[i+1];
					}
					SimParamManager.jsonHome.gmMessageList = newmess;
				}
				// Either way control returns to 180. A failed agreement leaves the first message
				// in place, so the same message is shown again.
				goto case 180;


			case 1000:
				// コンテスト結果
				phase = 1000;
				if (SimParamManager.contestResultData != null) {
					WaitSequence(new SimSeqContestResult(SimParamManager.contestResultData));
					phase++;
					break;
				}
				goto case 190;
			case 1001:
				// コンテスト結果終了
				SimParamManager.contestResultData = null;
				goto case 190;

			case 190:
				// ギルドバトル結果
				phase = 190;
				if (SimParamManager.gvgResultData != null) {
					WaitSequence(new SimSeqGvGResult(SimParamManager.gvgResultData));
					// A non-zero promote sets up the rank-up view and routes through 191.
					// Otherwise the phase jumps to 192 once the result sequence ends.
					if (SimParamManager.gvgResultData.promote != 0) {
						view_.rankUp.Setup(SimParamManager.gvgResultData);
						phase++;
						break;
					}
					phase = 192;
					break;
				}
				goto case 100;
			case 191:
				// ギルドバトルランクアップ演出
				SelfCommand(cmdRankUp);
				phase++;
				break;
			case 192:
				// ギルドバトル終了
				SimParamManager.gvgResultData = null;
				goto case 100;

			case 100:
				// ログインボーナス(帰還ログボ)
				phase = 100;
				// With no login bonus data, every login bonus case and the clearing in 104 are
				// skipped.
				if (SimParamManager.loginBonus == null) {
					goto case 150;
				}
				if (SimParamManager.loginBonus != null
					&& SimParamManager.loginBonus.comeback != null
					&& SimParamManager.loginBonus.comeback.todayRewards.Length > 0) {
					Done(new SimWindowInputResult {
						changeType = SimWindowChangeType.Open,
						nextWindow = new SimLoginBonusComebackWindow()
					});
					break;
				}
				goto case 101;
			case 101:
				// ログインボーナス(期間限定イベントログボ)
				phase = 101;
				// Opens one event bonus per pass, and the counter advances after the result is
				// built. With two events, the first pass opens index 0 and the next opens index 1;
				// a third pass falls through to the rookie bonus.
				if (SimParamManager.loginBonus != null
					&& SimParamManager.loginBonus.events != null
					&& SimParamManager.loginBonus.events.Length > eventLoginBonusNum_
					&& SimParamManager.loginBonus.events[eventLoginBonusNum_] != null
				    && SimParamManager.loginBonus.events[eventLoginBonusNum_].rewards.Length > 0 ) {
					Done(new SimWindowInputResult {
						changeType = SimWindowChangeType.Open,
						nextWindow = new SimLoginBonusEventWindow(eventLoginBonusNum_)
					});
					++eventLoginBonusNum_;
					break;
				}
				goto case 102;
			case 102:
				// ログインボーナス(新人ログボ)
				phase = 102;
				if (SimParamManager.loginBonus != null
					&& SimParamManager.loginBonus.rookie != null
					&& SimParamManager.loginBonus.rookie.rewards.Length > 0) {
					Done(new SimWindowInputResult {
						changeType = SimWindowChangeType.Open,
						nextWindow = new SimLoginBonusRookieWindow()
					});
					break;
				}
				goto case 103;
			case 103:
				// ログインボーナス(通常ログボ)
				phase = 103;
				if (SimParamManager.loginBonus != null
					&& SimParamManager.loginBonus.normal != null
				    && SimParamManager.loginBonus.normal.rewards.Length > 0) {
					Done(new SimWindowInputResult {
						changeType = SimWindowChangeType.Open,
						nextWindow = new SimLoginBonusWindow()
					});
					break;
				}
				goto case 104;
			case 104:
				// ログインボーナスデータのクリア
				phase = 104;
				// Reached only when no login bonus window remains to open; the data and the event
				// counter are reset together.
				SimParamManager.loginBonus = null;
				
				// イベントログインボーナス用IDカウンタ
				eventLoginBonusNum_ = 0;
				goto case 150;

			case 150:
				// プレミア会員報酬
				phase = 150;
				if (SimParamManager.premiumBonus != null
					// プレミア会員報酬を回数分表示する
					&& SimParamManager.premiumBonus.Length > premiumBonusNum_) {
					// Waits on one dialog per entry without changing phase, so after each dialog
					// this case runs again with the next index. With two entries it shows indices
					// 0 and 1, then clears the data.
					WaitSequence(new SimSeqItemMultiDialog(SimParamManager.premiumBonus[premiumBonusNum_]));
					++premiumBonusNum_;
					break;
				}
				else {
					SimParamManager.premiumBonus = null;
					
					//ログインボーナスに影響が出るため最後に初期化する
					premiumBonusNum_ = 0;
					goto case 200;
				}

			case 200:
				// レンタルした回復薬の表示
				phase = 200;
				// The rental window opens once: the data is cleared and the phase moved to 400
				// before returning.
				if (SimParamManager.rentalBonus != null) {
					var msg = DRAROTEC.SysTextData.GetText("login_hunter_rental", SimParamManager.rentalBonus.rentalNum, SimParamManager.rentalBonus.rewardNum);
					var reward = new SimJsonRewardData {
						itemId = 10000004, // 回復薬
						num = SimParamManager.rentalBonus.rewardNum
					};
					Done(new SimWindowInputResult {
						changeType = SimWindowChangeType.Open,
						nextWindow = new SimItemGetDialogWindow(reward, msg)
					});
					SimParamManager.rentalBonus = null;
					phase = 400;
					break;
				}
				goto case 400;


			case 400:
				// 周回報酬(旅人の記録表示)
				phase = 400;
				if (SimParamManager.monpediaReward != null) {
					// Shows one reward per pass. With 3 entries the counter goes 1, 2, 3; at 3 the
					// list is cleared and the counter reset to 0.
					Done(new SimWindowInputResult {
						changeType = SimWindowChangeType.Open,
						nextWindow = new SimItemGetDialogWindow(SimParamManager.monpediaReward[monpediaRewardCounter_].reward, SimParamManager.monpediaReward[monpediaRewardCounter_].msg)
					});
					++monpediaRewardCounter_;
					
					if (SimParamManager.monpediaReward.Length == monpediaRewardCounter_) {
						SimParamManager.monpediaReward = null;
						monpediaRewardCounter_ = 0;
					}
					break;
				}
				goto case 900;


			case 900:
				// 所持金が所定額以上の場合
				phase = 900;
				// A saved flag limits the alert dialog to one showing per saved user data; flow
				// then continues at the tutorial check.
				if (SimParamManager.jsonHome.userParam.gold >= 1932735232) {
					// 確認プレイヤーデータから一度だけ表示するかを判定する
					if (SysUserSaveData.GetInt("_MONEY_ALERT", 0) == 0) {
						SysUserSaveData.SetInt("_MONEY_ALERT", 1);
						WaitSequence(SimSeqMessageDialog.CreateConfirm(SysTextData.GetText("home_dialog_money")));
						phase = 300;
						break;
					}
				}
				// 以外は条件を満たさないため抜け
				goto case 300;
		
		
			case 300:
				// チュートリアル起動
				phase = 300;
				// For these tutorial ids the views are handed to the tutorial window and the
				// remaining notices are skipped this pass.
				if (SimParamManager.jsonLoginData.nextTutorialId == 6
					|| SimParamManager.jsonLoginData.nextTutorialId == 9
					|| SimParamManager.jsonLoginData.nextTutorialId == 12) {
					MultiTutorialDelete();
					Done(new SimWindowInputResult {
						changeType = SimWindowChangeType.Open,
						nextWindow = new SimHomeQuestTutorialWindow(view_, topView_)
					});
					break;
				}
				goto case 500;
			
			
			case 500:
				// インフォ表示
				phase = 500;
				// The flag is cleared before the dialog opens, so the info page shows once each
				// time the flag is set.
				if (SimParamManager.info) {
					SimParamManager.info = false;

					var bd = SimBaseDataUtil.GetWebBaseData(1);
					// guardTime is webviewWaitFrame divided by 60, so a value of 120 gives 2.
					WaitSequence(new SimSeqWebViewDialog(
						DRAROTEC.SysTextData.GetText("webview_info"), 
						bd.url, WebViewSize.Dialog, null
					){
						guardTime = SimParamManager.jsonHome.systemInfo.webviewWaitFrame / 60f
					});
					phase++;
					break;
				}
				goto case 800;
			case 501:
				// インフォ表示結果
				phase = 501;
				inputResult_ = lastRequest.result as SimWindowInputResult;
				if (inputResult_ != null) {
					Done(inputResult_);
					break;
				}
				goto case 800;
			
			
			case 800:
				// 度数表示(突破)
				phase = 800;
				// Each degree gets its reward window, then its dialog. With equal counters, the
				// reward window for that index opens and the reward counter moves ahead. On the
				// next pass the counters differ, so 801 shows the dialog. With two degrees the
				// order is reward 0, dialog 0, reward 1, dialog 1.
				if (SimParamManager.newDegrees != null) {
					SysUIPanelManager.PushRaycastPriority(SysUILayerId.Dialog);
					if (degreeRewardCounter_ == degreeCounter_) {
						var degreeReward = SimParamManager.newDegrees[degreeRewardCounter_].reward;
						var itemMessage = SysTextData.GetText("degree_get_reward", SimItemUtil.GetItemName(degreeReward.itemId), SimItemUtil.GetItemNum(degreeReward.itemId, degreeReward.num));
						Done(new SimWindowInputResult {
							changeType = SimWindowChangeType.Open,
							nextWindow = new SimItemGetDialogWindow(degreeReward, itemMessage)
						});
						++degreeRewardCounter_;
						break;
					}
					else {
						phase++;
						break;
					}
				}
				goto case 600;
			case 801:
				// 度数表示
				WaitSequence(new SimSeqDegreeDialog(SimParamManager.newDegrees[degreeCounter_]));
				++degreeCounter_;
				// After the last dialog, the list and both counters are reset.
				if (SimParamManager.newDegrees.Length == degreeCounter_) {
					SimParamManager.newDegrees = null;
					degreeRewardCounter_ = 0;
					degreeCounter_ = 0;
				}
				phase++;
				break;
			case 802:
				// 度数表示結果
				inputResult_ = lastRequest.result as SimWindowInputResult;
				// Pops the priority pushed in case 800.
				SysUIPanelManager.PopRaycastPriority(SysUILayerId.Dialog);
				if (inputResult_ != null) {
					Done(inputResult_);
					break;
				}
				// More degrees remain, so the next reward window is due.
				if (SimParamManager.newDegrees != null) {
					goto case 800;
				}
				goto case 600;


			case 600:
				// イベントシナリオ
				phase = 600;
				// Scenarios are taken from the front one at a time and removed before playing.
				// Case 601 loops back until the list is empty or a scenario asks for a window
				// change.
				if (SimParamManager.eventNewsScenario.Count > 0) {
					eventScenario = new SimSeqScenario(SimParamManager.eventNewsScenario[0]);
					SimParamManager.eventNewsScenario.RemoveAt(0);
					WaitSequence(eventScenario);
					phase++;
					break;
				}
				goto case 700;
			case 601:
				// イベントシナリオ結果
				inputResult_ = SimSeqScenario.ToInputResult((int)eventScenario.request.result);
				if (inputResult_ != null) {
					Done(inputResult_);
					break;
				}
				goto case 600;


			case 700:
				// デイリーミッション演出
				phase = 700;
				// Only the first pending opening scenario plays per pass; after it, the daily
				// mission window opens with the Top change type.
				if (SimParamManager.eventMissionOpenScenario.Count > 0) {
					WaitSequence(new SimSeqEventMissionCutin());
					phase++;
					break;
				}
				goto case 9999;
			case 701:
				// デイリーミッション開放シナリオ
				WaitSequence(new SimSeqScenario(SimParamManager.eventMissionOpenScenario[0]));
				SimParamManager.eventMissionOpenScenario.RemoveAt(0);
				phase++;
				break;
			case 702:
				// デイリーミッション画面へ
				inputResult_ = new SimWindowInputResult {
					changeType = SimWindowChangeType.Top,
					nextWindow = new SimDailyMissionWindow(MissionType.Extra)
				};
				Done(inputResult_);
				break;

			
			case 9999:
				// 終了
				phase = 9999;
				Done();
				break;
			}
		}

		//------------------------------------------------------------------
		// ● コールバック登録
		//------------------------------------------------------------------
		private void addCallback_()
		{
			// 「フレンド依頼」
			topView_.leadButtons.buttonFriend.onPressOn += onPressFriend_;

			// 「クエスト選択」下
			foreach (SimUIMainHomeQuest.ButtonInfo info in view_.homeQuest.buttonInfos) {
				// Every quest button shares onPressQuest_; the button number set in
				// SimUIMainHomeQuest.Setup tells them apart.
				info._button.onPressOn += onPressQuest_;
			}

			// 「ゲームのススメ」
			view_.homeQuest.buttonWeb.onPressOn += onPressWeb_;

			// ハンターモデル
			view_.buttonHunter.onPressOn += onPressHunter_;
		}

		//------------------------------------------------------------------
		// ● コールバック解除
		//------------------------------------------------------------------
		private void removeCallback_()
		{
			// 「フレンド依頼」
			topView_.leadButtons.buttonFriend.onPressOn -= onPressFriend_;

			// 「クエスト選択」下
			foreach (SimUIMainHomeQuest.ButtonInfo info in view_.homeQuest.buttonInfos) {
				// Must mirror addCallback_ so that every handler is unsubscribed.
				info._button.onPressOn -= onPressQuest_;
			}

			// 「ゲームのススメ」
			view_.homeQuest.buttonWeb.onPressOn -= onPressWeb_;

			// ハンターモデル
			view_.buttonHunter.onPressOn -= onPressHunter_;
		}
		

		//------------------------------------------------------------------
		// ● フレンド依頼ボタンが押された
		//------------------------------------------------------------------
		private void onPressFriend_(int buttonNo)
		{
			inputResult_ = new SimWindowInputResult {
				changeType	= SimWindowChangeType.Next, 
				nextWindow	= new SimHomeFriendWindow(topView_, false)
			};
			// Clearing hasTopView_ stops this window from hiding, releasing or destroying the top
			// view it passed to the friend window.
			hasTopView_ = false;
		}
		
		/// <summary>
		/// index is the buttonNo that SimUIMainHomeQuest.Setup sets to the button's quest type, so
		/// the cast recovers that type. Handlers only store a result or request; phase 101 of
		/// cmdInput acts on it.
		/// </summary>
		private void onPressQuest_(int index)
		{
			var questType = (SimQuestType)index;

			switch (questType)
			{
				case SimQuestType.Normal:
					// ノーマルクエストウインドウへ
					inputResult_ = new SimWindowInputResult {
						changeType	= SimWindowChangeType.Next,
						nextWindow	= new SimQuestMapWindow(SimQuestMapStartType.Normal),
						select		= SimMenuButtonSelect.Home
					};
					break;
				
				case SimQuestType.Gacha:
					// ガチャクエスト画面へ
					inputResult_ = new SimWindowInputResult {
						changeType	= SimWindowChangeType.Next, 
						nextWindow	= new SimGachaQuestTopWindow(),
						select		= SimMenuButtonSelect.Home
					};
					break;
				
				case SimQuestType.Event:
					// イベント遊ぶ
					// 開催中のイベントを遊ぶ
					inputResult_ = new SimWindowInputResult {
						changeType	= SimWindowChangeType.Next, 
						nextWindow	= new SimEventQuestWindow(1),
						select		= SimMenuButtonSelect.Home
					};
					break;

				case SimQuestType.Tower:
					// タワークエストウインドウへ
					inputResult_ = new SimWindowInputResult {
						changeType	= SimWindowChangeType.Next, 
						nextWindow	= new SimTowerQuestWindow(false),
						select		= SimMenuButtonSelect.Home
					};
					break;

				case SimQuestType.Advent:
					// 深淵の遺跡
					cmdRequest_ = new SimSeqRuinsQuestCheck().request;
					break;
				case SimQuestType.Region:
					// サザンゲート
					cmdRequest_ = new SimSeqRegionQuestCheck().request;
					break;

				case SimQuestType.Compe:
					inputResult_ = new SimWindowInputResult {
						changeType	= SimWindowChangeType.Top, 
						nextWindow	= new SimPvpWindow(),
						select		= SimMenuButtonSelect.Pvp
					};
					break;
					
				// Tutorial, GvG and unknown types store nothing, so input polling continues.
				case SimQuestType.Tutorial:
					// ブラックウルフチュートリアル
					break;

				case SimQuestType.GvG:
					// 空白
					break;
				
				default:
					break;
			}
		}

		//------------------------------------------------------------------
		// ● ゲームのススメボタンが押された
		//------------------------------------------------------------------
		private void onPressWeb_(int index)
		{
			inputResult_ = SimWebViewWindow.Create(11);
		}

		//------------------------------------------------------------------
		// ● ハンターがタップされた
		//------------------------------------------------------------------
		private void onPressHunter_(int index)
		{
			inputResult_ = new SimWindowInputResult {
				changeType	= SimWindowChangeType.Top, 
				nextWindow	= new SimEquipGearWindow(),
				select		= SimMenuButtonSelect.Equip
			};
		}

		//------------------------------------------------------------------
		// ● チュートリアルレイアウト制御
		//------------------------------------------------------------------
		private void TutorialLayout(int tutorialId)
		{
			// Ids 6 and 9 dim nearly every top and quest button. Ids 6, 9 and 12 save a tutorial
			// area around the daily mission button and disable the quest button. Id 12 also
			// enables the menu buttons.
			if (tutorialId == 6
				|| tutorialId == 9) {
				if (topView_.leadButtons.buttonQuest != null) {
					topView_.leadButtons.buttonQuest.isDim = true;
				}
				if (topView_.leadButtons.buttonFriend != null) {
					topView_.leadButtons.buttonFriend.isDim = true;
				}
				if (topView_.leadButtons.buttonSearch != null) {
					topView_.leadButtons.buttonSearch.isDim = true;
				}
				if (topView_.topButtons.buttonMiniMenu != null) {
					topView_.topButtons.buttonMiniMenu.isDim = true;
				}
				if (topView_.topButtons.buttonPresent != null) {
					topView_.topButtons.buttonPresent.isDim = true;
				}
				if (topView_.topButtons.buttonDailyMission != null) {
					topView_.leadButtons.buttonDailyMission.isDim = true;
				}
				if (topView_.infoButton != null) {
					topView_.infoButton.isDim = true;
				}
				if (topView_.friendButton != null) {
					topView_.friendButton.isDim = true;
				}
				if (topView_.premiumButton != null) {
					topView_.premiumButton.isDim = true;
				}
				if (topView_.alchemyButton != null) {
					topView_.alchemyButton.isDim = true;
				}
				if (topView_.breedButton != null) {
					topView_.breedButton.isDim = true;
				}
				if (topView_.rankingButton != null) {
					topView_.rankingButton.isDim = true;
				}
				if (topView_.widgetButton != null) {
					topView_.widgetButton.isDim = true;
				}
				foreach(var info in view_.homeQuest.buttonInfos) {
					info._button.isDim = true;
				}
				view_.homeQuest.buttonWeb.isDim = true;
			}
			if (tutorialId == 6
				|| tutorialId == 9
				|| tutorialId == 12) {
				SimUIManager.tutorialArea.setSave(0, topView_.leadButtons.buttonDailyMission.transform, 250, 150, Vector2.zero);
				if (topView_.leadButtons.buttonQuest != null) {
					topView_.leadButtons.buttonQuest.isEnable = false;
				}
			}
			if(tutorialId == 12) {
				SimUIManager.menuButtons.isEnable = true;
			}
		}


		//------------------------------------------------------------------
		// ● マルチファーストミッションで有効になった場合の制御
		//------------------------------------------------------------------
		private void MultiTutorialLayout()
		{
			// Index 1 of isSelectMultiMission drives the arrow. When it is set, an arrow is
			// attached to the search button, and MultiTutorialDelete clears the same flag when
			// input ends or the tutorial window opens.
			if (SimParamManager.isSelectMultiMission != null
			    && SimParamManager.isSelectMultiMission[1]) {
				WaitCommand(SimUIManager.tutorialArrow, SimUIManager.tutorialArrow.cmdCreateAsChild, topView_.leadButtons.buttonSearch.transform, true);
			}
		}

		//------------------------------------------------------------------
		//	マルチファーストミッションの矢印チュートリアルを削除する
		//------------------------------------------------------------------
		private void MultiTutorialDelete()
		{
			if (isMultiTutorial_ == false
			    && SimParamManager.isSelectMultiMission != null
			    && SimParamManager.isSelectMultiMission[1]) {
				SimParamManager.isSelectMultiMission[1] = false;
			}
		}

		//------------------------------------------------------------------
		// ● ランクアップ演出
		//------------------------------------------------------------------
		private void cmdRankUp()
		{
			// promote 1 plays the level-up sound and 2 the competition result sound; other values
			// play none. The rank-up view plays forward, waits for a tap reported through isEnd,
			// plays in reverse and is then deactivated.
			switch (phase) {
				// 初期化
			case 0:
				view_.rankUp.gameObject.SetActive(true);
				view_.rankUp.rankAnimation.Play();
				if (SimParamManager.gvgResultData.promote == 1) {
					SysAudioPlayer.PlaySE("se_player_levelup");
				} else if (SimParamManager.gvgResultData.promote == 2) {
					SysAudioPlayer.PlaySE("se_competition_result");
				}
				phase++;
				break;

				// 終了待ち
			case 1:
				if (view_.rankUp.rankAnimation.isPlaying) {
					break;
				}
				view_.rankUp.BeginAcceptButtonPress();
				phase++;
				break;

				// タップで戻る
			case 2:
				if (view_.rankUp.isEnd == false) {
					break;
				}
				view_.rankUp.EndAcceptButtonPress();
				view_.rankUp.rankAnimation.PlayReverse();
				phase++;
				break;

			case 3:
				if (view_.rankUp.rankAnimation.isPlaying) {
					break;
				}
				view_.rankUp.gameObject.SetActive(false);
				Done();
				break;
			}
		}
	}
}
