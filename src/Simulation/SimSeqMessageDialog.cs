/*
 * Shows a modal message dialog as a step-by-step sequence. Each constructor stores the title,
 * message and up to three buttons, then appends the instance to a static queue. On each call,
 * cmdEntry does one step: it starts three asynchronous prefab loads, waits for them and for this
 * instance to reach the head of the queue, builds the dialog on the chosen panel and plays its
 * opening animation. It then polls for a pressed button or a suspend request, plays the animation
 * in reverse, releases resources and passes the result to Done. The queue makes dialogs appear one
 * at a time, and the current head's panel layer holds the raycast priority until OnDestroy removes
 * it from the queue.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;
using DRAROTEC;

namespace Simulation
{
	///
	/// <summary>
	/// メッセージダイアログ表示シーケンスクラス
	/// </summary>
	public class SimSeqMessageDialog : SysSequenceBase
	{
		/// <summary>
		/// 押されたボタンの番号（１から。「いいえ」「はい」ダイアログは No=1, Yes=2）
		/// </summary>
		public enum Result
		{
			/// <summary>
			/// Returned when nothing was read from the dialog, for example when it was suspended
			/// before any press, because result_ starts at 0.
			/// </summary>
			None = 0,
			Button1 = 1,
			Button2 = 2,
			Button3 = 3,
			/// <summary>
			/// These are aliases, so No equals Button1 and Yes and Ok equal Button2; comparisons
			/// cannot tell the aliases apart.
			/// </summary>
			No = 1,
			Yes = 2,
			Ok = 2,
		}

		#region シーケンス実装

		#region シーケンスの機能

		///
		/// <summary>
		/// シーケンス開始コンストラクタ.
		/// </summary>
		///
		public SimSeqMessageDialog(string message,
			SimDialogButtonInfo button1 = null,
			SimDialogButtonInfo button2 = null,
			SimDialogButtonInfo button3 = null)
		{
			// 初期化
			initialize_(SysTextData.GetText("common_confirm"), message, button1, button2, button3);
		}

		///
		/// <summary>
		/// シーケンス開始コンストラクタ.
		/// </summary>
		///
		public SimSeqMessageDialog(string title, string message,
			SimDialogButtonInfo button1 = null,
			SimDialogButtonInfo button2 = null,
			SimDialogButtonInfo button3 = null)
		{
			// 初期化
			initialize_(title, message, button1, button2, button3);
		}

		///
		/// <summary>
		/// シーケンス開始コンストラクタ.
		/// </summary>
		///
		/// <param name="panelId">
		/// ダイアログ表示レイヤーパネルID.
		/// </param>
		///
		public SimSeqMessageDialog(string message, SysUIPanelId panelId,
			SimDialogButtonInfo button1 = null,
			SimDialogButtonInfo button2 = null,
			SimDialogButtonInfo button3 = null)
		{
			// 表示レイヤーパネルIDの設定
			panelId_ = panelId;

			// 初期化
			initialize_(SysTextData.GetText("common_confirm"), message, button1, button2, button3);
		}

		///
		/// <summary>
		/// シーケンス開始コンストラクタ.
		/// </summary>
		///
		/// <param name="panelId">
		/// ダイアログ表示レイヤーパネルID.
		/// </param>
		///
		public SimSeqMessageDialog(string title , string message, SysUIPanelId panelId,
			SimDialogButtonInfo button1 = null,
			SimDialogButtonInfo button2 = null,
			SimDialogButtonInfo button3 = null)
		{
			// 表示レイヤーパネルIDの設定
			panelId_ = panelId;

			// 初期化
			initialize_(title, message, button1, button2, button3);
		}

        /// <summary>
        /// 「はい」「いいえ」ダイアログ表示
        /// </summary>
		public static SimSeqMessageDialog CreateYesNo(string message, SysUIPanelId panelId = SysUIPanelId.Dialog)
		{
			// No goes in the first slot and Yes in the second, which lines up with Result.No = 1
			// and Result.Yes = 2.
			return new SimSeqMessageDialog(SysTextData.GetText("common_confirm"), message, panelId, SimDialogButtonInfo.No, SimDialogButtonInfo.Yes, null);
		}
		/// <summary>
		/// 「はい」ダイアログ表示
		/// </summary>
		public static SimSeqMessageDialog CreateConfirm(string message, SysUIPanelId panelId = SysUIPanelId.Dialog)
		{
			return new SimSeqMessageDialog(SysTextData.GetText("common_confirm"), message, panelId, SimDialogButtonInfo.Confirm, null, null);
		}

        /// <summary>
		/// 「閉じる」ダイアログ表示
		/// </summary>
        public static SimSeqMessageDialog CreateClose(string message, SysUIPanelId panelId = SysUIPanelId.Dialog)
		{
			return new SimSeqMessageDialog(SysTextData.GetText("common_confirm"), message, panelId, SimDialogButtonInfo.Close, null, null);
		}

	    /// <summary>
	    /// エラーダイアログ表示
	    /// </summary>
	    public static SimSeqMessageDialog CreateError(string message, SysUIPanelId panelId = SysUIPanelId.Dialog)
		{
			// Same buttons as CreateConfirm; only the title text key differs.
			return new SimSeqMessageDialog(SysTextData.GetText("common_error"), message, panelId, SimDialogButtonInfo.Confirm, null, null);
		}

		/// <summary>
		/// はい、いいえの選択肢のあるダイアログ
		/// 最初はいいえが選択されている
		/// </summary>
		public static SimSeqMessageDialog CreateYesNoEnable(string message, SysUIPanelId panelId = SysUIPanelId.Dialog)
		{
			// Differs from CreateYesNo only in using NoEnable for the first button.
			return new SimSeqMessageDialog(SysTextData.GetText("common_confirm"), message, panelId, SimDialogButtonInfo.NoEnable, SimDialogButtonInfo.Yes, null);
		}

        /// <summary>
        /// 「はい」「いいえ」ダイアログ表示
        /// </summary>
		public static SimSeqMessageDialog CreateYesNo(string title, string message, SysUIPanelId panelId = SysUIPanelId.Dialog)
		{
			// Title-taking overloads behave like the ones above, but use the caller's title
			// instead of the looked-up confirm or error text.
			return new SimSeqMessageDialog(title, message, panelId, SimDialogButtonInfo.No, SimDialogButtonInfo.Yes, null);
		}
		/// <summary>
		/// 「はい」ダイアログ表示
		/// </summary>
		public static SimSeqMessageDialog CreateConfirm(string title, string message, SysUIPanelId panelId = SysUIPanelId.Dialog)
		{
			return new SimSeqMessageDialog(title, message, panelId, SimDialogButtonInfo.Confirm, null, null);
		}

        /// <summary>
		/// 「閉じる」ダイアログ表示
		/// </summary>
        public static SimSeqMessageDialog CreateClose(string title, string message, SysUIPanelId panelId = SysUIPanelId.Dialog)
		{
			return new SimSeqMessageDialog(title, message, panelId, SimDialogButtonInfo.Close, null, null);
		}

	    /// <summary>
	    /// エラーダイアログ表示
	    /// </summary>
	    public static SimSeqMessageDialog CreateError(string title, string message, SysUIPanelId panelId = SysUIPanelId.Dialog)
		{
			return new SimSeqMessageDialog(title, message, panelId, SimDialogButtonInfo.Confirm, null, null);
		}

		/// <summary>
		/// はい、いいえの選択肢のあるダイアログ
		/// 最初はいいえが選択されている
		/// </summary>
		public static SimSeqMessageDialog CreateYesNoEnable(string title, string message, SysUIPanelId panelId = SysUIPanelId.Dialog)
		{
			return new SimSeqMessageDialog(title, message, panelId, SimDialogButtonInfo.NoEnable, SimDialogButtonInfo.Yes, null);
		}

		/// <summary>
		/// 処理中のダイアログを消す
		/// </summary>
		public void SuspendDialog()
		{
			// The flag is only read in phase 3, so a suspended dialog still loads, appears and
			// plays its opening animation before it closes without reading a button result.
			suspend_ = true;
		}

		#region 生成データ

		///
		/// <summary>
		/// トグルのあるダイアログ.
		/// </summary>
		///
		/// <value>
		/// The is toggle.
		/// </value>
		public bool isToggle { get; set; }

		///
		/// <summary>
		/// テキストの位置を左寄せにする.
		/// </summary>
		///
		/// <value>
		/// The is left.
		/// </value>
		public bool isLeft
		{
			get
			{
				return isLeft_;
			}
			set
			{
				isLeft_ = value;
				// Before phase 1 builds the dialog there is nothing to update; phase 1 then
				// applies the stored value by assigning isLeft to itself.
				if(null != dialog_)
				{
					dialog_.alignment = isLeft_ ? NGUIText.Alignment.Left : NGUIText.Alignment.Center;
				}
			}
		}

		#endregion // 生成データ

		///
		/// <summary>
		/// 初期化.
		/// </summary>
		///
		private void initialize_(string message,
			SimDialogButtonInfo button1, 
			SimDialogButtonInfo button2, 
			SimDialogButtonInfo button3)
		{
			// 初期化
			initialize_(SysTextData.GetText("common_confirm"), message, button1, button2, button3);
		}

		///
		/// <summary>
		/// 初期化.
		/// </summary>
		///
		private void initialize_(string title, string message,
			SimDialogButtonInfo button1, 
			SimDialogButtonInfo button2, 
			SimDialogButtonInfo button3)
		{
			// タイトルの保存
			title_ = title;

			// メッセージの保存
			message_ = message;

			// ボタン配列の構築
			List<SimDialogButtonInfo> l = new List<SimDialogButtonInfo>();
			// Null buttons are skipped, so later buttons move up; for example (A, null, C) becomes
			// the two-element array [A, C].
			if(null != button1) l.Add(button1);
			if(null != button2) l.Add(button2);
			if(null != button3) l.Add(button3);
			// addDialogList_ reads panelId_, which is why the panel-taking constructors assign
			// panelId_ before calling initialize_.
			buttons_ = l.ToArray();

			// 順次表示リストに追加
			addDialogList_(this);
		}

		///
		/// <summary>
		/// データ破棄時の処理.
		/// </summary>
		///
		protected override void OnDestroy()
		{
			// リソース解放
			release_();

			// 順次表示リストから削除
			removeDialogList_(this);
		}

		///
		/// <summary>
		/// リソース解放.
		/// </summary>
		///
		private void release_()
		{
			// ダイアログの破棄
			if(null != goDialog_)
			{
				// release_ can run twice (phase 4 and OnDestroy); clearing each field makes the
				// second call do nothing.
				UnityEngine.Object.Destroy(goDialog_);
				goDialog_ = null;
			}
			dialog_ = null;

			// 読み込んだリソースの解放
			if(null != requests_)
			{
				foreach(SysResourceRequest request in requests_)
				{
					// Every request is unloaded, including the Dialog or Toggle prefab that was
					// not used.
					request.UnloadAsset();
				}
				requests_ = null;
			}
		}

		#endregion // シーケンスの機能

		#region シーケンス処理

		///
		/// <summary>
		/// シーケンスコマンドエントリー.
		/// </summary>
		///
		/// <remarks>
		/// このメソッドは SysSequenceBase 工程リクエスト管理から
		/// 呼び出されます。サブクラスからシーケンスを終了するときは
		/// Done()を呼び出します。
		/// </remarks>
		///
		protected override void cmdEntry()
		{
			// Each call runs at most one step; returning or breaking without phase++ repeats the
			// same step on the next call.
			switch(phase)
			{
			case 0: // リソースのロード開始
				// requests_ is indexed by ResourceType, so ResourceNames must list its paths in
				// the same order as the enum.
				requests_ = new SysResourceRequest[(int)ResourceType.Num];
				for(int i = 0; i < (int)ResourceType.Num; ++i)
				{
					requests_[i] = SysResourceLoader.Load(ResourceNames[i], SysResourceLoadType.Async);
				}
				phase++;
				break;
			case 1: // リソースのロード待ち
				for(int i = 0; i < (int)ResourceType.Num; ++i)
				{
					// All three loads must finish, even though only one of the Dialog and Toggle
					// prefabs will be instantiated.
					if(!requests_[i].isDone)
					{
						return;
					}
				}
				// １番目のダイアログ以外は先に処理
				if(dialogs_ [0] != this)
				{
					// Queued dialogs stop here after loading and only continue once earlier
					// dialogs are destroyed and this one becomes dialogs_[0].
					return;
				}

				// ダイアログの生成
				SysUIPanel panel = SysUIPanelManager.GetPanel(panelId_);
				// isToggle is read only here, so it has to be set before this step; later changes
				// have no effect.
				goDialog_ = SysUIPanelManager.Instantiate2d(panelId_, SysUIAnchorType.Center, requests_[isToggle ? (int)ResourceType.Toggle : (int)ResourceType.Dialog].prefab);
				// Puts the whole hierarchy on the same layer as the panel it was created under.
				goDialog_.SetLayerRecursively(panel.gameObject.layer);
				dialog_ = goDialog_.GetComponent<SimUIMessageDialog>();
				// The dialog is drawn one depth above its panel.
				dialog_.Setup(message_, buttons_, requests_[(int)ResourceType.Button].prefab, panel.panel.depth + 1);
				dialog_.SetTitle(title_);
				// Assigning the property to its own stored value re-runs the setter, which now has
				// a dialog to align.
				this.isLeft = isLeft_;

				// onReadyDialog runs only if it is assigned before this step. It gets the fully
				// set-up dialog before the opening animation starts.
				if(null != onReadyDialog)
				{
					onReadyDialog(this.dialog_);
				}

				// アニメーション再生
				activeAnimation_ = ActiveAnimation.Play(dialog_.animation, "common_window_01", AnimationOrTween.Direction.Forward);
				phase++;
				break;
			case 2: // アニメーションの完了を待つ
				if(activeAnimation_.isPlaying)
				{
					return;
				}
				// Button handling starts only after the opening animation has finished.
				dialog_.BeginAcceptButtonPress();
				phase++;
				break;
			case 3: // ボタン選択検出
				// Keeps waiting while nothing has been pressed and no suspend was requested.
				if(!suspend_ && dialog_.result == 0)
				{
					break;
				}
				// When suspended, result_ keeps its current value (0 unless set earlier), so Done
				// usually reports None.
				if(!suspend_)
				{
					result_ = dialog_.result;
				}
				dialog_.EndAcceptButtonPress();

				// アニメーション再生
				activeAnimation_ = ActiveAnimation.Play(dialog_.animation, "common_window_01", AnimationOrTween.Direction.Reverse);
				// The closing effect is the opening clip played in reverse.
				phase++;
				break;
			case 4: // アニメーションの完了を待つ
				if(activeAnimation_.isPlaying)
				{
					return;
				}
				// Resources are freed before Done, and the later OnDestroy call to release_ finds
				// nothing left to free.
				release_();
				Done(result_);
				break;
			}
		}

		#endregion // シーケンス処理

		#region メンバ
		///
		/// <summary>
		/// リソース名.
		/// </summary>
		///
		private string[] ResourceNames =
		{
			"Assets/Resources/Title/SimMessageDialog.prefab",
			"Assets/Resources/Title/SimMessageDialogToggle.prefab",
			"Assets/Resources/Title/SimDialogButton.prefab"
		};

		///
		/// <summary>
		/// ダイアログ表示レイヤーパネルID.
		/// </summary>
		///
		private SysUIPanelId panelId_ = SysUIPanelId.Dialog;
		
		///
		/// <summary>
		/// 表示リソースタイプ.
		/// </summary>
		///
		private enum ResourceType
		{
			/// <summary>
			/// Dialog and Toggle are the two alternative windows; Button is the prefab used for
			/// each button.
			/// </summary>
			Dialog,			///< ダイアログ
			Toggle,			///< トグル付きダイアログ
			Button,			///< ボタン
			/// <summary>
			/// Num is the entry count and sizes requests_; new entries must go before it and also
			/// be added to ResourceNames.
			/// </summary>
			Num
		}

		///
		/// <summary>
		/// 読み込みリクエスト.
		/// </summary>
		///
		private SysResourceRequest[] requests_;

		///
		/// <summary>
		/// ダイアログゲームオブジェクト.
		/// </summary>
		///
		private GameObject goDialog_;

		///
		/// <summary>
		/// ダイアログ情報.
		/// </summary>
		///
		private SimUIMessageDialog dialog_;

        /// <summary>
        /// Hook for adjusting the created SimUIMessageDialog after Setup and SetTitle have run.
        /// </summary>
        public System.Action<SimUIMessageDialog> onReadyDialog;

		///
		/// <summary>
		/// 選択されたボタンの結果.
		/// </summary>
		///
		private int result_;

		///
		/// <summary>
		/// ダイアログのタイトル(設定分).
		/// </summary>
		///
		private string title_;

		///
		/// <summary>
		/// ダイアログのメッセージ(設定分).
		/// </summary>
		///
		private string message_;

		///
		/// <summary>
		/// ダイアログのボタン情報(設定分).
		/// </summary>
		///
		private SimDialogButtonInfo[] buttons_;

		///
		/// <summary>
		/// アニメーションオブジェクト保持用.
		/// </summary>
		///
		private ActiveAnimation activeAnimation_;

		///
		/// <summary>
		/// ダイアログ処理を中断する.
		/// </summary>
		///
		private bool suspend_ = false;

		///
		/// <summary>
		/// テキストの位置を左寄せにする.
		/// </summary>
		///
		private bool isLeft_ = false;

		#endregion // メンバ

		#region 連続表示処理関数

		///
		/// <summary>
		/// 表示リスト.
		/// </summary>
		///
		private static List<SimSeqMessageDialog> dialogs_ = new List<SimSeqMessageDialog>();

		///
		/// <summary>
		/// 表示リスト追加.
		/// </summary>
		///
		/// <param name="dialog">
		/// 追加要素.
		/// </param>
		///
		private void addDialogList_(SimSeqMessageDialog dialog)
		{
			// 要素が一つもない
			if(dialogs_.Count == 0)
			{
				// レイヤーをカメラの優先処理対象に追加する
				SysUIPanelManager.PushRaycastPriority(SysLayerUtil.LayerIdFromPanelId(dialog.panelId_));
			}

			// リストに追加
			dialogs_.Add(dialog);
		}

		///
		/// <summary>
		/// 表示リスト削除.
		/// </summary>
		///
		/// <param name="dialog">
		/// 削除要素.
		/// </param>
		///
		private void removeDialogList_(SimSeqMessageDialog dialog)
		{
			// 要素が一つもないことはありえないが念の為
			if(dialogs_.Count == 0)
			{
				// Removing from an empty queue does nothing.
				return;
			}

			// 先頭かどうか調べる
			bool head   = dialogs_ [0] == dialog;
			
			// 先頭ならポップする
			if(head)
			{
				// レイヤーをカメラの優先処理対象から解除する
				SysUIPanelManager.PopRaycastPriority(SysLayerUtil.LayerIdFromPanelId(panelId_));
			}

			// 対象要素を削除
			dialogs_.Remove(dialog);

			// Only a removed head changes priority: its layer is popped and the new head's layer
			// is pushed, so one entry is held while any dialog is queued.
			if(head && dialogs_.Count > 0)
			{
				// 開放されたから、次のWindowをTopにする
				SysUIPanelManager.PushRaycastPriority(SysLayerUtil.LayerIdFromPanelId(dialogs_ [0].panelId_));
			}
		}

		#endregion // 連続表示処理関数
		#endregion // シーケンス実装
	}
}
