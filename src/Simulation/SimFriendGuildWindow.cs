/*
 * Shows the members of one guild's lodge as friend-request cells and lets the player send friend
 * offers, open a member's detail window or browse a member's guild. cmdCreate polls a lodge
 * request started in OnInitialize, retrying on failure, drops the current player from the member
 * list, builds the view, refreshes home data and then fills in the title and friend count.
 * cmdInput attaches cell callbacks and waits until a callback stores a dialog command in
 * cmdRequest_ or a window change in inputResult_. cmdDialog handles one member, then removes that
 * member from playerDatas_ and rebuilds the cells, so cell list indexes always refer to the
 * current array.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
	public class SimFriendGuildWindow : SimWindowBase
	{
		/// <summary>
		/// Index into playerDatas_ of the member cmdDialog is handling; it is also the entry
		/// removed when the dialog finishes.
		/// </summary>
		int listIndex_;

		SimJsonPlayerData playerData_;
		SimFriendListView view_;
		SimWindowInputResult inputResult_;
		SysCommandRequest cmdRequest_;
		SimJsonPlayerData[] playerDatas_;
		/// <summary>
		/// True routes cmdDialog to the yes/no friend offer; false only shows the "already" notice.
		/// </summary>
		bool friendRequest_;
		int guildId_;
		SimSeqHttpRequestGuildLodgeInfo lodgeInfo_;
		SimSeqHttpRequestGuildInfo requestGuildInfo_;

		public SimFriendGuildWindow( int guildId )
		{
			guildId_ = guildId;
		}

		public override SimViewBase
			OnInitialize()
		{
			menuTitle = SysTextData.GetText( "title_friend_guild" );
			// Started here so the lodge request runs while the view loads; cmdCreate phase 0 polls
			// it.
			lodgeInfo_ = new SimSeqHttpRequestGuildLodgeInfo { id = guildId_ };
			view_ = new SimFriendListView();
			return view_;
		}

		public override void
			cmdCreate()
		{
			switch( phase )
			{
				case 0:
					// The command is re-entered in the same phase, so breaking here polls until
					// the request completes.
					if( !lodgeInfo_.request.isDone )
						break;
					if( lodgeInfo_.isFail == true )
					{
						// A failed request is replaced by a new one for the same guild, so phase 0
						// keeps retrying until it succeeds.
						lodgeInfo_ = new SimSeqHttpRequestGuildLodgeInfo { id = guildId_ };
						break;
					}
					playerDatas_ = lodgeInfo_.jsonResult.lodge.member;
					lodgeInfo_ = null;

					// Removes only the first entry matching the current player; e.g. members A,
					// self, B become A, B, and the array is unchanged if there is no match.
					for( int i = 0; i < playerDatas_.Length; ++i )
					{
						if( playerDatas_[ i ].userId == SimParamManager.jsonPlayerData.userId )
						{
							playerDatas_ = playerDatas_.RemoveAt( i );
							break;
						}
					}

					if( view != null )
						WaitCommand( view, view.cmdCreate, playerDatas_, SimUICellFriend.CellType.Request, true );
					++phase;
					break;
				case 1:
					// Refreshes home data so the friendNum and friendMax read in phase 2 are
					// current.
					WaitSequence( new SimSeqUpdateHome( 0, true ) );
					++phase;
					break;
				case 2:
					goMenuTitle = view_.friendTitle.gameObject;
					view_.friendTitle.menuTitle = SysTextData.GetText( "title_friend_guild" );
					view_.friendTitle.FriendNum( SimParamManager.jsonHome.userParam.friendNum, SimParamManager.jsonHome.userParam.friendMax );
					// With no cells, e.g. the player is the guild's only member, an empty-list
					// message is shown.
					if( view_.cellFriends.Count == 0 )
						view_.addMessage( SimEmptyMessageType.guild_member );
					Done();
					break;
			}
		}

		public override void
			cmdInput()
		{
			switch( phase )
			{
				case 0:
					// Set explicitly because case 102 jumps here with goto, restarting the input
					// loop.
					phase = 0;
					inputResult_ = null;
					cmdRequest_ = null;
					// Handlers are added with +=, so each path out of phase 1 removes them first;
					// otherwise returning via case 102 would attach them twice.
					addCallback_();
					SimUIManager.BeginAcceptButtonPress();
					++phase;
					break;

				case 1:
					// A dialog command started by a cell callback takes priority over any window
					// change.
					if( cmdRequest_ != null )
						goto case 100;
					if( inputResult_ == null )
					{
						inputResult_ = SimUIManager.inputResult;
						if( inputResult_ == null )
							break;
					}
					removeCallback_();
					SimUIManager.EndAcceptButtonPress();
					Done( inputResult_ );
					break;

				case 100:
					phase = 100;
					removeCallback_();
					SimUIManager.EndAcceptButtonPress();
					WaitRequest( cmdRequest_ );
					++phase;
					break;

				case 101:
					// A command that yields a window change ends input with it; otherwise home
					// data is refreshed and the friend count redrawn before input restarts.
					inputResult_ = cmdRequest_.result as SimWindowInputResult;
					if( inputResult_ != null )
					{
						Done( inputResult_ );
						break;
					}
					WaitSequence( new SimSeqUpdateHome( 0, true ) );
					++phase;
					break;

				case 102:
					view_.friendTitle.FriendNum( SimParamManager.jsonHome.userParam.friendNum, SimParamManager.jsonHome.userParam.friendMax );
					goto case 0;
			}
		}

		void
			cmdDialog()
		{
			switch( phase )
			{
				case 0:
					phase = 0;
					// args[0] is the player index and args[1] the friend-request flag, as passed
					// by the click handlers.
					listIndex_ = ( int )args[ 0 ];
					friendRequest_ = ( bool )args[ 1 ];
					playerData_ = playerDatas_[ listIndex_ ];
					if( friendRequest_ == true )
						goto case 100;
					goto case 200;

				case 100:
					phase = 100;
					// A blacklisted member gets a different yes/no prompt text; both lead to the
					// same offer request.
					if( SimParamManager.jsonBlackList.black_list.Find( p => p.userId == playerData_.userId ) != null )
						WaitSequence( SimSeqMessageDialog.CreateYesNo( SysTextData.GetText( "friend_black_release", playerData_.name ), SysUIPanelId.Dialog ) );
					else
						WaitSequence( SimSeqMessageDialog.CreateYesNo( SysTextData.GetText( "friend_request", playerData_.name ), SysUIPanelId.Dialog ) );
					++phase;
					break;

				case 101:
					// Result 1 ends the dialog without sending anything; result 2 goes on to the
					// offer.
					switch( ( int )lastRequest.result )
					{
						case 1:
							Done();
							break;
						case 2:
							++phase;
							break;
					}
					break;

				case 102:
					WaitSequence( new SimSeqHttpRequestFriendOffer { fid = playerData_.userId } );
					++phase;
					break;

				case 103:
					// On a failed request or a nonzero res, the dialog ends and the member stays
					// in the list.
					if( SimHttpUtil.IsFail( lastRequest ) == true )
					{
						Done();
						break;
					}
					var jsonResult = ( SimJsonFriendOffer )lastRequest.result;
					if( jsonResult.res != 0 )
					{
						Done();
						break;
					}
					// Values 0, 1 and 2 each pick a different confirm text; any other value shows
					// none but still removes the member.
					switch( jsonResult.offer_result )
					{
						case 0:
							WaitSequence( SimSeqMessageDialog.CreateConfirm( SysTextData.GetText( "friend_request_send", playerData_.name ), SysUIPanelId.Dialog ) );
							break;
						case 1:
							WaitSequence( SimSeqMessageDialog.CreateConfirm( SysTextData.GetText( "friend_make_friend", playerData_.name ), SysUIPanelId.Dialog ) );
							break;
						case 2:
							WaitSequence( SimSeqMessageDialog.CreateConfirm( SysTextData.GetText( "friend_make_real_friend", playerData_.name ), SysUIPanelId.Dialog ) );
							break;
					}
					goto case 999;

				case 200:
					phase = 200;
					WaitSequence( SimSeqMessageDialog.CreateConfirm( SysTextData.GetText( "friend_already", playerData_.name ), SysUIPanelId.Dialog ) );
					goto case 999;

				case 999:
					phase = 999;
					// The handled member leaves the list whatever the outcome; e.g. four members
					// with index 2 handled leave three.
					playerDatas_ = playerDatas_.RemoveAt( listIndex_ );
					// cmdCreateCell recreates the cells, and cmdInput attaches handlers to them
					// again when it loops back to case 0.
					WaitCommand( view_, view_.cmdCreateCell, playerDatas_, SimUICellFriend.CellType.Request, true );
					++phase;
					break;

				case 1000:
					Done();
					break;
			}
		}

		void
			addCallback_()
		{
			// buttonNo is the cell's position in cellFriends; the view creates at most five cells
			// for a longer list, so handlers look up the player through cell.listIndex.
			var i = 0;
			foreach( var cell in view_.cellFriends )
			{
				cell.buttonConfirm.buttonNo = i;
				cell.buttonConfirm.onClick += OnClickFriendConfirm;
				cell.buttonCancel.buttonNo = i;
				cell.buttonCancel.onClick += OnClickFriendCancel;
				cell.button.buttonNo = i;
				cell.button.onClick += OnClickFriend;
				cell.button.onLongTap += OnLongTapFriend;
				cell.buttonGuildInfo.buttonNo = i;
				cell.buttonGuildInfo.onClick += OnClickGuild;
				++i;
			}
		}

		void
			removeCallback_()
		{
			foreach( var cell in view_.cellFriends )
			{
				cell.buttonConfirm.onClick -= OnClickFriendConfirm;
				cell.buttonCancel.onClick -= OnClickFriendCancel;
				cell.button.onClick -= OnClickFriend;
				cell.button.onLongTap -= OnLongTapFriend;
				cell.buttonGuildInfo.onClick -= OnClickGuild;
			}
		}

		void
			OnClickFriendConfirm( int buttonNo )
		{
			var listIndex = view_.cellFriends[ buttonNo ].listIndex;
			// Stored so cmdInput phase 1 picks it up; Confirm always asks for a friend offer.
			cmdRequest_ = SelfCommandParallel( cmdDialog, listIndex, true );
		}

		void
			OnClickFriendCancel( int buttonNo )
		{
			var listIndex = view_.cellFriends[ buttonNo ].listIndex;
			// Cancel takes the notice path, which also removes the member from the list.
			cmdRequest_ = SelfCommandParallel( cmdDialog, listIndex, false );
		}

		void
			OnClickFriend( int buttonNo )
		{
			var listIndex = view_.cellFriends[ buttonNo ].listIndex;
			// friend == 0 means no friendship yet, so a tap offers one; otherwise it shows the
			// notice.
			var friendRequest = playerDatas_[ listIndex ].friend == 0;
			cmdRequest_ = SelfCommandParallel( cmdDialog, listIndex, friendRequest );
		}

		void
			OnLongTapFriend( int buttonNo )
		{
			var listIndex = view_.cellFriends[ buttonNo ].listIndex;
			// Sets the window change directly; cmdInput phase 1 ends with it and opens the
			// member's detail window.
			inputResult_ = new SimWindowInputResult { changeType = SimWindowChangeType.Next, nextWindow = new SimHunterDetailWindow( playerDatas_[ listIndex ], true ) };
		}

		void
			OnClickGuild( int buttonNo )
		{
			var listIndex = view_.cellFriends[ buttonNo ].listIndex;
			var guildId = playerDatas_[ listIndex ].guildId;

			// The request is not stored in cmdRequest_; cmdInput sees its outcome only through
			// inputResult_ set in cmdGuildButton.
			SelfCommandParallel( cmdGuildButton, guildId );
		}

		private void
			cmdGuildButton()
		{
			switch( phase )
			{
				case 0:
					var guildId = ( int )args[ 0 ];

					requestGuildInfo_ = new SimSeqHttpRequestGuildInfo { id = guildId };
					++phase;
					break;

				case 1:
					if( requestGuildInfo_.request.isDone == false )
						return;

					// On failure nothing is set and the command just finishes, so the window
					// stays.
					if( requestGuildInfo_.isSuccess == true )
						inputResult_ = new SimWindowInputResult
						{
							changeType = SimWindowChangeType.Next,
							nextWindow = new SimGuildWindow( requestGuildInfo_.jsonResult, SimGuildWinodwType.Browse, true )
						}
						;
					++phase;
					break;

				case 2:
					Done();
					break;
			}
		}
	}
}
