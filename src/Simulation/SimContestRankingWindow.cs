/*
 * Drives the contest ranking window as a set of phased commands. Creation first waits for the view
 * to load its prefabs, then runs cmdSetup for the current round and the All range. cmdSetup
 * fetches the ranking over HTTP and hands the result to the view. The input loop subscribes to the
 * view's buttons. A reward press produces a web view result directly. Player and guild presses
 * start a parallel detail fetch that may open a next window. Tab and range presses re-run cmdSetup
 * in parallel with one of round or range replaced. round_, range_, inputResult_ and cmdRequest_
 * are shared between these commands and the button handlers.
 */
using DRAROTEC;

namespace Simulation
{
	/// <summary>
	/// コンテストランキングウィンドウ
	/// </summary>
	public class SimContestRankingWindow : SimWindowBase
	{
		/// <summary>
		/// 個人情報群取得用のコマンド
		/// </summary>
		SimSeqHttpRequestGetPlayerData requestPlayerData_;
        /// <summary>
        /// ギルド情報取得用のコマンド
        /// </summary>
        SimSeqHttpRequestGuildInfo requestGuildInfo_;
		/// <summary>
		/// ビュー
		/// </summary>
		private SimContestRankingView view_;
		/// <summary>
		/// ランキング用
		/// </summary>
		private SimSeqHttpRequestContestRanking ranking_;

		/// <summary>
		/// Result handed to Done to leave the window; button handlers and the detail commands write
		/// it, and cmdInput reads it.
		/// </summary>
		private SimWindowInputResult inputResult_;
		private SimPvpRankingRange range_ = SimPvpRankingRange.Rival;
		private SimPvpRankingRound round_;

		/// <summary>
		/// Set by a button handler when it starts a parallel command; cmdInput watches it to stop
		/// taking input and wait for that command.
		/// </summary>
		private DRAROTEC.SysCommandRequest cmdRequest_ = null;

		/// <summary>
		/// 初期化(ウィンドウにビューをセット)
		/// </summary>
		/// <returns>ビューインスタンス</returns>
		public override SimViewBase OnInitialize()
		{
			menuTitle = SysTextData.GetText("title_guild_ranking");
			view_ = new SimContestRankingView();
			bgType = SimBGType.BgPvp;
			return view_;
		}

		/// <summary>
		/// データ生成要求
		/// </summary>
		public override void cmdCreate()
		{
			switch (phase)
			{
				case 0:
				{
					WaitCommand((SysCommandExecuter)view_, view_.cmdCreate);
					++phase;
					break;
				}
				case 1:
				{
					// Initial view is the current round with the All range, whatever range_ held
					// before.
					round_ = SimPvpRankingRound.Now;
					range_ = SimPvpRankingRange.All;
					SelfCommand(cmdSetup, round_, range_);
					++phase;
					break;
				}
				case 2:
				{
					// lastRequest is the cmdSetup just run; it carries a result only when setup
					// redirects away, such as the ban case below.
					inputResult_ = lastRequest.result as SimWindowInputResult;
					if (inputResult_ != null)
					{
						Done(inputResult_);
						break;
					}
					Done();
					break;
				}
			}
		}

		/// <summary>
		/// 中身のセット
		/// </summary>
		public void cmdSetup()
		{
			switch (phase)
			{
				case 0:
				{
					round_ = (SimPvpRankingRound)((int)args[0]);
					range_ = (SimPvpRankingRange)((int)args[1]);

					ranking_ = new SimSeqHttpRequestContestRanking() { round = (int)round_, range = (int)range_};
					++phase;
					break;
				}
				case 1:
				{
					// Polled on each call; break leaves phase at 1 so the check repeats.
					if (ranking_.request.isDone == false)
					{
						break;
					}
					if (ranking_.isFail)
					{
						// A failed request is replaced by a fresh one with the same round and
						// range while phase stays at 1, so failures are retried with no limit.
						ranking_ = new SimSeqHttpRequestContestRanking() { round = (int)round_, range = (int)range_};
					}
					else
					{
						if(SimHttpUtil.IsBan(ranking_.jsonResult.res) == true)
						{
							// A ban response skips the view update and returns the window to the
							// home quest window.
							Done (new SimWindowInputResult()
								{
									changeType = SimWindowChangeType.Top,
									nextWindow = new SimHomeQuestWindow(null),
									select = SimMenuButtonSelect.Home
								});
							return;
						}

						// Passes the JSON, round and range in the order the view's cmdSetup reads
						// args[0] to args[2].
						WaitCommand((SysCommandExecuter)view_, view_.cmdSetup, ranking_.jsonResult, round_, range_);
						++phase;
					}
					break;
				}
				case 2:
				{
					Done();
					break;
				}
			}
		}

		/// <summary>
		/// ビューの表示
		/// </summary>
		public override void cmdShow()
		{
			SelfCommand(base.cmdShow, this.args);

			SimUIManager.ticker.Setup (10136);

			Done();
		}

		/// <summary>
		/// ユーザー入力の受付の開始
		/// </summary>
		public override void cmdInput()
		{
			switch (phase)
			{
				case 0:
					// Also reached when phase 101 resets to 0 and calls cmdInput again. Callbacks
					// are then re-added to the view's current cells, which may have been rebuilt
					// by a tab or range change.
					phase = 0;
					inputResult_ = null;
					cmdRequest_ = null;

					view_.scrollView.enabled = true;
					addCallback_();

					SimUIManager.BeginAcceptButtonPress();
					++phase;
					break;
				case 1:
					// Without a pending parallel command, input ends once a result is set either
					// by OnPressReward or by the UI manager.
					if (cmdRequest_ == null)
					{

						if (inputResult_ == null)
						{
							inputResult_ = SimUIManager.inputResult;
							if (inputResult_ == null)
							{
								break;
							}
						}
						removeCallback_();
						SimUIManager.EndAcceptButtonPress();
						Done(inputResult_);
						break;
					}
					// Phase is set to 100 and then incremented, so the next call lands in 101 and
					// reads the parallel command's result.
					phase = 100;
					removeCallback_();
					SimUIManager.EndAcceptButtonPress();
					WaitRequest(cmdRequest_);
					++phase;
					break;
				case 100:
					phase = 100;
					removeCallback_();
					SimUIManager.EndAcceptButtonPress();
					WaitRequest(cmdRequest_);
					++phase;
					break;
				case 101:
					inputResult_ = cmdRequest_.result as SimWindowInputResult;
					if (inputResult_ != null)
					{
						Done(inputResult_);
						break;
					}
					// No result means the command only refreshed the view or its fetch failed, so
					// input restarts from phase 0.
					phase = 0;
					cmdInput();
					break;
			}
		}

		/// <summary>
		/// Must stay symmetric with removeCallback_; both walk the view's current cell list plus
		/// its first entry, both tab buttons and every range button.
		/// </summary>
		private void addCallback_()
		{
			view_.buttonReward.onPressOn += OnPressReward;
			//スクロールビューのイベント登録
			foreach (var cell in view_.cells)
			{
				cell.button.onClick += OnPressPlayer;
				cell.buttonGuild.onClick += OnPressGuild;
			}
			view_.first.button.onClick += OnPressPlayer;
			view_.first.buttonGuild.onClick += OnPressGuild;

			view_.tab.buttonNow.onPressOn += OnPressTab;
			view_.tab.buttonLast.onPressOn += OnPressTab;
			foreach (var button in view_.ranking.buttonRange)
			{
				button.onClick	+= OnPressButton;
			}
		}

		private void removeCallback_()
		{
			view_.buttonReward.onPressOn -= OnPressReward;
			//スクロールビューのイベント解除
			foreach (var cell in view_.cells)
			{
				cell.button.onClick -= OnPressPlayer;
				cell.buttonGuild.onClick -= OnPressGuild;
			}
			view_.first.button.onClick -= OnPressPlayer;
			view_.first.buttonGuild.onClick -= OnPressGuild;

			view_.tab.buttonNow.onPressOn -= OnPressTab;
			view_.tab.buttonLast.onPressOn -= OnPressTab;
			
			foreach (var button in view_.ranking.buttonRange)
			{
				button.onClick -= OnPressButton;
			}
		}

		/// <summary>
		/// The URL is the one from the latest ranking response; the view only displays this button
		/// when that URL is non-empty.
		/// </summary>
		void OnPressReward(int buttonNo)
		{
			inputResult_ = new SimWindowInputResult()
			{
				changeType = SimWindowChangeType.Open,
				nextWindow = new SimWebViewWindow(SysTextData.GetText("common_information"), ranking_.jsonResult.url, WebViewSize.Dialog),
			};
		}

		/// <summary>
		/// ランキングのボタンを押下した時の挙動
		/// </summary>
		/// <param name="buttonNo">ボタンナンバー</param>
		private void OnPressPlayer(int buttonNo)
		{
			// The button number is passed on as the user id that cmdPlayerDetail reads from
			// args[0].
			cmdRequest_ = SelfCommandParallel(cmdPlayerDetail, buttonNo);
		}

		private void cmdPlayerDetail()
		{
			switch (phase)
			{
				case 0:
				{
					int userId = (int)args[0];
					requestPlayerData_ = new SimSeqHttpRequestGetPlayerData()
					{
						userId = userId,
					};
					++phase;
				}
				break;
				case 1:
				{
					if (requestPlayerData_.request.isDone == false)
					{
						return;
					}
					// On a failed fetch inputResult_ is left as cmdInput reset it, normally null,
					// so input resumes without changing window.
					if (requestPlayerData_.isSuccess)
					{
						//詳細画面に遷移する処理
						inputResult_ = new SimWindowInputResult()
						{
							changeType = SimWindowChangeType.Next,
							nextWindow = new SimHunterDetailWindow(requestPlayerData_.jsonResult.player, true),
						};
					}
					++phase;
					break;
				}
				case 2:
				{
					Done(inputResult_);
					break;
				}
			}
		}

		/// <summary>
		/// ギルド情報のボタンを押下した時の挙動
		/// </summary>
		/// <param name="buttonNo">ボタンナンバー</param>
		private void OnPressGuild(int buttonNo)
		{
			cmdRequest_ = SelfCommandParallel(cmdGuildButton, buttonNo);
		}

        private void cmdGuildButton()
        {
            switch (phase)
            {
                case 0:
                    {
                        int id = (int)args[0];

                        requestGuildInfo_ = new SimSeqHttpRequestGuildInfo()
                        {
                            id = id,
                        };
                        ++phase;
                    }
                    break;
                case 1:
                    {
                        if (requestGuildInfo_.request.isDone == false)
                        {
                            return;
                        }
                        if (requestGuildInfo_.isSuccess)
                        {
                            //ギルド情報に遷移する処理
                            SimGuildWinodwType type = (SimParamManager.jsonPlayerData.guildStatus == 2 ? SimGuildWinodwType.Browse : SimGuildWinodwType.Request);
                            inputResult_ = new SimWindowInputResult()
                            {
                                changeType = SimWindowChangeType.Next,
                                nextWindow = new SimGuildWindow(requestGuildInfo_.jsonResult, type, true)
                            };
                        }
                        Done(inputResult_);
                        break;
                    }
            }
        }

		private void OnPressTab(int buttonNo)
		{
			// The button number becomes the round while the current range is kept.
			cmdRequest_ = SelfCommandParallel(cmdSetup, buttonNo, range_);
		}

		private void OnPressButton(int buttonNo)
		{
			// The button number becomes the range while the current round is kept.
			cmdRequest_ = SelfCommandParallel(cmdSetup, round_, buttonNo);
		}
	}
}
