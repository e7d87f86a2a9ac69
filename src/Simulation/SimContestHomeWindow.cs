/*
 * Runs the contest home screen: OnInitialize sets the BGM, background and title, starts a
 * contest-top HTTP request and returns a new view. cmdCreate polls that request, rebuilds it after
 * an error, sends a banned user to the home quest window, keeps the JSON, then waits for the view
 * to build and fills it with that data. cmdInput subscribes the button handlers and polls each
 * call for what they set: a window transition in inputResult_, or a dialog or scenario request in
 * cmdRequest_. Requests run in phases 100 and 101, and input restarts from phase 0 when they yield
 * no transition.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
	public class SimContestHomeWindow: SimWindowBase
    {
        // 戦争案内.
        private const int SCENARIO_HINT = 231000;

		/// <summary>
		/// Set in OnInitialize; cmdCreate and the button handlers read view_.contestHome and
		/// view_.buttonPvp, which exist only after the view's own cmdCreate has run.
		/// </summary>
		private SimContestHomeView view_;
		/// <summary>
		/// Transition picked by a button handler, or taken from SimUIManager.inputResult; case 1 of
		/// cmdInput finishes with it.
		/// </summary>
		private SimWindowInputResult inputResult_;
		/// <summary>
		/// Request for a dialog or scenario started by a button handler; case 1 checks it before
		/// inputResult_ and sends it through phases 100 and 101.
		/// </summary>
		private SysCommandRequest cmdRequest_;
		
        /// <summary>
        /// Created in OnInitialize, replaced on each failed attempt, and set to null once its JSON
        /// is kept in jsonData_.
        /// </summary>
        private SimSeqHttpRequestContestTop httpRequest_;
        private SimJsonContestTop jsonData_;


        public SimContestHomeWindow()
		{

		}
		
		public override SimViewBase OnInitialize()
		{
			//BGM.
			SetBGM("bgm_sim_contest");			
			bgType = SimBGType.BgPvp;
			menuTitle = DRAROTEC.SysTextData.GetText("title_contest_home");

            // The request must exist before cmdCreate runs, because phase 0 reads
            // httpRequest_.request at once.
            httpRequest_ = new SimSeqHttpRequestContestTop();
            // ViewContestHomeを生成.
            view_ = new SimContestHomeView();
            // ViewContestHomeを戻り値として返す.
            return view_;
        }
		
		public override void cmdCreate()
		{
			switch(phase) {
			    case 0:
			        // 通信完了をチェック.
			        if (!httpRequest_.request.isDone) {
			            // Leaving phase at 0 makes the next cmdCreate call check the request
			            // again.
			            break;
			        }

			        // 通信に失敗した場合はやり直し.
			        if (httpRequest_.request.isError) {
			            // The failed sequence is destroyed before it is replaced.
			            httpRequest_.Destroy();   // シーケンス破棄.
			            // リクエスト作成.
			            httpRequest_ = new SimSeqHttpRequestContestTop();
			            // Breaking without phase++ makes the next call poll the new request, so
			            // failures are retried with no limit on the number of attempts.
			            break;
			        }
			        else {
                        // BANチェック.
                        if (SimHttpUtil.IsBan(httpRequest_.jsonResult.res)) {
                            // BAN画面遷移.
                            Done(new SimWindowInputResult {
                                changeType = SimWindowChangeType.Top,   // 切り替え先画面タイプ.
                                nextWindow = new SimHomeQuestWindow(),    // 画面遷移・・・ホーム.
                                select = SimMenuButtonSelect.Home,      // メニュー選択.
                            });
                            // Returning here skips storing the JSON and creating the view, since
                            // the window is left for the home quest window.
                            return;
                        }
			        }

			        jsonData_ = httpRequest_.jsonResult;
			        httpRequest_ = null;

			        phase++;
			        break;


			    // ビュー.
				case 1:
					// Phase 2 runs only after the view's cmdCreate is done, so contestHome is set
					// by the time Setup is called.
					WaitCommand(view_, view_.cmdCreate);
					phase++;
					break;

				case 2:
					view_.contestHome.Setup(jsonData_);
					Done();
					break;
			}
		}

		public override void cmdShow()
		{
			switch(phase) {
			case 0:
				// Starts the ticker with the fixed id 10134 before the base show command runs.
				SimUIManager.ticker.Setup(10134);		// テロップを出す.
				SelfCommand(base.cmdShow, args);
				phase++;
				break;
			case 1:
				Done();
				break;
			}
		}
		
		
		// 表示制御後回し　入力制御　更新用コマンド
		public override void cmdInput()
		{
			switch(phase) {
				case 0:
					// Case 0 is also re-entered from case 101 by a direct call after phase is
					// reset.
					phase = 0;

                    // チュートリアル.
                    if (SimTutorialUtil.IsOptionTutorial(129)) {
                        inputResult_ = new SimWindowInputResult {
                            // 切り替え先画面タイプ.
                            changeType = SimWindowChangeType.Open,
                            // 画面遷移 - オープン
                            nextWindow = new SimTutorialDialogWindow(129),
                        };
                        Done(inputResult_);
                        return;
                    }

					// Clearing both fields keeps a value from an earlier round, such as a dialog
					// request already handled, from being acted on again.
					inputResult_ = null;
					cmdRequest_ = null;

					// Each pass through case 0 subscribes the handlers once, and cases 1 and 100
					// unsubscribe them before leaving, so the two stay paired.
					addCallback_();	
					SimUIManager.BeginAcceptButtonPress();
					phase++;
					break;


				case 1:
					// ダイアログ表示.
					if (cmdRequest_ != null) {
						phase = 100;
						cmdInput();
						break;
					}

					// 画面遷移コマンドに遷移先画面パラメータがセットされていたら取得.
					if (inputResult_ == null) {
						// When no handler set a transition, the one held by SimUIManager is used;
						// if that is null too, the break keeps phase 1 polling.
						inputResult_ = SimUIManager.inputResult;
						if (inputResult_ == null) {
							break;
						}
					}

					// Unsubscribing before Done keeps further presses from changing inputResult_
					// after the transition has been handed over.
					removeCallback_();
					SimUIManager.EndAcceptButtonPress();
					Done(inputResult_);
					break;



				case 100:
					phase = 100;
					// Handlers and button presses stay off while the dialog or scenario runs;
					// going back to phase 0 turns them on again.
					removeCallback_();
					SimUIManager.EndAcceptButtonPress();
					WaitRequest(cmdRequest_);
					phase++;
					break;

				case 101:
					// The cast gives null when the request ended without a SimWindowInputResult,
					// and input then starts over from phase 0.
					inputResult_ = cmdRequest_.result as SimWindowInputResult;
					//何も遷移先がなければnullが入る
					if(inputResult_ != null) {
						Done(inputResult_);
						return;
					}

					phase = 0;
					cmdInput();
					break;
			}
		}
		
		//コールバックを追加
		private void addCallback_()
		{	
			// Every handler added here needs a matching removal in removeCallback_, since phase 0
			// runs again after each dialog and an unmatched += would fire the handler twice.
			view_.buttonPvp.onPressOn				+= OnPressPvp;
			view_.contestHome.buttonHelp.onPressOn			+= OnPressHelp;
			view_.contestHome.buttonInfo.onPressOn			+= OnPressInfo;
			view_.contestHome.buttonHint.onPressOn			+= OnPressHint;
			view_.contestHome.buttonRegulation.onPressOn	+= OnPressRegulation;
			view_.contestHome.buttonEquipBonus.onPressOn	+= OnPressEquipBonus;
			view_.contestHome.buttonReward.onPressOn		+= OnPressReward;
			view_.contestHome.buttonRewardCurrent.onPressOn	+= OnPressRewardCurrent;
			view_.contestHome.buttonRewardNext.onPressOn	+= OnPressRewardNext;
			view_.contestHome.buttonRanking.onPressOn		+= OnPressRanking;
			view_.contestHome.buttonQuest.onPressOn		+= OnPressQuest;
		}
		
		//コールバックを削除
		private void removeCallback_()
		{
			view_.buttonPvp.onPressOn				-= OnPressPvp;
			view_.contestHome.buttonHelp.onPressOn			-= OnPressHelp;
			view_.contestHome.buttonInfo.onPressOn			-= OnPressInfo;
			view_.contestHome.buttonHint.onPressOn			-= OnPressHint;
			view_.contestHome.buttonRegulation.onPressOn	-= OnPressRegulation;
			view_.contestHome.buttonEquipBonus.onPressOn	-= OnPressEquipBonus;
			view_.contestHome.buttonReward.onPressOn		-= OnPressReward;
			view_.contestHome.buttonRewardCurrent.onPressOn	-= OnPressRewardCurrent;
			view_.contestHome.buttonRewardNext.onPressOn	-= OnPressRewardNext;
			view_.contestHome.buttonRanking.onPressOn		-= OnPressRanking;
			view_.contestHome.buttonQuest.onPressOn		-= OnPressQuest;
		}
		
        // 2v2展開.
		private void OnPressPvp(int buttonNo)
		{	
		    // Replaces the whole screen stack with the 2v2 window.
		    inputResult_ = new SimWindowInputResult {
		        // 切り替え先画面タイプ.
		        changeType = SimWindowChangeType.Top,
		        // 画面遷移 - 2v2.
		        nextWindow = new SimPvpWindow(),
		    };
		}

        // コンテストヘルプ展開.
        private void OnPressHelp(int buttonNo)
        {
            // The help page is opened through the result built by SimWebViewWindow.Create for the
            // contest help type.
            inputResult_ = SimWebViewWindow.Create(SimWebViewWindow.HelpUrlType.contest);
        }
		
        // コンテストランキング展開.
		private void OnPressInfo(int buttonNo)
		{	
            inputResult_ = SimWebViewWindow.Create(SimWebViewWindow.HelpUrlType.ranking);
		}

        // コンテストヒント展開.
        private void OnPressHint(int buttonNo)
        {
            // Sets a request rather than a transition, so the hint scenario runs through phases
            // 100 and 101 and the screen stays open afterward unless it yields a transition.
            cmdRequest_ = new SimSeqScenario(SCENARIO_HINT).request;
        }

        // コンテストタスク展開.
		private void OnPressRegulation(int buttonNo)
		{
		    // Opens a dialog over this screen with the regulation part of the contest-top data;
		    // the equipment bonus and reward buttons do the same with their own parts.
		    inputResult_ = new SimWindowInputResult {
		        // 切り替え先画面タイプ.
		        changeType = SimWindowChangeType.Open,
		        // 画面遷移 - オープン
                nextWindow = new SimContestDialogWindow(jsonData_.regulation),
            };
		}

        // コンテスト装備ボーナス展開.
		private void OnPressEquipBonus(int buttonNo)
		{	
            inputResult_ = new SimWindowInputResult {
                // 切り替え先画面タイプ.
                changeType = SimWindowChangeType.Open,
                // 画面遷移 - オープン
                nextWindow = new SimContestDialogWindow(jsonData_.equipBonus),
            };
        }
		
        // 報酬展開.
		private void OnPressReward(int buttonNo)
		{	
            inputResult_ = new SimWindowInputResult {
                // 切り替え先画面タイプ.
                changeType = SimWindowChangeType.Open,
                // 画面遷移 - オープン
                nextWindow = new SimContestDialogWindow(jsonData_.rankingReward),
            };
        }

        // 現在の順位の報酬を展開.
		private void OnPressRewardCurrent(int buttonNo)
		{	
            // The confirm dialog shows the current-rank reward group as text built by
            // getItemGroupText_; the handler for the next rank does the same with
            // nextRankingReward.
            cmdRequest_ = SimSeqMessageDialog.CreateConfirm( SysTextData.GetText("title_item_detail"), getItemGroupText_(jsonData_.nowRankingReward)).request;
		}
		
        // 順位アップの報酬を展開.
		private void OnPressRewardNext(int buttonNo)
		{	
            cmdRequest_ = SimSeqMessageDialog.CreateConfirm(SysTextData.GetText("title_item_detail"), getItemGroupText_(jsonData_.nextRankingReward)).request;
        }

        // ランキング展開.
		private void OnPressRanking(int buttonNo)
		{	
            // Next, unlike the Top used for 2v2, moves on to the ranking window instead of
            // replacing the stack.
            inputResult_ = new SimWindowInputResult {
                // 切り替え先画面タイプ.
                changeType = SimWindowChangeType.Next,
                // 画面遷移 - next
                nextWindow = new SimContestRankingWindow(),
            };
        }

        // クエスト展開.
		private void OnPressQuest(int buttonNo)
		{	
            // The quest detail window gets the whole contest-top data, not one part of it.
            inputResult_ = new SimWindowInputResult {
                // 切り替え先画面タイプ.
                changeType = SimWindowChangeType.Next,
                // 画面遷移 - next
                nextWindow = new SimContestQuestDetailWindow(jsonData_),
            };
        }

        // アイテムグループのテキストを取得.
	    private string getItemGroupText_(SimJsonGvGRewardData rewardData) 
	    {
	        // For a title "T" and one reward with name N and count text C, the result is "T", two
	        // newlines, then "N C" and a newline; with no rewards it is the title and the two
	        // newlines.
	        string itemText = rewardData.title + "\n\n";	// タイトル.

	        foreach (SimJsonRewardData item in rewardData.reward) {
	            itemText += SimItemUtil.GetItemName(item.itemId) + " ";
	            itemText += SimItemUtil.GetItemNum(item.itemId, item.num) + "\n";
	        }

	        return itemText;
	    }



    }

}
