/*
 * Runs the affect info dialog from creation to close. OnInitialize builds the view from the stored
 * data, and cmdCreate hands creation to the view. cmdInput binds the dialog's OK button and waits
 * for it or Escape, then plays the open animation in reverse and reports a Close result once the
 * animation stops. The isPressOk flag is the only link between the button callback and the input
 * loop.
 */
using UnityEngine;

namespace Simulation {
	/// <summary>
	/// ダイアログウィンドウ
	/// </summary>
	public class SimAffectExInfoDialogWindow:SimWindowBase {
		//ビュー
		private SimAffectExInfoDialogView view_;

		//結果
		private SimWindowInputResult inputResult_;
		private SimJsonGearAffectExInfoData affectInfoData_;
		private bool isPressOk;

		public SimAffectExInfoDialogWindow ( SimJsonGearAffectExInfoData affectInfoData ) {
			affectInfoData_ = affectInfoData;
		}

		/// <summary>
		/// 初期化
		/// </summary>
		/// <returns>The initialize.</returns>
		public override SimViewBase OnInitialize () {
			view_ = new SimAffectExInfoDialogView( affectInfoData_ );
			// Cleared before input starts, so cmdInput's phase 1 waits for a new press.
			isPressOk = false;

			return view_;
		}

		/// <summary>
		/// 作成時の処理
		/// </summary>
		public override void cmdCreate () {
			switch( phase ) {
			case 0:
				phase++;
				break;
			case 1:
				// Hands the view's cmdCreate to WaitCommand; phase 2 then finishes this window's
				// creation.
				WaitCommand( view_,view_.cmdCreate );
				phase++;
				break;
			case 2:
				Done( null );
				break;
			}
		}

		/// <summary>
		/// 入力待機
		/// </summary>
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
				// Escape goes through the same handler as the OK button, so both close the dialog
				// the same way.
				if( Input.GetKeyDown(KeyCode.Escape) ) {
					OnPressOkButton(0);
				}
				if (!isPressOk) {
					return;
				}
				// The callback is unbound before leaving the input phases, so the handler does not
				// stay attached to the button.
				removeCallback_();
				SimUIManager.EndAcceptButtonPress();
				phase = 100;
				inputResult_ = new SimWindowInputResult()
				{
					changeType = SimWindowChangeType.Close,
				};


				break;
			case 100:
				phase = 100;
				DRAROTEC.SysUIUtil.PlayReverse(view_.affectDialog.animOpen, string.Empty);
				this.phase++;
				break;

			case 101:
				// Polled on each call; the Close result is reported only after the reversed open
				// animation has finished.
				if ( view_.affectDialog.animOpen.isPlaying ) {
					return;
				}

				Done( inputResult_ );
				break;
			}
		}


		/// <summary>
		/// 解放時の処理
		/// </summary>
		public override void cmdRelease() {
			DRAROTEC.SysUIPanelManager.PopRaycastPriority( DRAROTEC.SysUILayerId.Dialog );
			Done( null );
		}

		/// <summary>
		/// コールバックを追加する
		/// </summary>
		private void addCallback_() {
			view_.affectDialog.okButton.onPressOn += OnPressOkButton;
		}


		/// <summary>
		/// コールバックを削除する
		/// </summary>
		private void removeCallback_() {
			view_.affectDialog.okButton.onPressOn -= OnPressOkButton;
		}

		/// <summary>
		/// OKボタン押下
		/// </summary>
		/// <param name="buttonNo">Button no.</param>
		private void OnPressOkButton( int buttonNo ) {
			isPressOk = true;
		}
	}
}
