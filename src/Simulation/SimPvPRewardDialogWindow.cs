/*
 * Runs the PvP reward dialog. It hands the three reward lists to SimPvPRewardDialogView, waits for
 * the view to build, then loops in cmdInput. Button callbacks only record which button was
 * pressed. The loop detaches them, runs cmdTabChange or cmdDiaLogEnd as a sub-command, and at
 * phase 100 either finishes with that command's result or restarts at phase 0. cmdDiaLogEnd
 * produces a Close result once the dialog's closing animation stops.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation {
	public class SimPvPRewardDialogWindow : SimWindowBase {

		/// <summary>
		/// What the last callback recorded; None means no press since addCallback_ reset it.
		/// </summary>
		enum ButtonPress {
			None,
			Tab,
			Ok,
		}

		// 報酬データ
		SimJsonPvPRewardData[] badgeRewardData_;
		SimJsonPvPRewardData[] rivalRewardData_;
		SimJsonPvPRewardData[] allRewardData_;

		private SimPvPRewardDialogView view_;
		private SimWindowInputResult inputResult_ = null;
	
		// ダイアログ
		ButtonPress buttonPress_;
		int buttonNo_;
		
		/// <summary>
		/// コンストラクタ。
		/// </summary>
		public SimPvPRewardDialogWindow(SimJsonPvPRewardData[] badgeReward, SimJsonPvPRewardData[] rivalReward, SimJsonPvPRewardData[] allReward) {
			// リストデータ設定
			badgeRewardData_ = badgeReward;
			rivalRewardData_ = rivalReward;
			allRewardData_ = allReward;
		}
		
		/// <summary>
		/// 実行準備を行います。
		/// </summary>
		public override SimViewBase OnInitialize() {
			view_ = new SimPvPRewardDialogView();
			return view_;
		}
		
		/// <summary>
		/// 生成コマンド。
		/// </summary>
		public override void cmdCreate() {
			
			switch( phase ) {
			case 0:
				// リストデータ設定
				view_.badgeRewardData = badgeRewardData_;
				view_.rivalRewardData = rivalRewardData_;
				view_.allRewardData = allRewardData_;
				
				++phase;
				break;
				
			case 1:
				WaitCommand(view_, view_.cmdCreate);
				++phase;
				break;
				
			case 2:
				// 初期化は終了
				Done();
				break;
			}
		}
		
		/// <summary>
		/// 入力待ちコマンド。
		/// </summary>
		public override void cmdInput() {
			switch( phase ) {
			case 0:
				phase = 0;
				inputResult_ = null;
				
				addCallback_();
				SimUIManager.BeginAcceptButtonPress();
				view_.ResetScroll();
				++phase;
				break;
				
			case 1:
				//エスケープ
				if (Input.GetKeyDown(KeyCode.Escape)) {
					OnPressOk(0);
				}

				// ボーナス画面が開かれたら、止まる
				if (inputResult_ == null) {
					inputResult_ = SimUIManager.inputResult;
				}

				// With no press and no outside result, the method returns and polls again on the
				// next tick.
				if( buttonPress_ == ButtonPress.None && inputResult_ == null ) {
					return;
				}
				
				removeCallback_();
				SimUIManager.EndAcceptButtonPress();
				
				// An outside result takes precedence over a recorded press.
				if( inputResult_ != null ) {
					Done( inputResult_ );
					break;
				}
				
				switch( buttonPress_ ) {
				case ButtonPress.Tab:
					// タブ切り替え時
					SelfCommand(cmdTabChange, buttonNo_);
					break;
				case ButtonPress.Ok:
					// [OK] 終了処理へ
					SelfCommand(cmdDiaLogEnd, buttonNo_);
					break;
				}
				// Phase 100 reads the sub-command's result through lastRequest. cmdTabChange gives
				// none, so input restarts, while cmdDiaLogEnd gives Close, which ends the window.
				phase = 100;
				break;
				
			case 100:
				inputResult_ = lastRequest == null ? null : lastRequest.result as SimWindowInputResult;
				if( inputResult_ != null ) {
					Done( inputResult_ );
					return;
				}
				goto case 0;
			}
		}
		
		/// <summary>
		/// 表示。
		/// </summary>
		public override void cmdShow() {
			SelfCommand(base.cmdShow, args[0]);
			// 待たない
			Done();
		}
		
		/// <summary>
		/// タブが変更された時
		/// </summary>
		private void cmdTabChange() {
			switch (phase) {
				case 0:
					// Forwards the tab number to the view, which rebuilds the list for that tab.
					WaitCommand(view_, view_.cmdTabChange, args[0]);
					++phase;
					break;
				
				case 1:
					Done();
					break;
			}
		}
		
		/// <summary>
		/// 報酬ダイアログ終了処理
		/// </summary>
		private void cmdDiaLogEnd() {
			switch( phase ) {
				case 0:				
					// Plays the dialog animation backwards; phase 1 waits until it stops before
					// returning Close.
					SysUIUtil.PlayReverse(view_.rewardDialog.anime);
					++phase;
					break;
				
				case 1:
					if( view_.rewardDialog.anime.isPlaying ) {
						return;
					}
	
					Done(inputResult_ = new SimWindowInputResult { changeType=SimWindowChangeType.Close });
					break;
			}
		}
		
		/// <summary>
		/// 破棄。
		/// </summary>
		public override void cmdRelease() {
			
			// 各ダイアログ初期化
			SimParamManager.jsonItemGet = null;
			
			// Shared item-get data on SimParamManager is cleared before the base release runs.
			base.cmdRelease();
		}
		
		/// <summary>
		/// コールバックを追加。
		/// </summary>
		private void addCallback_() {
			// Reset each time phase 0 runs, so a press handled in the previous round is not acted
			// on again.
			buttonPress_ = ButtonPress.None;
			buttonNo_ = 0;
			
			view_.rewardDialog.buttonOk.onPressOn += OnPressOk;
			for (int i = 0; i < view_.rewardDialog.buttonTab.Length; i++) {
				view_.rewardDialog.buttonTab[i].button.onPressOn += OnPressTab;
			}
		}
		
		/// <summary>
		/// コールバックを削除。
		/// </summary>
		private void removeCallback_() {
			view_.rewardDialog.buttonOk.onPressOn -= OnPressOk;
			for (int i = 0; i < view_.rewardDialog.buttonTab.Length; i++) {
				view_.rewardDialog.buttonTab[i].button.onPressOn -= OnPressTab;
			}
		}
		
		/// <summary>
		/// タブが押された時。
		/// </summary>
		private void OnPressTab(int buttonNo) {
			buttonPress_ = ButtonPress.Tab;
			buttonNo_ = buttonNo;
		}

		/// <summary>
		/// Okボタンが押された時。
		/// </summary>
		private void OnPressOk(int buttonNo) {
			buttonPress_ = ButtonPress.Ok;
			buttonNo_ = buttonNo;
		}
		
	}
	
}
