/*
 * Shows the reveal of one gacha capsule as a phase-driven sequence. After a black fade it loads
 * ten prefabs and builds the background, rarity, light, cube and star displays. It then adds
 * either a gear profile with hunter and monster models, or an item profile with its count. Once
 * textures and models have loaded, it plays the opening SE and animation and branches to a gear
 * wait (100 to 102) or an item wait (200 to 202); there, touches reveal and then close the result,
 * and a rarity-based jingle plays. Both paths meet at 300, which updates the gear count, fades
 * out, releases resources and restores the panels before Done.
 */
using System;
using UnityEngine;
using DRAROTEC;


namespace Simulation
{
	//=========================================================================
	// @brief ガチャDraw2シーケンス
	//=========================================================================
	public class SimSeqGachaDraw2 : DRAROTEC.SysSequenceBase {
		//! ステート
		private const string STATE_START = "Base Layer.start";
		/// <summary>
		/// Full animator state paths, started with Play or checked with IsName on layer 0; the gear
		/// path uses the monster and exit states, the item path the two item states.
		/// </summary>
		private const string STATE_MONSTER = "Base Layer.scene1_1";
		private const string STATE_EXIT = "Base Layer.scene3";
		private const string STATE_ITEM = "Base Layer.scene_item_01";
		private const string STATE_ITEM_EXIT = "Base Layer.scene_item_02";

		//! 終点から増算するカウンター.
		private float counter_ = 0;

		
		//=========================================================================
		// @brief リソースの種類
		//=========================================================================
		private enum ResourceType {
			/// <summary>
			/// Each value indexes both ResourceNames and requests_, so both must list the ten
			/// resources in the same order, with Num last as the count.
			/// </summary>
			BgSet,								/*!< 背景. */
			Gacha,								/*!< ガチャ. */
			GachaCubeTopSet,					/*!< ガチャキューブのトップセット. */
			GachaCubeUnderSet,					/*!< ガチャキューブのアンダーセット. */
			LightEffectSet,						/*!< ライトエフェクトセット. */
			RaritySet,							/*!< レアリティセット. */
			RunStarSet,							/*!< 走り星セット. */
			SimDetailGearProfileGacha,			/*!< ギアプロフィール. */
			SimDetailItemProfileGacha,			/*!< アイテムプロフィール. */
			GachaQuestOpen,						/*!< クエスト解放. */
			Num
		}
		
		//! リソース名.
		private string[] ResourceNames = new string[]{
			"Assets/Sim Assets/Interfaces/Prefabs/Gacha/Draw2/SimGachaBgSet.prefab",
			"Assets/Sim Assets/Interfaces/Prefabs/Gacha/Draw2/SimGachaMain2.prefab",
			"Assets/Sim Assets/Interfaces/Prefabs/Gacha/Draw2/SimGachaCubeTopSet.prefab",
			"Assets/Sim Assets/Interfaces/Prefabs/Gacha/Draw2/SimGachaCubeUnderSet.prefab",
			"Assets/Sim Assets/Interfaces/Prefabs/Gacha/Draw2/SimGachaLightEffectSet.prefab",
			"Assets/Sim Assets/Interfaces/Prefabs/Gacha/Draw2/SimGachaRaritySet.prefab",
			"Assets/Sim Assets/Interfaces/Prefabs/Gacha/Draw2/SimGachaRunStarSet.prefab",
			"Assets/Sim Assets/Interfaces/Prefabs/Gacha/Draw2/SimDetailGearProfileGacha.prefab",
			"Assets/Sim Assets/Interfaces/Prefabs/Gacha/Draw2/SimDetailItemProfileGacha.prefab",
			"Assets/Sim Assets/Interfaces/Prefabs/Gacha/Draw2/SimGachaQuestOpen.prefab",
		};
		
		//! リソースリクエスト配列
		private DRAROTEC.SysResourceRequest[] requests_;
		
		//! パネル.
		private DRAROTEC.SysUIPanelId panelId_;
		
		//! パネル.
		private UIPanel panel_;
		
		//! 男性ハンター.
		private SimUIHunterModel hunterMale_;
		
		//! 女性ハンター.
		private SimUIHunterModel hunterFemale_;
		
		//! モンスター.
		private SimUIMonsterModel monster_;
		
		//! Gachaデータ.
		private SimJsonGachaData gachaData_;
		
		//! カプセル情報.
		private SimJsonGachaCapsuleData capsuleData_;
		
		//! ギアのチェック.
		private bool isGear_ = false;
		
		//! ローディング.
		private SimLoadingAccess loading_ = new SimLoadingAccess(false);
		//カプセルがオープンだったかどうかの情報.
		private bool isOpen_;


		//! ガチャメイン
		private SimUIGachaMain2 gachaMain_;

		//! ガチャ背景
		private SimUIGachaBgSet bgSet_;

		private DRAROTEC.SysCommandRequest cmdRequest_ = null;

		//! マルチかどうか.
		private bool isMulti_;

		//! スキップ.
		private bool skip_;

		//! 元のパネル.
		private UIPanel[] basePanels_;

		//! チュートリアル終了リクエスト.
		private SimSeqHttpRequestEndTutorial endTutorialRequest_;

		//! SE.
		private int seId_;

		//! モンスターを表示したかどうか.
		private bool monsterShown_;
		
		//=========================================================================
		// @brief コンストラクタ
		//=========================================================================
		public SimSeqGachaDraw2(SimJsonGachaData gachaData, SimJsonGachaCapsuleData jsonData, UIPanel[] basePanels, bool isMulti = false) : base() {
			// isOpen_ is copied and isGear_ is worked out from the capsule id once, so later
			// phases branch on stored flags; the new panel gets depth 500 so its content draws
			// above panels of lower depth.
			capsuleData_ = jsonData;
			gachaData_ = gachaData;
			isOpen_ = jsonData.isOpen;
			isMulti_ = isMulti;
			isGear_ = SimItemUtil.GetItemType(capsuleData_.id) == SimItemType.Gear;
			basePanels_ = basePanels;
			panelId_ = DRAROTEC.SysUIPanelManager.CreatePanel(true, GetType().Name);
			panel_ = DRAROTEC.SysUIPanelManager.GetPanel( panelId_ ).panel;
			panel_.depth = 500;
		}


		//! スキップしたかどうか.
		public bool skip {
			// skip is read in phase 2 to fade in at once, in the wait phases to go straight to the
			// exit animation without the reveal, and in 101 and 201 to drop the 1.5 second pause;
			// phases 102 and 202 still wait for a touch.
			get {
				return skip_;
			}
			set {
				skip_ = value;
			}
		}

		//=========================================================================
		// @brief 削除された時.
		//=========================================================================
		protected override void OnDestroy() {
			// Undoes what phase 1 changed even if the sequence ends early: the main panel is
			// re-shown, base panels are re-enabled, and the loading lock and download flag are
			// released; release_ skips anything phase 302 already freed.
			release_();
			DRAROTEC.SysUIPanelManager.DestroyPanel( panelId_ );
			panelId_ = DRAROTEC.SysUIPanelId.None;
			panel_ = null;
			DRAROTEC.SysUIPanelManager.GetPanel(DRAROTEC.SysUIPanelId.Main).panel.gameObject.SetActive(true);
			foreach (var basePanel in basePanels_) {
				basePanel.enabled = true;
			}
			DRAROTEC.SysAudioPlayer.StopSEId(seId_);

			loading_.Unlock();
			loading_.download = false;
			
			base.OnDestroy();
		}


		//=========================================================================
		// @brief メインループ
		//=========================================================================
		protected override void cmdEntry() {
			// phase selects the step; a case that returns or breaks without changing phase runs
			// again on the next call, and labels let phase 2 and phases 102 and 202 enter later
			// cases within the same call.
			switch (phase) {
				case 0:
				{
					// カットイン(黒フェード):
					var fadeSeq = new DRAROTEC.SysSeqFadeBlack(0.2f);
					// The black fade and the ten async loads start together, so loading overlaps
					// the fade.
					WaitSequence(fadeSeq);
					
					// リソースの読み込み.
					requests_ = new DRAROTEC.SysResourceRequest[(int)ResourceType.Num];
					for (int i = 0; i < (int)ResourceType.Num; ++i) { 
						requests_[i] = DRAROTEC.SysResourceLoader.Load(ResourceNames[i],DRAROTEC.SysResourceLoadType.Async);
					}
					
				}

				phase++;
				break;
				
				case 1:
				{
					// リソース読み込み待ち.
					for (int i = 0; i < (int)ResourceType.Num; ++i) { 
						// Returns until every request is done, so every prefab used below is
						// loaded.
						if (!requests_[i].isDone) return;
					}

					// 各種リソースを生成
					gachaMain_ = DRAROTEC.SysUIPanelManager.Instantiate2d(
						panelId_, 
						DRAROTEC.SysUIAnchorType.Center, 
						requests_[(int)ResourceType.Gacha].prefab).GetComponent<SimUIGachaMain2>();

					// 背景関係
					{
						// The first background set always goes under rootBgSets[0]; gachaType 1
						// uses fixed normal textures, while other types use body for both, e.g.
						// body 7 gives bg_07.png and stand_07.png.
						bgSet_ = requests_[(int)ResourceType.BgSet].prefab.InstantiateAsChild(gachaMain_.rootBgSets[0]).GetComponent<SimUIGachaBgSet>();
						if (gachaData_.gachaType == 1) { 
							bgSet_.texGachaBg.filename = "Assets/DLC/2DTextures/Gacha/bg_normal.png";
							bgSet_.texGachaStand.filename = "Assets/DLC/2DTextures/Gacha/stand_normal.png";
						}
						else { 
							bgSet_.texGachaBg.filename = "Assets/DLC/2DTextures/Gacha/bg_{0:D2}.png".FormatString(gachaData_.body);
							bgSet_.texGachaStand.filename = "Assets/DLC/2DTextures/Gacha/stand_{0:D2}.png".FormatString(gachaData_.body);
						}
														
						// レア度4以上は背景追加
						if (capsuleData_.rarity >= 4) {
							// Rarity 4 or more adds a second set under rootBgSets[1], and rarity 5
							// or more a third under rootBgSets[2].
							requests_[(int)ResourceType.BgSet].prefab.InstantiateAsChild(gachaMain_.rootBgSets[1]);
						}
						// レア度5以上は背景追加(多分これはない)
						if (capsuleData_.rarity >= 5) { 
							requests_[(int)ResourceType.BgSet].prefab.InstantiateAsChild(gachaMain_.rootBgSets[2]);
						}
					}

					// クエストOPEN看板
					if (isOpen_) { 
						// The quest-open sign is added only when the capsule data was marked open.
						requests_[(int)ResourceType.GachaQuestOpen].prefab.InstantiateAsChild(gachaMain_.rootGachaQuest);
					}

					// 虹色表示
					{
						SimUIGachaRarity rarity = requests_[(int)ResourceType.RaritySet].prefab.InstantiateAsChild(gachaMain_.rootRaritySet).GetComponent<SimUIGachaRarity>();
						rarity.Setup(capsuleData_.rarity);
					}

					// LightEffect
					{
						SimUIGachaLightEffectSet lightSet = requests_[(int)ResourceType.LightEffectSet].prefab.InstantiateAsChild(gachaMain_.rootLightEffect).GetComponent<SimUIGachaLightEffectSet>();
						lightSet.Setup(capsuleData_.rarity);
					}

					// Cube
					{
						SimUIGachaCubeCapsule cubeTop = requests_[(int)ResourceType.GachaCubeTopSet].prefab.InstantiateAsChild(gachaMain_.rootCubeTop).GetComponent<SimUIGachaCubeCapsule>();
						// The top and bottom cube halves are set up from the same capsule data.
						cubeTop.Setup(capsuleData_);
						SimUIGachaCubeCapsule cubeUnder = requests_[(int)ResourceType.GachaCubeUnderSet].prefab.InstantiateAsChild(gachaMain_.rootCubeUnder).GetComponent<SimUIGachaCubeCapsule>();
						cubeUnder.Setup(capsuleData_);
					}

					// 星
					for (int i = 0; i < 5; i++) { 
						// The first three star slots are always filled; slots 3 and 4 only when
						// rarity exceeds the slot index, e.g. rarity 2 gives 3 stars, 4 gives 4
						// and 5 gives 5.
						if (i < 3 || i < capsuleData_.rarity) { 
							requests_[(int)ResourceType.RunStarSet].prefab.InstantiateAsChild(gachaMain_.rootRunStars[i]);
						}
					}

					// アイテム or ギア
					if (isGear_) {
						// ギアプロフィール
						var jsonGear = SimGearLevelUtil.CreateGearData(capsuleData_.id, capsuleData_.level);

						SimUIDetailGearProfile gp = requests_[(int)ResourceType.SimDetailGearProfileGacha].prefab.InstantiateAsChild(gachaMain_.rootGearProfile).GetComponent<SimUIDetailGearProfile>();
						// After setup, the profile's local y is set to half of 1136 minus the
						// camera clip height, e.g. a height of 960 gives 88.
						gp.Setup(jsonGear);
						// 真ん中にするため下げる
						gp.transform.SetLocalPositionY( (1136f - SysCameraClip.Height) / 2f );
						// ハンター
						hunterMale_ = gachaMain_.GetHunterModel(SimHunterUtil.GetGearKind(jsonGear.id), 1);
						// Hunter models are looked up by the gear's kind, once with 1 and once
						// with 2; either may be null, and only a found model is set up and later
						// waited on in phase 2.
						if (hunterMale_ != null) { 
							hunterMale_.SetupGearDetail(jsonGear.id, 1110000000, 1, -1);
						}
						hunterFemale_ = gachaMain_.GetHunterModel(SimHunterUtil.GetGearKind(jsonGear.id), 2);
						if (hunterFemale_ != null) { 
							hunterFemale_.SetupGearDetail(jsonGear.id, 1110000000, 2, -1);
						}

						// 討伐モンスター出現チェック
						monster_ = gachaMain_.monsterModel;
						// The monster model always comes from gachaMain_ and is set up from the
						// gear id, while the name, class and family texts come from the monster
						// base data for the capsule id.
						monster_.Setup(jsonGear.id, "2D");

						var json = SimMonsterUtil.GetMonsterBaseData(capsuleData_.id);
						gachaMain_.monsterName = json.name;
						gachaMain_.textClass   = json.classisText;
						gachaMain_.textFamily  = json.familiaText;

						//アイテム獲得数非表示
						gachaMain_.rootItemNum.gameObject.SetActive(false);

						// ギア状態で開始
						gachaMain_.anime.SetBool("item", false);
					}
					else {
						// アイテム
						SimUIDetailItemProfile ip = requests_[(int)ResourceType.SimDetailItemProfileGacha].prefab.InstantiateAsChild(gachaMain_.rootItemProfile).GetComponent<SimUIDetailItemProfile>();
						// Item path: the profile gets the id, count and level, the main icon is
						// set up from the id and level, and the count text goes to every label in
						// labelItemNum.
						ip.Setup(capsuleData_.id, capsuleData_.num, capsuleData_.level);
						// メインのアイコンに画像セット
						gachaMain_.icon.Setup( 
							capsuleData_.id, 
							capsuleData_.level,
							false,
							-1,
							0
						);

						//アイテム獲得数表示
						gachaMain_.rootItemNum.gameObject.SetActive(true);
						
						// ラベルにセット
						gachaMain_.labelItemNum.ForEach(p => {
							p.text = capsuleData_.num.ToString();
						});

						// アイテム状態で開始
						gachaMain_.anime.SetBool("item", true);
					}

					// 他のパネルを隠蔽.
					DRAROTEC.SysUIPanelManager.GetPanel(DRAROTEC.SysUIPanelId.Main).panel.gameObject.SetActive(false);
					// Hiding the main panel and disabling each base panel are undone in phase 302
					// and again in OnDestroy.
					foreach (var basePanel in basePanels_) {
						basePanel.enabled = false;
					}

					// ローディング
					loading_.Lock(false);
					// The loading lock taken here is released in phase 2 once loading finishes, or
					// in OnDestroy.
					loading_.download = true;
				}
				phase++;
				break;
				
				case 2:
				{
					// リソース待ち.
					if (bgSet_.texGachaBg.isBusy)					return;
					if (bgSet_.texGachaStand.isBusy)				return;
					// Hunter and monster models are checked only when present; the sequence stays
					// here until every texture and model stops reporting isBusy.
					if ( hunterMale_ != null && hunterMale_.isBusy) return;
					if ( hunterFemale_ != null && hunterFemale_.isBusy) return;
					if (monster_ != null && monster_.isBusy) return;

					// 背景などの読み込み完了したのでローディングをオフに.
					loading_.Unlock();
					loading_.download = false;

					if (gachaData_.gachaType == 1) {
						// gachaType 1 plays the first opening SE and other types the second; the
						// id is kept so a later touch or OnDestroy can stop it.
						seId_ = DRAROTEC.SysAudioPlayer.PlaySE("se_gacha_open01");
					}
					else {
						seId_ = DRAROTEC.SysAudioPlayer.PlaySE("se_gacha_open02");
					}
					gachaMain_.anime.Play(STATE_START);
					if (skip_) { 
						// With skip set, the screen clears at once instead of over 0.2 seconds.
						WaitSequence(new DRAROTEC.SysSeqFadeClearImmediate());
					}
					else { 
						WaitSequence(new DRAROTEC.SysSeqFadeClear(0.2f));
					}
					if (isGear_) {
						// The goto enters the gear or item wait in this same call, so a touch or
						// skip that is already present is handled without waiting a call.
						goto cmdWaitGear_;
					}
					else {
						goto cmdWaitItem_;
					}
				}

				// コマンド待ち(ギア).
				case 100:
				// Gear wait: without skip, the first touch plays the monster state and the next
				// touch plays the exit, stops the opening SE, plays the jingle and moves to 101;
				// with skip, the exit runs on the first pass.
				cmdWaitGear_:

				phase = 100;
				if( SimTouch.isTouchBegin || skip_) {
					if (!monsterShown_ && !skip_) { 
						gachaMain_.anime.Play(STATE_MONSTER);
						monsterShown_ = true;
					}
					else { 
						// コマンド実行.
						gachaMain_.anime.Play(STATE_EXIT);
						DRAROTEC.SysAudioPlayer.StopSEId(seId_);
						playJingle_();
						phase++;
						break;
					}
				}
				// スキップしたらそのまま表示する
				if (gachaMain_.anime.GetCurrentAnimatorStateInfo(0).IsName(STATE_MONSTER)) {
					// If the animator reaches the monster state on its own, the reveal counts as
					// shown, so the next touch goes to the exit.
					monsterShown_ = true;
				}
				// Reaching the exit state without a touch also plays the jingle and advances.
				if (gachaMain_.anime.GetCurrentAnimatorStateInfo(0).IsName(STATE_EXIT)) {
					// メインのアイコンにビクトリーのSEセット
					playJingle_();
					phase++;
				}
				// counter_ is cleared on each waiting pass, so phase 101 times its pause from
				// zero.
				counter_ = 0f;
				break;
				
				case 101:				
					// Adds frame time until 1.5 seconds pass, about 90 calls at 60 frames per
					// second, unless skip_ ends the wait at once.
					counter_ += Time.deltaTime;
					if (!skip_ && counter_ < 1.5f) break;
					phase++;
				break;
				
				case 102:				
					if( !SimTouch.isTouchBegin ) break;
				// goto case 300 runs the end step in this same call once a new touch begins.
				goto case 300;

				// コマンド待ち(アイテム).
				case 200:
				// Item wait follows the gear wait using the item states: the first touch shows the
				// item, and the next plays the item exit and the jingle.
				cmdWaitItem_:

				phase = 200;
				if( SimTouch.isTouchBegin || skip_) {
					if (!monsterShown_ && !skip_) { 
						gachaMain_.anime.Play(STATE_ITEM);
						monsterShown_ = true;
					}
					else { 
						// コマンド実行.
						gachaMain_.anime.Play(STATE_ITEM_EXIT);
						DRAROTEC.SysAudioPlayer.StopSEId(seId_);
						playJingle_();
						phase++;
						break;
					}
				}
				// スキップしたらそのまま表示する
				if (gachaMain_.anime.GetCurrentAnimatorStateInfo(0).IsName(STATE_ITEM)) {
					monsterShown_ = true;
				}
				if (gachaMain_.anime.GetCurrentAnimatorStateInfo(0).IsName(STATE_ITEM_EXIT)) {
					// メインのアイコンにビクトリーのSEセット
					playJingle_();
					phase++;
				}
				counter_ = 0f;
				break;
				
				case 201:				
					counter_ += Time.deltaTime;
					if (!skip_ && counter_ < 1.5f) break;
					phase++;
				break;
				
				case 202:				
					if( !SimTouch.isTouchBegin ) break;
				// The item path joins the gear path's end step on a touch, in the same call.
				goto case 300;

				// ケツ.
				case 300:
				// phase is set to 300 because callers arrive by goto from 102 or 202, and the
				// phase++ below must land on 301.
				phase = 300;
				// Outside multi mode, a gear result adds one to the user's gear count; if that
				// passes gearMax it is clamped back and a confirm dialog is queued, e.g. 100 of
				// 100 becomes 101, then 100 with the dialog.
				if (!isMulti_ && SimItemUtil.GetItemType(capsuleData_.id) == SimItemType.Gear) { 
					++SimParamManager.jsonHome.userParam.gear;
					// 1以上溢れていたら、トーストメッセージ上限を出す
					if(SimParamManager.jsonHome.userParam.gear > SimParamManager.jsonHome.userParam.gearMax) {
						SimParamManager.jsonHome.userParam.gear = SimParamManager.jsonHome.userParam.gearMax;
						WaitSequence(SimSeqMessageDialog.CreateConfirm(DRAROTEC.SysTextData.GetText("gacha_draw_over_single"), DRAROTEC.SysUIPanelId.Dialog));
					}
				}
				
				// フェードアウト(白フェード):
				phase++;
				break;

				case 301:
				
				// The closing black fade runs in its own phase, after step 300 and any dialog it
				// queued.
				WaitSequence(new DRAROTEC.SysSeqFadeBlack(0.2f));

				phase++;
				break;
				
				case 302:
					// 解放.
					release_();
					// release_ nulls what it frees, so its later call from OnDestroy skips both
					// blocks.
					DRAROTEC.SysAudioPlayer.StopSEId(seId_);
					DRAROTEC.SysUIPanelManager.GetPanel(DRAROTEC.SysUIPanelId.Main).panel.gameObject.SetActive(true);
					foreach (var basePanel in basePanels_) {
						basePanel.enabled = true;
					}
			
					// 終了報告.
					Done(null);
				break;
			}
		}
		
		//=========================================================================
		// @brief 解放
		//=========================================================================
		private void release_() {
			// Unloads every request and destroys the gachaMain_ object, then nulls both so a
			// repeat call does nothing.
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
		}
		
		
		//=========================================================================
		// @brief テーマを踏まえて勝利のジングルを決める
		//=========================================================================
		private void playJingle_() {
			// The highest matching rarity wins: 5 or more plays result03, 4 plays result02,
			// anything lower result01; seId_ takes the new id, so later StopSEId calls stop this
			// jingle.
			if (capsuleData_.rarity >= 5) {
				seId_ = DRAROTEC.SysAudioPlayer.PlaySE("se_gacha_result03");
			}else if (capsuleData_.rarity >= 4) {
				seId_ = DRAROTEC.SysAudioPlayer.PlaySE("se_gacha_result02");
			}
			else{
				seId_ = DRAROTEC.SysAudioPlayer.PlaySE("se_gacha_result01");
			}
		}
	}
	
}
