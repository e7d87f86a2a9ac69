/*
 * Runs the PvP home window as a set of phase-stepped commands. Creation fetches the home data over
 * HTTP, retrying on error and leaving for the quest home on a ban. It then publishes the data to
 * SimParamManager, where the home UI reads it each frame, and builds and configures the view.
 * Before normal input the window plays any pending presentations (the weekly result cut-in, the
 * rank change and the reward dialogs), tracked by cutIn_ flags that each presentation clears when
 * it ends. Input then waits for one button press, which the OnPress handlers record, and
 * cmdSceneChange turns that press into the next-window result.
 */
using System;
using System.Collections.Generic;
using DRAROTEC;

namespace Simulation
{
	public class SimPvpWindow : SimWindowBase
	{
		private SimPvpView view_;
		private SimWindowInputResult inputResult_;
		private SysCommandRequest cmdRequest_;
		private SimSeqHttpRequestPvPHome httpHomeRequest_;
		private SimJsonPvPHome jsonHome_ = null;

		private enum WindowAction
		{
			None,       // 遷移なし
			SceneMove,  // シーン変更
		}

		private enum ButtonPress
		{
			None,
			Help,           // ヘルプ
			Formation,      // 編成
			Breed,          // 育成
			ResultLog,      // 戦績ログ
			Ranking,        // ランキング
			RewardRank,     // 順位報酬
			Matching,        // マッチング
			Contest,		 // コンテストHOMEシーンへ
		};

		private enum CutInType
		{
			RankUp,			// 狩人順位
			CutIn,			// 狩人順位報酬
			Reward,			// 上記報酬
			Num,
		}

		private WindowAction action_;
		private ButtonPress buttonPress_;
		/// <summary>
		/// Rewards from the rank change and the weekly result, shown one dialog per entry by
		/// cmdReward; cleared at each cmdCreate phase 2.
		/// </summary>
		private List<SimJsonMultiRewardData> multiReward_ = new List<SimJsonMultiRewardData>();
		/// <summary>
		/// Pending-presentation flags indexed by CutInType; the Setup methods set them, and the
		/// matching command clears its own flag when it finishes.
		/// </summary>
		private bool[] cutIn_ = new bool[(int)CutInType.Num];
		private int RewardCount_;

		/// <summary>
		/// 初期化
		/// </summary>
		public override SimViewBase OnInitialize()
		{
			SetBGM("bgm_sim_contest");
			bgType = SimBGType.BgPvp;

			menuTitle = SysTextData.GetText("title_pvp_home");

			httpHomeRequest_ = new SimSeqHttpRequestPvPHome();

			view_ = new SimPvpView();

			return view_;
		}

		/// <summary>
		/// コマンド　作成
		/// </summary>
		public override void cmdCreate()
		{
			switch (phase)
			{
			case 0:
				if (httpHomeRequest_ != null)
				{
					if (!httpHomeRequest_.request.isDone)
					{
						return;
					}
					// On error the old request is discarded and a fresh one is started while phase
					// stays 0, so the following calls poll the new request.
					if (httpHomeRequest_.request.isError)
					{
						// エラー
						httpHomeRequest_.Destroy();
						httpHomeRequest_ = new SimSeqHttpRequestPvPHome();
						break;
					}

					// A banned account skips the PvP screen entirely and returns to the quest home
					// as a top-level change.
					if (SimHttpUtil.IsBan(httpHomeRequest_.jsonResult.res))
					{
						Done(new SimWindowInputResult()
						{
							changeType = SimWindowChangeType.Top,
							nextWindow = new SimHomeQuestWindow(null),
							select = SimMenuButtonSelect.Home,
						});
						return;
					}

					// 結果から取ってくる
					jsonHome_ = httpHomeRequest_.jsonResult;

					// パラメータマネージャーのphがここでしか取って来れないからしょうがなくここから
					SimParamManager.jsonPvPHome = jsonHome_;

					// 回復時間が直のでリセット
					SimRecoveryTimeManager.ResetPvP();
					httpHomeRequest_ = null;

					WaitSequence(new SimSeqUpdateBadgeData());
					phase++;
				}
				break;
			case 1:
				WaitCommand(view_, view_.cmdCreate);
				phase++;
				break;
			case 2:
				multiReward_.Clear();
				// Flags and rewards are rebuilt from scratch, so a second creation neither replays
				// nor duplicates presentations. SetupReward must run after the other two because
				// it only counts what they collected.
				cutIn_ = new bool[(int)CutInType.Num];
				SetupRankUp(jsonHome_);
				SetupCutIn(jsonHome_);
				SetupReward();

				// コンテスト開催中か
				if (jsonHome_.contestEventType == 1)
				{
					//	順位発表だった場合、通常開催
					view_.buttonContestMenu.Setup(0);
				}
				else
				{
					// For any event type other than 1 the button shows the server's contest status
					// directly; type 1 forces status 0.
					view_.buttonContestMenu.Setup(jsonHome_.contestStatus);
				}

				view_.pvpHome.Setup(jsonHome_.pvpData);
				Done();
				break;
			}
		}

		/// <summary>
		/// ランクアップ演出設定
		/// </summary>
		/// <param name="jsonData"></param>
		private void SetupRankUp(SimJsonPvPHome jsonData)
		{
			//順位に変動がなかった場合は演出は省く
			if (jsonData.rankPerformance == null)
			{
				return;
			}

			// An afterRank of 0 counts as no rank, so no rank-up presentation and no rewards are
			// queued.
			if (jsonData.rankPerformance.afterRank == 0)
			{
				return;
			}

			view_.rankUp.Setup(jsonData.rankPerformance);
			// Rank-change rewards are queued before any weekly rewards, which fixes the order in
			// which cmdReward shows them.
			foreach (SimJsonMultiRewardData data in jsonData.rankPerformance.reward)
			{
				multiReward_.Add(data);
			}

			cutIn_[(int)CutInType.RankUp] = true;
		}

		/// <summary>
		/// カットイン演出を設定
		/// </summary>
		/// <param name="jsonData"></param>
		private void SetupCutIn(SimJsonPvPHome jsonData)
		{
			//前週結果がnull時は演出なし
			if (jsonData.weekResult == null)
			{
				return;
			}

			//前週順位がなかったら演出なし
			if (jsonData.weekResult.hunteRank == 0)
			{
				return;
			}

			// Weekly rewards are queued as weekResult.reward, then allReward, then
			// rivalResult.reward.
			view_.cutIn02.Setup(jsonData.weekResult);
			foreach(SimJsonMultiRewardData data in jsonData.weekResult.reward)
			{
				multiReward_.Add(data);
			}

			foreach (SimJsonMultiRewardData data in jsonData.weekResult.allReward)
			{
				multiReward_.Add(data);
			}

			foreach (SimJsonMultiRewardData data in jsonData.weekResult.rivalResult.reward)
			{
				multiReward_.Add(data);
			}

			cutIn_[(int)CutInType.CutIn] = true;
		}

		/// <summary>
		/// 報酬受取設定
		/// </summary>
		private void SetupReward()
		{
			// Both setups set their own flag before adding entries, so Reward is only ever set
			// alongside RankUp or CutIn.
			if(multiReward_.Count == 0)
			{
				return;
			}

			cutIn_[(int)CutInType.Reward] = true;
		}

		/// <summary>
		/// 入力導出.
		/// </summary>
		public override void cmdInput()
		{
			switch (phase)
			{
			case 0:		// 待機状態
				phase = 0;
				inputResult_ = null;
				cmdRequest_ = null;
				int[] ui = { (int)CutInType.RankUp, (int)CutInType.CutIn, (int)CutInType.Reward };
				// Only RankUp and CutIn are checked; since Reward cannot be set without one of
				// them, these two are enough to detect any pending presentation.
				for (int up = 0; up < 2; ++up)
				{
					if (cutIn_[ui[up]])
					{
						goto case 200;
					}
				}

				// チュートリアル中かチェックする
				if (SimTutorialUtil.IsOptionTutorial(127))
				{
					// This option tutorial takes precedence over normal input and opens its dialog
					// over this window.
					inputResult_ = new SimWindowInputResult()
					{
						changeType = SimWindowChangeType.Open,
						nextWindow = new SimTutorialDialogWindow(127, null),
					};
					Done(inputResult_);
					return;
				}

				// Handlers are attached and button acceptance opened only after presentations and
				// the tutorial check, so presses during a cut-in are not recorded.
				addCallback_();
				SimUIManager.BeginAcceptButtonPress();
				phase++;
				break;
			case 1:		// ボタン入力確認
				if (cmdRequest_ != null)
				{
					goto case 100;
				}

				if (inputResult_ == null)
				{
					inputResult_ = SimUIManager.inputResult;
				}

				// With no recorded press and no UI manager result, the method returns at phase 1
				// and polls again on the next call.
				if (buttonPress_ == ButtonPress.None && inputResult_ == null)
				{
					return;
				}

				// Handlers are detached before acting, so a second press cannot overwrite
				// buttonPress_ while the scene change runs.
				removeCallback_();
				SimUIManager.EndAcceptButtonPress();

				// 戦闘突入
				if (inputResult_ != null)
				{
					Done(inputResult_);
					return;
				}

				if (action_ == WindowAction.SceneMove)
				{
					SelfCommand(cmdSceneChange, buttonPress_);
				}

				phase++;
				break;
			case 2:
				// A non-null result from cmdSceneChange is passed up; a null result loops back to
				// phase 0 to re-arm input.
				inputResult_ = (lastRequest == null) ? null : (lastRequest.result as SimWindowInputResult);
				if (inputResult_ != null)
				{
					Done(inputResult_);
					return;
				}
				goto case 0;
			case 100:		// クエスト選択中
				phase = 100;
				removeCallback_();
				SimUIManager.EndAcceptButtonPress();

				// Input stays closed while the pending request runs; phase 101 handles its result
				// the same way phase 2 does.
				WaitRequest(cmdRequest_);
				phase++;
				break;
			case 101:
				inputResult_ = cmdRequest_.result as SimWindowInputResult;
				if (inputResult_ != null)
				{
					Done(inputResult_);
					return;
				}
				goto case 0;
			case 200:		// 順位の演出
				// Each presentation command clears its own flag when it finishes; once all three
				// flags are false, this case jumps back to phase 0 to continue with normal input.
				phase = 200;
				if (cutIn_[(int)CutInType.CutIn])
				{
					SelfCommand(cmdCutIn);
				}
				if (cutIn_[(int)CutInType.RankUp])
				{
					SelfCommand(cmdRankUp);
				}
				// 報酬の取得
				if (cutIn_[(int)CutInType.Reward])
				{
					SelfCommand(cmdReward);
				}

				if(!cutIn_[(int)CutInType.RankUp] && !cutIn_[(int)CutInType.CutIn] && !cutIn_[(int)CutInType.Reward])
				{
					goto case 0;
				}

				break;
			}
		}

		/// <summary>
		/// コマンド　演奏
		/// </summary>
		public override void cmdShow()
		{
			switch (phase)
			{
			case 0:
				// Sets up the ticker and runs the base show transition with args[0]; the next
				// call, at phase 1, completes the command.
				SimUIManager.ticker.Setup(10129);
				// 遷移開始
				SelfCommand(base.cmdShow, args[0]);

				phase++;
				break;
			case 1:
				phase = 1;		// 待機状態
				Done();
				break;
			}
		}

		/// <summary>
		/// コマンド　シーン変更
		/// </summary>
		private void cmdSceneChange()
		{
			switch (phase)
			{
			case 0:		// 0: データのロード

				// Each press maps to one result. Most buttons push a window with Next, the
				// reward-rank button opens a dialog over this window, Contest replaces the window
				// with Top, and Help uses the web view window's own result. A press that matches
				// none of these leaves phase 0 without a result.
				if (buttonPress_ == ButtonPress.Matching)
				{
					Done(new SimWindowInputResult()
					{
						changeType = SimWindowChangeType.Next,
						nextWindow = new SimPvpMatchingWindow(jsonHome_.pvpData),
					});
				}
				else if (buttonPress_ == ButtonPress.Formation)
				{
					Done(new SimWindowInputResult()
					{
						changeType = SimWindowChangeType.Next,
						nextWindow = new SimPvpFormationWindow(-1),
					});
				}
				else if (buttonPress_ == ButtonPress.Breed)
				{
					Done(new SimWindowInputResult()
					{
						changeType = SimWindowChangeType.Next,
						nextWindow = new SimBreedTopWindow(SimParamManager.jsonPlayerData.userId, true, true, false, false, true),
					});
				}
				else if (buttonPress_ == ButtonPress.ResultLog)
				{
					Done(new SimWindowInputResult()
					{
						changeType = SimWindowChangeType.Next,
						nextWindow = new SimPvPResultLogWindow(),
					});
				}
				else if (buttonPress_ == ButtonPress.RewardRank)
				{
					Done(new SimWindowInputResult()
					{
						changeType = SimWindowChangeType.Open,
						nextWindow = new SimPvPRewardDialogWindow(jsonHome_.rankReward, jsonHome_.rivalReward, jsonHome_.allReward),
					});
				}
				else if (buttonPress_ == ButtonPress.Ranking)
				{
					Done(new SimWindowInputResult()
					{
						changeType = SimWindowChangeType.Next,
						nextWindow = new SimPvpRankingWindow(),
					});
				}
				else if(buttonPress_ == ButtonPress.Help)
				{
					Done(SimWebViewWindow.Create(53));
				}
				else if(buttonPress_ == ButtonPress.Contest)
				{
					Done(new SimWindowInputResult()
					{
						changeType = SimWindowChangeType.Top,
						nextWindow = new SimContestHomeWindow(),
					});
				}

				phase++;
				break;
			case 1:
				Done();
				break;
			}
		}

		/// <summary>
		/// ランクアップ演出
		/// </summary>
		private void cmdRankUp()
		{
			switch(phase)
			{
			case 0:
				// The panel was hidden at creation; here it is shown and its animation played
				// forward, with a different sound for promotion and demotion.
				view_.rankUp.gameObject.SetActive(true);
				view_.rankUp.rankAnimation.Play();
				// ランクが上がったか下がったかで再生分ける
				if (jsonHome_.rankPerformance.isPromote)
				{
					SysAudioPlayer.PlaySE("se_player_levelup");
				}
				else
				{
					SysAudioPlayer.PlaySE("se_competition_result");
				}

				phase++;
				break;
			case 1:
				if (view_.rankUp.rankAnimation.isPlaying)
				{
					return;
				}
				// Buttons are accepted only after the entry animation ends; once the panel reports
				// isEnd, it closes by playing the same animation in reverse.
				view_.rankUp.BeginAcceptButtonPress();
				phase++;
				break;
			case 2:
				if (!view_.rankUp.isEnd)
				{
					return;
				}
				view_.rankUp.EndAcceptButtonPress();
				view_.rankUp.rankAnimation.PlayReverse(string.Empty);
				phase++;
				break;
			case 3:
				if (view_.rankUp.rankAnimation.isPlaying)
				{
					return;
				}
				view_.rankUp.gameObject.SetActive(false);
				cutIn_[(int)CutInType.RankUp] = false;
				Done();
				break;
			}
		}

		/// <summary>
		/// カットイン演出
		/// </summary>
		private void cmdCutIn()
		{
			switch (phase)
			{
			case 0:
				view_.cutIn01.gameObject.SetActive(true);
				// The first cut-in plays without input; when its animation stops, it is swapped
				// for the second cut-in, which shows the normal result first.
				view_.cutIn01.cutInAnimation.Play();
				SysAudioPlayer.PlaySE("se_contest_fanfare01");
				phase++;
				break;
			case 1:
				if (view_.cutIn01.cutInAnimation.isPlaying)
				{
					return;
				}
				view_.cutIn01.gameObject.SetActive(false);
				view_.cutIn02.gameObject.SetActive(true);
				view_.cutIn02.goNormalResult.SetActive(true);
				view_.cutIn02.goRivalResult.SetActive(false);
				view_.cutIn02.BeginAcceptButtonPress();
				phase++;
				break;
			case 2:
				// A touch switches the second cut-in from the normal result to the rival result;
				// the command then waits for the cut-in to report isEnd.
				if (SimTouch.isTouchBegin)
				{
					view_.cutIn02.goNormalResult.SetActive(false);
					view_.cutIn02.goRivalResult.SetActive(true);
					phase++;
				}
				break;
			case 3:
				if(!view_.cutIn02.isEnd)
				{
					return;
				}
				view_.cutIn02.EndAcceptButtonPress();
				view_.cutIn02.gameObject.SetActive(false);
				cutIn_[(int)CutInType.CutIn] = false;
				Done();
				break;
			}
		}

		/// <summary>
		/// 報酬受取画面
		/// </summary>
		private void cmdReward()
		{
			switch (phase)
			{
			case 0:
				// One dialog is shown per queued reward. Example: with three entries, the dialogs
				// for indexes 0, 1 and 2 are waited on in turn, and when RewardCount_ reaches 3,
				// phase moves to 2. The list is not empty here, because the Reward flag is only
				// set for a non-empty list.
				RewardCount_ = 0;
				phase++;
				break;
			case 1:
				WaitSequence(new SimSeqItemMultiDialog(multiReward_[RewardCount_]));
				RewardCount_++;
				if(RewardCount_ == multiReward_.Count)
				{
					phase++;
				}
				break;
			case 2:
				cutIn_[(int)CutInType.Reward] = false;
				Done();
				break;
			}
		}

		/// <summary>
		/// コールバック　追加
		/// </summary>
		private void addCallback_()
		{
			// Press state is reset before subscribing, so a press from a previous round is not
			// acted on again. Each addCallback_ must be matched by removeCallback_ before the next
			// one, or the handlers would fire twice.
			buttonPress_ = ButtonPress.None;
			action_ = WindowAction.None;
		
			//マッチングボタン
			view_.pvpHome.buttonMatching.onPressOn += OnPressMatching;
			view_.pvpHome.buttonHelp.onPressOn += OnPressHelp;
			view_.pvpHome.buttonFormation.onPressOn += OnPressFormation;
			view_.pvpHome.buttonBreed.onPressOn += OnPressBreed;
			view_.pvpHome.buttonResultLog.onPressOn += OnPressResultLog;
			view_.pvpHome.buttonRanking.onPressOn += OnPressRanking;
			view_.pvpHome.buttonRewardRank.onPressOn += OnPressRewardRank;
			view_.buttonContest.onPressOn += OnPressContest;
		}

		/// <summary>
		/// コールバック　削除
		/// </summary>
		private void removeCallback_()
		{
			view_.pvpHome.buttonMatching.onPressOn -= OnPressMatching;
			view_.pvpHome.buttonHelp.onPressOn -= OnPressHelp;
			view_.pvpHome.buttonFormation.onPressOn -= OnPressFormation;
			view_.pvpHome.buttonBreed.onPressOn -= OnPressBreed;
			view_.pvpHome.buttonResultLog.onPressOn -= OnPressResultLog;
			view_.pvpHome.buttonRanking.onPressOn -= OnPressRanking;
			view_.pvpHome.buttonRewardRank.onPressOn -= OnPressRewardRank;
			view_.buttonContest.onPressOn -= OnPressContest;
		}

		/// <summary>
		/// 対戦フローのボタンが押されたとき
		/// </summary>
		private void OnPressMatching(int buttonNo)
		{
			// Every press handler ignores buttonNo and only records the action and the button
			// pressed; cmdInput phase 1 acts on it.
			action_ = WindowAction.SceneMove;
			buttonPress_ = ButtonPress.Matching;
		}

		/// <summary>
		/// ヘルプボタンが押されたとき
		/// </summary>
		private void OnPressHelp(int buttonNo)
		{
			action_ = WindowAction.SceneMove;
			buttonPress_ = ButtonPress.Help;
		}

		/// <summary>
		/// 編成ボタンが押されたとき
		/// </summary>
		private void OnPressFormation(int buttonNo)
		{
			action_ = WindowAction.SceneMove;
			buttonPress_ = ButtonPress.Formation;
		}

		/// <summary>
		/// 育成ボタンが押されたとき
		/// </summary>
		private void OnPressBreed(int buttonNo)
		{
			action_ = WindowAction.SceneMove;
			buttonPress_ = ButtonPress.Breed;
		}

		/// <summary>
		/// 戦績ログボタンが押されたとき
		/// </summary>
		private void OnPressResultLog(int buttonNo)
		{
			action_ = WindowAction.SceneMove;
			buttonPress_ = ButtonPress.ResultLog;
		}

		/// <summary>
		/// ランキングボタンが押されたとき
		/// </summary>
		private void OnPressRanking(int buttonNo)
		{
			action_ = WindowAction.SceneMove;
			buttonPress_ = ButtonPress.Ranking;
		}

		/// <summary>
		/// 順位報酬ボタンが押されたとき
		/// </summary>
		private void OnPressRewardRank(int buttonNo)
		{
			action_ = WindowAction.SceneMove;
			buttonPress_ = ButtonPress.RewardRank;
		}

		/// <summary>
		/// コンテストボタンが押されたとき
		/// </summary>
		private void OnPressContest(int buttonNo)
		{
			action_ = WindowAction.SceneMove;
			buttonPress_ = ButtonPress.Contest;
		}
	}
}
