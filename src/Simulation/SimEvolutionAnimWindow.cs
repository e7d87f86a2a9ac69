/*
 * Plays the gear evolution result sequence, then writes the evolved gear back into the player's
 * equipment list. OnInitialize takes the original and evolved gear from
 * SimParamManager.evolutionParameter and uses base data to decide which change animations apply.
 * cmdCreate builds the view with both gears. cmdInput is a phase-numbered state machine that waits
 * by returning while an animation plays: composition (10–12), success message (12–13), result and
 * change animations (14, 20–22), end state (23) and input wait (30). Skip callbacks set
 * isAnimSkip_ and skipFlg_, which the phases read to jump ahead.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
	public class SimEvolutionAnimWindow : SimWindowBase
	{
		/// <summary>
		/// テキストアニメーションの種類
		/// </summary>
		private const int TEXT_ANIM_GEARBURST = 0;
		private const int TEXT_ANIM_ABILITY = 1;

		/// <summary>
		/// アニメーションのフェイズ
		/// </summary>
		private const int EXP_UPDATE = 110;
		private const int EXP_LEVEL_UP = 120;
		private const int EXP_END = 150;

		/// <summary>
		/// Phase number of the result-display step. Case 12 jumps to it by this name, but case 13
		/// jumps to the literal 14, so both must keep the same value.
		/// </summary>
		private const int LEVEL_UP_FRAME = 14;

		/// <summary>
		/// 装備強化結果View.
		/// </summary>
		private SimEvolutionAnimView view_;
		/// <summary>
		/// 次画面から帰ってきた時に使用
		/// </summary>
		private SimWindowInputResult inputResult_;
		/// <summary>
		/// サーバー通信用.
		/// </summary>
		private SysCommandRequest cmdRequest_;

	/// <summary>
	/// 強化前装備データ
	/// </summary>
		private SimJsonGearData originGearData_;
	/// <summary>
	/// 強化表示用装備データ
	/// </summary>
	private SimJsonGearData evolveGearData_;
		/// <summary>
		/// 初期装備データ
		/// </summary>
		private SimJsonGearData initGearData_;
		/// <summary>
		/// 経験値フェイズを飛ばすフラグ
		/// </summary>
		private bool skipFlg_;
		/// <summary>
		/// アニメーションをスキップさせたか（強化笛を吹いているときに、アニメーションをくるくるさせる）
		/// </summary>
		private bool isAnimSkip_;
		/// <summary>
		/// 再生中のSEのID
		/// </summary>
		int seId_;
		/// <summary>
		/// シーケンス終了フラグ
		/// </summary>
		private bool isEnd_;

	/// <summary>
	/// Filled by SetAnimText: index 0 requests the burst change animation (iconId 1) and index 1
	/// the ability change animation (iconId 2). Phases 20 and 21 read them to choose the next
	/// animation.
	/// </summary>
	private bool[] isIconAnim_ = new bool[2];
	
	/// <summary>
	/// コンストラクタ
	/// </summary>
	public SimEvolutionAnimWindow()
	{
	}

	/// <summary>
		/// シーケンス作成時に行う処理
		/// </summary>
		public override SimViewBase OnInitialize()
	{
		menuTitle = SysTextData.GetText ("equip_evolution_result");
		view_ = new SimEvolutionAnimView ();
			// isEnd_ starts false, so the first cmdInput plays the full sequence. Phase 23 sets it
			// true, and entering phase 0 again then goes straight to the input wait.
			isEnd_ = false;
		//強化後の装備データ（遷移した時に強化装備を一覧に反映するため、SimParamManagerの強化パラメータから取得する）
		originGearData_ = SimParamManager.evolutionParameter.originalGear;
	evolveGearData_ = SimParamManager.evolutionParameter.evolutionGear;
			// Rebuilt from id and level, with exceedLimit copied over, so SetAnimText can read
			// this gear's base data.
			initGearData_ = SimGearLevelUtil.CreateGearData (originGearData_.id, originGearData_.level);
			initGearData_.exceedLimit = originGearData_.exceedLimit;
		SetAnimText ();
		return view_;
	}
	
	/// <summary>
	/// 表示内容の作成
	/// </summary>
	public override void cmdCreate()
	{
		switch(phase) {
		case 0:
			++phase;
			break;
			
		case 1:
			WaitCommand(view_, view_.cmdCreate);
			++phase;
			break;
			
		case 2:
				// The original gear goes to Setup and the evolved gear to SetupEvolution, both
				// with the player's hunter weapon id and gender.
				view_.Setup (originGearData_, SimParamManager.jsonPlayerData.hunter.weapon.id, SimParamManager.jsonPlayerData.hunter.gender);
				view_.SetupEvolution (evolveGearData_, SimParamManager.jsonPlayerData.hunter.weapon.id, SimParamManager.jsonPlayerData.hunter.gender);
			
			Done (null);
			break;
		}
	}

	/// <summary>
	/// 入力
	/// </summary>
	public override void cmdInput()
	{
		switch(phase) {
		case 0:
			phase = 0;
			
			inputResult_ = null;
			cmdRequest_ = null;
			skipFlg_ = false;
				isAnimSkip_ = false;

				// Entered when coming back after the sequence already finished. Callbacks are
				// attached again, since they were removed on leaving phase 30, and input resumes
				// at phase 30 without replaying anything.
				if (isEnd_) {
					addCallback_ ();

					SimUIManager.BeginAcceptButtonPress ();

					phase = 30;
					break;
				}

				WaitCommand(SimUIManager.menuTitle, SimUIManager.menuTitle.cmdHide);

				// Attached before the animation starts, so the skip button and the base press can
				// already set the skip flags during phase 10.
				addCallback_ ();
				//合体ベース演出開始
				view_.evolutionAdd.gameObject.SetActive (true);
				view_.evolutionAdd.addAnimation.Play ();
				seId_ = SysAudioPlayer.PlaySE ("se_synthesis_effect01");
				
			SimUIManager.EndAcceptButtonPress();
			
			phase = 10;
			break;

		case 10:
			phase = 10;
				// When skipped, the base clip is started and its time is moved to its length so it
				// shows the final frame. Control then falls through phases 11 and 12 in the same
				// call.
				if (isAnimSkip_) {
					view_.compositionBase.baseAnimation.Play ();
					view_.compositionBase.baseAnimation ["composition_evolution_base"].time = view_.compositionBase.baseAnimation ["composition_evolution_base"].length;
					goto case 11;
				}
			if (view_.evolutionAdd.addAnimation.isPlaying) {
					return;
				}
				view_.compositionBase.baseAnimation.Play ();
				++phase;
			break;
		case 11:
			phase = 11;
				if (isAnimSkip_) {
					goto case 12;
				}
				if (view_.compositionBase.baseAnimation.isPlaying) {
					return;
				}
				++phase;
			break;

		case 12:
			phase = 12;
				//強化成功メッセージに移行
				//表示切替
				view_.evolutionAdd.gameObject.SetActive(false);
				const string clipName = "composition_evolution_base";
				// Forcing the clip to its end also covers the normal path. Clearing isAnimSkip_
				// keeps a skip made during composition from also cutting the success message, so
				// phase 13 jumps ahead only on a new press.
				view_.compositionBase.baseAnimation [clipName].time = view_.compositionBase.baseAnimation [clipName].length;
				isAnimSkip_ = false;
				view_.skipButton.isEnable = true;
				view_.skipButton.gameObject.SetActive (true);
				view_.compositionMessage.gameObject.SetActive (true);

			//成功メッセージ演出開始
			view_.compositionMessage.successAnimation.Play();

			//強化笛演出開始
				if (skipFlg_) {
					// skipFlg_ is set only by the skip buttons. With it set, the success message
					// is not waited on and the result display starts in this same call.
					goto case LEVEL_UP_FRAME;
				}
				seId_ = SysAudioPlayer.PlaySE ("se_gear_awakening");
				++phase;
			break;
		
		case 13:
			phase = 13;
				if (isAnimSkip_) {
					// The literal 14 is LEVEL_UP_FRAME.
					goto case 14;
				}
			if (view_.compositionMessage.successAnimation.isPlaying) {
				return;
			}
				phase = LEVEL_UP_FRAME;
			break;
			
		case LEVEL_UP_FRAME:
				//結果表示に切替
				view_.evolutionAdd.gameObject.SetActive (false);
				view_.compositionMessage.gameObject.SetActive (false);
				view_.evolutionResult.gameObject.SetActive (true);
				view_.compositionBase.gameObject.SetActive (false);
				view_.compositionBg.SetActive (false);
				view_.evolutionResult.okButton.gameObject.SetActive (false);
				view_.evolutionResult.skipButton.gameObject.SetActive (true);
				view_.skipButton.gameObject.SetActive (false);

				// seId_ holds only the latest SE id, so whatever SE is still playing from earlier
				// phases is stopped before the level-up SE starts.
				SysAudioPlayer.StopSEId (seId_);
				seId_ = SysAudioPlayer.PlaySE ("se_gear_levelup");
				view_.evolutionResult.rarityUpObjct.SetActive (true);
				view_.evolutionResult.rarityUpAnim.Play ();
				// With skipFlg_ set, case 22 forwards at once to case 23. The rarity-up animation
				// just started is cut off, and the end state is shown in this same call.
				if (skipFlg_) {
					goto case 22;
				}
				phase = 20;
			break;
		
		case 20:
			phase = 20;
			if (skipFlg_) {
				goto case 23;
			}
			
			if (view_.evolutionResult.rarityUpAnim.isPlaying) {
				return;
			}
			SysAudioPlayer.StopSEId (seId_);
			view_.evolutionResult.rarityUpObjct.SetActive (false);

			// Burst comes first when flagged, else ability, else the end state. For example, base
			// data listing only iconId 2 goes straight to phase 22.
			if (isIconAnim_ [0]) {
				seId_ = SysAudioPlayer.PlaySE ("se_gear_levelup");
				view_.evolutionResult.burstObject.SetActive (true);
				view_.evolutionResult.burstChangeAnim.Play ();
				phase = 21;
			} else if (isIconAnim_ [1]) {
				seId_ = SysAudioPlayer.PlaySE ("se_gear_levelup");
				view_.evolutionResult.burstObject.SetActive (false);
				view_.evolutionResult.abilityObjct.SetActive (true);
				view_.evolutionResult.abilityChangeAnim.Play ();
				phase = 22;
			} else {
				phase = 23;
			}
			
			break;

		case 21:
			phase = 21;
			if (skipFlg_) {
				goto case 23;
			}

			if (view_.evolutionResult.burstChangeAnim.isPlaying) {
				return;
			}
				SysAudioPlayer.StopSEId (seId_);
				// When both flags are set, the ability animation still follows the burst
				// animation.
				if (isIconAnim_ [1]) {
					seId_ = SysAudioPlayer.PlaySE ("se_gear_levelup");
					view_.evolutionResult.burstObject.SetActive (false);
					view_.evolutionResult.abilityObjct.SetActive (true);
					view_.evolutionResult.abilityChangeAnim.Play ();
					phase = 22;
				} else {
					phase = 23;
				}
			break;

		case 22:
			phase = 22;
				if (skipFlg_) {
					goto case 23;
				}

			if (view_.evolutionResult.abilityChangeAnim.isPlaying) {
				return;
			}
				SysAudioPlayer.StopSEId (seId_);
				++phase;
			break;

		case 23:
				//演出終了
				SysAudioPlayer.StopSEId(seId_);
				view_.evolutionResult.rarityUpObjct.SetActive (false);
				view_.evolutionResult.okButton.gameObject.SetActive (true);
				view_.evolutionResult.skipButton.gameObject.SetActive (false);
				WaitCommand(SimUIManager.menuTitle, SimUIManager.menuTitle.cmdShow, menuTitle, false, true);
				view_.skipButton.gameObject.SetActive (false);

				SimUIManager.BeginAcceptButtonPress ();
				isEnd_ = true;
				phase = 30;
				break;

		case 30:
			phase = 30;
			// A pending server request takes priority over any input result.
			if (cmdRequest_ != null) {
				goto case 100;
			}
			// The result comes from OkButtonOnClick or, failing that, from
			// SimUIManager.inputResult. With neither, the phase simply waits.
			if (inputResult_ == null) {
				inputResult_ = SimUIManager.inputResult;
				if (inputResult_ == null) {
					break;
				}
			}
				// Replaces the list entry whose uniqueId matches the original gear with the
				// evolved gear, so later readers of jsonEquipDatas see the result. With no match,
				// the list is unchanged.
				for (int i = 0; i < SimParamManager.jsonEquipDatas.gear.Length; i++) {
					if (SimParamManager.jsonEquipDatas.gear [i].uniqueId == SimParamManager.evolutionParameter.originalGear.uniqueId) {
						SimParamManager.jsonEquipDatas.gear [i] = SimParamManager.evolutionParameter.evolutionGear;
					}
				}
			removeCallback_();
			
			SimUIManager.EndAcceptButtonPress();
			
			// 戻りの処理の場合はブックマーク
			if (inputResult_.changeType == SimWindowChangeType.Back)
			{
				// The OK button already yields Bookmark, so both exits pass on the same change
				// type.
				inputResult_.changeType = SimWindowChangeType.Bookmark;
			}
			
			Done(inputResult_);
			break;
			
		// Callbacks and button input are released before waiting on the request. Phase 101
		// finishes with the request's result when that is a SimWindowInputResult, and otherwise
		// stays in 101.
		case 100:
			phase = 100;
			removeCallback_();
			
			SimUIManager.EndAcceptButtonPress();
			
			WaitRequest(cmdRequest_);
			++phase;
			break;

		case 101:
			inputResult_ = cmdRequest_.result as SimWindowInputResult;
			if (inputResult_ != null) {
				Done (inputResult_);
				return;
			}
			break;
			}	
	}
	
	/// <summary>
	/// 表示
	/// </summary>
	public override void cmdShow()
	{
		SimUIManager.ticker.Setup(10069);
		SelfCommand(base.cmdShow, args[0]);

		Done(null);
	}

	/// <summary>
	/// コールバック設定.
	/// </summary>
	private void addCallback_() {
		// Must stay in step with removeCallback_. Phase 0 adds handlers on each entry and phases
		// 30 and 100 remove them on each exit, so they never stack across returns.
		view_.skipButton.onPressOn += SkipAnimOnPress;
		view_.evolutionResult.skipButton.onClick += SkipExpAnim;
		view_.evolutionResult.okButton.onClick += OkButtonOnClick;
			view_.compositionBase.skipEvent.onPress += OnPressSkipEvent;
	}
	
	/// <summary>
	/// コールバック削除.
	/// </summary>
	private void removeCallback_() {
		view_.skipButton.onPressOn -= SkipAnimOnPress;
		view_.evolutionResult.skipButton.onClick -= SkipExpAnim;
		view_.evolutionResult.okButton.onClick -= OkButtonOnClick;
			view_.compositionBase.skipEvent.onPress -= OnPressSkipEvent;
	}
	
	/// <summary>
	/// 決定ボタンが押されたとき.
	/// </summary>
	private void OkButtonOnClick(int buttonNo) {
		// Sets the result that phase 30 polls for.
		inputResult_ = new SimWindowInputResult();
		inputResult_.changeType = SimWindowChangeType.Bookmark;
	}

	/// <summary>
	/// 経験値が変動するアニメーションをスキップ.
	/// </summary>
	/// <param name="buttonNo">Button no.</param>
	private void SkipExpAnim(int buttonNo) {
		// The result-screen skip button sets only skipFlg_, which phases 14 and 20–22 check to
		// jump to the end state.
		skipFlg_ = true;
	}

	/// <summary>
	/// アニメーション終了ボタンが押されたとき.
	/// </summary>
	/// <param name="buttonNo">Button no.</param>
	private void SkipAnimOnPress(int buttonNo) {
		// Sets both flags: isAnimSkip_ cuts the current composition or message animation, and
		// skipFlg_ cuts everything after it. The button and the base press target are disabled so
		// they fire only once.
		skipFlg_ = true;
		isAnimSkip_ = true;
		view_.skipButton.isEnable = false;
		view_.skipButton.gameObject.SetActive(false);
		view_.compositionBase.skipEvent.enabled = false;
	}

		public void OnPressSkipEvent(GameObject go, bool isPress)
		{
			// Only a press counts, not a release. The press target is then disabled so this fires
			// once.
			if(isPress) {
				isAnimSkip_ = true;
				view_.compositionBase.skipEvent.enabled = false;
			}
		}

		/// <summary>
		/// 装備データを作る.
		/// </summary>
		private void OriginGearUpdate() {
			// Copies power, critical, hp and the five element values from gear data generated for
			// the same id and level. Other fields of originGearData_ keep their values.
			originGearData_.power = SimGearLevelUtil.CreateGearData(originGearData_.id, originGearData_.level).power;
			originGearData_.critical = SimGearLevelUtil.CreateGearData(originGearData_.id, originGearData_.level).critical;
			originGearData_.hp = SimGearLevelUtil.CreateGearData(originGearData_.id, originGearData_.level).hp;
			originGearData_.fire = SimGearLevelUtil.CreateGearData(originGearData_.id, originGearData_.level).fire;
			originGearData_.water = SimGearLevelUtil.CreateGearData(originGearData_.id, originGearData_.level).water;
			originGearData_.wood = SimGearLevelUtil.CreateGearData(originGearData_.id, originGearData_.level).wood;
			originGearData_.light = SimGearLevelUtil.CreateGearData(originGearData_.id, originGearData_.level).light;
			originGearData_.dark = SimGearLevelUtil.CreateGearData(originGearData_.id, originGearData_.level).dark;
		}

		/// <summary>
		/// True when typeId appears in the iconId list of the first evolution entry of the original
		/// gear's base data. Expects that entry to exist.
		/// </summary>
		private bool GetChangeStatus (int typeId) {
			foreach (int iconId in SimBaseDataUtil.GetBaseData (originGearData_).evolution [0].iconId) {
				if (iconId == typeId) {
					return true;
				}
			}

			return false;
		}

		private void SetAnimText () {
			isIconAnim_ [0] = false;
			isIconAnim_ [1] = false;

			// Only iconId 1 and 2 set flags; other values are ignored, and duplicates set the same
			// flag again.
			foreach (int iconId in SimBaseDataUtil.GetBaseData (initGearData_).evolution [0].iconId) {
				if (iconId == 1) {
					isIconAnim_ [0] = true;
				} else if (iconId == 2) {
					isIconAnim_ [1] = true;
				}
			}
		}
	}
}
