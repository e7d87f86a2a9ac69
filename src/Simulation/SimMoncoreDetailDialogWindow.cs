/*
 * Shows a moncore detail dialog for either a full gem record or a bare gem id, and closes it on
 * the OK button or Escape. cmdCreate waits for the view to build its panel, then passes whichever
 * constructor input was given to the profile window. cmdInput hooks the OK button and waits for a
 * result. It then unhooks, plays the panel animation in reverse and finishes only after that
 * animation stops.
 */
using UnityEngine;

namespace Simulation {
	public class SimMoncoreDetailDialogWindow : SimWindowBase {

		private SimMoncoreDetailDialogView view_;
		private SimWindowInputResult inputResult_;
		private SimJsonGemData gemData_ = null;
		private int gemId_;

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public SimMoncoreDetailDialogWindow(SimJsonGemData gemData) {
			gemData_ = gemData;
		}

		public SimMoncoreDetailDialogWindow(int gemId) {
			gemId_ = gemId;
			gemData_ = null;
		}

		/// <summary>
		/// 初期化処理
		/// </summary>
		public override SimViewBase OnInitialize() {
			view_ = new SimMoncoreDetailDialogView();
			return view_;
		}

		/// <summary>
		/// 作成処理
		/// </summary>
		public override void cmdCreate() {
			switch (phase) {
				case 0:
					WaitCommand(view_, view_.cmdCreate);
					phase++;
					break;
				case 1:
					// gemData_ is null only when the id constructor was used, so that is when the
					// id overload of Setup is chosen.
					if (gemData_ == null) {
						view_.profileWindow.Setup(gemId_);
					} else {
						view_.profileWindow.Setup(gemData_);
					}
					Done();
					break;
			}
		}

		public override void cmdInput() {
			switch (phase) {
				case 0:
					phase = 0;
					inputResult_ = null;
					addCallback_();
					SimUIManager.BeginAcceptButtonPress();
					phase++;
					break;
				case 1:
					if (Input.GetKeyDown(KeyCode.Escape)) {
						// Escape goes through the same handler as the OK button, so both produce
						// the same Close result.
						OnPressOk(0);
					}
					if (inputResult_ == null) {
						inputResult_ = SimUIManager.inputResult;
						if (inputResult_ == null) {
							return;
						}
					}
					goto case 100;
				case 100:
					phase = 100;
					removeCallback_();
					SimUIManager.EndAcceptButtonPress();
					DRAROTEC.SysUIUtil.PlayReverse(view_.profileWindow.anim);
					phase++;
					break;
				case 101:
					if (view_.profileWindow.anim.isPlaying) return;
					Done(inputResult_);
					break;
			}
		}

		public override void cmdShow() {
			SelfCommand(base.cmdShow, args[0]);
			Done();
		}

		private void addCallback_() {
			view_.profileWindow.okButton.onPressOn += OnPressOk;
		}

		private void removeCallback_() {
			view_.profileWindow.okButton.onPressOn -= OnPressOk;
		}

		private void OnPressOk(int buttonNo) {
			inputResult_ = new SimWindowInputResult() {
				changeType = SimWindowChangeType.Close,
			};
		}

	}
}
