/*
 * Plays the orb slot result animation for one gear slot, then waits for the player to dismiss it.
 * OnInitialize builds the view from the four constructor values, and cmdCreate creates and sets up
 * that view over three phases. cmdInput is a phase machine: phase 0 starts the effects, phases 10
 * to 15 step through the base and success animations, phase 20 shows the result screen, and phase
 * 30 polls for input. The skip callbacks only set flags, which cmdInput reads on its next call to
 * jump ahead. isEnd_ is kept across re-entry, so a window that already reached the result goes
 * straight back to waiting.
 */
using UnityEngine;

namespace Simulation {
	// --------------------------------------------------------------------

	/// <summary>
	/// 装飾珠スロット ウィンドウ クラス
	/// </summary>
	public class SimOrbSlotAnimWindow : SimWindowBase {
		/// <summary>
		/// 装飾珠スロットビュー
		/// </summary>
		private SimOrbSlotAnimView view_ = null;

		/// <summary>
		/// ウィンドウの入力結果
		/// </summary>
		private SimWindowInputResult inputResult_ = null;

		/// <summary>
		/// シーケンスのリクエスト
		/// </summary>
		private DRAROTEC.SysCommandRequest cmdRequest_ = null;

		/// <summary>
		/// 作成武具データ
		/// </summary>
		private SimJsonGearData gearData_;

		/// <summary>
		/// スロット番号
		/// </summary>
		private int slotNum_;

		/// <summary>
		/// 装飾珠の交換結果
		/// </summary>
		private bool isSuccess_;

		/// <summary>
		/// 装飾珠の付加結果
		/// </summary>
		private bool isStrength_;

		/// <summary>
		/// アニメーション再生時間
		/// </summary>
		private float animStartFrame_;

		/// <summary>
		/// スキップ制御用
		/// </summary>
		private bool skipFlg_;

		/// <summary>
		/// アニメーションスキップ制御用
		/// </summary>
		private bool isAnimSkip_;

		/// <summary>
		/// 音ID
		/// </summary>
		private int seId_;

		/// <summary>
		/// Endの制御
		/// </summary>
		private bool isEnd_;

		// --------------------------------------------------------------------

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public SimOrbSlotAnimWindow(SimJsonGearData powerUpGearData, int slotNum, bool isSuccess, bool isStrength) : base() {
			// The constructor only stores its arguments; OnInitialize passes the same four values
			// on to the view.
			this.gearData_		= powerUpGearData;
			this.slotNum_		= slotNum;
			this.isSuccess_		= isSuccess;
			this.isStrength_	= isStrength;
		}

		// --------------------------------------------------------------------
		public override SimViewBase OnInitialize() {
			this.menuTitle = DRAROTEC.SysTextData.GetText("equip_orb_slot_result");
			this.view_ = new SimOrbSlotAnimView(this.gearData_, this.slotNum_, this.isSuccess_, this.isStrength_);
			// isEnd_ starts false, so the first run of cmdInput phase 0 plays the full animation
			// sequence.
			this.isEnd_ = false;
			return this.view_;
		}

		// --------------------------------------------------------------------
		/// <summary>
		/// コマンドの作成
		/// </summary>
		public override void cmdCreate() {
			// Phase 2 runs only after the view's own cmdCreate has been waited on in phase 1, so
			// Setup always works on a created view.
			switch (this.phase) {
				case 0:
					this.phase++;
					break;
				case 1:
					this.WaitCommand(this.view_, this.view_.cmdCreate);
					this.phase++;
					break;
				case 2:
					view_.Setup(this.gearData_, SimParamManager.jsonPlayerData.hunter.weapon.id, SimParamManager.jsonPlayerData.hunter.gender);
					this.Done();
					break;
			}
		}

		// --------------------------------------------------------------------

		/// <summary>
		/// 入力の受付
		/// </summary>
		public override void cmdInput() {
			switch (this.phase) {
				// 開始
				case 0:
					// Phase 0 clears the input state and both skip flags before choosing between
					// the animated path and the direct return to input.
					this.phase = 0;
					this.inputResult_ = null;
					this.cmdRequest_ = null;
					this.skipFlg_ = false;
					this.isAnimSkip_ = false;

					// isEnd_ is set only in phase 20, so this branch re-registers the callbacks
					// and re-enables button input without replaying any animation.
					if (this.isEnd_) {
						this.addCallback_();
						SimUIManager.BeginAcceptButtonPress();
						this.phase = 30;
						break;
					}

					// animStartFrame_ counts down in seconds: phase 10 subtracts Time.deltaTime
					// per call while it is positive; for example, 0.5 at 60 frames per second
					// lasts about 30 calls.
					this.animStartFrame_ = this.view_.baseAnimStartFrame;

					this.WaitCommand(SimUIManager.menuTitle, SimUIManager.menuTitle.cmdHide);
					this.addCallback_();
					this.view_.compositionAdd.gameObject.SetActive(true);
					this.view_.compositionAdd.addAnimation.Play();
					this.seId_ = DRAROTEC.SysAudioPlayer.PlaySE("se_synthesis_effect01");
					// Button presses stay off during the animations; skipping reaches the window
					// only through the callbacks registered above.
					SimUIManager.EndAcceptButtonPress();
					this.phase = 10;
					break;

				case 10:
					this.phase = 10;
					// A skip falls into phase 11 in the same call, which falls into phase 12 while
					// the flag is still set, so the wait costs no extra call.
					if (this.isAnimSkip_ == true) {
						goto case 11;
					}
					if (this.animStartFrame_ > 0) {
						this.animStartFrame_ -= UnityEngine.Time.deltaTime;
						break;
					}

					// 素材の合成エフェクト
					this.view_.compositionBase.baseAnimation.Play(this.isSuccess_ ? "composition_base_success" : "composition_base_failure");
					this.phase++;
					break;

				case 11:
					this.phase = 11;
					if (this.isAnimSkip_ == true) {
						goto case 12;
					}
					if (this.view_.compositionBase.baseAnimation.isPlaying == true) {
						break;
					}
					this.phase++;
					break;

				case 12:
					this.phase = 12;
					// This must be the same clip name that phase 10 played, or the indexer would
					// not find the running clip.
					string aName = this.isSuccess_ ? "composition_base_success" : "composition_base_failure";
					this.view_.compositionAdd.gameObject.SetActive(false);
					// アニメーション終了位置に移動
					this.view_.compositionBase.baseAnimation[aName].time = this.view_.compositionBase.baseAnimation[aName].length;
					// Only isAnimSkip_ is cleared, so a skip event in the base animation does not
					// also cut the success animation; skipFlg_ stays set.
					this.isAnimSkip_ = false;
					this.view_.skipButton.isEnable = true;
					this.view_.skipButton.gameObject.SetActive(true);
					this.view_.compositionSuccess.gameObject.SetActive(true);
					this.view_.compositionSuccess.successAnimation.Play();

					// 交換の場合は装飾珠合成エフェクト
					if (skipFlg_ == false) {
						if (this.isSuccess_ == true) {
							this.seId_ = DRAROTEC.SysAudioPlayer.PlaySE("se_synthesis_success02");
						}
						else {
						}
						this.phase++;
						break;
					}
					// スキップ処理があった場合
					goto case 13;

				// 合成成功エフェクト
				case 13:
					this.phase = 13;
					// スキップ処理があった場合
					if (skipFlg_ == true) {
						goto case 15;
					}
					if (this.isAnimSkip_ == true) {
						goto case 14;
					}
					if (this.view_.compositionSuccess.successAnimation.isPlaying == true) {
						break;
					}
					this.phase++;
					break;

				case 14:
					this.phase = 14;
					this.view_.compositionSuccess.gameObject.SetActive(false);
					// seId_ holds the last effect sound started, so only that one is stopped.
					DRAROTEC.SysAudioPlayer.StopSEId(this.seId_);
					this.isAnimSkip_ = false;
					this.phase++;
					break;

				case 15:
					// Phase 15 swaps the effect objects for the result objects and stops the last
					// effect sound.
					this.view_.compositionAdd.gameObject.SetActive(false);
					this.view_.compositionSuccess.gameObject.SetActive(false);
					this.view_.orbStrengthResult.gameObject.SetActive(true);	// 付加/解除 画面表示
					this.view_.compositionResult.gameObject.SetActive(true);
					this.view_.compositionBase.gameObject.SetActive(false);
					this.view_.compositionBg.SetActive(false);

					DRAROTEC.SysAudioPlayer.StopSEId(this.seId_);
					this.phase = 20;
					break;
				case 20:
					this.view_.compositionResult.okButton.gameObject.SetActive(true);

					this.WaitCommand(SimUIManager.menuTitle, SimUIManager.menuTitle.cmdShow, this.menuTitle, false, true);
					this.view_.skipButton.gameObject.SetActive(false);

					SimUIManager.BeginAcceptButtonPress();
					// After a failed result the menu buttons stay disabled until phase 30 or 100
					// takes input and enables them again.
					if (!this.isSuccess_) {
						SimUIManager.menuButtons.isEnable = false;
					}
					// Setting isEnd_ here makes any later pass through phase 0 skip to input.
					this.isEnd_ = true;
					this.phase = 30;
					break;

				// 入力の受付
				case 30:
					if (this.cmdRequest_ != null) {
						goto case 100;
					}

					// The result comes from OkButtonOnClick or from SimUIManager.inputResult, and
					// this phase polls every call until one of them is non-null.
					if (this.inputResult_ == null) {
						this.inputResult_ = SimUIManager.inputResult;
						if (this.inputResult_ == null) {
							break;
						}
					}
					// The callbacks and button input are turned off before Done, so no handler can
					// change inputResult_ after the window has finished.
					this.removeCallback_();
					SimUIManager.EndAcceptButtonPress();

					// 交換失敗ならば
					if (!this.isSuccess_) {
						SimUIManager.menuButtons.isEnable = true;
					}
					this.Done(this.inputResult_);
					break;

				// シーケンスの終了待ち
				case 100:
					this.phase = 100;
					this.removeCallback_();
					SimUIManager.EndAcceptButtonPress();

					// 交換失敗ならば
					if (!this.isSuccess_) {
						SimUIManager.menuButtons.isEnable = true;
					}

					// Phase 101 finishes only when the request's result is a SimWindowInputResult;
					// otherwise it keeps checking on later calls.
					this.WaitRequest(this.cmdRequest_);
					this.phase++;
					break;

				case 101:
					this.inputResult_ = this.cmdRequest_.result as SimWindowInputResult;
					if (this.inputResult_ != null) {
						this.Done(this.inputResult_);
						break;
					}
					break;
			}
		}

		// --------------------------------------------------------------------
		/// <summary>
		/// ウィンドウが再度表示されたときの処理
		/// </summary>
		public override void cmdShow() {
			SimUIManager.ticker.Setup(10122);
			SelfCommand(base.cmdShow, args[0]);
			Done();
		}

		// --------------------------------------------------------------------

		/// <summary>
		/// コールバック関数登録
		/// </summary>
		private void addCallback_() {
			// Each addCallback_ call is paired with one removeCallback_ call in phase 30 or 100,
			// so handlers are not stacked on re-entry.
			this.view_.skipButton.onPressOn				+= this.SkipAnimOnPress;
			this.view_.compositionResult.okButton.onClick += this.OkButtonOnClick;
			this.view_.compositionBase.skipEvent.onPress	+= this.OnPressSkipEvent;
		}

		// --------------------------------------------------------------------

		/// <summary>
		/// コールバック関数登録
		/// </summary>
		private void removeCallback_() {
			this.view_.skipButton.onPressOn					-= this.SkipAnimOnPress;
			this.view_.compositionResult.okButton.onClick	-= this.OkButtonOnClick;
			this.view_.compositionBase.skipEvent.onPress	-= this.OnPressSkipEvent;
		}

		/// <summary>
		/// OKボタン押下時処理
		/// </summary>
		private void OkButtonOnClick(int buttonNo) {
			// The Back result is not returned here; phase 30 picks it up on its next call.
			this.inputResult_ = new SimWindowInputResult();
			this.inputResult_.changeType = SimWindowChangeType.Back;
		}

		/// <summary>
		/// スキップボタン押下時処理
		/// </summary>
		private void SkipAnimOnPress(int buttonNo) {
			// The skip button sets both flags, hides itself and turns off the skip event so that
			// the event cannot fire again.
			this.skipFlg_ = true;
			this.isAnimSkip_ = true;
			this.view_.skipButton.isEnable = false;
			this.view_.skipButton.gameObject.SetActive(false);
			// アニメイベントを切る
			view_.compositionBase.skipEvent.enabled = false;
		}

		/// <summary>
		/// スキップ
		/// </summary>
		public void OnPressSkipEvent(GameObject go, bool isPress) {
			// Only press-down counts, and the event turns itself off after the first press.
			if (isPress == true) {
				// スキップさせる
				this.isAnimSkip_ = true;
				// アニメイベントを切る
				view_.compositionBase.skipEvent.enabled = false;
			}
		}
	}
	// --------------------------------------------------------------------
} // namespace Simulation

// --------------------------------------------------------------------
// EOF
