/*
 * Shows one page of a ranking event's list and lets the player page through it. page_ starts at 1
 * and is read by createRequest_, so the page handlers change it before starting cmdReload, which
 * fetches that page and re-runs the view's Setup. The reload runs as a parallel command stored in
 * cmdRequest_. cmdInput notices it, detaches handlers and waits, then goes back to case 0 to
 * re-attach them unless the finished command's result is a SimWindowInputResult. A failed request
 * is replaced with a new one for the same page until one succeeds.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
	public class SimGuildRankingWindow : SimWindowBase
	{
		SimGuildRankingView		view_ = null;
		SimWindowInputResult	inputResult_ = null;
		DRAROTEC.SysCommandRequest	cmdRequest_ = null;
		SimSeqHttpRequestRankingList	httpRequest_ = null;
		SimJsonRankingEventInfo	eventInfo_ = null;
		SimJsonRankingList		rankingList_ = null;
		/// <summary>
		/// One-based page number sent with each request; the handlers keep it within 1 to
		/// rankingList_.maxPage.
		/// </summary>
		int						page_ = 1;

		public SimGuildRankingWindow( SimJsonRankingEventInfo eventInfo )
		{
			eventInfo_ = eventInfo;
		}

		public override SimViewBase OnInitialize()
		{
			menuTitle = SysTextData.GetText( "title_guild_ranking" );
			httpRequest_ = createRequest_();
			view_ = new SimGuildRankingView();
			return view_;
		}

		public override void cmdCreate()
		{
			switch ( phase ) {
			case 0:
				if ( httpRequest_.request.isDone ) {
					if ( httpRequest_.request.isError ) {
						httpRequest_ = createRequest_();
					} else {
						rankingList_ = httpRequest_.jsonResult;
						WaitCommand( view_, view_.cmdCreate, eventInfo_, rankingList_ );
						phase++;
					}
				}
				break;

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
				phase = 100;
				removeCallback_();
				SimUIManager.EndAcceptButtonPress();
				WaitRequest( cmdRequest_ );
				phase++;
				break;
			case 101:
				// 完了した
				inputResult_ = cmdRequest_.result as SimWindowInputResult;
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
		/// Phase 0 creates the request for the current page_; phase 1 polls it and replaces it with
		/// a new request on error.
		/// </summary>
		void cmdReload()
		{
			switch ( phase ) {
			case 0:
				httpRequest_ = createRequest_();
				phase++;
				break;
			case 1:
				if ( !httpRequest_.request.isDone ) {
					break;
				}
				if ( httpRequest_.request.isError ) {
					httpRequest_ = createRequest_();
				} else {
					rankingList_ = httpRequest_.jsonResult;
					// Setup rebuilds the list cells from the new page, replacing the old ones.
					view_.ranking.Setup( eventInfo_, rankingList_ );
					phase++;
				}
				break;
			case 2:
				Done();
				break;
			}
		}

		void addCallback_()
		{
			view_.ranking.buttonTop.onPressOn += onPressTop_;
			view_.ranking.buttonPrev.onPressOn += onPressPrev_;
			view_.ranking.buttonNext.onPressOn += onPressNext_;
			view_.ranking.buttonBottom.onPressOn += onPressBottom_;
		}
		void removeCallback_()
		{
			view_.ranking.buttonTop.onPressOn -= onPressTop_;
			view_.ranking.buttonPrev.onPressOn -= onPressPrev_;
			view_.ranking.buttonNext.onPressOn -= onPressNext_;
			view_.ranking.buttonBottom.onPressOn -= onPressBottom_;
		}

		/// <summary>
		/// Reads page_ at call time, so callers must set the page first.
		/// </summary>
		SimSeqHttpRequestRankingList createRequest_()
		{
			return new SimSeqHttpRequestRankingList() {
				rankingEventId = eventInfo_.rankingId,
				page = page_,
			};
		}

		/// <summary>
		/// Top and Prev do nothing on page 1, so no reload starts there.
		/// </summary>
		void onPressTop_( int buttonNo )
		{
			if ( page_ > 1 ) {
				page_ = 1;
				cmdRequest_ = SelfCommandParallel( cmdReload );
			}
		}
		void onPressPrev_( int buttonNo )
		{
			if ( page_ > 1 ) {
				--page_;
				cmdRequest_ = SelfCommandParallel( cmdReload );
			}
		}
		/// <summary>
		/// Bounded by maxPage of the last loaded list: with maxPage 5, Next from page 3 loads page
		/// 4 and Bottom loads page 5, and both are ignored on page 5.
		/// </summary>
		void onPressNext_( int buttonNo )
		{
			if ( page_ < rankingList_.maxPage ) {
				++page_;
				cmdRequest_ = SelfCommandParallel( cmdReload );
			}
		}
		void onPressBottom_( int buttonNo )
		{
			if ( page_ < rankingList_.maxPage ) {
				page_ = rankingList_.maxPage;
				cmdRequest_ = SelfCommandParallel( cmdReload );
			}
		}
	}
}
