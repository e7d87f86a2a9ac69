/*
 * Drives the ranking-top window. OnInitialize creates the lineup HTTP request and the view.
 * cmdCreate polls that request, replacing it on error, and hands the current events to the view's
 * creation command. cmdInput then hooks press handlers onto the view's button and cells and waits
 * until a handler or SimUIManager supplies a SimWindowInputResult, which it returns through Done.
 * Each handler turns a press into a result that opens a web view, moves to the ranking window for
 * one event, or follows the event's banner jump; currentEvents_ is shared between creation and the
 * handlers, which index it by button number.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
	public class SimGuildRankingTopWindow : SimWindowBase
	{
		SimGuildRankingTopView		view_ = null;
		SimWindowInputResult		inputResult_ = null;
		DRAROTEC.SysCommandRequest		cmdRequest_ = null;
		SimSeqHttpRequestRankingEventLineup		httpRequest_ = null;
		SimJsonRankingEventInfo[]	currentEvents_ = null;

		public override SimViewBase OnInitialize()
		{
			menuTitle = SysTextData.GetText( "title_guild_ranking_top" );
			httpRequest_ = new SimSeqHttpRequestRankingEventLineup();
			view_ = new SimGuildRankingTopView();
			return view_;
		}

		public override void cmdCreate()
		{
			switch ( phase ) {
			case 0:
				// Polled on each call; on error a new request object replaces the old one and
				// polling continues, so creation waits until the lineup has loaded.
				if ( httpRequest_.request.isDone ) {
					if ( httpRequest_.request.isError ) {
						httpRequest_ = new SimSeqHttpRequestRankingEventLineup();
					} else {
						currentEvents_ = httpRequest_.jsonResult.currentEvents;
						WaitCommand( view_, view_.cmdCreate, (object)currentEvents_ );
						phase++;
					}
				}
				break;

			// Reached only after the view's creation command, awaited through WaitCommand, has
			// finished.
			case 1:
				Done();
				break;
			}
		}

		public override void cmdInput()
		{
			switch ( phase ) {
			case 0:
			{
				phase = 0;
				inputResult_ = null;
				cmdRequest_ = null;
				addCallback_();
				SimUIManager.BeginAcceptButtonPress();
				phase++;
			}
				break;

			// A handler may already have set inputResult_; otherwise the manager's result is
			// taken, and a null result keeps polling on the next call.
			case 1:
				if ( cmdRequest_ != null ) {
					goto case 100;
				}
				if ( inputResult_ == null ) {
					inputResult_ = SimUIManager.inputResult;
					if ( inputResult_ == null ) {
						break;
					}
				}

				removeCallback_();
				SimUIManager.EndAcceptButtonPress();
				Done( inputResult_ );
				break;
					
				// UI禁止
			case 100:
				// Entered through goto when a parallel command is pending: handlers are detached
				// and button presses stop before the command is awaited.
				phase = 100;
				removeCallback_();
				SimUIManager.EndAcceptButtonPress();
				WaitRequest( cmdRequest_ );
				phase++;
				break;
			case 101:
				// 完了した
				inputResult_ = cmdRequest_.result as SimWindowInputResult;
				// If the finished command produced no window result, input restarts at case 0,
				// which resets state and re-attaches the handlers.
				if ( inputResult_ != null ) {
					Done( inputResult_ );
				} else {
					goto case 0;
				}
				break;
			}
		}

		public override void cmdShow()
		{
			SimUIManager.ticker.Setup( 10096 );
			SelfCommand( base.cmdShow, args[0] );
			Done();
		}

		/// <summary>
		/// Each cell's buttons get that cell's position as buttonNo, so the second cell's three
		/// buttons all get 1; this matches currentEvents_ because the view creates cells in event
		/// order.
		/// </summary>
		void addCallback_()
		{
			view_.buttonPast.onPressOn	+= onClickRankinPast_;
			int index = 0;
			foreach ( var cell in view_.cells ) {
				cell.buttonRule.buttonNo = index;
				cell.buttonRule.onPressOn += onClickRule_;
				cell.buttonRanking.buttonNo = index;
				cell.buttonRanking.onPressOn += onClickRanking_;
				cell.buttonBanner.buttonNo = index;
				cell.buttonBanner.onPressOn += onClickBanner_;
				++index;
			}
		}
		/// <summary>
		/// Must mirror addCallback_ so that handlers are not attached twice when case 0 runs again.
		/// </summary>
		void removeCallback_()
		{
			view_.buttonPast.onPressOn	-= onClickRankinPast_;
			foreach ( var cell in view_.cells ) {
				cell.buttonRule.onPressOn -= onClickRule_;
				cell.buttonRanking.onPressOn -= onClickRanking_;
				cell.buttonBanner.onPressOn -= onClickBanner_;
			}
		}

		void onClickRankinPast_( int buttonNo )
		{
			inputResult_ = new SimWindowInputResult() {
				changeType = SimWindowChangeType.Open,
				nextWindow = new SimWebViewWindow(
					SysTextData.GetText( "common_information" ),
					httpRequest_.jsonResult.pastEventUri,
					WebViewSize.Dialog
				),
			};
		}

		void onClickRule_( int buttonNo )
		{
			inputResult_ = new SimWindowInputResult() {
				changeType = SimWindowChangeType.Open,
				nextWindow = new SimWebViewWindow(
					SysTextData.GetText( "common_information" ),
					currentEvents_[buttonNo].ruleUri,
					WebViewSize.Dialog
				),
			};
		}

		void onClickRanking_( int buttonNo )
		{
			inputResult_ = new SimWindowInputResult() {
				changeType = SimWindowChangeType.Next,
				nextWindow = new SimGuildRankingWindow( currentEvents_[buttonNo] ),
			};
		}

		void onClickBanner_( int buttonNo )
		{
			// Both the jump kind and the URL come from the pressed event's banner; SimBannerUtil
			// decides the resulting window change.
			inputResult_ = SimBannerUtil.GetJumpResult( currentEvents_[buttonNo].banner.jump, currentEvents_[buttonNo].banner.url );
		}
	}
}
