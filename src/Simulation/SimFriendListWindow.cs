/*
 * Shows the player's friend list and lets them remove a friend, toggle a favorite, open a friend's
 * detail window or browse a friend's guild. OnInitialize starts friend-list and blacklist
 * requests; cmdCreate waits for both, retrying failures, and stores the blacklist globally before
 * building the view. cmdInput runs the same callback-and-wait loop as the guild member window,
 * picking up a dialog command in cmdRequest_ or a window change in inputResult_. cmdDialog offers
 * two buttons for a favorite friend and three otherwise, then updates playerDatas_ and the cells
 * to match the server result.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
	public class SimFriendListWindow : SimWindowBase
	{
		int listIndex_;

		SimJsonPlayerData playerData_;
		SimFriendListView view_;
		SimWindowInputResult inputResult_;
		SysCommandRequest cmdRequest_;
		/// <summary>
		/// Set to null once its result is read, like the blacklist request below.
		/// </summary>
		SimSeqHttpRequestFriendList friendList_;
		SimJsonPlayerData[] playerDatas_;
		SimSeqHttpRequestBlacklistInfo blackListInfo_;
		SimSeqHttpRequestGuildInfo requestGuildInfo_;

		public override SimViewBase
			OnInitialize()
		{
			menuTitle = SysTextData.GetText( "title_friend_list" );
			friendList_ = new SimSeqHttpRequestFriendList();
			blackListInfo_ = new SimSeqHttpRequestBlacklistInfo();

			bgType = SimBGType.Bg;

			view_ = new SimFriendListView();
			return view_;
		}

		public override void
			cmdCreate()
		{
			switch( phase )
			{
				case 0:
					// The friend list is checked first, so the blacklist is only looked at after
					// the friend list succeeds; each failed request is replaced on its own and
					// polled again.
					if( !friendList_.request.isDone )
						break;
					if( friendList_.isFail == true )
					{
						friendList_ = new SimSeqHttpRequestFriendList();
						break;
					}
					if( !blackListInfo_.request.isDone )
						break;
					if( blackListInfo_.isFail == true )
					{
						blackListInfo_ = new SimSeqHttpRequestBlacklistInfo();
						break;
					}
					playerDatas_ = friendList_.jsonResult.friendList;
					friendList_ = null;
					// Stored globally; the guild member window reads it to choose its
					// friend-request prompt.
					SimParamManager.jsonBlackList = blackListInfo_.jsonResult;
					blackListInfo_ = null;
					if( view != null )
						WaitCommand( view, view.cmdCreate, playerDatas_, SimUICellFriend.CellType.FriendList, true );
					++phase;
					break;
				case 1:
					// Refreshes home data so phase 2 shows the current friendNum and friendMax.
					WaitSequence( new SimSeqUpdateHome( 0, true ) );
					++phase;
					break;
				case 2:
					goMenuTitle = view_.friendTitle.gameObject;
					view_.friendTitle.menuTitle = SysTextData.GetText( "title_friend_list" );
					view_.friendTitle.FriendNum( SimParamManager.jsonHome.userParam.friendNum, SimParamManager.jsonHome.userParam.friendMax );
					if( view_.cellFriends.Count == 0 )
						view_.addMessage( SimEmptyMessageType.friend_list );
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
					// Set explicitly because case 102 jumps here with goto to restart input and
					// reattach handlers.
					phase = 0;
					inputResult_ = null;
					cmdRequest_ = null;
					addCallback_();
					SimUIManager.BeginAcceptButtonPress();
					++phase;
					break;

				case 1:
					// cmdRequest_ is set by OnPressFriend between calls; it wins over a pending
					// window change.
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
					// Handlers are removed first, so taps on old cells cannot start a second
					// dialog while this one runs.
					WaitRequest( cmdRequest_ );
					++phase;
					break;

				case 101:
					// A window change ends input; otherwise home data is refreshed and the friend
					// count redrawn before looping back.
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

		public override void
			cmdShow()
		{
			SimUIManager.ticker.Setup( 0x00002713 );
			SelfCommand( base.cmdShow, args[ 0 ] );
			Done();
		}

		void
			cmdDialog()
		{
			switch( phase )
			{
				case 0:
					phase = 0;
					listIndex_ = ( int )args[ 0 ];
					playerData_ = playerDatas_[ listIndex_ ];
					// Case 1 matches dialog results by button order: 1 is the first (cancel), 2
					// the second, 3 the third.
					if( playerData_.favorite == true )
					{
						var l1 = SysTextData.GetText( "friend_dialog_break_fail" );
						var w1 = new SimDialogButtonInfo
						{
							text = SysTextData.GetText( "common_cancel" ),
							color = SimDialogButtonColor.Red
						};
						var w2 = new SimDialogButtonInfo
						{
							text = SysTextData.GetText( "common_friend_favorite_break" ),
							color = SimDialogButtonColor.Green
						};
						WaitSequence( new SimSeqMessageDialog( l1, w1, w2, null ) );
					}
					else
					{
						var l1 = SysTextData.GetText( "friend_dialog_favorite", playerData_.name );
						var w1 = new SimDialogButtonInfo
						{
							text = SysTextData.GetText( "common_cancel" ),
							color = SimDialogButtonColor.Red
						};
						var w2 = new SimDialogButtonInfo
						{
							text = SysTextData.GetText( "common_friend_break" ),
							color = SimDialogButtonColor.Green
						};
						var w3 = new SimDialogButtonInfo
						{
							text = SysTextData.GetText( "common_friend_favorite" ),
							color = SimDialogButtonColor.Green
						};
						WaitSequence( new SimSeqMessageDialog( l1, w1, w2, w3 ) );
					}
					++phase;
					break;
				case 1:
					if( playerData_.favorite == true )
					{
						switch( ( int )lastRequest.result )
						{
							case 1:
								Done();
								break;
							case 2:
								// Phase is set directly, so the next call runs the favorite
								// toggle; a favorite friend cannot be removed from this dialog.
								phase = 200;
								break;
						}
					}
					else
					{
						switch( ( int )lastRequest.result )
						{
							case 1:
								Done();
								break;
							case 2:
								// Second button of the three-button dialog removes the friend.
								phase = 100;
								break;
							case 3:
								phase = 200;
								break;
						}
					}
					break;
				case 100:
					phase = 100;
					WaitSequence( new SimSeqHttpRequestFriendRemove { fid = playerData_.userId } );
					++phase;
					break;
				case 101:
					if( SimHttpUtil.IsFail( lastRequest ) )
						Done();
					else
					{
						// Only after the server removal succeeds is the entry dropped and the
						// cells rebuilt; e.g. six friends with index 4 removed leave five.
						playerDatas_ = playerDatas_.RemoveAt( listIndex_ );
						WaitCommand( view_, view_.cmdCreateCell, playerDatas_, SimUICellFriend.CellType.FriendList, true );
						WaitSequence( SimSeqMessageDialog.CreateConfirm( SysTextData.GetText( "friend_breaked" ) ) );
						++phase;
					}
					break;
				case 102:
					Done();
					break;
				case 200:
					phase = 200;
					WaitSequence( new SimSeqHttpRequestFriendFavorite { fid = playerData_.userId } );
					++phase;
					break;
				case 201:
					if( SimHttpUtil.IsFail( lastRequest ) )
						Done();
					else {
						// Mirrors the server toggle locally, so a favorite becomes a normal friend
						// and the other way round.
						playerData_.favorite = !playerData_.favorite;
						// The list order is unchanged, so only the visible cell showing this index
						// is updated rather than rebuilding every cell.
						foreach( var cell in view_.cellFriends )
						{
							if( cell.listIndex == listIndex_ )
							{
								cell.favorite = playerData_.favorite;
							}
						}
						WaitSequence(
							SimSeqMessageDialog.CreateConfirm(
								playerData_.favorite ? SysTextData.GetText( "friend_favorite" ) : SysTextData.GetText( "friend_break_favorite" ) ) );
						++phase;
					}
					break;
				case 202:
					Done();
					break;
			}
		}

		void
			addCallback_()
		{
			// Friend-list cells wire only the main and guild buttons; buttonNo is the cell
			// position, mapped to a player through cell.listIndex.
			var i = 0;
			foreach( var cell in view_.cellFriends )
			{
				cell.button.buttonNo = i;
				cell.button.onClick += OnPressFriend;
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
				cell.button.onClick -= OnPressFriend;
				cell.button.onLongTap -= OnLongTapFriend;
				cell.buttonGuildInfo.onClick -= OnClickGuild;
			}
		}

		void
			OnPressFriend( int buttonNo )
		{
			var listIndex = view_.cellFriends[ buttonNo ].listIndex;
			// Stored so cmdInput phase 1 waits on this dialog.
			cmdRequest_ = SelfCommand( cmdDialog, listIndex );
		}

		void
			OnLongTapFriend( int buttonNo )
		{
			var listIndex = view_.cellFriends[ buttonNo ].listIndex;
			// Sets a window change directly; cmdInput phase 1 ends with it and opens the friend's
			// detail window.
			inputResult_ = new SimWindowInputResult { changeType = SimWindowChangeType.Next, nextWindow = new SimHunterDetailWindow( playerDatas_[ listIndex ], true ) };
		}

		void
			OnClickGuild( int buttonNo )
		{
			var listIndex = view_.cellFriends[ buttonNo ].listIndex;
			var guildId = playerDatas_[ listIndex ].guildId;

			// Not stored in cmdRequest_; its effect reaches cmdInput only through inputResult_.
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

					// Only a successful request opens the guild in browse mode; on failure the
					// command just finishes.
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
