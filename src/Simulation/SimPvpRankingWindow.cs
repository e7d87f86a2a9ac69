/*
 * Runs the PvP ranking screen. It creates a SimPvpRankingView, fetches a ranking for a round and
 * range and passes the result to the view, then waits for input. Tab and range buttons rerun
 * cmdSetup in parallel with new values. Player and guild buttons fetch details in parallel and
 * move to a detail window on success. While any of these parallel commands runs, cmdInput removes
 * the handlers and waits, then either leaves with the command's result or registers the handlers
 * again on the rebuilt view. A ban flagged in the ranking response sends the player to the home
 * quest window.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
	public class SimPvpRankingWindow : SimWindowBase
	{
		// 通信
		private SimSeqHttpRequestGetPlayerData requestPlayerData_;		// プレイヤー情報
		private SimSeqHttpRequestGuildInfo requestGuildInfo_;			// ギルド情報

		private SimPvpRankingView view_;			// 表示物
		private SimSeqHttpRequestPvPRanking ranking_;
		private SimWindowInputResult inputResult_;

		private SimPvpRankingRound round_;
		/// <summary>
		/// Rival is the range shown first. round_ starts at the enum's default value.
		/// </summary>
		private SimPvpRankingRange range_ = SimPvpRankingRange.Rival;
		private SysCommandRequest cmdRequest_;

		// コンストラクタ
		public SimPvpRankingWindow()
			: base()
		{
		}

		public override SimViewBase OnInitialize()
		{
			menuTitle = SysTextData.GetText("title_guild_ranking");
			bgType = SimBGType.BgPvp;
			view_ = new SimPvpRankingView();
			return view_;
		}

		public override void cmdCreate()
		{
			switch (phase) {
			case 0:
				WaitCommand(view_, view_.cmdCreate);
				++phase;
				break;
			case 1:
				// The initial setup uses round_ and range_ as stored, and phase 2 reads its
				// result.
				SelfCommand(cmdSetup,round_,range_);
				++phase;
				break;
			case 2:
				// cmdSetup finishes with a result only on a ban, so a non-null result here means
				// leaving for home instead of continuing.
				inputResult_ = lastRequest.result as SimWindowInputResult;
				if(inputResult_ != null)
				{
					Done(inputResult_);	// ウィンドウを抜けて、遷移する
					break;
				}
				//次へ
				Done();
				break;
			}

		}

		// セットアップ
		public void cmdSetup()
		{
			switch ( phase ) {
			case 0:
				round_ = (SimPvpRankingRound)args[0];
				range_ = (SimPvpRankingRange)args[1];
				// round_ and range_ are stored first, so both a retry after failure and the next
				// tab or range press reuse them.
				ranking_ = new SimSeqHttpRequestPvPRanking { round = (int)round_,range = (int)range_ };
				++phase;
				break;
			case 1:
				if( !ranking_.request.isDone ) {
					break;
				}
				if ( ranking_.isFail )
				{	// エラーのとき
					// Failures are retried with the same parameters and without limit, while phase
					// stays 1.
					ranking_ = new SimSeqHttpRequestPvPRanking { round = (int)round_,range = (int)range_ };
				} else {

					if ( SimHttpUtil.IsBan( ranking_.jsonResult.res ) ) {	// BANチェック
						Done(new SimWindowInputResult{	// ウィンドウを抜けて、遷移する
							changeType = SimWindowChangeType.Top,
							nextWindow = new SimHomeQuestWindow(null),
							select = SimMenuButtonSelect.Home });
						// The return skips the view update. The ban result is what cmdCreate phase
						// 2 or cmdInput case 101 picks up.
						return;
					}

					WaitCommand( view_, view_.cmdSetup, ranking_.jsonResult,round_,range_ );
					++phase;
				}
				break;
			case 2:
				Done();
				break;
			}
		}

		// フレームウィンドウ表示
		public override void cmdShow()
		{
			SelfCommand(base.cmdShow, args);
			SimUIManager.ticker.Setup(10131);
			Done();
		}
		
		// 入力コマンド
		public override void cmdInput()
		{
			switch ( phase ) {	
			case 0:
				phase = 0;
				inputResult_ = null;
				cmdRequest_ = null;

				view_.scrollView.enabled = true; 
				addCallback_();		// コールバック登録
				SimUIManager.BeginAcceptButtonPress();
				++phase;
				break;

			case 1:
				if ( cmdRequest_ != null ) {
					// The phase becomes 101 after the increment below, and case 101 runs once
					// WaitRequest returns.
					phase = 100;
					removeCallback_();	// コールバック除去
					SimUIManager.EndAcceptButtonPress();

					WaitRequest(cmdRequest_);
					++phase;
					break;
				}

				if ( inputResult_ == null ) {
					inputResult_ = SimUIManager.inputResult;
					if ( inputResult_ == null ) {
						break;
					}
				}
				
				removeCallback_();	// コールバック除去
				SimUIManager.EndAcceptButtonPress();
				
				Done( inputResult_ );		// ウィンドウを抜けて、遷移する

				break;

			case 101:
				// A parallel command that produced a window result, such as player or guild
				// details or a ban from cmdSetup, ends the screen with that result. Otherwise
				// input restarts at case 0, which registers handlers on the cells cmdSetup may
				// have rebuilt.
				inputResult_ = cmdRequest_.result as SimWindowInputResult;
				if( inputResult_ != null ) {
					Done( inputResult_ );	// ウィンドウを抜けて、遷移する
					break;
				}
				goto case 0;

			}

		}

		private void addCallback_()
		{
			view_.buttonReward.onPressOn += OnPressReward;
			// Handlers attach only to the cells that exist now, which is why cmdInput runs this
			// again after each setup.
			foreach (SimUIPvpRankingCell cell in view_.cells) {
				cell.button.onClick += OnPressPlayer;
				cell.buttonGuild.onClick += OnPressGuild;
			}
			view_.first.button.onClick += OnPressPlayer;
			view_.first.buttonGuild.onClick += OnPressGuild;
			view_.tab.buttonNow.onPressOn += OnPressTab;
			view_.tab.buttonLast.onPressOn += OnPressTab;
			foreach(SimUIButton button in view_.ranking.buttonRange) {
				button.onClick += OnPressButton;
			}

		}
		
		private void removeCallback_()
		{
			view_.buttonReward.onPressOn -= OnPressReward;
			foreach (SimUIPvpRankingCell cell in view_.cells) {
				cell.button.onClick -= OnPressPlayer;
				cell.buttonGuild.onClick -= OnPressGuild;
			}
			view_.first.button.onClick -= OnPressPlayer;
			view_.first.buttonGuild.onClick -= OnPressGuild;
			view_.tab.buttonNow.onPressOn -= OnPressTab;
			view_.tab.buttonLast.onPressOn -= OnPressTab;
			foreach(SimUIButton button in view_.ranking.buttonRange) {
				button.onClick -= OnPressButton;
			}
		}

		private void OnPressReward(int buttonNo)
		{
			// The URL comes from the last successful ranking request. The view shows this button
			// only when that URL is non-empty.
			inputResult_ = new SimWindowInputResult { changeType = SimWindowChangeType.Open,nextWindow = new SimWebViewWindow(SysTextData.GetText("common_information"),ranking_.jsonResult.url,WebViewSize.Dialog) };
		}

		private void OnPressPlayer(int buttonNo)
		{
			// buttonNo is passed on, and cmdPlayerDetail reads it as the user id.
			cmdRequest_ = SelfCommandParallel(cmdPlayerDetail,buttonNo);
		}

		private void cmdPlayerDetail()
		{
			switch ( phase ) {
			case 0:
				int userId = (int)args[0];
				requestPlayerData_ = new SimSeqHttpRequestGetPlayerData { userId = userId };
				++phase;
				break;
			case 1:
				if( !requestPlayerData_.request.isDone ) {
					break;
				}
				// On failure inputResult_ keeps its value, which is null after cmdInput's reset.
				// The command then ends without a window result and input resumes.
				if(requestPlayerData_.isSuccess)
				{
					inputResult_ = new SimWindowInputResult { changeType = SimWindowChangeType.Next,nextWindow = new SimHunterDetailWindow(requestPlayerData_.jsonResult.player,true) };
				}
				// The result is returned one phase later, in case 2.
				++phase;
				break;
			case 2:
				Done(inputResult_);
				break;
			}
		}

		// ギルドボタン
		private void OnPressGuild(int buttonNo)
		{
			cmdRequest_ = SelfCommandParallel(cmdGuildButton,buttonNo);
		}

		// ギルドボタン処理
		private void cmdGuildButton()
		{
			switch(phase)
			{
			case 0:
				int id = (int)args[0];
				requestGuildInfo_ = new SimSeqHttpRequestGuildInfo { id = id };		// 通信
				++phase;
				break;
			case 1:
				if( !requestGuildInfo_.request.isDone ) {
					break;
				}
				if(requestGuildInfo_.isSuccess)
				{
					// Window type 3 is used when guildStatus is 2; otherwise type 1 is used.
					SimGuildWinodwType type = (SimGuildWinodwType)((SimParamManager.jsonPlayerData.guildStatus == 2)?3:1);
					inputResult_ = new SimWindowInputResult { changeType = SimWindowChangeType.Next,nextWindow = new SimGuildWindow(requestGuildInfo_.jsonResult,type,true) };
				}
				Done(inputResult_);
				break;
			}

		}

		private void OnPressTab(int buttonNo)
		{
			// The tab's button number is used as the round, and the current range is kept.
			cmdRequest_ = SelfCommandParallel(cmdSetup,buttonNo,range_);
		}

		private void OnPressButton(int buttonNo)
		{
			// Each range button's number is its index, set by SimUIPvpRanking.Setup. That number
			// is used as the new range, and the round is kept.
			cmdRequest_ = SelfCommandParallel(cmdSetup,round_,buttonNo);
		}
	}
}
