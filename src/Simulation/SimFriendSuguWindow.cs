/*
 * Runs the quick-friend search. On a button press it reads the device location, registers it with
 * the server, then polls for nearby players and opens SimFriendSuguListWindow with the players it
 * finds. cmdInput arms the tap button and, once it is pressed, waits on cmdSuguTap, which runs in
 * parallel as a phase state machine. The loading overlay's cancel button or the Escape key sets
 * isCanceled_, and every waiting phase checks that flag. The ticker is locked from OnInitialize
 * until the last phase of cmdShow.
 */
using DRAROTEC;
namespace Simulation 
{
	public class SimFriendSuguWindow : SimWindowBase
	{
		/// <summary>
		/// Find is tried up to RetryCount times with RetryWaitTime seconds between tries: five
		/// requests and four 2-second waits before giving up.
		/// </summary>
		private const float		RetryWaitTime	= 2f;
		private const int		RetryCount		= 5;

		private int					retryCounter_	= 0;
		private SimJsonPlayerData[]	playerDatas_;
		private SimFriendSuguView	view_			= null;
		private SimWindowInputResult	inputResult_	= null;
		private DRAROTEC.SysCommandRequest	cmdRequest_		= null;
		private SimLocationResult		location_;
		private bool					isCanceled_;
		private DRAROTEC.SysCommandRequest	cmdRequest2_		= null;
		private SimSeqGetLocation getLocation_ = null;

		public override SimViewBase OnInitialize()
		{
			menuTitle		= DRAROTEC.SysTextData.GetText( "friend_top_sugufure" );
			bgType			= SimBGType.Bg;
			SimUIManager.ticker.Lock = true;
			view_	  = new SimFriendSuguView();
			return view_;
		}

		protected override void OnDestroy()
		{
			// Releases a location sequence that is still pending when the window is destroyed
			// mid-search; cmdSuguTap clears this field once the location arrives.
			if( getLocation_ != null ){ getLocation_.Destroy(); getLocation_.DestroyUI(); getLocation_ = null; }
			base.OnDestroy();
		}

		public override void cmdCreate()
		{
			switch( phase )
			{
			case 0: WaitSequence( new SimSeqUpdateHome() ); phase++; break;
			case 1: WaitCommand( view_, view_.cmdCreate ); phase++; break;
			case 2:
				goMenuTitle						= view_.title.gameObject;
				view_.title.menuTitle			= DRAROTEC.SysTextData.GetText( "friend_top_sugufure" );
				view_.title.FriendNum( SimParamManager.jsonHome.userParam.friendNum, SimParamManager.jsonHome.userParam.friendMax );
				Done();
				break;

			default:; break;
			}
		}
		public override void cmdInput()
		{
			switch( phase )
			{
			case 0:
				phase			= 0;
				inputResult_	= null;
				cmdRequest_		= null;
				// While the option tutorial is pending, the tutorial dialog opens instead and no
				// callbacks are registered.
				if( SimTutorialUtil.IsOptionTutorial( TutorialDef.OPTION_SUGU ) )
				{
					inputResult_ = new SimWindowInputResult()
					{
						changeType	= SimWindowChangeType.Open,
						nextWindow	= new SimTutorialDialogWindow( TutorialDef.OPTION_SUGU ),
					};
					Done( inputResult_ );
					return;
				}
				addCallback_();
				SimUIManager.BeginAcceptButtonPress();
				phase ++;
				break;

			case 1: if( cmdRequest_ != null )	{ goto case 100; }
				if( inputResult_ == null )		{ inputResult_ = SimUIManager.inputResult; if( inputResult_ == null ){ break; } }
				removeCallback_();
				SimUIManager.EndAcceptButtonPress();
				Done( inputResult_ );
				break;

			case 100:
				phase = 100;
				// Removing the tap callback stops a second search from starting while this one
				// runs.
				removeCallback_();
				SimUIManager.EndAcceptButtonPress();
				WaitRequest( cmdRequest_ ); 
				phase++;
				break;
			case 101:
				// Only a found player list produces a result here. Failure, no match and cancel
				// all end with none, so home data is reloaded and input is armed again.
				inputResult_ = cmdRequest_.result as SimWindowInputResult;
				if( inputResult_ != null ){ Done( inputResult_ ); return; }
				WaitSequence( new SimSeqUpdateHome() ); 
				phase ++;
				break;
			case 102:
				view_.title.FriendNum( SimParamManager.jsonHome.userParam.friendNum, SimParamManager.jsonHome.userParam.friendMax );
				goto case 0;

			default:
				break;
			}
		}
		public override void cmdShow()
		{
			switch( phase )
			{
			case 0:
				goMenuTitle		= view_.title.gameObject;
				WaitSequence( new SimSeqUpdateHome() );
				phase++;
				break;
			case 1:
				view_.title.FriendNum( SimParamManager.jsonHome.userParam.friendNum, SimParamManager.jsonHome.userParam.friendMax );
				phase++;
				break;
			case 2:
				SimUIManager.ticker.Lock = false;
				SimUIManager.ticker.Setup( 10010 );
				SelfCommand( base.cmdShow, args );
				Done();
				break;
			default:
				break;
			}
		}
		protected void cmdSuguTap()
		{
			switch( phase )
			{
			case 0:
				phase	= 0;
				getLocation_	= new SimSeqGetLocation( true );
				WaitSequence( getLocation_ );
				phase++;
				break;
			case 1:
				location_ = (SimLocationResult)lastRequest.result;
				getLocation_.Destroy();
				getLocation_.DestroyUI();
				getLocation_ = null;
				// Without a location the command ends before any server call is made.
				if( !location_.succeed ){ Done(); break; }
				// Reset here so Escape presses made before the search started do not cancel it.
				isCanceled_	= false;
				addCallback2_();
				view_.showLoading	= true;
				goto case 500;

			case 500:
				phase = 500;
				if( isCanceled_ ){ goto case 900; }
				// latitude is sent as pos_x and longitude as pos_y.
				cmdRequest2_  = new SimSeqHttpRequestNearFriendRequestRegist() { pos_x = location_.latitude, pos_y = location_.longitude }.request;
				phase++;
				break;
			case 501:
				if( isCanceled_ ){ goto case 900; }
				if( !cmdRequest2_.isDone  )		{ return; }

				if( SimHttpUtil.IsFail( cmdRequest2_ ) )
				{
					removeCallback2_();
					view_.showLoading	= false;
					Done();
				}
				else
				{
					retryCounter_ = 0;
					goto case 600;
				}
				break;
			case 600:
				phase = 600;
				if( isCanceled_ ){ goto case 900; }
				cmdRequest2_  = new SimSeqHttpRequestNearFriendRequestFind().request;
				phase++;
				break;
			case 601:
				if( isCanceled_ ){ goto case 900; }
				if( !cmdRequest2_.isDone )		{ return; }

				if( SimHttpUtil.IsSuccess( cmdRequest2_ ) )
				{
					SimJsonNearFriendRequestFind data	= (SimJsonNearFriendRequestFind)cmdRequest2_.result;
					// A found value of zero counts as a failed try, the same as an HTTP failure.
					if( data.found != 0 )
					{
						playerDatas_	= data.user_list;
						goto case 700;
					}
				}
				// Example: the counter starts at 0, and five failed finds bring it to 5, so the
				// fifth failure goes to case 800 instead of another wait.
				retryCounter_++;
				if( retryCounter_ >= RetryCount )
				{
					goto case 800;
				}
				else
				{
					cmdRequest2_ = new SimSeqWaitForSeconds( RetryWaitTime ).request;
					phase++;
				}
				break;
			case 602:
				if( isCanceled_ ){ goto case 900; }
				if( !cmdRequest2_.isDone )		{ return; }
				goto case 600;
			case 700:
				phase = 700;
				removeCallback2_();
				view_.showLoading	= false;
				WaitSequence( new SimSeqUpdateHome() );
				phase++;
				break;
			case 701:
				Done( new SimWindowInputResult() { changeType = SimWindowChangeType.Next, nextWindow = new SimFriendSuguListWindow( playerDatas_ ) } );
				break;

			case 800:
				phase = 800;
				removeCallback2_();
				view_.showLoading	= false;
				// The remove request is not awaited; the message dialog follows at once.
				new SimSeqHttpRequestNearFriendRequestRemove();
				WaitSequence( SimSeqMessageDialog.CreateConfirm( DRAROTEC.SysTextData.GetText( "friend_fail_near_player" ), DRAROTEC.SysUIPanelId.Dialog ) );
 				phase++;
				break;
			case 801: Done(); break;
			case 900:
				phase = 900;
				removeCallback2_();
				view_.showLoading	= false;
				new SimSeqHttpRequestNearFriendRequestRemove();
				WaitSequence( SimSeqMessageDialog.CreateConfirm( DRAROTEC.SysTextData.GetText( "friend_search_cancel" ), DRAROTEC.SysUIPanelId.Dialog ) );
				phase++;
				break;
			case 901: Done(); break;

			default:
				break;
			}
		}

		public override void Update()
		{
			// Escape cancels the same way the overlay button does; outside a search, the flag is
			// reset before it is read.
			if( UnityEngine.Input.GetKeyDown( UnityEngine.KeyCode.Escape ) ){ OnPressCancel( 1 ); }
		}

		private void addCallback_()
		{
			view_.dialog.button.onPressOn	+= OnPressSugu;
		}
		private void removeCallback_()
		{
			view_.dialog.button.onPressOn	-= OnPressSugu;
		}
		private void OnPressSugu( int buttonNo )
		{
			// The null check stops repeated presses from starting more than one search; cmdInput
			// phase 0 clears it.
			if( cmdRequest_ == null ){ cmdRequest_ = CommandParallel( cmdSuguTap ); }
		}

		private void addCallback2_()
		{
			view_.loading.button.onPressOn	+= OnPressCancel;
		}
		private void removeCallback2_()
		{
			view_.loading.button.onPressOn	-= OnPressCancel;
		}
		private void OnPressCancel( int buttonNo )
		{
			isCanceled_ = true;
		}
	}
}
