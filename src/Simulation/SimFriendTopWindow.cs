/*
 * Drives the friend top menu: it fetches blacklist info before the view is built, shows the menu
 * and turns a cell press into the next friend window. The blacklist request starts in
 * OnInitialize. cmdCreate waits for it and stores the result in SimParamManager.jsonBlackList
 * before creating the view. cmdInput registers the cell callbacks and polls for a result set by
 * OnClickCell or by SimUIManager. The ticker stays locked from OnInitialize until the last phase
 * of cmdShow.
 */
using DRAROTEC;

namespace Simulation 
{
	public class SimFriendTopWindow : SimWindowBase 
	{
		private SimFriendTopView	view_			= null;
		private SimWindowInputResult	inputResult_	= null;
		private DRAROTEC.SysCommandRequest	cmdRequest_		= null;

		private SimSeqHttpRequestBlacklistInfo	blackListInfo_ = null;


		public override SimViewBase OnInitialize()
		{
			menuTitle	  = DRAROTEC.SysTextData.GetText( "title_friend_top" );
			blackListInfo_ = new SimSeqHttpRequestBlacklistInfo();
			SimUIManager.ticker.Lock = true;
			view_	  = new SimFriendTopView();
			return view_;
		}
		
		public override void cmdCreate()
		{
			switch( phase )
			{
			case 0:
				// Stays in phase 0 until the request finishes. A failure starts a fresh request
				// with no limit or delay, so creation proceeds only after a success.
				if( !blackListInfo_.request.isDone ){ break; }
				if( blackListInfo_.isFail )
				{
					blackListInfo_ = new SimSeqHttpRequestBlacklistInfo();
				}
				else
				{
					SimParamManager.jsonBlackList	= blackListInfo_.jsonResult;
					WaitCommand( view_, view_.cmdCreate ); phase++;
					break;
				}
				break;
			case 1: 
				WaitSequence( new SimSeqUpdateHome() ); 
				phase++;
				break;
			case 2:
				goMenuTitle						= view_.frendTitle.gameObject;
				view_.frendTitle.menuTitle		= DRAROTEC.SysTextData.GetText( "title_friend_top" );
				view_.frendTitle.FriendNum( SimParamManager.jsonHome.userParam.friendNum, SimParamManager.jsonHome.userParam.friendMax );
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
				addCallback_();
				SimUIManager.BeginAcceptButtonPress();
				phase ++;
				break;

			case 1: if( cmdRequest_ != null )	{ goto case 100; }
				// OnClickCell sets inputResult_, which is taken before SimUIManager.inputResult;
				// with neither, phase 1 polls again.
				if( inputResult_ == null )		{ inputResult_ = SimUIManager.inputResult; if( inputResult_ == null ){ break; } }
				removeCallback_();
				SimUIManager.EndAcceptButtonPress();
				Done( inputResult_ );
				break;

			case 100:
				phase = 100;
				removeCallback_();
				SimUIManager.EndAcceptButtonPress();
				WaitRequest( cmdRequest_ ); 
				phase++;
				break;
			case 101:
				inputResult_ = cmdRequest_.result as SimWindowInputResult;
				if( inputResult_ != null ){ Done( inputResult_ ); return; }
				WaitSequence( new SimSeqUpdateHome() ); 
				phase ++;
				break;
			// Updates the friend count, then jumps back to phase 0 to register the callbacks
			// again.
			case 102:
				view_.frendTitle.FriendNum( SimParamManager.jsonHome.userParam.friendNum, SimParamManager.jsonHome.userParam.friendMax );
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
				goMenuTitle		= view_.frendTitle.gameObject;
				WaitSequence( new SimSeqUpdateHome() );
				phase++;
				break;
			case 1:
				view_.frendTitle.FriendNum( SimParamManager.jsonHome.userParam.friendNum, SimParamManager.jsonHome.userParam.friendMax );
				phase++;
				break;
			case 2:
				SimUIManager.ticker.Lock = false;
				SimUIManager.ticker.Setup( 10009 );
				// Only the first argument is passed on to the base show command.
				SelfCommand( base.cmdShow, args[0] );
				Done();
				break;
			default:
				break;
			}
		}
		private void addCallback_()
		{
			foreach( var c in view_.cells )
			{
				c.button.onPressOn	+= OnClickCell;
			}
		}
		private void removeCallback_()
		{
			foreach( var c in view_.cells )
			{
				c.button.onPressOn -= OnClickCell;
			}
		}
		private void OnClickCell(int buttonNo)
		{
			// buttonNo is the SimFriendTopCellType value set by the view. Values not listed leave
			// inputResult_ null, so the press has no effect.
			switch( (SimFriendTopCellType)buttonNo )
			{
			case SimFriendTopCellType.SuguFure:
				inputResult_	= new SimWindowInputResult() { changeType = SimWindowChangeType.Next, nextWindow = new SimFriendSuguWindow() };
				break;
			case SimFriendTopCellType.FriendList:
				inputResult_	= new SimWindowInputResult() { changeType = SimWindowChangeType.Next, nextWindow = new SimFriendListWindow() };
				break;
			case SimFriendTopCellType.Offered:
				inputResult_	= new SimWindowInputResult() { changeType = SimWindowChangeType.Next, nextWindow = new SimFriendOfferedWindow() };
				break;
			case SimFriendTopCellType.Search:
				inputResult_	= new SimWindowInputResult() { changeType = SimWindowChangeType.Next, nextWindow = new SimFriendSearchTopWindow() };
				break;
			default:
				break;
			}
		}
	}
}
