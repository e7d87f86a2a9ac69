/*
 * Runs the contest dialog as a window. One of three constructors stores reward, bonus or
 * regulation data and fixes the dialog type; OnInitialize creates the matching view, and cmdCreate
 * waits for that view's own phased creation. cmdInput then waits for the OK button, Escape or a
 * result posted to SimUIManager. OK runs cmdDiaLogEnd, which plays the dialog animation backwards
 * and finishes with a Close result.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation {
	/// <summary>
	/// コンテストのダイアログのwindow
	/// </summary>
	public class SimContestDialogWindow : SimWindowBase {

		private enum ButtonPress {
			None,
			Ok,
		}
		private SimContestDialogView view_;
		private SimWindowInputResult inputResult_;
		private SimContestDialogType dialogType_;
		public SimJsonGvGRewardData[] rewardData_; 
		public SimJsonGvGBonusData[] equipBonus_; 
		public SimJsonGvGRegulationData[] regulation_; 
		private ButtonPress buttonPress_;
		private int buttonNo_;
		private int defaultTab_;

		/// <summary>
		/// Each constructor sets only one array. The other two stay null but are still passed to
		/// the view.
		/// </summary>
		public SimContestDialogWindow( SimJsonGvGRewardData[] rewardData ) : base() {
			dialogType_ = SimContestDialogType.Reward;
			rewardData_ = rewardData;
		}
		public SimContestDialogWindow( SimJsonGvGBonusData[] equipBonus ) : base() {
			dialogType_ = SimContestDialogType.Bonus;
			equipBonus_ = equipBonus;
		}
		public SimContestDialogWindow( SimJsonGvGRegulationData[] regulation ) : base() {
			dialogType_ = SimContestDialogType.Regulation;
			regulation_ = regulation;
		}
		public override SimViewBase OnInitialize() {
			view_ = new SimContestDialogView( dialogType_ );
			return view_;
		}

		public override void cmdCreate() {
			switch (phase) {
			case 0:
				WaitCommand(view_, view_.cmdCreate,rewardData_, equipBonus_, regulation_ );
				phase++;
				break;
			case 1:
				phase++;
				break;
			case 2:
				Done();
				break;
			}
		}

		public override void cmdInput() {
			switch (phase) {
			case 0:
				phase = 0;
				inputResult_ = null;
				AddCallback();
				SimUIManager.BeginAcceptButtonPress();
				view_.ResetScroll();
				phase++;
				break;
			case 1:
				// Escape is handled the same as pressing OK with button number 0.
				if( Input.GetKeyDown(KeyCode.Escape)){
					OnPressOk(0);
				}
				if (inputResult_ == null) {
					inputResult_ = SimUIManager.inputResult;
				}
				if( buttonPress_ == ButtonPress.None && inputResult_ == null ){
					return;
				}

				RemoveCallback();
				SimUIManager.EndAcceptButtonPress();
				// A result from SimUIManager takes precedence over a button press.
				if (inputResult_ != null) {
					Done(inputResult_);
					return;
				}
				switch (buttonPress_) {
				case ButtonPress.None:
				default:
					break;
				case ButtonPress.Ok:
					// Closing runs as a subcommand, and phase 100 reads its result on the next
					// call.
					SelfCommand(cmdDiaLogEnd, buttonNo_);
					break;
				}
				phase = 100;
				break;
			case 100:
				// cmdDiaLogEnd ends with a Close result, which normally finishes input here.
				// Without a result, input restarts at phase 0 and registers the callback again.
				inputResult_ = lastRequest != null ? lastRequest.result as SimWindowInputResult : null;
				if (inputResult_ != null) {
					Done(inputResult_);
				}else{
					goto case 0; // 自分をキャンセルしたので継続
				}
				break;
			}
		}
		
		public override void cmdShow() {
			SelfCommand(base.cmdShow, args[0]);
			Done();
		}

		private void cmdDiaLogEnd() {
			switch (phase) {
			case    0:
				// The dialog animation plays in reverse, and the window closes only after it
				// stops.
				view_.contestDialog.anime.PlayReverse();
				phase++;
				break;
			case    1:
				//アニメーション終了まち
				if( view_.contestDialog.anime.isPlaying){
					return;
				}
				inputResult_ = new SimWindowInputResult { changeType = SimWindowChangeType.Close };
				Done( inputResult_ );
				break;
			}
		}

		public override void cmdRelease() {
			SimParamManager.jsonItemGet = null;
			base.cmdRelease();
		}

		/// <summary>
		/// Resets the press state before subscribing, so a press left over from an earlier round is
		/// not seen again.
		/// </summary>
		private void AddCallback() {
			buttonPress_ = ButtonPress.None;
			buttonNo_ = 0;
			view_.contestDialog.buttonOk.onPressOn += OnPressOk;
		}
		private void RemoveCallback() {
			view_.contestDialog.buttonOk.onPressOn -= OnPressOk;
		}
		private void OnPressOk( int buttonNo ) {
			buttonPress_ = ButtonPress.Ok;
			buttonNo_ = buttonNo;
		}
	}
}
