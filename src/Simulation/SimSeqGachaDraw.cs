/*
 * Plays the animated draw for a gacha purchase as a phase-driven sequence. cmdEntry first fades to
 * black and loads nine prefabs asynchronously. It then builds the machine display and its effects
 * from the gacha and purchase data, and waits for the textures before fading back in. A touch
 * starts the machine animation and a looping SE; when the result animation is reached, one cube is
 * spawned per capsule and the sequence waits for them. A touch from phase 4 onward jumps to the
 * shared exit, which fades out, releases resources and reports Done. OnDestroy calls release_
 * again, re-shows the hidden panels, destroys the panel and stops the SE.
 */
using System.Collections.Generic;
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
	//=========================================================================
	// @brief ガチャDrawシーケンス
	//=========================================================================
	public class SimSeqGachaDraw : DRAROTEC.SysSequenceBase {
		//! ステート
		private const string STATE_TOUCH = "Base Layer.Scene2_Touch";
		/// <summary>
		/// Full animator state paths compared with IsName on layer 0: STATE_TOUCH is the idle state
		/// that waits for a touch, and reaching STATE_GACHA starts cube spawning.
		/// </summary>
		private const string STATE_GACHA = "Base Layer.Scene5";

		//=========================================================================
		// @brief リソースの種類
		//=========================================================================
		private enum ResourceType {
			/// <summary>
			/// Each value indexes both ResourceNames and requests_, so the enum order must match
			/// the path order in ResourceNames.
			/// </summary>
			Main,				        /*!< メイン. */
			Cube,				        /*!< キューブ. */
			Eye,				        /*!< 目. */
			Fire1,                      /*!< 炎1. */
			Fire2,                      /*!< 炎2. */
			Fire3,                      /*!< 炎3. */
			Fire4,                      /*!< 炎4. */
			DarkSky,                    /*!< 背景. */
			GearList,                   /*!< ギアリスト. */
			/// <summary>
			/// Num is the count of paths and sizes and bounds requests_; a new resource needs an
			/// enum value before Num and its path at the same position.
			/// </summary>
			Num
		}
		
		//! リソース名.
		private string[] ResourceNames = new string[]{
			"Assets/Sim Assets/Interfaces/Prefabs/Gacha/Draw/SimGachaMain.prefab",
			"Assets/Sim Assets/Interfaces/Prefabs/Gacha/Draw/SimGachaCube.prefab",
			"Assets/Sim Assets/Interfaces/Prefabs/Gacha/Draw/SimGachaEye01.prefab",
			"Assets/Sim Assets/Interfaces/Prefabs/Gacha/Draw/SimGachaFireSet01.prefab",
			"Assets/Sim Assets/Interfaces/Prefabs/Gacha/Draw/SimGachaFireSet02.prefab",
			"Assets/Sim Assets/Interfaces/Prefabs/Gacha/Draw/SimGachaFireSet03.prefab",
			"Assets/Sim Assets/Interfaces/Prefabs/Gacha/Draw/SimGachaFireSet04.prefab",
			"Assets/Sim Assets/Interfaces/Prefabs/Gacha/Draw/SimGachaDarkSky01.prefab",
			"Assets/Sim Assets/Interfaces/Prefabs/Gacha/Draw2/SimGachaGearList.prefab",
		};
		
		//! リソースリクエスト配列
		private DRAROTEC.SysResourceRequest[] requests_;

		//! ガチャメイン
		private SimUIGachaMain gachaMain_;

		//! 背景.
		private SimUIGachaDarkSky darkSky_;

		//! リスト
		private List<SimUIGachaCube> cubes_ = new List<SimUIGachaCube>();

		//! メインパネルID
		private DRAROTEC.SysUIPanelId mainPanelId_;

		//! メインパネルを隠すパネルID.
		private DRAROTEC.SysUIPanelId[] hidePanelIds_;

		//! パネルID.
		private DRAROTEC.SysUIPanelId panelId_ = DRAROTEC.SysUIPanelId.None;

		//! ガチャ情報
		private SimJsonGachaPurchase jsonData_;

		//! ガチャ情報.
		private SimJsonGachaData gachaData_;

		//! SEがループするので手動で管理.
		private int seId_;
		
		//=========================================================================
		// @brief コンストラクタ
		//=========================================================================
		public SimSeqGachaDraw(
			SimJsonGachaData gachaData,
			SimJsonGachaPurchase jsonData, 
			DRAROTEC.SysUIPanelId mainPanel, 
			params DRAROTEC.SysUIPanelId[] hidePanelIds) : base(){
			// The sequence's own panel is created here, so it exists before the first cmdEntry
			// call; hidePanelIds_ is the params array, which is empty when no extra ids are
			// passed.
			hidePanelIds_ = hidePanelIds;
			mainPanelId_ = mainPanel;
			jsonData_ = jsonData;
			gachaData_ = gachaData;
			panelId_ = DRAROTEC.SysUIPanelManager.CreatePanel(true, GetType().Name);
			var panel = DRAROTEC.SysUIPanelManager.GetPanel( panelId_ ).panel;
			// The panel goes on the layer whose name the culling-layer helper returns for 5, and
			// gets depth 500 so its content draws over panels of lower depth.
			panel.gameObject.layer = LayerMask.NameToLayer(SimHunterUtil.GetCullingLayerName(5));
			panel.depth = 500;
		}

		//=========================================================================
		// @brief 削除された時.
		//=========================================================================
		protected override void OnDestroy() {
			// Runs however the sequence ends, including before phase 101: release_ skips anything
			// already freed, showPanels_(true) re-shows the panels hidden in phase 1, and the
			// looping SE from phase 3 is stopped by its stored id.
			release_();
			showPanels_(true);
			DRAROTEC.SysUIPanelManager.DestroyPanel( panelId_ );
			panelId_ = DRAROTEC.SysUIPanelId.None;
			DRAROTEC.SysAudioPlayer.StopSEId(seId_);
			base.OnDestroy();
		}
		
		//=========================================================================
		// @brief メインループ
		//=========================================================================
		protected override void cmdEntry() {
			// phase selects the step; a case that returns or breaks without changing phase runs
			// again on the next call, which is how the waiting steps poll.
			switch (phase) {
				case 0:
				{
					// カットイン(黒フェード):
					var fadeSeq = new DRAROTEC.SysSeqFadeBlack(0.2f);
					// The fade is handed to WaitSequence and the loads are started in the same
					// call, so prefabs load while the screen goes black.
					WaitSequence(fadeSeq);
					
					// リソースの読み込み.
					requests_ = new DRAROTEC.SysResourceRequest[(int)ResourceType.Num];
					for (int i = 0; i < (int)ResourceType.Num; ++i) { 
						// Requests are kept so phase 1 can poll isDone and release_ can unload
						// them.
						requests_[i] = DRAROTEC.SysResourceLoader.Load(ResourceNames[i],DRAROTEC.SysResourceLoadType.Async);
					}
					
				}
				phase++;
				break;
				
				case 1:
				{
					// リソース読み込み待ち.
					for (int i = 0; i < (int)ResourceType.Num; ++i) { 
						// Returns until every request is done, so every prefab read below is
						// loaded.
						if (!requests_[i].isDone) return;
					}

					// カメラの表示優先順位を変える
					setCameraPerspective_();

					// 各種リソースを生成
					gachaMain_ = DRAROTEC.SysUIPanelManager.Instantiate2d(
						panelId_, 
						DRAROTEC.SysUIAnchorType.Center, 
						requests_[(int)ResourceType.Main].prefab).GetComponent<SimUIGachaMain>();

					// Texture paths use two-digit zero padding, e.g. sky 3 gives sky_03.png;
					// setting a filename starts a load that phase 2 waits on through isBusy.
					gachaMain_.texSky.filename = "Assets/DLC/2DTextures/Gacha/sky_{0:D2}.png".FormatString(gachaData_.sky);
					// gachaType 1 uses the fixed normal base and head textures and the silver gear
					// sprite; any other type picks numbered textures from body and head and the
					// rainbow gear.
					if(gachaData_.gachaType == 1){
						gachaMain_.texGachaBase.filename = "Assets/DLC/2DTextures/Gacha/gacha_base_normal.png";
						gachaMain_.texGachaHead.filename = "Assets/DLC/2DTextures/Gacha/gacha_head_normal.png";
						gachaMain_.spriteHaguruma.spriteName = "gear_silver";
					}else{
						gachaMain_.texGachaBase.filename = "Assets/DLC/2DTextures/Gacha/gacha_base_{0:D2}.png".FormatString(gachaData_.body);
						gachaMain_.texGachaHead.filename = "Assets/DLC/2DTextures/Gacha/gacha_head_{0:D2}.png".FormatString(gachaData_.head);
						gachaMain_.spriteHaguruma.spriteName = "gear_rainbow";
					}

					// preminum以上.
					if( gachaData_.gachaType != 1 ) {
						// 炎
						if (jsonData_.effect <= 1) {
							// effect picks one fire set: up to 1 gives Fire1 alone, 2 to 4 Fire2,
							// 5 and 6 Fire3, 7 or more Fire4, and each of the last three also adds
							// the eye; none of this runs for gachaType 1.
							requests_[(int)ResourceType.Fire1].prefab.InstantiateAsChild(gachaMain_.goFire.transform);
						}
						else if (jsonData_.effect <= 4) {
							requests_[(int)ResourceType.Fire2].prefab.InstantiateAsChild(gachaMain_.goFire.transform);
							requests_[(int)ResourceType.Eye].prefab.InstantiateAsChild(gachaMain_.goEye.transform);
						}
						else if (jsonData_.effect <= 6) {
							requests_[(int)ResourceType.Fire3].prefab.InstantiateAsChild(gachaMain_.goFire.transform);
							requests_[(int)ResourceType.Eye].prefab.InstantiateAsChild(gachaMain_.goEye.transform);
						}
						else {
							requests_[(int)ResourceType.Fire4].prefab.InstantiateAsChild(gachaMain_.goFire.transform);
							requests_[(int)ResourceType.Eye].prefab.InstantiateAsChild(gachaMain_.goEye.transform);
						}
						// An effect of 3 or more also adds the dark sky, whose dark textures reuse
						// body and head, e.g. body 2 gives gacha_base_02_dark.png; otherwise
						// darkSky_ stays null, which phase 2 checks.
						if (jsonData_.effect >= 3) {
							darkSky_ = requests_[(int)ResourceType.DarkSky].prefab.InstantiateAsChild(gachaMain_.goDarkSky.transform).GetComponent<SimUIGachaDarkSky>();
							darkSky_.texGachaBase.filename = "Assets/DLC/2DTextures/Gacha/gacha_base_{0:D2}_dark.png".FormatString(gachaData_.body);
							darkSky_.texGachaHead.filename = "Assets/DLC/2DTextures/Gacha/gacha_head_{0:D2}_dark.png".FormatString(gachaData_.head);
						}
					}

					// 他のパネルを隠蔽.
					showPanels_(false);
				}
				phase++;
				break;
				
				case 2:
				{
					// メインリソース待ち.
					if (gachaMain_.texSky.isBusy) return;
					if (gachaMain_.texGachaBase.isBusy) return;
					if (gachaMain_.texGachaHead.isBusy) return;
					// The dark sky textures are waited on only when that set was created; once
					// every texture is loaded the screen fades back in.
					if(darkSky_ != null) {
						if (darkSky_.texGachaBase.isBusy)return;
						if (darkSky_.texGachaHead.isBusy) return;
					}
					// カットイン(黒フェード):
					var fadeSeq = new DRAROTEC.SysSeqFadeClear(0.2f);
					WaitSequence(fadeSeq);
				}
				phase++;
				break;
				
				case 3:
				{
					// Layer 0 is read on each call: if the animator is not in the touch state it
					// is forced there with Play, and only while it is in that state does a touch
					// fire the Touch trigger.
					var info = gachaMain_.anime.GetCurrentAnimatorStateInfo(0);
					if (info.IsName(STATE_TOUCH)) {
						if (SimTouch.isTouchBegin) {
							gachaMain_.anime.SetTrigger("Touch");
							// ガチャの演出開始.
							if (gachaData_.gachaType == 1) {
								// The id is kept because the SE loops and must be stopped by id,
								// either by a touch in phase 4 or in OnDestroy.
								seId_ = DRAROTEC.SysAudioPlayer.PlaySE("se_gacha_normal");
							}
							else {
								seId_ = DRAROTEC.SysAudioPlayer.PlaySE("se_gacha_premium");
							}
							// phase advances only on the touch, so without input this case keeps
							// waiting.
							phase++;
						}
					}
					else {
						gachaMain_.anime.Play(STATE_TOUCH);
					}
				}
				break;
				
				case 4:
				{
					// A touch during the machine animation stops the looping SE and jumps straight
					// to the exit fade, so no cubes are made.
					if( SimTouch.isTouchBegin ){
						// ガチャの演出終了
						DRAROTEC.SysAudioPlayer.StopSEId(seId_);
						goto exit;
					}

					// アニメ終了待ち
					var info = gachaMain_.anime.GetCurrentAnimatorStateInfo(0);
					if (info.IsName(STATE_GACHA)) {
						phase++;
					}
				}
				break;
				
				case 5:
				{
					// スキップの判定.
					if( SimTouch.isTouchBegin ){
						goto exit;
					}

					// キューブ生成
					int rnd = 1;
					// One cube per capsule entry, each delayed by cnt times capsuleDrawInterval,
					// e.g. an interval of 0.5 starts three cubes at 0, 0.5 and 1.0; an empty
					// capsule array makes no cube, and phase 6 then exits at once.
					for (int cnt = 0; cnt < jsonData_.capsule.Length; cnt++) {
						var cube = requests_[(int)ResourceType.Cube].prefab.InstantiateAsChild(gachaMain_.goCube.transform).GetComponent<SimUIGachaCube>();
						cube.Setup(jsonData_.capsule[cnt]);
						cube.PlayRandom(cnt * gachaMain_.capsuleDrawInterval, rnd);
						// rnd stays within 1 to 3: from 1, a step of 0 gives (1+0)%3+1 = 2 and a
						// step of 1 gives 3, so consecutive cubes get varied values.
						rnd = (rnd + (int)(UnityEngine.Random.value * 2)) % 3 + 1;
						cubes_.Add(cube);
					}
				}
				phase++;
				break;

				case 6:
				{
					// スキップの判定.
					if (SimTouch.isTouchBegin) {
						goto exit;
					}

					// Waits while any cube still reports IsPlaying; when none does, or on a touch,
					// it goes to the exit.
					if (cubes_.Exists(p => p.IsPlaying())) {
						return;
					}
					goto exit;
				}

				// Reached either by normal flow or by goto exit from phases 4 to 6; phase is set
				// to 100 first, so the phase++ below lands on 101 whichever phase jumped here.
				case 100:
					// フェードアウトしてシーン遷移の架け橋.
					exit:

					phase = 100;
					{
						// フェードアウト(白フェード):
						var fadeSeq = new DRAROTEC.SysSeqFadeBlack(0.2f);
						WaitSequence(fadeSeq);
					}
				phase++;
				break;
				
				case 101:
					// 解放.
					release_();
				
					// 終了報告.
					Done(null);
				// Resources are freed before Done reports completion; when OnDestroy calls
				// release_ again it finds nothing left.
				break;
			}
		}
		
		//=========================================================================
		// @brief カメラの表示優先機能を変更する
		//=========================================================================
		private void setCameraPerspective_() {
		}
		
		//=========================================================================
		// @brief カメラを戻す
		//=========================================================================
		private void resetCameraPerspective_() {
		}
		
		//=========================================================================
		// @brief 解放
		//=========================================================================
		private void release_() {
			// requests_ and gachaMain_ are nulled after freeing, so a second call skips both
			// blocks.
			if(requests_ != null) {
				// リソースの破棄.
				foreach(var r in requests_) {
					r.UnloadAsset();
				}
				requests_ = null;
			}
			if( gachaMain_ != null ) {
				// ゲームオブジェクトを破棄.
				UnityEngine.Object.Destroy(gachaMain_.gameObject);
				gachaMain_ = null;
			}
			resetCameraPerspective_();
		}

		//=========================================================================
		// @brief メインパネル以外の表示切替.
		//=========================================================================
		private void showPanels_(bool isActive) {
			// Sets every id in hidePanelIds_ and then the main panel to the same state; with no
			// extra ids only the main panel changes.
			foreach(var id in hidePanelIds_) {
				var panel = DRAROTEC.SysUIPanelManager.GetPanel(id).panel;
				panel.gameObject.SetActive(isActive);
			}
			{
				var panel = DRAROTEC.SysUIPanelManager.GetPanel(mainPanelId_).panel;
				panel.gameObject.SetActive(isActive);
			}
		}
	}
}
