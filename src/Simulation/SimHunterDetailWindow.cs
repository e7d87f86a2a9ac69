/*
 * Shows a player's hunter read-only. cmdCreate waits for the view's own create command, then fills
 * the view from the player data, hides the equip-swap and status-switch buttons, and sets the
 * guild icons. cmdInput subscribes the button handlers and enables key acceptance. It then polls
 * each tick until a handler or SimUIManager.inputResult supplies a SimWindowInputResult,
 * unsubscribes, and finishes with that result. Handlers write inputResult_, and cmdInput reads it.
 * detailType_ cycles 0–3 through the ability button and blocks equip and zoom presses while it is
 * not 0. OnInitialize must run first because every later step uses view_.
 */
using UnityEngine;
using System;
using DRAROTEC;


namespace Simulation
{
//---------------------------------------------------------------------------
// ハンター詳細ウインドウ.
//---------------------------------------------------------------------------
public class SimHunterDetailWindow : SimWindowBase
{
	/// <summary>
	/// isGuildLodge defaults to true and is only read in cmdCreate to decide whether the guild
	/// member icon is set up.
	/// </summary>
	public SimHunterDetailWindow(SimJsonPlayerData playerData, Boolean isGuildLodge = true)
	{
		playerData_ = playerData;
		isGuildLodge_ = isGuildLodge;
	}

	/// <summary>
	/// Builds the view in Normal mode and resets detailType_ to 0, the only value in which equip
	/// and zoom presses are accepted.
	/// </summary>
	public override SimViewBase OnInitialize()
	{
		menuTitle = DRAROTEC.SysTextData.GetText("title_detail_hunter");
		SetBGM("bgm_sim_common");
		bgType    = SimBGType.BgEquip;
		view_     = new SimHunterDetailView(SimHunterDetailView.DetailType.Normal);
		detailType_ = 0;
		return view_;
	}

	public override void cmdCreate()
	{
		switch (phase)
		{
		case 0:
			// Phase 0 hands the view's create command to WaitCommand, so phase 1 runs only after
			// the view's parts exist for Setup to fill.
			WaitCommand(view_, view_.cmdCreate);
			phase++;
			break;
			
		case 1:
			view_.Setup(playerData_);

			// タイトルを指定.
			goMenuTitle = view_.hunterTitle.gameObject;

			// 各装備の交換ボタンを非表示にする.
			foreach (SimUIDetailEquipPlate plate in view_.equipPlates.equipPlates)
			{
				// Only the swap button is hidden; the plate's own button and gear icon button
				// still route to OnPressEquip.
				plate.buttonEquip.isDisplay = false;
			}

			// 各ステータスの切り替えボタンを非表示にする.
			view_.hunterProfile.menuSubSwitch.switchButton.isDisplay = false;
			
			// 所属ギルド表示.
			view_.hunterTitle.SetupGuildIcon(playerData_);
			// ギルド集会所での表示はギルド名を表示しない.
			if (!isGuildLodge_) {
				// Reached only when isGuildLodge_ is false, so the argument passed here is always
				// false.
				view_.hunterTitle.SetupGuildMemberIcon(isGuildLodge_);
			}
						
			Done();
			break;
		}
	}

	public override void cmdShow()
	{
		// TIPSを設定.
		SimUIManager.ticker.Setup(10020);
		// Forwards the first show argument to the base show command as a self command.
		SelfCommand(base.cmdShow, args[0]);
		Done();
	}

	public override void cmdInput()
	{
		switch (phase)
		{
		case 0:
			{
				phase           = 0;
				// Cleared so that a result left from an earlier input pass cannot end this pass at
				// once.
				inputResult_    = null;
				// Subscribed on each entry to input and removed before Done, which keeps one
				// subscription per pass.
				addCallback_();
				// 自身のキー入力を有効化.
				SimUIManager.BeginAcceptButtonPress();
				
				// チュートリアル中であれば.
				if (SimParamManager.jsonLoginData.nextTutorialId > 0) {
					// メニュータイトルの暗転を解除.
					SimUIManager.menuTitle.cmdDimOff();
				}
				phase++;
			}
			break;
			
		case 1:
			// A handler's result takes precedence; otherwise the manager's result is used; with
			// neither, the method returns and tries again next tick.
			if (inputResult_        == null) { inputResult_ = SimUIManager.inputResult; }
			if (inputResult_        == null) { return; }
			removeCallback_();
			// 自身のキー入力を無効化.
			SimUIManager.EndAcceptButtonPress();
			Done(inputResult_);
			break;
		}
	}


	//---------------------------------------------
	// 内部関数
	//---------------------------------------------

	// コールバック登録.
	private void addCallback_()
	{
		// The plate button and its gear icon button get the same number, so either press opens the
		// same slot: 0 weapon, 1 helmet, 2 armor, 3 gauntlet, matching the order
		// SimUIDetailEquipPlates fills them.
		int i = 0;
		foreach (SimUIDetailEquipPlate plate in view_.equipPlates.equipPlates)
		{
			plate.button    .onPressOn += OnPressEquip;
			plate.gearIcon  .button.onPressOn += OnPressEquip;
			plate.button    .buttonNo          = plate.gearIcon.button.buttonNo  = i++;
		}
		view_.hunterProfile.zoomButton.onPressOn        += OnPressZoom;
		view_.hunterProfile.moncoreSetButton.onPressOn += OnPressMoncore;
		view_.hunterProfile.breedButton.onPressOn        += OnPressBreed;
		// breedIcon may be absent, so it is only hooked when present; removeCallback_ repeats the
		// same check.
		if (view_.hunterProfile.breedIcon != null) {
			view_.hunterProfile.breedIcon.button.onPressOn += OnPressBreed;
		}
		view_.buttonAbility               .onPressOn += OnPressAbility;
		view_.buttonPotential.button           .onPressOn += OnPressPotential;

		// OnPressPotentialDetail uses the pressed buttonNo as an index into this same
		// potentialInfos array.
		foreach (SimUIPotentialPlate.PotentialInfo potential in view_.parameter.potentialPlate.potentialInfos) {
			potential._button                .onPressOn += OnPressPotentialDetail;
		}

		i = 0;
		foreach (SimUIGearBurstPlate gear in view_.gearBurstPlates.gearPlates)
		{
			// Numbered from 0 in array order so that OnPressDetailBurst can index gearPlates
			// directly.
			gear.buttonDetail.buttonNo     = i++;
			gear.buttonDetail.onPressOn   += OnPressDetailBurst;
		}
		i = 0;
		foreach (SimUIGearAbilityPlate gear in view_.gearAbilityPlates.abilityPlates)
		{
			gear.buttonDetail.buttonNo     = i++;
			gear.buttonDetail.onPressOn   += OnPressDetailAbility;
		}		
	}

	// コールバック除去.
	private void removeCallback_()
	{
		// Must unsubscribe exactly what addCallback_ added; otherwise a second input pass would
		// stack handlers and a press would fire twice.
		foreach (SimUIDetailEquipPlate plate in view_.equipPlates.equipPlates)
		{
			plate.button    .onPressOn -= OnPressEquip;
			plate.gearIcon  .button.onPressOn -= OnPressEquip;
		}
		view_.hunterProfile.zoomButton.onPressOn      -= OnPressZoom;
		view_.hunterProfile.moncoreSetButton.onPressOn -= OnPressMoncore;
		view_.hunterProfile.breedButton.onPressOn         -= OnPressBreed;
		if (view_.hunterProfile.breedIcon != null) {
			view_.hunterProfile.breedIcon.button.onPressOn -= OnPressBreed;
		}
		view_.buttonAbility               .onPressOn      -= OnPressAbility;
		view_.buttonPotential.button           .onPressOn      -= OnPressPotential;

		foreach (SimUIPotentialPlate.PotentialInfo potential in view_.parameter.potentialPlate.potentialInfos) {
			potential._button                .onPressOn -= OnPressPotentialDetail;
		}

		foreach (SimUIGearBurstPlate gear in view_.gearBurstPlates.gearPlates)
		{
			gear.buttonDetail.onPressOn    -= OnPressDetailBurst;
		}
		foreach (SimUIGearAbilityPlate gear in view_.gearAbilityPlates.abilityPlates)
		{
			gear.buttonDetail.onPressOn    -= OnPressDetailAbility;
		}
	}

	//-------------------
	// 押下.
	//--

	private void OnPressEquip(Int32 buttonNo)
	{
		// 操作無効.
		if (view_.hunterProfile.zoomAnimation   .isPlaying) { return; }
		if (view_.hunterProfile.animationAbility.isPlaying) { return; }
		// Equip presses are ignored while any buff detail view is shown (detailType_ 1–3), during
		// either animation, or when zoomIn is inactive.
		if (detailType_                          != 0     ) { return; }
		if (!view_.hunterProfile.zoomIn.gameObject.activeSelf) { return; }
		
		// Every case passes the weapon id and gender along with the chosen gear; only the helmet
		// also passes the face. A number outside 0–3 leaves inputResult_ unset.
		switch (buttonNo)
		{
		case 0:
			inputResult_ = new SimWindowInputResult
			{
				changeType = SimWindowChangeType.Next,
				nextWindow = new SimGearDetailWindow(playerData_.hunter.weapon, playerData_.hunter.weapon.id, playerData_.hunter.gender, 0)
			};
			break;
			
		case 1:
			inputResult_ = new SimWindowInputResult
			{
				changeType = SimWindowChangeType.Next,
				nextWindow = new SimGearDetailWindow(playerData_.hunter.helmet , playerData_.hunter.weapon.id, playerData_.hunter.gender, 0, false, playerData_.hunter.face)
			};
			break;
			
		case 2:
			inputResult_ = new SimWindowInputResult
			{
				changeType = SimWindowChangeType.Next,
				nextWindow = new SimGearDetailWindow(playerData_.hunter.armor , playerData_.hunter.weapon.id, playerData_.hunter.gender, 0)
			};
			break;
			
		case 3:
			inputResult_ = new SimWindowInputResult
			{
				changeType = SimWindowChangeType.Next,
				nextWindow = new SimGearDetailWindow(playerData_.hunter.gauntlet, playerData_.hunter.weapon.id, playerData_.hunter.gender, 0)
			};
			break;
		}
	}

	// 回転.
	private void OnPressZoom(Int32 buttonNo)
	{
		if (view_.hunterProfile.zoomAnimation.isPlaying) { return; }

		// バフ詳細拡大中は何もできない.
		if (detailType_ != 0) { return; }

		// Button 0 plays the zoom forward and calls ChangeFlip(false); any other number reverses
		// both animations and calls ChangeFlip(true).
		if (buttonNo == 0)
		{
			view_.hunterProfile.Setup(false);
			view_.hunterProfile.zoomAnimation.PlayForward();
			view_.hunterModel.zoomAnimation.PlayForward();
			view_.hunterModel.ChangeFlip(false);
			view_.buttonAbilityAnim.PlayForward();
		}
		else
		{
			view_.hunterProfile.Setup(true);
			view_.hunterProfile.zoomAnimation.PlayReverse();
			view_.hunterModel.zoomAnimation.PlayReverse();
			view_.hunterModel.ChangeFlip(true);
			view_.buttonAbilityAnim.PlayReverse();
		}
	}

	// アビリティ押下.
	private void OnPressAbility(Int32 buttonNo)
	{
		// 操作無効.
		if (view_.hunterProfile.zoomAnimation.isPlaying) { return; }
		if (!view_.hunterProfile.zoomIn.gameObject.activeSelf) { return; }
		if (view_.gearAbilityPlates.isMoveAnimation()) { return; }
		if (view_.gearBurstPlates.isMoveAnimation()) { return; }

		// 切り替え.
		detailType_++;

		// Wraps after 3, so successive presses give 1, 2, 3, 0, 1…; the new value is what the view
		// animates to.
		if (detailType_ > 3) {
			detailType_ = 0;
		}
		view_.detailAnimationChange(detailType_);
	}

	// 総合力押下.
	private void OnPressPotential(Int32 buttonNo)
	{
		// 操作無効.
		if (view_.hunterProfile.zoomAnimation.isPlaying) { return; }
		// Same guards as the ability button, so the parameter/potential toggle cannot run mid-zoom
		// or while plates slide.
		if (!view_.hunterProfile.zoomIn.gameObject.activeSelf) { return; }
		if (view_.gearAbilityPlates.isMoveAnimation()) { return; }
		if (view_.gearBurstPlates.isMoveAnimation()) { return; }

		// パラメータ、ポテンシャル表示の切り替え
		view_.parameter.SwitchDisplyParameter();
	}

	// ポテンシャル詳細押下.
	private void OnPressPotentialDetail(Int32 buttonNo)
	{
		// 操作無効.
		if (view_.hunterProfile.zoomAnimation.isPlaying) { return; }
		if (!view_.hunterProfile.zoomIn.gameObject.activeSelf) { return; }
		if (view_.gearAbilityPlates.isMoveAnimation()) { return; }
		if (view_.gearBurstPlates.isMoveAnimation()) { return; }

		// ポテンシャル詳細ダイアログを開く.
		inputResult_ = new SimWindowInputResult {
			changeType = SimWindowChangeType.Open,
				nextWindow = new SimPotentialDialogWindow(view_.parameter.potentialPlate.potentialInfos[buttonNo]._potentialBase)
		};
	}

	//交配押下
	private void OnPressBreed(Int32 buttonNo)
	{
		// 操作無効.
		if (view_.hunterProfile.zoomAnimation.isPlaying) { return; }
		if (!view_.hunterProfile.zoomIn.gameObject.activeSelf) { return; }
		if (view_.gearAbilityPlates.isMoveAnimation()) { return; }
		if (view_.gearBurstPlates.isMoveAnimation()) { return; }
			
		inputResult_ = new SimWindowInputResult
		{
			changeType = SimWindowChangeType.Next,
			nextWindow = new SimBreedTopWindow(playerData_.userId, (playerData_.isGuildMember || SimParamManager.jsonPlayerData.userId == playerData_.userId), false, true, false, true)
		};
	}
	
	//モンコア装備設定
	private void OnPressMoncore(Int32 buttonNo)
	{
	}

	// アビリティ詳細ダイアログ.
	private void OnPressDetailAbility(Int32 buttonNo)
	{
		// Unlike the other handlers, this one has no animation or zoom guards; it indexes
		// abilityPlates by the number set in addCallback_.
		inputResult_ = new SimWindowInputResult
		{
			changeType = SimWindowChangeType.Open,
			nextWindow = new SimGearDetailDialogWindow(view_.gearAbilityPlates.abilityPlates[buttonNo].gearIcon.gearData)
		};
	}

	// 武器スキルダイアログ.
	private void OnPressDetailBurst(Int32 buttonNo)
	{
		inputResult_ = new SimWindowInputResult
		{
			changeType = SimWindowChangeType.Open,
				nextWindow = new SimGearDetailDialogWindow(view_.gearBurstPlates.gearPlates[buttonNo].gearIcon.gearData, false)
				};
	}

	private Boolean                 isGuildLodge_;
	private SimHunterDetailView     view_;
	/// <summary>
	/// Detail display state in the range 0–3; 0 is the normal view.
	/// </summary>
	private Int32                   detailType_;
	private SimJsonPlayerData       playerData_;
	/// <summary>
	/// Written by press handlers and consumed by cmdInput phase 1; null means nothing has been
	/// chosen yet.
	/// </summary>
	private SimWindowInputResult    inputResult_;
}
}
