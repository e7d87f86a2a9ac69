/*
 * Lists blacklisted players and lets the user remove one, open a player's detail or browse that
 * player's guild. The blacklist HTTP sequence starts in OnInitialize; cmdCreate polls it, stores
 * the result in SimParamManager.jsonBlackList and builds the cells. cmdInput attaches handlers
 * keyed by cell position. A press opens a CreateYesNo dialog whose request drives phases 100 to
 * 105: wait for the answer, send the removal, drop the entry locally, rebuild the cells, show a
 * confirmation and reload the list before returning to phase 0.
 */
using UnityEngine;

using DRAROTEC;

namespace Simulation
{
	public class SimBlackListWindow : SimWindowBase
	{
		private SimFriendListView view_;
		private SimWindowInputResult inputResult_ = null;
		private SysCommandRequest cmdRequest_ = null;
		private SimSeqHttpRequestBlacklistInfo blackListInfo_;
		
		private SimJsonPlayerData[] playerDatas_;
		private SimJsonPlayerData playerData_;
		private int listIndex_;
		
		private SimSeqHttpRequestGuildInfo requestGuildInfo_;

		public SimBlackListWindow()
		{
		}
		
		public override SimViewBase OnInitialize()
		{
			menuTitle = SysTextData.GetText( "blacklist_top_list" );
			blackListInfo_ = new SimSeqHttpRequestBlacklistInfo();
			view_ = new SimFriendListView();
			return view_;
		}
		
		public override void cmdCreate()
		{
			switch( phase ) {
				case 0:
					// リクエストが終わっているか確認
					if( blackListInfo_.request.isDone == true ) {
						if( blackListInfo_.isFail == true ) {
							blackListInfo_ = new SimSeqHttpRequestBlacklistInfo();
						} else {
							SimParamManager.jsonBlackList = blackListInfo_.jsonResult;
							playerDatas_ = SimParamManager.jsonBlackList.black_list;
							if( view != null ) {
								WaitCommand( view, view.cmdCreate, playerDatas_, SimUICellFriend.CellType.FriendList );
							}							
							phase ++;
						}		
					}
					break;
				case 1:
					// An empty list gets a placeholder message instead of cells.
					if( view_.cellFriends.Count == 0 ) {
						view_.addMessage( SimEmptyMessageType.black_list ); 
					}
					Done( null );
					break;
			}
		}
		
		public override void cmdInput()
		{
			switch( phase ) {
				case 0:
					phase = 0;
					inputResult_ = null;
					cmdRequest_ = null;
					addCallback_();
					SimUIManager.BeginAcceptButtonPress();
					phase ++;
					break;
				case 1:
					if( cmdRequest_ == null ) {
						if( inputResult_ == null ) {
							inputResult_ = SimUIManager.inputResult;
							if( inputResult_ == null ) {
								break;
							}
						}
						
						removeCallback_();
						SimUIManager.EndAcceptButtonPress();
						Done( inputResult_ );
					} else {
						goto case 100;
					}
					break;
				case 100:
					phase = 100;
					removeCallback_();
					SimUIManager.EndAcceptButtonPress();
					WaitRequest( cmdRequest_ );
					phase ++;
					break;
				case 101:
					// The dialog request's result is read as an int: 2 moves on to the removal
					// request, and 1 goes back to accepting input.
					int result = ( int ) cmdRequest_.result;
					if( result == 2 ) {
						phase ++;
					} else if( result == 1 ) {
						goto case 0;
					}
					break;
				case 102:
					WaitSequence( new SimSeqHttpRequestBlacklistRemove{
						id = playerData_.userId
					});
					phase ++;
					break;
				case 103:
					// A failed request or a nonzero res sends the window back to phase 0 with the
					// list unchanged.
					if( SimHttpUtil.IsFail( lastRequest ) == true ) {
						phase = 0;
						break;
					} 
					if( ( ( SimJsonBlacklistRemove ) lastRequest.result ).res != 0 ) {
						phase = 0;
						break;
					}
					// The local array drops the entry at listIndex_, captured in OnPressFriend, so
					// the cells are rebuilt before phases 104 and 105 fetch the list again.
					playerDatas_ = playerDatas_.RemoveAt( listIndex_ );
					WaitCommand( view_, view_.cmdCreateCell, playerDatas_, SimUICellFriend.CellType.FriendList );
					WaitSequence( SimSeqMessageDialog.CreateConfirm( 
						SysTextData.GetText( "blacklist_removed" ),
						SysUIPanelId.Dialog
					));
					phase ++;
					break;
				case 104:
					blackListInfo_ = new SimSeqHttpRequestBlacklistInfo();
					phase ++;
					break;
				case 105:
					if( blackListInfo_.request.isDone == true ) {
						if( blackListInfo_.isFail == true ) {
							blackListInfo_ = new SimSeqHttpRequestBlacklistInfo();
						} else {
							SimParamManager.jsonBlackList = blackListInfo_.jsonResult;
							playerDatas_ = SimParamManager.jsonBlackList.black_list;
							goto case 0;
						}		
					}
					break;
			}
		}
		
		public override void cmdShow()
		{
			SimUIManager.ticker.Setup( TickerDef.OPTION_BLACKLIST_ALL );
			SelfCommand( base.cmdShow, args[ 0 ] );
			Done( null );
		}
		
		private void addCallback_()
		{
			int idx = 0;
			foreach( SimUICellFriend cell in view_.cellFriends ) {
				// buttonNo is the cell's position in cellFriends, which the handlers map back
				// through listIndex to a playerDatas_ entry; the third cell gets 2 and reads
				// cellFriends[2].listIndex.
				cell.button.buttonNo = idx;
				cell.button.onClick += OnPressFriend;
				cell.button.onLongTap += OnLongTapFriend;
				cell.buttonGuildInfo.buttonNo = idx;
				cell.buttonGuildInfo.onClick += OnClickGuild;
				idx ++;
			}
		}
		
		private void removeCallback_()
		{
			foreach( SimUICellFriend cell in view_.cellFriends ) {
				cell.button.onClick -= OnPressFriend;
				cell.button.onLongTap -= OnLongTapFriend;
				cell.buttonGuildInfo.onClick -= OnClickGuild;
			}
		}
		
		private void OnPressFriend( int buttonNo )
		{
			// Only records the target and a pending dialog request; phase 1 of cmdInput sees
			// cmdRequest_ set and jumps to phase 100 to wait on it.
			listIndex_ = view_.cellFriends[ buttonNo ].listIndex;
			playerData_ = playerDatas_[listIndex_];
			cmdRequest_ = SimSeqMessageDialog.CreateYesNo( 
				SysTextData.GetText( "blacklist_remove", playerData_.name ), 
				SysUIPanelId.Dialog
			).request;
		}
		
		private void OnLongTapFriend( int buttonNo )
		{
			int listIndex = view_.cellFriends[ buttonNo ].listIndex;
			inputResult_ = new SimWindowInputResult(){
				changeType = SimWindowChangeType.Next, 
				nextWindow = new SimHunterDetailWindow( playerDatas_[ listIndex ], true )
			};
			return;
		}
		
		private void OnClickGuild( int buttonNo )
		{
			int listIndex = view_.cellFriends[ buttonNo ].listIndex;
			int guildId = playerDatas_[listIndex].guildId;
			// The guild lookup runs in parallel with cmdInput, which keeps polling and picks up
			// inputResult_ once the guild window is set.
			SelfCommandParallel( cmdGuildButton, guildId );
		}
		
		private void cmdGuildButton()
		{
			switch( phase ) {
				case 0:
					int id = ( int ) args[ 0 ];
					requestGuildInfo_ = new SimSeqHttpRequestGuildInfo(){
						id = id
					};
					phase ++;
					break;
				case 1:
					// If the guild request fails, no result is set and the command just finishes,
					// leaving the list in place.
					if( requestGuildInfo_.request.isDone == false ) {
						break;
					} 
					if( requestGuildInfo_.isSuccess == true ) {
						inputResult_ = new SimWindowInputResult(){
							changeType = SimWindowChangeType.Next, 
							nextWindow = new SimGuildWindow( 
								requestGuildInfo_.jsonResult, 
								SimGuildWinodwType.Browse, 
								true
							)
						};
					}
					phase ++;
					break;
				case 2:
					Done( null );
					break;
			}
		}
	}
}
