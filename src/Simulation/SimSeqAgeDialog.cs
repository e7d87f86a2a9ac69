/*
 * Shows the age verification dialog as a sequence that moves through phases on each cmdEntry call.
 * It loads the prefab asynchronously, then opens the dialog with an animation and waits for a
 * button or Escape. It then closes the dialog and either sends the entered year and month in an
 * age-change request or shows an error message. The raycast priority of the panel layer is pushed
 * in the constructor and popped in OnDestroy, so the two stay paired.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation {
    /// <summary>
    /// 年齢入力ダイアログのシーケンス.
    /// </summary>
	public class SimSeqAgeDialog : SysSequenceBase {
		/// <summary>
		/// 読み込むリソース.
		/// </summary>
		private enum ResourceType {
			Dialog = 0,

			Num,
		}
		
		// 読み込むリソース名.
		private string[] ResourceNames = new string[] {
			"Assets/Common Assets/Interfaces/Prefabs/Dialog/SimAgeVerificationDialog.prefab",
		};

		// 読み込みリソース配列.
		private SysResourceRequest[] requests_;

		// もうちょっと使いやすい変数.
		// なぜなら、using UIを入れると、UIEditorが変わるから。
		private GameObject goDialog_;
		private SimUIAgeDialog dialog_;
		private SysUIPanelId panelId_ = SysUIPanelId.Dialog;
		/// <summary>
		/// Result code taken from the widget. 0 means no choice yet, 2 leads to the age-change
		/// request, and Escape forces 1.
		/// </summary>
		private int result_;
		private int year_;
		private int month_;

		private ActiveAnimation activeAnimation_;
		
		private SimSeqHttpRequestUserAgeChangeExec ageRequest_;

		/// <summary>
		/// コンストラクタ.
		/// </summary>
		public SimSeqAgeDialog() 
			:base() {
			// 初期化.
			initialize_();
			SysUIPanelManager.PushRaycastPriority(SysLayerUtil.LayerIdFromPanelId(panelId_));
		}

		/// <summary>
		/// 年齢入力ダイアログを生成.
		/// </summary>
		public static SimSeqAgeDialog Create() {
			return new SimSeqAgeDialog();
		}
		
		// 初期化の一部.
		private void initialize_() {
		}
		
		// 解放.
		protected override void OnDestroy() {
			release_();
			// Pops the raycast priority pushed in the constructor.
			SysUIPanelManager.PopRaycastPriority(SysLayerUtil.LayerIdFromPanelId(panelId_));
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
							// Returning leaves phase at 1, so the check repeats on later calls
							// until every request reports done.
							if( false == requests_[ i ].isDone ) {
								return;
							}
						}
						
						goDialog_ = SysUIPanelManager.Instantiate2d(panelId_, SysUIAnchorType.Center, requests_[0].prefab);
						dialog_ = goDialog_.GetComponent<SimUIAgeDialog>();
						dialog_.Setup();

						activeAnimation_ = ActiveAnimation.Play(dialog_.animation, "common_window_01", AnimationOrTween.Direction.Forward);

						this.phase++;
					}
					break;
				case 2:
					{
						// Buttons are enabled only after the open animation ends, so presses
						// during it are not accepted.
						if(activeAnimation_.isPlaying) {
							return;
						}
						dialog_.BeginAcceptButtonPress();
						this.phase++;
					}
					break;
				case 3:
					{
						// Escape is checked before the widget result, so it wins on the same frame
						// and finishes at once with result 1, skipping the close animation and the
						// request.
						if(Input.GetKeyDown(KeyCode.Escape)) {
							result_ = 1;
							Done(result_);
						} else {
							if(0 == dialog_.result) {
								break;
							}

							// Year and month are copied here because phase 4 calls release_, which
							// clears dialog_ before the request is built.
							result_ = dialog_.result;
							year_ = dialog_.year;
							month_ = dialog_.month;
							dialog_.EndAcceptButtonPress();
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
						// Only result 2 sends the age change. Any other result shows the
						// shop_age_miss confirm and ends with that result.
						if(2 == result_) {
							ageRequest_ = new SimSeqHttpRequestUserAgeChangeExec(){ year = year_, month = month_ };
							this.phase++;
						} else {
							string openableStr = SysTextData.GetText("shop_age_error");
							SimSeqMessageDialog.CreateConfirm(SysTextData.GetText("shop_age_miss"), openableStr, SysUIPanelId.System);
							Done(result_);
							break;
						}
					}
					break;
				case 5:
					{
						// Polls until the request finishes. The success message appears only when
						// isSuccess is true, but Done always passes result 2.
						if(false == ageRequest_.request.isDone) {
							break;
						}
						if(ageRequest_.isSuccess) {
							string openableStr = SysTextData.GetText("shop_age_success");
							SimSeqMessageDialog.CreateConfirm(SysTextData.GetText("shop_age_end"), openableStr, SysUIPanelId.System);
						}
						Done(result_);
					}
					break;
			}
		}

		/// <summary>
		/// データを解放. 
		/// </summary>
		private void release_() {
			// Each field is nulled after it is freed, so a second call from OnDestroy finds
			// nothing left to free.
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
