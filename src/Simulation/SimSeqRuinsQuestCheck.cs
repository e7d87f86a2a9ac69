/*
 * Shows the ruins quest selection dialog. It loads the dialog prefab asynchronously, builds it
 * from the quest menu data, plays the open animation, then waits for a close or banner press.
 * Either handler clears isAdvent_ to end the wait, after which the dialog plays its close
 * animation and the sequence finishes with the recorded input result. The constructor raises
 * Dialog raycast priority and OnDestroy pops it, so the two stay paired per instance.
 */
using System;
using UnityEngine;
using DRAROTEC;
using Rpg;
using Simulation;

namespace Simulation
{
	/// <summary>
	/// 遺跡クエスト
	/// </summary>
	public class SimSeqRuinsQuestCheck : SysSequenceBase
	{
		/// <summary>
		/// リソースの種類
		/// </summary>
		private enum ResourceType
		{
			Ruins,		// 説明画面
			Num,
		}

		private SysResourceRequest[] requests_ = null;
		private SimUIQuestRuinsSelect ruins_ = null;

		private string[] ResourceNames =
		{
			// 説明画面
			"Assets/Sim Assets/Interfaces/Prefabs/Quest/SimQuestRuinsSelectFixTop.prefab",
		};

		/// <summary>
		/// Stays null when the dialog is closed, so Done reports no transition; only a banner press
		/// fills it.
		/// </summary>
		private SimWindowInputResult inputResult_ = null; // 入力状態
		private bool isAdvent_ = false;

		public SimSeqRuinsQuestCheck ()
			: base()
		{
			SysUIPanelManager.PushRaycastPriority(SysUILayerId.Dialog);
		}

		protected override void cmdEntry()
		{
			switch (phase) {
			case 0:
				phase = 0;

				requests_ = new SysResourceRequest[(int)ResourceType.Num];
				for (int i = 0; i < (int)ResourceType.Num; i++) {
					requests_[i] = SysResourceLoader.Load (ResourceNames [i], SysResourceLoadType.Async);
				}

				phase++;
				break;

			case 1:
				for (int i = 0; i < (int)ResourceType.Num; i++) {
					if (!requests_[i].isDone)
						return;
				}

				//ダイアログを作成
				var ruinsObj = SysUIPanelManager.Instantiate2d (SysUIPanelId.Dialog, SysUIAnchorType.Center, requests_ [(int)ResourceType.Ruins].prefab).GetComponent<SimUIQuestRuinsSelect> ();
				ruins_ = ruinsObj.GetComponent<SimUIQuestRuinsSelect> ();
				ruins_.Setup (SimParamManager.jsonQuestMenu);
				// The scroll view stays hidden until phase 2 sees the open animation finish.
				ruins_.scrollView.gameObject.SetActive (false);
				ruins_.gameObject.SetActive(true);
				ruins_.animeOpen.PlayForward ("common_window_01");

				phase++;
				break;

			case 2:
				//表示アニメーション待ち
				if (ruins_.animeOpen.IsAnimating ("common_window_01")) {
					break;
				}
				ruins_.scrollView.gameObject.SetActive (true);
				ruins_.scrollView.ResetPosition (true);

				//初期化
				inputResult_ = null; // 入力結果を初期化.
				isAdvent_ = true;

				//クリックイベント登録
				ruins_.buttonClose.onPressOn += OnPressCloseAdvent;
				ruins_.buttonOpenWebView.onPressOn += OnPressOpenCaptureWeb;
				for (int cnt = 0; cnt < ruins_.cells.Length; cnt++) {
					// The cell index becomes the button number, which OnPressAdventBanner uses to
					// index jsonQuestMenu.advent, so cells and advent entries must line up.
					ruins_.cells [cnt].button.buttonNo = cnt;
					ruins_.cells [cnt].button.onClick += OnPressAdventBanner;
				}

				phase++;
				break;

			case 3:
				// Each call waits here until a close or banner handler clears isAdvent_.
				if (!isAdvent_) {
					//アドバンド非表示
					ruins_.animeOpen.PlayReverse ("common_window_01");
					ruins_.scrollView.gameObject.SetActive (false);

					//クリックイベント解除
					ruins_.buttonClose.onPressOn -= OnPressCloseAdvent;
					ruins_.buttonOpenWebView.onPressOn -= OnPressOpenCaptureWeb;
					for (int cnt = 0; cnt < ruins_.cells.Length; cnt++) {
						ruins_.cells [cnt].button.onClick -= OnPressAdventBanner;
					}
					phase++;
				}

				break;
			case 4:
				// Finishes only once the reverse animation started in phase 3 has stopped.
				if (!ruins_.animeOpen.IsPlaying("common_window_01")) {
					//退出の場合
					Done (inputResult_); // このシーケンスを終了.
				}

				break;
			}
		}

		/// <summary>
		/// 終了処理
		/// </summary>
		protected override void OnDestroy()
		{
			release_();
			base.OnDestroy();
			SysUIPanelManager.PopRaycastPriority(SysUILayerId.Dialog);
		}

		/// <summary>
		/// リソース解放
		/// </summary>
		protected void release_()
		{
			// The null check covers destruction before phase 1 has built the dialog.
			if (ruins_ != null) {
				UnityEngine.Object.Destroy (ruins_.gameObject);
			}
			ruins_ = null;
		}

		private void OnPressAdventBanner(int buttonNo)
		{
			//画面遷移
			var pageId = SimParamManager.jsonQuestMenu.advent [buttonNo].pageId;
			inputResult_ = new SimWindowInputResult ();
			// 進める
			inputResult_.changeType = SimWindowChangeType.Next;
			// 遷移先の画面を指定.
			inputResult_.nextWindow = new SimAdventTopWindow(pageId);
			inputResult_.select = SimMenuButtonSelect.Home;

			// Ends phase 3's wait with a result that requests a Next change to the advent top
			// window for the pressed entry's page.
			isAdvent_ = false;
		}

		private void OnPressCloseAdvent (int buttonNo)
		{
			isAdvent_ = false;
		}

		/// <summary>
		/// キャプチャーマニュアルを開く
		/// </summary>
		private void OnPressOpenCaptureWeb (int buttonNo)
		{
			var webdata = SimBaseDataUtil.GetWebBaseData(58);
			// Runs the web view dialog as a child sequence; guardTime turns a frame count into
			// seconds at 60 per second, so 30 frames gives 0.5.
			WaitSequence(new SimSeqWebViewDialog (
				SysTextData.GetText ("common_capture"), webdata.url, WebViewSize.Dialog)
			{
				guardTime = (float)SimParamManager.jsonHome.systemInfo.webviewWaitFrame / 60
			});
		}
	}
}
