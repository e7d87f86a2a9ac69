/*
 * Shows the PvP record list window. OnInitialize creates the view and the record request.
 * cmdCreate waits for the request and gives its JSON to the view before running the view's own
 * cmdCreate. cmdInput hooks the cell and tab buttons and waits for a press. A cell press finishes
 * with a Next result that opens the detail window for that row. A tab press runs cmdTabChange,
 * then returns to phase 0 so the callbacks are hooked onto the newly built cells.
 */
using DRAROTEC;
using UnityEngine;

namespace Simulation {
	// 戦績Window
	// 戦績
	//	総合コンバットレート
	//	攻撃・防衛履歴
	public class SimPvPResultLogWindow : SimWindowBase {
		private SimSeqHttpRequestPvPRecord		pvpRecordRequest_;
		private SimPvPResultLogView				view_;
		private SimWindowInputResult			inputResult_;

		private enum ButtonPress {
			None,
			Tab,
			Ok,
		}
		private ButtonPress				buttonPress_;
		private int						buttonNo_;
		
		private int						defaultTab_;
		
		public SimPvPResultLogWindow() {
		}
		
		public override SimViewBase OnInitialize() {
			
			menuTitle = SysTextData.GetText( "guild_gvg_result_log" );
			
			view_ = new SimPvPResultLogView();
			pvpRecordRequest_ = new SimSeqHttpRequestPvPRecord();
			
			return view_;
		}
		
		public override void cmdCreate() {
			switch( phase ) {
			case 0:
				if (pvpRecordRequest_ != null) {
					if (pvpRecordRequest_.request.isDone == false) break;
					// Copies the JSON into the view before view_.cmdCreate runs, since the view
					// builds its panels and rows from it.
					view_.jsonPvPRecord = pvpRecordRequest_.jsonResult;
					pvpRecordRequest_ = null;
				}
				phase++;
				break;
			case 1:	WaitCommand( view_, view_.cmdCreate );					phase++;	break;
			case 2: Done(null);	break;
			}
		}
		
		public override void cmdInput() {
			switch( phase ) {
			case 0:
				phase = 0;
				inputResult_ = null;
				
				addCallback_();
				SimUIManager.BeginAcceptButtonPress();
				phase++;
				break;
				
			case 1:
				// Cell presses write inputResult_ directly, and the UI manager's result is used
				// only when no cell press set one.
				if (inputResult_ == null) inputResult_ = SimUIManager.inputResult;
				if (buttonPress_ == ButtonPress.None && inputResult_ == null) return;
				
				// Callbacks are unhooked before the tab change, because the view discards the old
				// cells and creates new ones.
				removeCallback_();
				SimUIManager.EndAcceptButtonPress();
				
				if (inputResult_ != null) {
					Done( inputResult_ );
					break;
				}
				
				switch (buttonPress_) {
				case ButtonPress.Tab:
					// Runs the tab switch as a sub-command; its result is read in phase 100.
					SelfCommand( cmdTabChange, buttonNo_ );
					break;
				}
				
				phase = 100;
				break;
				
			case 100:
				// cmdTabChange finishes with Done(null), so after a tab switch this is null and
				// control returns to phase 0, which hooks the rebuilt cells.
				inputResult_ = lastRequest == null ? null : lastRequest.result as SimWindowInputResult;
				if (inputResult_ != null) {
					Done( inputResult_ );
					break;
				}
				
				goto case 0;
			}
		}
		
		public override void cmdShow() {
			SimUIManager.ticker.Setup( 10108 );
			SelfCommand( base.cmdShow, args[ 0 ] );
			
			Done(null);
		}
		
		public override void cmdRelease() {
			SimParamManager.jsonItemGet = null;
			
			base.cmdRelease();
		}
		
		private void cmdTabChange() {
			switch( phase ) {
			case 0:
				// Forwards the tab index to the view and waits for it to finish.
				WaitCommand( view_, view_.cmdTabChange, args[ 0 ] );					
				phase++;
				break;
			
			case 1:
				Done(null);
				break;
			}
		}
		
		private void addCallback_() {
			buttonPress_ = ButtonPress.None;
			buttonNo_ = 0;
			
			// Subscribes each row in the current tab; rows added later are only hooked on the next
			// phase-0 pass.
			foreach (var cell in view_.cellList) {
				cell.button.onClick += OnPressCell;
			}
			
			for( int i = 0; i < view_.pvpTab.tabButton.Length; i++ ) {
				view_.pvpTab.tabButton[i].button.onPressOn += OnPressTab;
				// Tab buttons get buttonNo equal to their array index, which the view reads as 0 =
				// attack and 1 = defense.
				view_.pvpTab.tabButton[i].button.buttonNo = i;
			}
		}
		
		private void removeCallback_() {
			foreach (var cell in view_.cellList) {
				cell.button.onClick -= OnPressCell;
			}
			
			for( int i = 0; i < view_.pvpTab.tabButton.Length; i++ ) {
				view_.pvpTab.tabButton[i].button.onPressOn -= OnPressTab;
			}
		}
		
		private void OnPressCell( int buttonNo ) {
			inputResult_ = new SimWindowInputResult{
				changeType = SimWindowChangeType.Next,
				nextWindow = new SimPvPResultLogDetailWindow( view_.cellList[ buttonNo ].recordId, view_.tabType )
			};
		}
		
		private void OnPressOk( int buttonNo ) {
			buttonPress_ = ButtonPress.Ok;
		}
		
		private void OnPressTab( int buttonNo ) {
			buttonPress_ = ButtonPress.Tab;
			buttonNo_ = buttonNo;
		}
	}	// class SimPvPResultLogWindow
}	// namespace Simulation
