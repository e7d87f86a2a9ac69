/*
 * Runs the option-support screen: creates the view, shows it with a ticker, then drives a polled,
 * phased input loop over the dialog's two buttons. Phase 0 of cmdInput resets state, subscribes
 * the button handlers and opens button input; phase 1 checks the fields those handlers set on each
 * call. Copy-id stores a confirm-dialog request that is awaited through phases 100 and 101, and
 * the support button opens a web view and waits through phases 200 to 202. Both paths return to
 * phase 0 unless they produce a result. Any other result read from SimUIManager ends the command.
 */
using UnityEngine;

namespace Simulation {
	/**
	 * <summary>オプションのサポート画面.
	 */
	public class SimOptionSupportWindow : SimWindowBase {
		/** ビュー. */ private SimOptionSupportView view_ = null;
		/** 入力結果. */private SimWindowInputResult inputResult_ = null;
		/** コマンドリクエスト. */private DRAROTEC.SysCommandRequest cmdRequest_ = null;
		/** 応援タップ. */private bool isSupport_;

		//==============================================
		/**
		 * <summary>コンストラクタ.</summary>
		 */
		public SimOptionSupportWindow() {
		}

		/**
		 * <summary>初期化時の処理.
		 */
		public override SimViewBase OnInitialize() {
			menuTitle = DRAROTEC.SysTextData.GetText("option_support");

			// ビューの生成.
			view_ = new SimOptionSupportView();

			return view_;
		}

		/**
		 * <summary>生成.
		 */
		public override void cmdCreate() {
			switch(phase) {
				case 0:
					// ビューの生成.
					WaitCommand(view_, view_.cmdCreate);
					++phase;
					break;

				case 1:
					// 終了.
					Done(null);
					break;
			}
		}

		/**
		 * <summary>表示.
		 */
		public override void cmdShow() {
			SimUIManager.ticker.Setup(TickerDef.OPTION_SUPPORT);
			// The first argument given to this command is passed on to the base show.
			SelfCommand(base.cmdShow, args[0]);

			// 終了.
			Done(null);
		}

		/**
		 * <summary>入力.
		 */
		public override void cmdInput() {
			switch(phase) {
				case 0:
					// Case 0 is also reached by goto from cases 101 and 202, where phase still
					// holds 101 or 202; resetting it here makes the ++phase below land on 1 again.
					phase = 0;
					inputResult_ = null;
					cmdRequest_ = null;

					//==============================================
					// Callback設定.
					//==============================================
					addCallback_();

					//==============================================
					// ボタンの入力受付を開始するように指示.
					//==============================================
					SimUIManager.BeginAcceptButtonPress();

					++phase;
					break;

				case 1:
					//==============================================
					// 入力待ち.
					//==============================================

					// コマンド要求.
					if(cmdRequest_ != null) {
						// Set to 100 so the ++phase below makes it 101, and the next call handles
						// the dialog result in case 101.
						phase = 100;
						removeCallback_();

						//==============================================
						// ボタンの入力受付を終了するように指示.
						//==============================================
						SimUIManager.EndAcceptButtonPress();

						//==============================================
						// モーダルウィンドウ表示コマンド.
						//==============================================
						WaitRequest(cmdRequest_);
						++phase;
					}
					// 応援タップ.
					else if(isSupport_) {
						// With ++phase below this becomes 201; cases 201 and 202 then take two
						// more calls before input restarts at phase 0.
						phase = 200;
						removeCallback_();

						//==============================================
						// ボタンの入力受付を終了するように指示.
						//==============================================
						SimUIManager.EndAcceptButtonPress();

						// こちら側で表示ページを制御.
						inputResult_ = SimWebViewWindow.Create(5);
						if(inputResult_ != null) {
							Done(inputResult_);
							break;
						}

						++phase;
					} else {
						// When neither flag is set, the shared input result is polled; break keeps
						// phase at 1 until one appears.
						if(inputResult_ == null) {
							// 戻り値が設定されている場合はそれを使用.
							inputResult_ = SimUIManager.inputResult;
							if(inputResult_ == null) {
								break;
							}
						}

						removeCallback_();

						//==============================================
						// ボタンの入力受付を終了するように指示.
						//==============================================
						SimUIManager.EndAcceptButtonPress();

						//==============================================
						// 終了.
						//==============================================
						Done(inputResult_);
					}
					break;

				// 別ウィンドウ表示.
				case 101:
					// The "as" cast yields null for any other result type, which sends control
					// back to phase 0 to accept input again.
					inputResult_ = cmdRequest_.result as SimWindowInputResult;
					if(inputResult_ != null) {
						Done(inputResult_);
						break;
					}
					goto case 0;

				// 応援画面.
				case 201:
					++phase;
					break;

				case 202:
					goto case 0;
			}
		}

		//==============================================
		// Other fucntions
		//==============================================
		/**
		 * <summary>Callbackの追加.</summary>
		 */
		private void addCallback_() {
			// Cleared here so a tap from an earlier round does not retrigger the support path when
			// phase 0 runs again.
			isSupport_ = false;
			view_.dialog.buttonCopyId.onPressOn += OnPressCopyId;
			view_.dialog.buttonSupport.onPressOn += OnPressSupport;
		}
		
		/**
		 * <summary>Callbackの削除.</summary>
		 */
		private void removeCallback_() {
			// Unsubscribing on every exit from phase 1 keeps handlers from being added twice when
			// phase 0 subscribes again.
			view_.dialog.buttonCopyId.onPressOn -= OnPressCopyId;
			view_.dialog.buttonSupport.onPressOn -= OnPressSupport;
		}

		/**
		 * <summary>アカウントIDコピー.</summary>
		 */
		private void OnPressCopyId(int buttonNo) {
			var accountId = DRAROTEC.SysAccount.accountId;
			CopyClipBoardPlugin.SetClipBoard(accountId);
			// A non-null cmdRequest_ is what phase 1 checks, so this assignment moves input to the
			// confirm-dialog wait.
			cmdRequest_ = SimSeqMessageDialog.CreateConfirm(DRAROTEC.SysTextData.GetText("option_support_confirm"), DRAROTEC.SysUIPanelId.Dialog).request;
		}
		
		/**
		 * <summary>応援リンク.</summary>
		 */
		private void OnPressSupport(int buttonNo) {
			isSupport_ = true;
		}
	}
}
