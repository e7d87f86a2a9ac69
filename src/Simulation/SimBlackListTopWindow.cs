/*
 * Shows the blacklist top menu and turns a press on one of its cells into a transition to the next
 * window. OnInitialize builds the view, and cmdCreate waits for the view's own create command.
 * cmdInput subscribes OnClickCell to every cell and polls each call until the handler or
 * SimUIManager supplies an input result, which it passes to Done after unsubscribing.
 */
using UnityEngine;
using System.Collections.Generic;

using DRAROTEC;

namespace Simulation
{
	public class SimBlackListTopWindow : SimWindowBase
	{
		private SimBlackListTopView view_;
		private SimWindowInputResult inputResult_ = null;
		private SysCommandRequest cmdRequest_ = null;
		
		public SimBlackListTopWindow()
		{
		}
		
		public override SimViewBase OnInitialize()
		{
			menuTitle = SysTextData.GetText( "option_blacklist" );
			view_ = new SimBlackListTopView();
			return view_;
		}

		public override void cmdCreate()
		{
			switch( phase ) {
				case 0:
					WaitCommand( view_, view_.cmdCreate );
					phase ++;
					break;
				case 1:
					Done( null );
					break;
			}
		}
		
		/// <summary>
		/// Runs as a phased state machine: phase 0 resets and subscribes, phase 1 polls, and phases
		/// 100 and 101 wait on a pending command request before either finishing or restarting at
		/// phase 0.
		/// </summary>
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
						
						// Handlers are detached and button acceptance is ended before Done, so
						// presses after this point no longer reach OnClickCell.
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
					inputResult_ = cmdRequest_.result as SimWindowInputResult;
					if( inputResult_ != null ) {
						Done( inputResult_ );
					} else {
						goto case 0;
					}
					break;
			}
		}
		
		public override void cmdShow()
		{
			SimUIManager.ticker.Setup( TickerDef.OPTION_BLACKLIST );
			SelfCommand( base.cmdShow, args[ 0 ] );
			Done( null );
		}
		
		private void addCallback_()
		{
			foreach( SimUICellText cell in view_.cells ) {
				cell.button.onPressOn += OnClickCell;
			}
		}
		
		private void removeCallback_()
		{
			foreach( SimUICellText cell in view_.cells ) {
				cell.button.onPressOn -= OnClickCell;
			}
		}

		/// <summary>
		/// Maps the pressed cell's number to its cell type; any other number leaves inputResult_ as
		/// it was, so phase 1 keeps polling.
		/// </summary>
		private void OnClickCell( int buttonNo )
		{
			switch( buttonNo ) {
				case ( int )SimBlackListTopCellType.List:
					inputResult_ = new SimWindowInputResult(){
						changeType = SimWindowChangeType.Next, 
						nextWindow = new SimBlackListWindow()
					};
					break;
				case ( int )SimBlackListTopCellType.Add:
					inputResult_ = new SimWindowInputResult(){
						changeType = SimWindowChangeType.Next, 
						nextWindow = new SimBlackListAddWindow()
					};
					break;
				default:
					break;
			}
		}	
	}
}
