/*
 * Lists players' GvG scores for one guild side in the friend-list view. cmdCreate polls the
 * ranking request, retrying on failure, then passes the player array to the view and shows an
 * empty message when no cells result. cmdInput attaches long-tap, guild-info and reload handlers.
 * A long tap opens the player's detail window, the guild button fetches that guild in a parallel
 * command, and reload re-fetches the list through cmdReload while input waits. Handlers map a
 * button number to a cell, and that cell's listIndex to playerDatas_.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
	public class SimGvGRankingListWindow : SimWindowBase
	{
		SimFriendListView		view_ = null;
		SimWindowInputResult	inputResult_ = null;
		DRAROTEC.SysCommandRequest	cmdRequest_ = null;
		SimSeqHttpRequestGvGRankingList		gvgRankingList_ = null;
		SimJsonGvGRankingList	jsonGvGRankingList_ = null;
		SimJsonPlayerData[]		playerDatas_ = null;
		SimJsonPlayerData		playerData_ = null;
		int						listIndex_ = 0;
		/// <summary>
		/// Passed as side on every ranking request; the constructor defaults it to 1.
		/// </summary>
		int						guildSide_ = 0;
		SimSeqHttpRequestGuildInfo	requestGuildInfo_ = null;

		public SimGvGRankingListWindow( int guildSide = 1 )
		{
			guildSide_ = guildSide;
		}

		public override SimViewBase OnInitialize()
		{
			menuTitle = SysTextData.GetText( "title_guild_personal_score" );
			gvgRankingList_ = new SimSeqHttpRequestGvGRankingList() { side = guildSide_ };
			view_ = new SimFriendListView();
			return view_;
		}

		public override void cmdCreate()
		{
			switch ( phase ) {
			case 0:
				if ( gvgRankingList_.request.isDone ) {
					// Failure is judged by isFail here; a new request with the same side replaces
					// the failed one.
					if ( gvgRankingList_.isFail ) {
						gvgRankingList_ = new SimSeqHttpRequestGvGRankingList() { side = guildSide_ };
					} else {
						jsonGvGRankingList_ = gvgRankingList_.jsonResult;
						playerDatas_ = jsonGvGRankingList_.player;
						if ( view != null ) {
							WaitCommand( view, view.cmdCreate, playerDatas_, SimUICellFriend.CellType.GvGRanking, false, true );
						}
						phase++;
					}
				}
				break;
			case 1:
				// Runs after the view's creation command has finished, so cellFriends is already
				// populated.
				if ( view_.cellFriends.Count == 0 ) {
					view_.addMessage( SimEmptyMessageType.black_list );
				}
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
				// Only reload stores its command in cmdRequest_; the guild lookup runs without it,
				// so its result arrives through inputResult_ while polling continues.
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
			SimUIManager.ticker.Setup( 10113 );
			SelfCommand( base.cmdShow, args[0] );
			Done();
		}

		/// <summary>
		/// Like cmdCreate but rebuilds only the cells through cmdCreateCell; cmdInput waits on this
		/// command and re-attaches handlers to the rebuilt cells when it restarts at case 0.
		/// </summary>
		void cmdReload()
		{
			switch ( phase ) {
			case 0:
				gvgRankingList_ = new SimSeqHttpRequestGvGRankingList() { side = guildSide_ };
				phase++;
				break;
			case 1:
				if ( !gvgRankingList_.request.isDone ) {
					break;
				}
				if ( gvgRankingList_.isFail ) {
					gvgRankingList_ = new SimSeqHttpRequestGvGRankingList() { side = guildSide_ };
				} else {
					jsonGvGRankingList_ = gvgRankingList_.jsonResult;
					playerDatas_ = jsonGvGRankingList_.player;
					WaitCommand( view_, view_.cmdCreateCell, playerDatas_, SimUICellFriend.CellType.GvGRanking, false );
					phase++;
				}
				break;
			case 2:
				if ( view_.cellFriends.Count == 0 ) {
					view_.addMessage( SimEmptyMessageType.black_list );
				}
				Done();
				break;
			}
		}

		void addCallback_()
		{
			// buttonNo is the cell's position in cellFriends, which may differ from its data
			// index; the handlers read listIndex to bridge the two.
			int index = 0;
			foreach( var cellFriend in view_.cellFriends ) {
				cellFriend.button.buttonNo = index;
				cellFriend.button.onLongTap += OnLongTapFriend;
				cellFriend.buttonGuildInfo.buttonNo = index;
				cellFriend.buttonGuildInfo.onClick += OnClickGuild;
				index++;
			}
			view_.buttonReload.onPressOn += OnPressReload;
		}

		void removeCallback_()
		{
			foreach( var cellFriend in view_.cellFriends ) {
				cellFriend.button.onLongTap -= OnLongTapFriend;
				cellFriend.buttonGuildInfo.onClick -= OnClickGuild;
			}
			view_.buttonReload.onPressOn -= OnPressReload;
		}

		void OnLongTapFriend( int buttonNo )
		{
			// Button 2 on a cell whose listIndex is 5 opens the detail for playerDatas_[5].
			int dataIndex = view_.cellFriends[buttonNo].listIndex;
			inputResult_ = new SimWindowInputResult() {
				changeType = SimWindowChangeType.Next,
				nextWindow = new SimHunterDetailWindow( playerDatas_[dataIndex], true ),
			};
		}

		void OnPressReload( int buttonNo )
		{
			cmdRequest_ = SelfCommandParallel( cmdReload );
		}

		void OnClickGuild( int buttonNo )
		{
			int dataIndex = view_.cellFriends[buttonNo].listIndex;
			int guildId = playerDatas_[dataIndex].guildId;
			// Started without storing the request, so cmdInput keeps polling; the command sets
			// inputResult_ if the lookup succeeds.
			SelfCommandParallel( cmdGuildButton, guildId );
		}

		void cmdGuildButton()
		{
			switch ( phase ) {
			case 0:
				int guildId = (int)args[0];
				requestGuildInfo_	= new SimSeqHttpRequestGuildInfo() { id = guildId };
				phase++;
				break;
			case 1:
				if ( !requestGuildInfo_.request.isDone ) {
					return;
				}
				// On failure no result is set, and input keeps waiting.
				if ( requestGuildInfo_.isSuccess ) {
					inputResult_ = new SimWindowInputResult() {
						changeType = SimWindowChangeType.Next,
						nextWindow = new SimGuildWindow( requestGuildInfo_.jsonResult, SimGuildWinodwType.Browse, true ),
					};
				}
				phase++;
				break;
			case 2:
				Done();
				break;
			}
		}
	}
}
