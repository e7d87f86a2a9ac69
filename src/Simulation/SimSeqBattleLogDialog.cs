/*
 * Shows a battle log in a dialog with a Close button and a copy button, stepping through phases on
 * each cmdEntry call. It loads the log prefab and the button prefab, instantiates the dialog,
 * plays the open animation, then waits for a press. Result 2 copies the log text to the clipboard
 * and returns to waiting. Any other result closes the dialog and ends the sequence with that
 * result. The raycast priority pushed in the constructor is popped in OnDestroy.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation {
    /// <summary>
    /// バトルログダイアログのシーケンス.
    /// </summary>
	public class SimSeqBattleLogDialog : SysSequenceBase {
		/// <summary>
		/// 読み込むリソース.
		/// </summary>
		private enum ResourceType {
			Dialog = 0,
			Button,         //!< ダイアログのボタンウィジットプレハブ.

			Num,
		}

		/// <summary>
		/// ダイアログのボタンの種類.
		/// </summary>
		private SimDialogButtonInfo[] buttons_ = new SimDialogButtonInfo[] {
			SimDialogButtonInfo.Close,
			new SimDialogButtonInfo() {
				text = SysTextData.GetText("guild_battle_log_copy"),
			},
		};

		// 読み込むリソース名.
		private string[] ResourceNames = new string[] {
			"Assets/Sim Assets/Interfaces/Prefabs/Guild/BattleLog/SimBattleLog.prefab",
			"Assets/Common Assets/Interfaces/Prefabs/Dialog/SimDialogButton.prefab",
		};

		// 読み込みリソース配列.
		private SysResourceRequest[] requests_;

		// もうちょっと使いやすい変数.
		// なぜなら、using UIを入れると、UIEditorが変わるから。
		private GameObject goDialog_;
		private SimUIBattleLogDialog dialog_;
		private SysUIPanelId panelId_ = SysUIPanelId.Dialog;
		private int result_;
		private string title_;
		private string[] logs_;

		private ActiveAnimation activeAnimation_;

		/// <summary>
		/// コンストラクタ.
		/// </summary>
		public SimSeqBattleLogDialog(string title, string[] logs) 
			:base() {

			title_ = title;
			logs_ = logs;
			SysUIPanelManager.PushRaycastPriority( SysLayerUtil.LayerIdFromPanelId(panelId_) );
		}
		
		// 解放.
		// エラーが出る場合は、ダイアログを閉じず参照保持していないか確認して下さい.
		protected override void OnDestroy() {
			SysUIPanelManager.PopRaycastPriority( SysLayerUtil.LayerIdFromPanelId(panelId_) );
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
						for( int i = 0 ; i < (int)ResourceType.Num ; i++ ) {
							if( false == requests_[ i ].isDone ) {
								return;
							}
						}
						
						var panel = SysUIPanelManager.GetPanel(panelId_);
						goDialog_ = SysUIPanelManager.Instantiate2d(panelId_, SysUIAnchorType.Center, requests_[0].prefab);
						// Puts every child object of the instance on the panel's layer.
						goDialog_.SetLayerRecursively( panel.gameObject.layer );
						dialog_ = goDialog_.GetComponent<SimUIBattleLogDialog>();
						// Button widgets are built from the Button prefab at one depth above the
						// panel, so they draw over it.
						dialog_.Setup(logs_, buttons_, requests_[1].prefab, panel.panel.depth + 1);
						dialog_.SetTitle(title_);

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
						// 0 means nothing is pressed yet. Break leaves phase at 3, so the check
						// repeats.
						if(0 == dialog_.result) {
							break;
						}

						result_ = dialog_.result;
						dialog_.EndAcceptButtonPress();
						if(2 == result_) {
							// Setting phase back to 2 re-arms the buttons on the next entry run.
							// The open animation has already ended, so phase 2 goes straight to
							// BeginAcceptButtonPress.
							this.SelfCommand(cmdCopy);
							this.phase = 2;
						} else {
							activeAnimation_ = ActiveAnimation.Play(dialog_.animation, "common_window_01", AnimationOrTween.Direction.Reverse);
							this.phase++;
						}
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


		// ログをコピーする.
		private void cmdCopy() {
			switch(phase) {
				case 0:
					// Lines are joined with newlines and NGUI markup symbols are stripped, so the
					// clipboard gets plain text. The command then waits on a copied message dialog
					// before Done(null).
					string logs = string.Join("\n", logs_);
					logs = NGUIText.StripSymbols(logs);
					CopyClipBoardPlugin.SetClipBoard(logs);
					this.WaitSequence(SimSeqMessageDialog.CreateClose(SysTextData.GetText("guild_battle_log_copied"), SysUIPanelId.System));
					this.phase++;
					break;
				case 1:
					// 結果通知.
					this.Done(null);
					return;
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
	}
}
