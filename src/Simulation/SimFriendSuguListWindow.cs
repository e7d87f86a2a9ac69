/*
 * Shows the nearby players found by the quick-friend search and lets the user act on each one.
 * cmdInput registers per-cell callbacks and polls every tick. A tap runs cmdDialog as a self
 * command: it asks for confirmation, sends a friend offer over HTTP, runs SimSeqUpdateHome and
 * refreshes the friend count. A long tap opens that player's hunter detail window. The guild
 * button runs cmdGuildButton in parallel, which fetches guild info and opens the guild window.
 * Handlers only set inputResult_ or cmdRequest_, and cmdInput phase 1 picks these up on its next
 * tick.
 */
namespace Simulation
{
	public class SimFriendSuguListWindow : SimWindowBase 
	{
		/// <summary>
		/// Index into playerDatas_ and the matching record that cmdDialog is working on; both are
		/// set in its phase 0 and read in later phases for the name and userId.
		/// </summary>
		private int				listIndex_;
		private SimJsonPlayerData	playerData_;

		private SimFriendListView				view_			= null;
		private SimWindowInputResult			inputResult_	= null;
		private DRAROTEC.SysCommandRequest			cmdRequest_		= null;
		/// <summary>
		/// Player records passed in by the caller; cells reach them through each cell's listIndex,
		/// not through the cell's position.
		/// </summary>
		private SimJsonPlayerData[]				playerDatas_	= null;
		private SimSeqHttpRequestGuildInfo		requestGuildInfo_ = null;

		public SimFriendSuguListWindow( SimJsonPlayerData[] playerDatas )
		{ 
			playerDatas_ = playerDatas; 
		}

		public override SimViewBase OnInitialize()
		{
			menuTitle = DRAROTEC.SysTextData.GetText( "title_friend_sugu_list" );
			view_	  = new SimFriendListView();
			return view_;
		}


		public override void cmdCreate()
		{
			switch( phase )
			{
			// Cells are built from playerDatas_ as request-type cells.
			case 0: if( view != null )		{ WaitCommand( view, view.cmdCreate, playerDatas_, SimUICellFriend.CellType.Request, true ); } phase++; break;
			case 1: WaitSequence( new SimSeqUpdateHome() ); phase++; break;
			case 2:
				// This runs only after the view has created its cells, so every cell can be
				// switched to the request button.
				for( int i = 0; i < view_.cellFriends.Count; ++i )
				{
					view_.cellFriends[i].FriendButton( SimFriendOfferedButton.Request );
				}
				goMenuTitle					  = view_.friendTitle.gameObject;
				view_.friendTitle.menuTitle   = DRAROTEC.SysTextData.GetText( "title_friend_sugu_list" );
				view_.friendTitle.FriendNum( SimParamManager.jsonHome.userParam.friendNum, SimParamManager.jsonHome.userParam.friendMax );
				Done(); 
				break; 

			default:; break;
			}
		}
		public override void cmdInput()
		{
			switch( phase )
			{
			// Phase 102 jumps back here after each finished self command, so results and callbacks
			// are reset and registered again every time.
			case 0:
				phase			= 0;
				inputResult_	= null;
				cmdRequest_		= null;
				addCallback_();
				SimUIManager.BeginAcceptButtonPress();
				phase ++;
				break;

			// A pending tap command takes priority over any window result. Otherwise a result set
			// by a handler is used before SimUIManager.inputResult is read, and with neither the
			// phase stays 1 and is polled again.
			case 1: if( cmdRequest_ != null )	{ goto case 100; }
				if( inputResult_ == null )		{ inputResult_ = SimUIManager.inputResult; if( inputResult_ == null ){ break; } }
				removeCallback_();
				SimUIManager.EndAcceptButtonPress();
				Done( inputResult_ );
				break;

			case 100:
				phase = 100;
				// Callbacks are removed first so no further tap can overwrite cmdRequest_ while
				// cmdDialog runs.
				removeCallback_();
				SimUIManager.EndAcceptButtonPress();
				WaitRequest( cmdRequest_ ); 
				phase++;
				break;
			case 101:
				// cmdDialog ends with SimWindowInputResult.Back after a sent offer, which finishes
				// input here. When it ends with no result (dialog declined or request failed),
				// home data is reloaded and input is armed again.
				inputResult_ = cmdRequest_.result as SimWindowInputResult;
				if( inputResult_ != null ){ Done( inputResult_ ); return; }
				WaitSequence( new SimSeqUpdateHome() ); 
				phase ++;
				break;
			case 102:
				view_.friendTitle.FriendNum( SimParamManager.jsonHome.userParam.friendNum, SimParamManager.jsonHome.userParam.friendMax );
				goto case 0;

			default:
				break;
			}
		}

		private void cmdDialog()
		{
			switch( phase )
			{
			case 0:
				phase			= 0;
				// args[0] is the list index passed by OnPressFriend.
				listIndex_		= (int)args[0];
				playerData_		= playerDatas_[listIndex_];
				WaitSequence( SimSeqMessageDialog.CreateYesNo( DRAROTEC.SysTextData.GetText( "friend_request_real", playerData_.name ), DRAROTEC.SysUIPanelId.Dialog ) );
				phase++;
				break;
			case 1:
				// Result 2 goes on to send the offer and 1 ends without a result; any other value
				// keeps phase 1, so the dialog result is checked again next tick.
				switch( (int)lastRequest.result )
				{
				case 1:
					Done();
					return;
				case 2: phase = 100; break;
				default: break;
				}
				break;
			case 100:
				phase = 100;
				WaitSequence( new SimSeqHttpRequestNearFriendRequestOffer(){ fid = playerData_.userId } );
				phase++;
				break;
			case 101:
				// A failed request ends without a result, which makes cmdInput reload home data
				// and arm the list again.
				if( SimHttpUtil.IsFail( lastRequest ) )		{ Done(); return; }
				{
					SimJsonNearFriendRequestOffer data = (SimJsonNearFriendRequestOffer)lastRequest.result;
					// Each offer_result value from 0 to 2 gets its own confirmation text; any
					// other value skips the dialog and goes straight to the home refresh.
					switch( data.offer_result )
					{
					case 0: WaitSequence( SimSeqMessageDialog.CreateConfirm( DRAROTEC.SysTextData.GetText( "friend_request_real_send", playerData_.name ), DRAROTEC.SysUIPanelId.Dialog ) ); break;
					case 1: WaitSequence( SimSeqMessageDialog.CreateConfirm( DRAROTEC.SysTextData.GetText( "friend_make_friend", playerData_.name ), DRAROTEC.SysUIPanelId.Dialog ) ); break;
					case 2: WaitSequence( SimSeqMessageDialog.CreateConfirm( DRAROTEC.SysTextData.GetText( "friend_make_real_friend", playerData_.name ), DRAROTEC.SysUIPanelId.Dialog ) ); break;
					default: break;
					}
				}
				phase++;
				break;
			case 102:
				WaitSequence( new SimSeqUpdateHome() );
				phase++;
				break;
			case 103:
				view_.friendTitle.FriendNum( SimParamManager.jsonHome.userParam.friendNum, SimParamManager.jsonHome.userParam.friendMax );
				Done( SimWindowInputResult.Back );
				break;
			default:
			break;
			}
		}

		private void addCallback_()
		{
			int no	= 0;

			// buttonNo is the cell's position in cellFriends, and the handlers turn it into a
			// playerDatas_ index through the cell's listIndex. For example, cell 0 with listIndex
			// 3 acts on playerDatas_[3].
			foreach( var c in view_.cellFriends )
			{
				c.button.buttonNo	= no;
				c.button.onClick	+= OnPressFriend;
				c.button.onLongTap	+= OnLongTapFriend;

				// ギルド情報
				c.buttonGuildInfo.buttonNo	= no;
				c.buttonGuildInfo.onClick	+= OnClickGuild;
				no++;
			}
		}
		private void removeCallback_()
		{
			foreach( var c in view_.cellFriends )
			{
				c.button.onClick				-= OnPressFriend;
				c.button.onLongTap				-= OnLongTapFriend;
				c.buttonGuildInfo.onClick		-= OnClickGuild;
			}
		}

		private void OnPressFriend( int buttonNo )
		{
			int listIndex	= view_.cellFriends[buttonNo].listIndex;
			cmdRequest_	= SelfCommand( cmdDialog, listIndex );
		}
		private void OnLongTapFriend(int buttonNo)
		{
			int listIndex	= view_.cellFriends[buttonNo].listIndex;
			// Setting inputResult_ is enough here: cmdInput phase 1 sees it on the next tick and
			// finishes with the detail window.
			inputResult_	= new SimWindowInputResult()
			{
				changeType	= SimWindowChangeType.Next,
				nextWindow	= new SimHunterDetailWindow(playerDatas_[listIndex], true),
			};
		}

		private void OnClickGuild( int buttonNo )
		{
			int listIndex	= view_.cellFriends[buttonNo].listIndex;
			int id			= playerDatas_[listIndex].guildId;
			// Runs in parallel, so the list keeps accepting input while guild info loads.
			SelfCommandParallel( cmdGuildButton, id );
		}
		private void cmdGuildButton()
		{
			switch( phase )
			{
			case 0:
				int id 			= (int)args[0];
				requestGuildInfo_	= new SimSeqHttpRequestGuildInfo() { id = id };
				phase++;
				break;
			case 1:
				// Polls until the HTTP request completes. On failure no result is set and the list
				// stays as it is.
				if( !requestGuildInfo_.request.isDone )		{ return; }
				{
					if( requestGuildInfo_.isSuccess )
					{
						inputResult_	= new SimWindowInputResult()
						{
							changeType	= SimWindowChangeType.Next,
							nextWindow	= new SimGuildWindow( requestGuildInfo_.jsonResult, SimGuildWinodwType.Browse, true ),
						};
					}
				}
				phase++;
				break;
			case 2:
				Done();
				break;

			default:
				break;
			}
		}
	}
}
