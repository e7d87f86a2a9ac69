/*
 * Shows a box expansion dialog and reports the chosen result together with useCount and
 * afterGearBoxMax read from the widget. Every instance joins a static list when it is constructed,
 * and only the list head instantiates its dialog. Dialogs created while one is open therefore wait
 * in phase 1 and appear in creation order. The list also manages the raycast priority: it is
 * pushed when the list goes from empty to one entry, and handed to the next head when the head
 * leaves in OnDestroy.
 */
using UnityEngine;
using System.Collections.Generic;
using DRAROTEC;

namespace Simulation {
    /// <summary>
    /// 箱拡張ダイアログのシーケンス.
    /// </summary>
	public class SimSeqBoxExpansionDialog : SysSequenceBase {
		/// <summary>
		/// 読み込むリソース.
		/// </summary>
		private enum ResourceType {
			Expansion = 0,
			Toggle,         //!< ダイアログのチェックボックスプレハブ.
			Button,         //!< ダイアログのボタンウィジットプレハブ.
			Arrow,		//!< アイテムアイコンプレハブ.

			Num,
		}

		// ダイアログ表示直前に呼ばれるデリゲート.
		// 呼び出し元で追加で表示させる場合に使う
		public System.Action<SimUIBoxExpansionDialog> onReadyDialog;
		
		// 読み込むリソース名.
		private string[] ResourceNames = new string[] {
			"Assets/Sim Assets/Interfaces/Prefabs/Shop/SimShopGearBox.prefab",
			"Assets/Common Assets/Interfaces/Prefabs/Dialog/SimMessageDialogToggle.prefab",
			"Assets/Common Assets/Interfaces/Prefabs/Dialog/SimDialogButton.prefab",
		 	"Assets/Sim Assets/Interfaces/Prefabs/Icon/SimUIItemIcon.prefab",
		};
		
		/// <summary>
		/// ダイアログが処理中も、次ダイアログが表示できるようにスタックで管理も視野に入れる.
		/// </summary>
		private	static List<SimSeqBoxExpansionDialog> dialogs_ = new List<SimSeqBoxExpansionDialog>();
		
		// 読み込みリソース配列.
		private SysResourceRequest[] requests_;

		// もうちょっと使いやすい変数.
		// なぜなら、using UIを入れると、UIEditorが変わるから。
		private GameObject goDialog_;
		private SimUIBoxExpansionDialog dialog_;
		private SysUIPanelId panelId_ = SysUIPanelId.Dialog;
		private int result_;
		private string title_;
		private string message_;
		private SimDialogButtonInfo[] buttons_;
		private ActiveAnimation activeAnimation_;
		/// <summary>
		/// Set by SuspendDialog. In phase 3 it closes the dialog without waiting for a press:
		/// result_ stays 0 unless a press was already read, and useCount and afterGearBoxMax keep
		/// their previous values.
		/// </summary>
		private bool suspend_;
		private bool isLeft_;

		/// <summary>
		/// コンストラクタ.
		/// </summary>
		public SimSeqBoxExpansionDialog(string message, SimDialogButtonInfo button1 = null, SimDialogButtonInfo button2 = null) 
			:base() {
			// 初期化.
			initialize_(SysTextData.GetText("common_confirm"), message, button1, button2);
		}

		public SimSeqBoxExpansionDialog(string title, string message, SimDialogButtonInfo button1 = null, SimDialogButtonInfo button2 = null) 
			:base() {
			// 初期化.
			initialize_(title, message, button1, button2);
		}
		
		public SimSeqBoxExpansionDialog(string message, SysUIPanelId panelId, SimDialogButtonInfo button1 = null, SimDialogButtonInfo button2 = null) 
			:base () {
			panelId_ = panelId;

			// 初期化.
			initialize_(SysTextData.GetText("common_confirm"), message, button1, button2);
		}
		public SimSeqBoxExpansionDialog(string title, string message, SysUIPanelId panelId, SimDialogButtonInfo button1 = null, SimDialogButtonInfo button2 = null) 
			:base () {
			panelId_ = panelId;

			// 初期化.
			initialize_(title, message, button1, button2);
		}

		/// <summary>
		/// YesNoダイアログを生成.
		/// </summary>
		public static SimSeqBoxExpansionDialog CreateYesNo(string message, SysUIPanelId panelId = SysUIPanelId.Dialog) {
			// Every factory uses the shop_box_text10 title. CreateConfirm and CreateError build
			// the same one-button Confirm dialog.
			return new SimSeqBoxExpansionDialog(SysTextData.GetText("shop_box_text10"), message, panelId, SimDialogButtonInfo.Cancel, SimDialogButtonInfo.OK);
		}

		/// <summary>
		/// Okダイアログを生成.
		/// </summary>
		public static SimSeqBoxExpansionDialog CreateConfirm(string message, SysUIPanelId panelId = SysUIPanelId.Dialog) {
			return new SimSeqBoxExpansionDialog(SysTextData.GetText("shop_box_text10"), message, panelId, SimDialogButtonInfo.Confirm, null);
		}

		/// <summary>
		/// Closeダイアログを生成.
		/// </summary>
		public static SimSeqBoxExpansionDialog CreateClose(string message, SysUIPanelId panelId = SysUIPanelId.Dialog) {
			return new SimSeqBoxExpansionDialog(SysTextData.GetText("shop_box_text10"), message, panelId, SimDialogButtonInfo.Close, null);
		}

		/// <summary>
		/// エラーダイアログを生成.
		/// </summary>
		public static SimSeqBoxExpansionDialog CreateError(string message, SysUIPanelId panelId = SysUIPanelId.Dialog) {
			return new SimSeqBoxExpansionDialog(SysTextData.GetText("shop_box_text10"), message, panelId, SimDialogButtonInfo.Confirm, null);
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
		/// <summary>
		/// Copied from the widget when a button is pressed, so read them once the sequence is done.
		/// </summary>
		public int useCount { get; set; }
		public int afterGearBoxMax { get; set; }
		
		// 初期化の一部.
		private void initialize_(string message, SimDialogButtonInfo button1, SimDialogButtonInfo button2) {
			initialize_(SysTextData.GetText("common_confirm"), message, button1, button2);
		}
		// 初期化の一部.
		private void initialize_(string title, string message, SimDialogButtonInfo button1, SimDialogButtonInfo button2) {
			// 初期化.
			title_ = title;
			message_ = message;
			// Null buttons are dropped, so buttons_ holds zero, one or two entries. For example,
			// CreateClose passes null as button2 and gets a single Close button.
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
			// Removing from the list after release_ lets the next queued dialog become head and
			// leave phase 1.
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
						// isToggle selects the checkbox prefab over the expansion prefab. Both are
						// loaded in phase 0 either way.
						goDialog_ = SysUIPanelManager.Instantiate2d(panelId_, SysUIAnchorType.Center, requests_[isToggle ? (int)ResourceType.Toggle : (int)ResourceType.Expansion].prefab);
						goDialog_.SetLayerRecursively( panel.gameObject.layer );
						dialog_ = goDialog_.GetComponent<SimUIBoxExpansionDialog>();
						// Setup receives the Button and Arrow prefabs plus the user's current
						// gearMax and cp from SimParamManager.jsonHome.
						dialog_.Setup(message_, buttons_, requests_[(int)ResourceType.Button].prefab, requests_[(int)ResourceType.Arrow].prefab, SimParamManager.jsonHome.userParam.gearMax, SimParamManager.jsonHome.userParam.cp);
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
							// 0 means no press yet, so phase stays at 3 and is checked again.
							if(0 == dialog_.result) {
								break;
							}

							result_ = dialog_.result;
							// 処理内容によって変える
							useCount = dialog_.useCount;
							afterGearBoxMax = dialog_.afterGearBoxMax;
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
		private void addDialogList_(SimSeqBoxExpansionDialog dialog) {
			// リストが空だったらレイキャスト優先度をプッシュ.
			if(0 == dialogs_.Count) {
				// Only the first entry pushes. Later ones queue behind the head, which already
				// holds the priority.
				SysUIPanelManager.PushRaycastPriority( SysLayerUtil.LayerIdFromPanelId(dialog.panelId_) );
			}
			dialogs_.Add(dialog);
		}

		/// <summary>
		/// ダイアログリストから削除する. 
		/// </summary>
		private void removeDialogList_(SimSeqBoxExpansionDialog dialog) {
			// An empty list means no push is outstanding, so there is nothing to pop.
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
