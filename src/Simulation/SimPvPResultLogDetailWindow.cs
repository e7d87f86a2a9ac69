/*
 * Shows the detail of one PvP record, chosen by its id and type. OnInitialize builds the detail
 * view and an HTTP request with those values. cmdCreate polls that request each call and hands its
 * JSON to the view. On a nonzero result code it skips building the view and sets isEnd_, so the
 * first cmdInput pass ends with a Back result. Otherwise cmdInput waits for a press or a
 * UI-manager result and finishes the window with it.
 */
using DRAROTEC;
using UnityEngine;

namespace Simulation {
	// 戦績詳細Window
	public class SimPvPResultLogDetailWindow : SimWindowBase {
		private SimSeqHttpRequestPvPRecordDetail	pvpRecordRequest_;
		private SimPvPResultLogDetailView			view_;
		private SimWindowInputResult				inputResult_;

		private enum ButtonPress {
			None,
			Ok,
		}
		private ButtonPress				buttonPress_;
		
		private long					logId_;
		private int						logType_;
		
		private bool				isEnd_;
		
		/// <summary>
		/// Only stores the values; the request and view are created in OnInitialize.
		/// </summary>
		public SimPvPResultLogDetailWindow( long logId, int type ) {
			
			logId_ = logId;
			logType_ = type;
			
		}
		
		public override SimViewBase OnInitialize() {
			
			menuTitle = SysTextData.GetText( "guild_gvg_result_log" );
			
			// The view is built in attack mode exactly when the type is 0, which matches the
			// tabType the list window passes (0 for the attack tab, 1 for defense).
			view_ = new SimPvPResultLogDetailView( logType_ == 0 );
			
			pvpRecordRequest_ = new SimSeqHttpRequestPvPRecordDetail();
			pvpRecordRequest_.id = logId_;
			pvpRecordRequest_.type = logType_;
			
			isEnd_ = false;
			
			return view_;
		}
		
		public override void cmdCreate() {
			switch( phase ) {
			case 0:
				if (pvpRecordRequest_ != null) {
					// Returns without advancing while the request is in flight, so the frame loop
					// keeps calling this phase until it finishes.
					if (pvpRecordRequest_.request.isDone == false) break;
					// The JSON is handed to the view before the result code is checked, so the
					// view holds it even when the request failed.
					view_.jsonPvPRecord = pvpRecordRequest_.jsonResult;
					if (pvpRecordRequest_.resCode != 0) {
						// Jumping straight to phase 2 skips view creation, and isEnd_ tells
						// cmdInput to leave at once.
						phase = 2;
						isEnd_ = true;
						break;
					}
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
				
				if (isEnd_) {
					// A Back result closes this window without waiting for input when loading
					// failed.
					inputResult_ = new SimWindowInputResult{changeType=SimWindowChangeType.Back};
					Done( inputResult_ );
				} else {
					addCallback_();
					SimUIManager.BeginAcceptButtonPress();
					phase++;
				}
				break;
				
			case 1:
				// A result set by a callback takes precedence, and the UI manager's shared result
				// is read only when none exists; the phase keeps polling until one or the other
				// appears.
				if (inputResult_ == null) inputResult_ = SimUIManager.inputResult;
				if (buttonPress_ == ButtonPress.None && inputResult_ == null) return;
				
				removeCallback_();
				SimUIManager.EndAcceptButtonPress();
				
				if (inputResult_ != null) {
					Done( inputResult_ );
					break;
				}
				
				phase = 100;
				break;
				
			case 100:
				// Takes the result of the most recent sub-command, if it produced a window result;
				// otherwise falls back to phase 0 to re-arm input.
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
			// Clears the shared item-get JSON before the base release.
			SimParamManager.jsonItemGet = null;
			
			base.cmdRelease();
		}
		
		private void addCallback_() {
			buttonPress_ = ButtonPress.None;
		}
		
		private void removeCallback_() {

		}
		
		private void OnPressCell( int buttonNo ) {
			inputResult_ = new SimWindowInputResult{
				changeType=SimWindowChangeType.Next,
				nextWindow=new SimGvgResultDetailWindow( SimParamManager.jsonGvgRecord.record[ buttonNo ] )
			};
		}
		
		private void OnPressOk( int buttonNo ) {
			buttonPress_ = ButtonPress.Ok;
		}
		
	}	// class SimPvPResultLogDetailWindow
}	// namespace Simulation
