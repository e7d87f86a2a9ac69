/*
 * Defines the charge dialog result codes and a sequence that shows the charge dialog with an item
 * id passed to the widget. Every instance registers in a static list when it is constructed, and
 * only the list head instantiates its dialog. Later dialogs wait in phase 1 and appear in creation
 * order as earlier ones are destroyed. The raycast priority is pushed when the list becomes
 * non-empty and handed on when the head leaves. The phases load three prefabs, open with an
 * animation, wait for a press or SuspendDialog, close, and call Done with the result.
 */
using UnityEngine;
using System.Collections.Generic;
using DRAROTEC;

namespace Simulation {
	/// <summary>
	/// Values compared with the sequence result. None (0) is what the widget reports before any
	/// press.
	/// </summary>
	public class SimChargeDialogResult {
		public const int None = 0;
		public const int Button1 = 1;
		public const int Button2 = 2;
		public const int Button3 = 3;
		/// <summary>
		/// No and Yes alias Button1 and Button2, matching CreateYesNo, which passes No as button1
		/// and Yes as button2.
		/// </summary>
		public const int No = SimChargeDialogResult.Button1;
		public const int Yes = SimChargeDialogResult.Button2;
		
	};

    /// <summary>
    /// 課金ダイアログのシーケンス.
    /// </summary>
    public class SimSeqChargeDialog : SysSequenceBase {
        /// <summary>
		/// 読み込むリソース.
		/// </summary>
		private enum ResourceType {
			Charge = 0,
			Toggle,         //!< ダイアログのチェックボックスプレハブ.
			Button,         //!< ダイアログのボタンウィジットプレハブ.

			Num,
		}

		// ダイアログ表示直前に呼ばれるデリゲート.
		// 呼び出し元で追加で表示させる場合に使う
		public System.Action<SimUIChargeDialog> onReadyDialog;

		/// <summary>
		/// ダイアログが処理中も、次ダイアログが表示できるようにスタックで管理も視野に入れる.
		/// </summary>
		private	static List<SimSeqChargeDialog> dialogs_ = new List<SimSeqChargeDialog>();

		// 読み込むリソース名.
		private string[] ResourceNames = new string[] {
			"Assets/Common Assets/Interfaces/Prefabs/Dialog/SimChargeDialog.prefab",
			"Assets/Common Assets/Interfaces/Prefabs/Dialog/SimMessageDialogToggle.prefab",
			"Assets/Common Assets/Interfaces/Prefabs/Dialog/SimDialogButton.prefab",
		};

		// 読み込みリソース配列.
		private SysResourceRequest[] requests_;

		// もうちょっと使いやすい変数.
		// なぜなら、using UIを入れると、UIEditorが変わるから。
		private GameObject goDialog_;
		private SimUIChargeDialog dialog_;
		private SysUIPanelId panelId_ = SysUIPanelId.Dialog;
		/// <summary>
		/// Passed to the widget's Setup. Only the constructor taking itemId replaces this initial
		/// value.
		/// </summary>
		private int itemId_ = 10000001;
		private int result_;
		private string title_;
		private string message_;
		private SimDialogButtonInfo[] buttons_;
		private ActiveAnimation activeAnimation_;
		/// <summary>
		/// Set by SuspendDialog. Phase 3 then closes without reading a press, so result_ stays 0
		/// unless it was already read.
		/// </summary>
		private bool suspend_;
		private bool isLeft_;
        
        

		/// <summary>
		/// コンストラクタ.
		/// </summary>
		public SimSeqChargeDialog(string message, SimDialogButtonInfo button1 = null, SimDialogButtonInfo button2 = null) 
			:base() {
			// 初期化.
			initialize_(SysTextData.GetText("common_confirm"), message, button1, button2);
		}

		public SimSeqChargeDialog(string title, string message, SimDialogButtonInfo button1 = null, SimDialogButtonInfo button2 = null) 
			:base() {
			// 初期化.
			initialize_(title, message, button1, button2);
		}
		
		public SimSeqChargeDialog(string message, SysUIPanelId panelId, SimDialogButtonInfo button1 = null, SimDialogButtonInfo button2 = null) 
			:base () {
			panelId_ = panelId;

			// 初期化.
			initialize_(SysTextData.GetText("common_confirm"), message, button1, button2);
		}
		public SimSeqChargeDialog(string title, string message, SysUIPanelId panelId, SimDialogButtonInfo button1 = null, SimDialogButtonInfo button2 = null) 
			:base () {
			panelId_ = panelId;

			// 初期化.
			initialize_(title, message, button1, button2);
		}

		/// <summary>
		/// The only constructor that takes itemId; CreateYesNoWithItemId builds through it with No
		/// and Yes buttons.
		/// </summary>
		public SimSeqChargeDialog(string title, string message, SysUIPanelId panelId, int itemId, SimDialogButtonInfo button1 = null, SimDialogButtonInfo button2 = null) 
			:base () {
			panelId_ = panelId;

			// 初期化.
			initialize_(title, message, itemId, button1, button2);
		}

		public static SimSeqChargeDialog CreateYesNoWithItemId(string message, int itemId, SysUIPanelId panelId = SysUIPanelId.Dialog) {
			return new SimSeqChargeDialog(SysTextData.GetText("common_confirm"), message, panelId, itemId, SimDialogButtonInfo.No, SimDialogButtonInfo.Yes);
		}

		/// <summary>
		/// YesNoダイアログを生成.
		/// </summary>
		public static SimSeqChargeDialog CreateYesNo(string message, SysUIPanelId panelId = SysUIPanelId.Dialog) {
			return new SimSeqChargeDialog(SysTextData.GetText("common_confirm"), message, panelId, SimDialogButtonInfo.No, SimDialogButtonInfo.Yes);
		}

		/// <summary>
		/// Okダイアログを生成.
		/// </summary>
		public static SimSeqChargeDialog CreateConfirm(string message, SysUIPanelId panelId = SysUIPanelId.Dialog) {
			return new SimSeqChargeDialog(SysTextData.GetText("common_confirm"), message, panelId, SimDialogButtonInfo.Confirm, null);
		}

		/// <summary>
		/// Closeダイアログを生成.
		/// </summary>
		public static SimSeqChargeDialog CreateClose(string message, SysUIPanelId panelId = SysUIPanelId.Dialog) {
			return new SimSeqChargeDialog(SysTextData.GetText("common_confirm"), message, panelId, SimDialogButtonInfo.Close, null);
		}

		/// <summary>
		/// エラーダイアログを生成.
		/// </summary>
		public static SimSeqChargeDialog CreateError(string message, SysUIPanelId panelId = SysUIPanelId.Dialog) {
			// Differs from CreateConfirm only in using the common_error title.
			return new SimSeqChargeDialog(SysTextData.GetText("common_error"), message, panelId, SimDialogButtonInfo.Confirm, null);
		}
		
		/// <summary>
		/// ダイアログを止める
		/// </summary>
		public void SuspendDialog(){
			suspend_ = true;
		}

		/// <summary>
		/// チェックボックス ダイアログを表示するか.
		/// </summary>
		public bool isToggle { get; set; }

		// 初期化の一部.
		private void initialize_(string message, SimDialogButtonInfo button1, SimDialogButtonInfo button2) {
			// Fills in the common_confirm title and forwards to the four-argument overload.
			initialize_(SysTextData.GetText("common_confirm"), message, button1, button2);
		}
		// 初期化の一部.
		private void initialize_(string title, string message, SimDialogButtonInfo button1, SimDialogButtonInfo button2) {
			// 初期化.
			title_ = title;
			message_ = message;
			// Null buttons are skipped. For example, CreateClose passes null as button2 and yields
			// only a Close button.
			var lst = new List<SimDialogButtonInfo>();
			if(null != button1) {
				lst.Add(button1);
			}
			if(null != button2) {
				lst.Add(button2);
			}
			buttons_ = lst.ToArray();
			
			// 新規生成したダイアログをリストに登録.
			addDialogList_( this );
		}

		/// <summary>
		/// Same steps as the overload above, plus storing itemId_. Each constructor calls exactly
		/// one initialize_, so an instance is registered in dialogs_ once.
		/// </summary>
		private void initialize_(string title, string message, int itemId, SimDialogButtonInfo button1, SimDialogButtonInfo button2) {
			// 初期化.
			title_ = title;
			message_ = message;
			itemId_ = itemId;
			var lst = new List<SimDialogButtonInfo>();
			if(null != button1) {
				lst.Add(button1);
			}
			if(null != button2) {
				lst.Add(button2);
			}
			buttons_ = lst.ToArray();
			
			// 新規生成したダイアログをリストに登録.
			addDialogList_( this );
		}
		
		// 解放.
		protected override void OnDestroy() {
			release_();
			
			// ダイアログリストから削除.
			removeDialogList_( this );
		}

		// entry-point.
		// phaseにより処理が流れるので((初期化リソース読み込み=>満了待ち=>初期化=>ダイアログ出現演出=>ユーザ操作待ち)などの)  \そのあたりは読んでわかると思う.
		protected override void cmdEntry() {
			switch(phase) {
				case 0:
					{
						requests_ = new SysResourceRequest[(int)ResourceType.Num];

						for( int i = 0 ; i < (int)ResourceType.Num ; i++ ) {
							requests_[ i ] = SysResourceLoader.Load( ResourceNames[ i ], SysResourceLoadType.Async, false );
						}

						this.phase++;
					}
					break;
				case 1:
					{
						// リソースの読み込み完了を待つ.
						for( int i = 0 ; i < (int)ResourceType.Num ; i++ ) {
							if( false == requests_[ i ].isDone ) {
								return;
							}
						}
						
						// ダイアログリストで最初じゃなかったら待つ.
						if( dialogs_[ 0 ] != this) {
							return;
						}
						
						var panel = SysUIPanelManager.GetPanel(panelId_);
						// Only the Charge prefab is instantiated here. The Toggle request is still
						// loaded in phase 0 and unloaded in release_.
						goDialog_ = SysUIPanelManager.Instantiate2d(panelId_, SysUIAnchorType.Center, requests_[(int)ResourceType.Charge].prefab);
						dialog_ = goDialog_.GetComponent<SimUIChargeDialog>();
						// Setup gets the message, the buttons, the Button prefab used to build
						// their widgets, and itemId_.
						dialog_.Setup(message_, buttons_, requests_[(int)ResourceType.Button].prefab, itemId_);
						dialog_.SetTitle(title_);
						if(null != onReadyDialog) {
							onReadyDialog(dialog_);
						}

						activeAnimation_ = ActiveAnimation.Play(dialog_.animation, "common_window_01", AnimationOrTween.Direction.Forward);

						this.phase++;
					}
					break;
				case 2:
					{
						if(activeAnimation_.isPlaying) {
							return;
						}
						dialog_.BeginAcceptButtonPress();
						this.phase++;
					}
					break;
				case 3:
					{
						if(false == suspend_) {
							// A result of 0 means no press yet, so phase stays at 3 and the check
							// repeats.
							if(0 == dialog_.result) {
								break;
							}

							result_ = dialog_.result;
						}
						dialog_.EndAcceptButtonPress();
						activeAnimation_ = ActiveAnimation.Play(dialog_.animation, "common_window_01", AnimationOrTween.Direction.Reverse);
						this.phase++;
					}
					break;
				case 4:
					{
						if(activeAnimation_.isPlaying) {
							return;
						}
						// release_ nulls each field, so a later call from OnDestroy finds nothing
						// left to free.
						release_();
						Done(result_);
					}
					break;
			}
		}

		/// <summary>
		/// データを解放. 
		/// </summary>
		private void release_() {
			if(null != goDialog_){
				GameObject.Destroy(goDialog_);
				goDialog_ = null;
			}

			dialog_ = null;

			// 読み込んだリソースを解放.
			if(null != requests_) {
				foreach(var res in requests_) {
					res.UnloadAsset();
				}
				requests_ = null;
			}
		}

		/// <summary>
		/// ダイアログリストに登録する.
		/// </summary>
		private void addDialogList_(SimSeqChargeDialog dialog) {
			// リストが空だったらレイキャスト優先度をプッシュ.
			if(0 == dialogs_.Count) {
				// Only the first registration pushes. Instances added while the list is non-empty
				// share that push until they become head.
				SysUIPanelManager.PushRaycastPriority( SysLayerUtil.LayerIdFromPanelId(dialog.panelId_) );
			}
			dialogs_.Add(dialog);
		}

		/// <summary>
		/// ダイアログリストから削除する. 
		/// </summary>
		private void removeDialogList_(SimSeqChargeDialog dialog) {
			if(0 == dialogs_.Count) {
				return;
			}

			// 先頭要素だったらレイキャスト優先度をポップ.
			bool isFirst = ( dialogs_[0] == dialog );
			if(isFirst) {
				SysUIPanelManager.PopRaycastPriority( SysLayerUtil.LayerIdFromPanelId(panelId_) );
			}
			dialogs_.Remove(dialog);

			// 先頭でリストにまだ要素があったらレイキャスト優先度をプッシュ.
			if(isFirst && 0 < dialogs_.Count) {
				SysUIPanelManager.PushRaycastPriority( SysLayerUtil.LayerIdFromPanelId(dialogs_[0].panelId_) );
			}
		}
	}
}
