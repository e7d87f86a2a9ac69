/*
 * Shows one hunter of a deck with its equipment and runs a phase-driven input loop in cmdInput.
 * Button callbacks only store a result in inputResult_ or a dialog request in cmdDialogRequest_,
 * and cmdInput picks these up on a later call. When the window is shown again after a child
 * window, it compares a snapshot of the four gear uniqueIds with the global deck data. If gear
 * changed, it plays an ability down/up animation for the first changed slot. A head-ability dialog
 * can auto-equip same-monster gear and send the whole deck layout to the server, and tutorial ids
 * 8 and 9 drive step-by-step scenarios and arrows.
 */
namespace Simulation {
  using System;
  using UnityEngine;
  using DRAROTEC;

  /// <summary>
  /// 装備詳細ウィンドウ.
  /// </summary>
  public class SimEquipDetailWindow : SimWindowBase {

    //! 初期化用
    const int TUTORIAL_PHASE_INIT = 0;
    //! 装備演出用
    const int TUTORIAL_PHASE_RE = 100;
    //! switch return
    const int TUTORIAL_PHASE_BACK = 200;
    /// <summary>
    /// TUTORIAL_PHASE_INIT, _RE and _BACK (0, 100, 200) are also used as case labels in cmdInput,
    /// where they start the input loop, the ability animation and the head-ability dialog. The
    /// burst, ability and end values are only ever stored in tutorialPhase_.
    /// </summary>
    const int TUTORIAL_PHASE_BURST_INIT = 300;
    const int TUTORIAL_PHASE_BURST = 350;
    const int TUTORIAL_PHASE_ABILITY_INIT = 400;
    const int TUTORIAL_PHASE_ABILITY = 450;
    const int TUTORIAL_PHASE_END = 900;
    /// <summary>
    /// Slot codes stored in changeGearType_ by AbilityGearBaseSet; they match the beforeGearData_
    /// indices and the plate buttonNo order 0 weapon, 1 helmet, 2 armor, 3 gauntlet.
    /// </summary>
    const int GEAR_TYPE_WEAPON = 0;
    const int GEAR_TYPE_HELMET = 1;
    const int GEAR_TYPE_ARMOR = 2;
    const int GEAR_TYPE_GAUNTLET = 3;
    /// <summary>
    /// Points at the hunter currently shown. After a return, a hunter switch or a successful
    /// request it is reloaded from SimParamManager.jsonDeckDatas.
    /// </summary>
    private SimJsonHunterData hunterData_                           = null;
    /// <summary>
    /// Only its four uniqueIds are used. cmdShow and cmdInput phase 202 compare them with the deck
    /// data to detect gear changed elsewhere, and they are re-copied after every reload.
    /// </summary>
    private SimJsonHunterData initHunterData_                       = null;
    /// <summary>
    /// Gear in each slot just before leaving for a gear window or auto-equipping.
    /// AbilityGearBaseSet compares it with the deck to find which slot changed.
    /// </summary>
    private SimJsonGearData[] beforeGearData_                       = new SimJsonGearData[4];
    private SimHunterDetailView view_                               = null;
    private SimWindowInputResult inputResult_                       = null;
    private SysCommandRequest cmdDialogRequest_                     = null;
    /// <summary>
    /// Index into SimParamManager.jsonDeckDatas; changePlayerHunter sends it as a 1-based deck
    /// number.
    /// </summary>
    private int deckId_                                             = 0;
    /// <summary>
    /// Index 0..2 into the deck's hunterData. It changes when the model carousel centres another
    /// hunter.
    /// </summary>
    private int hunterId_                                           = 0;
    private int tutorialPhase_                                      = 0;
    /// <summary>
    /// Maps a hunterId to its slot in view_.equipModel.huntersModel; built once by SetRefHunterId.
    /// </summary>
    private int[] refHunterId_                                      = null;
    /// <summary>
    /// Set when a return or auto-equip changed gear. cmdInput phase 0 consumes it to jump into the
    /// ability animation.
    /// </summary>
    private bool isChangeGear_                                      = false;
    private int changeGearType_                                     = 0;
    /// <summary>
    /// True when the changed slot now holds one of the specific ids tested in phase 100. Phase 101
    /// then stops after the down animation.
    /// </summary>
    private bool isRemove_                                          = false;
    /// <summary>
    /// Ability data of the old and new gear at their awake counts. An empty abilityName means the
    /// gear has no awake ability.
    /// </summary>
    private SimJsonGearAwakeBaseData originAbilityBase_             = null;
    private SimJsonGearAwakeBaseData changeAbilityBase_             = null;
    /// <summary>
    //! 1:Burst 2:Abilityカード表示
    /// </summary>
    private int detailType_                                         = 0;
    /// <summary>
    /// Scenario queued for tutorial 9 steps. TutorialArrowSetup waits for its isDestroyed before
    /// showing the next arrow.
    /// </summary>
    private SimSeqScenario tutorialScenario_                        = null;
    /// <summary>
    /// Set by zoom, gender switch, ability, head-ability presses and hunter switches. Phases 101
    /// and 102 then cut the ability animation short.
    /// </summary>
    private bool isAnimStop_                                        = false;
    /// <summary>
    /// Set when the ability button returns to detailType_ 0. HunterParamUpDate re-enables model
    /// flipping once all move animations end, then clears it.
    /// </summary>
    private bool isFlipPossible_                                    = false;
    /// <summary>
    /// Only set by autoChangePlayerHunterRequest. Phase 203 polls it until the request is done.
    /// </summary>
    private SimSeqHttpRequestChangeEquip changeRequest_             = null;
    /// <summary>
    /// Optional; passed to the view's create command and to the gear select windows.
    /// </summary>
    private SimJsonQuestData questData_                             = null;

    /// <summary>
    /// 装備詳細ウィンドウ
    /// </summary>
    public SimEquipDetailWindow(SimJsonHunterData hunterData, int deckId, int hunterId, SimJsonQuestData questData = null) {
      // Only uniqueIds are copied into the snapshot, so later changes to the deck's gear objects
      // do not alter it.
      hunterData_                 = hunterData;
      initHunterData_             = new SimJsonHunterData();
      initHunterData_.weapon.uniqueId = hunterData_.weapon.uniqueId;
      initHunterData_.helmet.uniqueId = hunterData_.helmet.uniqueId;
      initHunterData_.armor.uniqueId = hunterData_.armor.uniqueId;
      initHunterData_.gauntlet.uniqueId = hunterData_.gauntlet.uniqueId;
      deckId_                     = deckId;
      hunterId_                   = hunterId;
      questData_                  = questData;
      SetRefHunterId();
    }

    /// <summary>
    /// Set RefHunterId
    /// </summary>
    private void SetRefHunterId() {
      // Gives the selected hunter model slot 0 and the following hunters slots 1 and 2, wrapping
      // around. Example with hunterId_ = 1: refHunterId_[1] = 0, refHunterId_[2] = 1,
      // refHunterId_[0] = 2. hunterId_ must be 0..2 or the array index fails. The table is not
      // rebuilt when hunterId_ later changes.
      refHunterId_ = new int[3];
      int id = hunterId_;
      for(int i = 0; i < 3; i++ ) {
        refHunterId_[id] = i;
        id++;
        if(id > 2 ) {
          id = 0;
        }
      }
    }

    /// <summary>
    /// 初期化
    /// </summary>
    public override SimViewBase OnInitialize() {
      // メニュータイトル
      menuTitle = GetTitleText(hunterId_);
      // Resets per-show state so a reinitialised window starts with no pending change, dialog or
      // detail card.
      tutorialPhase_ = TUTORIAL_PHASE_INIT;
      view_ = new SimHunterDetailView(SimHunterDetailView.DetailType.Equip);
      isChangeGear_ = false;
      isRemove_ = false;
      isFlipPossible_ = false;
      detailType_ = 0;
      cmdDialogRequest_ = null;
      return view_;
    }

    /// <summary>
    /// 作成コマンド
    /// </summary>
    public override void cmdCreate() {
      // Phase 0 waits for the view's own create command. Phase 1 runs in the next call, when the
      // view exists and can be filled.
      switch (phase) {
      case 0: // ビュー初期化
        WaitCommand(view_, view_.cmdCreate, questData_);
        ++phase;
        break;
      case 1: // ビューセットアップ
        view_.Setup(hunterData_, deckId_, hunterId_);
        view_.playerInfo.gameObject.SetActive(false);
        view_.hunterProfile.breedButton.isDisplay = false;
        view_.changeSubMenuSprite(hunterData_.gender);
        // First visit during tutorial 8: the menu buttons are disabled, every plate except the
        // weapon plate is locked, and an arrow is attached to the weapon plate's equip button.
        if(SimParamManager.jsonLoginData.nextTutorialId == 8 && tutorialPhase_ == TUTORIAL_PHASE_INIT) {
          SimUIManager.menuButtons.isEnable = false;
          TutorialEnable();
          Vector2 pos = new Vector2(0,15);
          WaitCommand(SimUIManager.tutorialArrow, SimUIManager.tutorialArrow.cmdCreateAsChild, view_.equipPlates.equipPlates[0].buttonEquip.transform, false, pos);
        }
        Done();
        break;
      }
    }

    /// <summary>
    /// 表示コマンド
    /// </summary>
    public override void cmdShow() {
      // args[0] says how the window is being shown. Only Back, a return from a child window such
      // as gear select, needs a resync.
      SimWindowChangeType type = (SimWindowChangeType)args[0];
      if( type == SimWindowChangeType.Back ) {
        // A uniqueId differing from the snapshot means the child window changed gear.
        // AbilityGearBaseSet reads beforeGearData_ to find the slot, and the flag makes cmdInput
        // play the animation.
        if(initHunterData_.weapon.uniqueId != SimParamManager.jsonDeckDatas[deckId_].hunterData[hunterId_].weapon.uniqueId ||
          initHunterData_.helmet.uniqueId != SimParamManager.jsonDeckDatas[deckId_].hunterData[hunterId_].helmet.uniqueId ||
          initHunterData_.armor.uniqueId != SimParamManager.jsonDeckDatas[deckId_].hunterData[hunterId_].armor.uniqueId ||
          initHunterData_.gauntlet.uniqueId != SimParamManager.jsonDeckDatas[deckId_].hunterData[hunterId_].gauntlet.uniqueId ) {
          AbilityGearBaseSet();
          isChangeGear_ = true;
        }
        // Reloads and re-snapshots so the next return is compared with the gear shown now, not the
        // gear at construction.
        hunterData_ = SimParamManager.jsonDeckDatas[deckId_].hunterData[hunterId_];
        initHunterData_.weapon.uniqueId = hunterData_.weapon.uniqueId;
        initHunterData_.helmet.uniqueId = hunterData_.helmet.uniqueId;
        initHunterData_.armor.uniqueId = hunterData_.armor.uniqueId;
        initHunterData_.gauntlet.uniqueId = hunterData_.gauntlet.uniqueId;
        view_.Setup(hunterData_, deckId_, hunterId_);
        // Every Back also updates the local deck number and player hunter, even when no gear
        // changed.
        changePlayerHunter();
      }
      SimUIManager.ticker.Setup(10032);
      SelfCommand(base.cmdShow, args[0]);
      Done();
    }

    /// <summary>
    /// 入力コマンド
    /// </summary>
    public override void cmdInput() {
      // phase is kept between calls. A return or break leaves it set so the next call resumes
      // there, and gotos chain states within one call. Phase 1 waits for input, 100–104 run the
      // ability animation, and 200–203 run the head-ability dialog and auto-equip request.
      switch (phase) {
      case TUTORIAL_PHASE_INIT: // 入力受付の開始
        // Needed because several later cases jump back here with goto while phase still holds
        // their own value.
        phase = 0;
        inputResult_ = null;
        isAnimStop_ = false;
        changeRequest_ = null;
        // Every path that jumps back here first calls removeCallback_ (directly or in phase 200),
        // so the handlers are never attached twice.
        addCallback_();
        SimUIManager.BeginAcceptButtonPress();
        // Tutorial 8 plays scenario 10008 once and marks the phase as RE. Tutorial 9 after that
        // highlights the ability button and stores scenario 10009 instead of waiting on it.
        // TutorialEnable, seeing phase BACK, also locks the weapon plate and the none-all button.
        if(SimParamManager.jsonLoginData.nextTutorialId == 8 && tutorialPhase_ == TUTORIAL_PHASE_INIT) {
          WaitSequence(new SimSeqScenario(10008));
          tutorialPhase_ = TUTORIAL_PHASE_RE;
        } else if( SimParamManager.jsonLoginData.nextTutorialId == 9 && tutorialPhase_ == TUTORIAL_PHASE_RE ) {
          SimUIManager.tutorialArea.setSave(0, view_.buttonAbility.buttonRoot, 180, 80, Vector2.zero);
          tutorialScenario_ = new SimSeqScenario(10009);
          tutorialPhase_ = TUTORIAL_PHASE_BACK;
          TutorialEnable();
        }
        // 装備が変更されている場合
        if( isChangeGear_ ) {
          isChangeGear_ = false;
        } else {
          ++phase;
          break;
        }
        goto case TUTORIAL_PHASE_RE;
      case 1: // 入力待ち
        // Runs every call while waiting, so the tutorial arrows and carousel hunter changes are
        // handled before any input.
        TutorialArrowSetup();
        HunterParamUpDate();
        // A pending head-ability dialog takes precedence over any button result.
        if(cmdDialogRequest_ != null) {
          goto case TUTORIAL_PHASE_BACK;
        }
        // Callbacks set inputResult_ directly. Only when none did is SimUIManager.inputResult
        // polled, and the Top check runs only for a result obtained by that poll.
        if( inputResult_ == null ) {
          inputResult_ = SimUIManager.inputResult;
          if( inputResult_ == null ) {
            return;
          } else {
            if( inputResult_.changeType == SimWindowChangeType.Top ) {
              changePlayerHunterRequest();
            }
          }
        }
        // Handlers are detached and button acceptance ended before Done, so no press reaches this
        // window after it hands over the result.
        removeCallback_();
        SimUIManager.EndAcceptButtonPress();
        Done(inputResult_);
        break;
      // phase is set explicitly because this case is also reached by goto from phase 0.
      case TUTORIAL_PHASE_RE:
        phase = TUTORIAL_PHASE_RE;
        isRemove_ = false;
        // The listed ids are compared with the gear now in the slot AbilityGearBaseSet found; a
        // match selects the removal path.
        switch(changeGearType_) {
        case GEAR_TYPE_WEAPON:
          if(SimParamManager.jsonDeckDatas[deckId_].hunterData[hunterId_].weapon.id == 1110000000
            || SimParamManager.jsonDeckDatas[deckId_].hunterData[hunterId_].weapon.id ==1130000000
            || SimParamManager.jsonDeckDatas[deckId_].hunterData[hunterId_].weapon.id ==1140000000) {
            isRemove_ = true;
          }
          break;
        case GEAR_TYPE_HELMET:
          if(SimParamManager.jsonDeckDatas[deckId_].hunterData[hunterId_].helmet.id == 1010000000) {
            isRemove_ = true;
          }
          break;
        case GEAR_TYPE_ARMOR:
          if(SimParamManager.jsonDeckDatas[deckId_].hunterData[hunterId_].armor.id == 1020000000) {
            isRemove_ = true;
          }
          break;
        case GEAR_TYPE_GAUNTLET:
          if(SimParamManager.jsonDeckDatas[deckId_].hunterData[hunterId_].gauntlet.id == 1030000000) {
            isRemove_ = true;
          }
          break;
        }
        // If the old gear had no ability (GetAwakeBaseData's empty placeholder), the down
        // animation is skipped and the new ability goes up at once in phase 102. Otherwise the
        // down animation plays first in phase 101.
        if(originAbilityBase_.abilityName == string.Empty) {
          view_.equipAbility.SetUpAbility(changeAbilityBase_);
          view_.equipAbility.upObject.SetActive(true);
          view_.equipAbility.upAnimation.GetComponent<Animation>().PlayForward();
          phase = 102;
        } else {
          view_.equipAbility.SetDownAbility(originAbilityBase_);
          view_.equipAbility.downObject.SetActive(true);
          view_.equipAbility.downAnimation.GetComponent<Animation>().PlayForward();
          ++phase;
          break;
        }
        goto case 102;
      // Each call checks interruptions first: isAnimStop_ goes to 103, which cleans up and
      // restarts input, and any input result goes to 104, which cleans up and leaves. Only after
      // the down animation finishes does it either end (removal) or start the up animation.
      case 101:
        HunterParamUpDate();
        if(isAnimStop_) {
          goto case 103;
        }
        if(inputResult_ != null) {
          goto case 104;
        }
        inputResult_ = SimUIManager.inputResult;
        if(inputResult_ != null) {
          goto case 104;
        }
        if(view_.equipAbility.downAnimation.GetComponent<Animation>().isPlaying) {
          break;
        }
        // 剥ぎ取りの場合
        if(isRemove_) {
          view_.equipAbility.downObject.SetActive(false);
          removeCallback_();
          SimUIManager.EndAcceptButtonPress();
          goto case TUTORIAL_PHASE_INIT;
        }
        view_.equipAbility.downObject.SetActive(false);
        view_.equipAbility.SetUpAbility(changeAbilityBase_);
        view_.equipAbility.upObject.SetActive(true);
        view_.equipAbility.upAnimation.GetComponent<Animation>().PlayForward();
        phase++;
        break;
      // Same interruption checks as phase 101. When the up animation finishes, the next call
      // cleans up in 103.
      case 102:
        HunterParamUpDate();
        if(isAnimStop_) {
          goto case 103;
        }
        if( inputResult_ != null ) {
          goto case 104;
        }
        inputResult_ = SimUIManager.inputResult;
        if( inputResult_ != null ) {
          goto case 104;
        }
        if(view_.equipAbility.upAnimation.GetComponent<Animation>().isPlaying) {
          break;
        }
        ++phase;
        break;
      case 103:
        // Cleared so the next animation is not aborted immediately by a stale request.
        isAnimStop_ = false;
        view_.equipAbility.downObject.SetActive(false);
        view_.equipAbility.upObject.SetActive(false);
        removeCallback_();
        SimUIManager.EndAcceptButtonPress();
        view_.equipAbility.upObject.SetActive(false);
        goto case TUTORIAL_PHASE_INIT;
      // phase is set because 101 and 102 jump here with goto. Leaving for Top first sends the
      // deck's equipment as in phase 1.
      case 104:
        phase = 104;
        view_.equipAbility.downObject.SetActive(false);
        view_.equipAbility.upObject.SetActive(false);
        removeCallback_();
        SimUIManager.EndAcceptButtonPress();
        if( inputResult_.changeType == SimWindowChangeType.Top ) {
          changePlayerHunterRequest();
        }
        Done(inputResult_);
        break;
      // Detaches the handlers while the dialog is open and waits for it; phase 201 reads the
      // chosen button.
      case TUTORIAL_PHASE_BACK:
        phase = TUTORIAL_PHASE_BACK;
        removeCallback_();
        SimUIManager.EndAcceptButtonPress();
        WaitRequest(cmdDialogRequest_);
        ++phase;
        break;
      case 201:
        // Any result other than the three buttons leaves phase at 201, so the result is read again
        // on the next call.
        SimSeqMessageDialog.Result result = (SimSeqMessageDialog.Result)cmdDialogRequest_.result;
        // Button1 is Cancel. Button2 (head) auto-equips around the current helmet; Button3
        // (weapon) auto-equips around the current weapon. The order matches the buttons built in
        // OnPressHeadAbility.
        if(result == SimSeqMessageDialog.Result.Button1) {
          cmdDialogRequest_ = null;
          goto case TUTORIAL_PHASE_INIT;
        }
        else if(result == SimSeqMessageDialog.Result.Button2) {
          ChangeAutoEquip(SimParamManager.jsonDeckDatas[deckId_].hunterData[hunterId_].helmet);
          ++phase;
          break;
        }
        else if(result == SimSeqMessageDialog.Result.Button3) {
          ChangeAutoEquip(SimParamManager.jsonDeckDatas[deckId_].hunterData[hunterId_].weapon);
          ++phase;
          break;
        }
        break;
      case 202:
        // ChangeAutoEquip changed the deck data in place and refilled beforeGearData_, so this
        // comparison and AbilityGearBaseSet find the slot to animate before the request is sent.
        if(initHunterData_.weapon.uniqueId != SimParamManager.jsonDeckDatas[deckId_].hunterData[hunterId_].weapon.uniqueId ||
          initHunterData_.helmet.uniqueId != SimParamManager.jsonDeckDatas[deckId_].hunterData[hunterId_].helmet.uniqueId ||
          initHunterData_.armor.uniqueId != SimParamManager.jsonDeckDatas[deckId_].hunterData[hunterId_].armor.uniqueId ||
          initHunterData_.gauntlet.uniqueId != SimParamManager.jsonDeckDatas[deckId_].hunterData[hunterId_].gauntlet.uniqueId ) {
          AbilityGearBaseSet();
          isChangeGear_ = true;
        }
        cmdDialogRequest_ = null;
        autoChangePlayerHunterRequest();
        ++phase;
        break;
      case 203:
        // Keeps returning until the HTTP request finishes.
        if(!changeRequest_.request.isDone) {
          return;
        }
        // On resCode 0 the server's deck data replaces the global copy and the window resyncs. On
        // any other code the deck data is not replaced from the response. Both ways, phase 0 then
        // plays the animation if isChangeGear_ was set.
        if(changeRequest_.resCode == 0) {
          SimParamManager.jsonDeckDatas = changeRequest_.jsonResult.deckData;
          hunterData_ = SimParamManager.jsonDeckDatas[deckId_].hunterData[hunterId_];
          initHunterData_.weapon.uniqueId = hunterData_.weapon.uniqueId;
          initHunterData_.helmet.uniqueId = hunterData_.helmet.uniqueId;
          initHunterData_.armor.uniqueId = hunterData_.armor.uniqueId;
          initHunterData_.gauntlet.uniqueId = hunterData_.gauntlet.uniqueId;
          view_.Setup(hunterData_, deckId_, hunterId_);
        }
        goto case TUTORIAL_PHASE_INIT;
      }
    }

    /// <summary>
    /// Update HunterParam
    /// </summary>
    private void HunterParamUpDate() {
      // Flipping comes back only after the chosen model's move animation and both plate move
      // animations have stopped. The flag is cleared so this runs once.
      if(isFlipPossible_
          && !view_.equipModel.huntersModel[refHunterId_[hunterId_]].moveAnimation.isPlaying
          && !view_.gearAbilityPlates.isMoveAnimation()
          && !view_.gearBurstPlates.isMoveAnimation()) {
        SetFlip(true);
        isFlipPossible_ = false;
      }
      // The carousel centred another hunter: title, data, snapshot and parameters switch to it,
      // and isAnimStop_ stops any ability animation that belonged to the previous hunter.
      if(hunterId_ != view_.equipModel.centerHunterId) {
        hunterId_ = view_.equipModel.centerHunterId;
        SimUIManager.menuTitle.text = GetTitleText(hunterId_);
        menuTitle = GetTitleText(hunterId_);
        hunterData_ = SimParamManager.jsonDeckDatas[deckId_].hunterData[hunterId_];
        initHunterData_.weapon.uniqueId = hunterData_.weapon.uniqueId;
        initHunterData_.helmet.uniqueId = hunterData_.helmet.uniqueId;
        initHunterData_.armor.uniqueId = hunterData_.armor.uniqueId;
        initHunterData_.gauntlet.uniqueId = hunterData_.gauntlet.uniqueId;
        view_.ParamSetup(hunterData_);
        isAnimStop_ = true;
      }
    }

    /// <summary>
    /// 解放コマンド
    /// </summary>
    public override void cmdRelease() {
      // The tutorial arrow is destroyed before the base release so it does not outlive the window.
      if( SimUIManager.tutorialArrow != null ) {
        WaitCommand(SimUIManager.tutorialArrow, SimUIManager.tutorialArrow.cmdDestroy);
      }
      SelfCommand(base.cmdRelease, SimWindowChangeType.Back);
      Done();
    }

    /// <summary>
    /// プッシュ. 装備品を変更する場合
    /// </summary>
    private void addCallback_() {
      // The four plates get buttonNo 0..3, shared by the plate button, its icon and its equip
      // button, so OnPressEquip and OnPressEquipChange switch on the slot index. Long-tap and
      // detail handlers are attached only outside the tutorial (nextTutorialId 0).
      int pushId = 0;
      foreach( var button in view_.equipPlates.equipPlates ) {
        if(SimParamManager.jsonLoginData.nextTutorialId == 0) {
          button.button.onLongTap += OnPressEquip;
          button.gearIcon.button.onLongTap += OnPressEquip;
        }
        button.button.onClick += OnPressEquipChange;
        button.gearIcon.button.onClick += OnPressEquipChange;
        button.buttonEquip.onPressOn += OnPressEquipChange;
        button.buttonEquip.buttonNo =
          button.gearIcon.button.buttonNo =
          button.button.buttonNo = pushId++;
      }

      // No buttonNo is assigned here, yet OnPressPotentialDetail uses it as an index into
      // potentialInfos.
      foreach( var pparam in view_.parameter.potentialPlate.potentialInfos ) {
        pparam._button.onPressOn += OnPressPotentialDetail;
      }

      if(SimParamManager.jsonLoginData.nextTutorialId == 0) {
        pushId = 0;
        foreach( var gearBurstPlate in view_.gearBurstPlates.gearPlates ) {
          gearBurstPlate.buttonDetail.buttonNo = pushId++;
          gearBurstPlate.buttonDetail.onPressOn += OnPressDetailBurst;
        }
      }

      pushId = 0;
      // Ability plates are numbered and hooked only outside the tutorial; during the tutorial
      // their detail buttons get no handler.
      foreach( var gearAbilityPlate in view_.gearAbilityPlates.abilityPlates ) {
        if(SimParamManager.jsonLoginData.nextTutorialId == 0) {
          gearAbilityPlate.buttonDetail.buttonNo = pushId++;
          gearAbilityPlate.buttonDetail.onPressOn += OnPressDetailAbility;
        }
      }

      view_.hunterProfile.menuSubSwitch.switchButton.onPressOn += OnPressSwitchSex;
      view_.hunterProfile.zoomButton.onPressOn += OnPressZoom;
      view_.hunterProfile.moncoreSetButton.onPressOn += OnPressMoncore;
      view_.hunterProfile.noneAllButton.onPressOn += OnPressNone;
      view_.buttonAbility.onPressOn += OnPressAbility;
      view_.buttonPotential.button.onPressOn += OnPressPotential;
      view_.hunterProfile.headAbility.abilityButton.onPressOn += OnPressHeadAbility;
    }

    /// <summary>
    /// プッシュ. 装備品を変更する場合を解除
    /// </summary>
    private void removeCallback_() {
      // Mirrors addCallback_ with the same tutorial conditions, so add and remove balance only if
      // nextTutorialId is unchanged in between.
      foreach( var button in view_.equipPlates.equipPlates ) {
        if(SimParamManager.jsonLoginData.nextTutorialId == 0) {
          button.button.onLongTap -= OnPressEquip;
          button.gearIcon.button.onLongTap -= OnPressEquip;
        }
        button.button.onClick -= OnPressEquipChange;
        button.gearIcon.button.onClick -= OnPressEquipChange;
        button.buttonEquip.onPressOn -= OnPressEquipChange;
      }

      foreach( var pparam in view_.parameter.potentialPlate.potentialInfos ) {
        pparam._button.onPressOn -= OnPressPotentialDetail;
      }

      if(SimParamManager.jsonLoginData.nextTutorialId == 0) {
        foreach( var gearBurstPlate in view_.gearBurstPlates.gearPlates ) {
          gearBurstPlate.buttonDetail.onPressOn -= OnPressDetailBurst;
        }
      }

      foreach( var gearAbilityPlate in view_.gearAbilityPlates.abilityPlates ) {
        if(SimParamManager.jsonLoginData.nextTutorialId == 0) {
          gearAbilityPlate.buttonDetail.onPressOn -= OnPressDetailAbility;
        }
      }

      view_.hunterProfile.menuSubSwitch.switchButton.onPressOn -= OnPressSwitchSex;
      view_.hunterProfile.zoomButton.onPressOn -= OnPressZoom;
      view_.hunterProfile.moncoreSetButton.onPressOn -= OnPressMoncore;
      view_.hunterProfile.noneAllButton.onPressOn -= OnPressNone;
      view_.buttonAbility.onPressOn -= OnPressAbility;
      view_.buttonPotential.button.onPressOn -= OnPressPotential;
      view_.hunterProfile.headAbility.abilityButton.onPressOn -= OnPressHeadAbility;
    }

    /// <summary>
    /// 装備品を押押した時の処理.
    /// </summary>
    private void OnPressEquip(int buttonNo) {
      // ズーム再生中は無効
      if( view_.hunterProfile.zoomAnimation.isPlaying ||
        detailType_ != 0 ||
        view_.equipModel.huntersModel[refHunterId_[hunterId_]].isFlip ) {
        return;
      }

      // Every slot's detail window gets the weapon id and gender. Only the helmet also passes
      // hunterData_.face, and the others pass -1.
      switch(buttonNo) {
      case 0: // 武器
        inputResult_ = new SimWindowInputResult{
          changeType = SimWindowChangeType.Next,
          nextWindow = new SimGearDetailWindow(
                         hunterData_.weapon,
                         hunterData_.weapon.id,
                         hunterData_.gender,
                         hunterData_.weapon.uniqueId,
                         true,
                         -1
                       )
        };
        break;
      case 1: // 頭
        inputResult_ = new SimWindowInputResult{
          changeType = SimWindowChangeType.Next,
          nextWindow = new SimGearDetailWindow(
                         hunterData_.helmet,
                         hunterData_.weapon.id,
                         hunterData_.gender,
                         hunterData_.helmet.uniqueId,
                         true,
                         hunterData_.face
                       )
        };
        break;
      case 2: // 胴
        inputResult_ = new SimWindowInputResult{
          changeType = SimWindowChangeType.Next,
          nextWindow = new SimGearDetailWindow(
                         hunterData_.armor,
                         hunterData_.weapon.id,
                         hunterData_.gender,
                         hunterData_.armor.uniqueId,
                         true,
                         -1
                       )
        };
        break;
      case 3: // 腕
        inputResult_ = new SimWindowInputResult{
          changeType = SimWindowChangeType.Next,
          nextWindow = new SimGearDetailWindow(
                         hunterData_.gauntlet,
                         hunterData_.weapon.id,
                         hunterData_.gender,
                         hunterData_.gauntlet.uniqueId,
                         true,
                         -1
                       )
        };
        break;
      }
      // The snapshot is taken for the return path, where cmdShow and AbilityGearBaseSet compare it
      // with the deck.
      beforeGearData_[0] = hunterData_.weapon;
      beforeGearData_[1] = hunterData_.helmet;
      beforeGearData_[2] = hunterData_.armor;
      beforeGearData_[3] = hunterData_.gauntlet;
    }

    /// <summary>
    /// 装備品を変更
    /// </summary>
    private void OnPressEquipChange(int buttonNo) {
      // Presses are ignored while zoom or ability animations play, while zoomed in, while detail
      // cards show, while the model is flipped, or while the carousel scrolls.
      if( view_.hunterProfile.zoomAnimation.isPlaying ||
        view_.hunterProfile.animationAbility.isPlaying ||
        !view_.hunterProfile.zoomIn.gameObject.activeSelf ||
        detailType_ != 0 ||
        view_.equipModel.huntersModel[refHunterId_[hunterId_]].isFlip  ||
        view_.equipModel.isScrollMove)  {
        return;
      }
      int type = 0;
      switch(buttonNo) {
      case 0:
        // Category codes 110, 101, 102 and 103 select weapon, helmet, armor and gauntlet.
        // SelectAutoEquip uses the same codes.
        type = 110;
        inputResult_ = new SimWindowInputResult{
          changeType = SimWindowChangeType.Next,
          nextWindow = new SimEquipGearSelectWindow(type, deckId_, hunterId_, questData_)
        };
        break;
      case 1:
        type = 101;
        inputResult_ = new SimWindowInputResult{
          changeType = SimWindowChangeType.Next,
          nextWindow = new SimEquipGearSelectWindow(type, deckId_, hunterId_, questData_)
        };
        break;
      case 2:
        type = 102;
        inputResult_ = new SimWindowInputResult{
          changeType = SimWindowChangeType.Next,
          nextWindow = new SimEquipGearSelectWindow(type, deckId_, hunterId_, questData_)
        };
        break;
      case 3:
        type = 103;
        inputResult_ = new SimWindowInputResult{
          changeType = SimWindowChangeType.Next,
          nextWindow = new SimEquipGearSelectWindow(type, deckId_, hunterId_, questData_)
        };
        break;
      }
      beforeGearData_[0] = hunterData_.weapon;
      beforeGearData_[1] = hunterData_.helmet;
      beforeGearData_[2] = hunterData_.armor;
      beforeGearData_[3] = hunterData_.gauntlet;
      // Pressing any plate removes the tutorial arrow that pointed at the weapon plate.
      if( SimUIManager.tutorialArrow != null ) {
        WaitCommand(SimUIManager.tutorialArrow, SimUIManager.tutorialArrow.cmdDestroy);
      }
    }

    private void OnPressSwitchSex(int buttonNo) {
      if(view_.equipModel.huntersModel[refHunterId_[hunterId_]].isFlip) {
        return;
      }
      isAnimStop_ = true;
      // Toggles 1 and 2; any other value becomes 1. It is written to the deck entry too, because
      // hunterData_ may be a different object that is later replaced from jsonDeckDatas.
      hunterData_.gender = hunterData_.gender == 1 ? 2 : 1;
      SimParamManager.jsonDeckDatas[deckId_].hunterData[hunterId_].gender = hunterData_.gender;
      view_.equipModel.huntersModel[refHunterId_[hunterId_]].hunterModel.Setup(hunterData_, null, false, null, SimUIHunterModel.RelicsEffectType.Only, true);
      view_.changeSubMenuSprite(hunterData_.gender);
    }

    private void changePlayerHunter() {
      // deckNo is 1-based (deckId_ 0 gives 1). The player's hunter is always hunter 0 of the deck,
      // whichever hunter is shown.
      SimParamManager.jsonHome.userParam.deckNo = deckId_+1;
      SimParamManager.jsonPlayerData.hunter = SimParamManager.jsonDeckDatas[deckId_].hunterData[0];
    }

    /// <summary>
    /// Sent only outside the tutorial. Per deck it writes "deckNo," followed, for each hunter, by
    /// gender, the four gear uniqueIds, npcAiType, a row count n and n rows of four moncore
    /// uniqueIds, each value followed by a comma. Example: moncoreWeapon length 2, the others 1
    /// gives "2," then row 0 with four ids, then weapon[1] followed by "0,0,0,".
    /// </summary>
    private void changePlayerHunterRequest() {
      changePlayerHunter();
      if(SimParamManager.jsonLoginData.nextTutorialId == 0) {
        string equip = System.String.Empty;
        for(int i = 0; i < SimParamManager.jsonDeckDatas.Length; i++ ) {
          equip += (i+1) + ",";
          foreach(var hunterD in SimParamManager.jsonDeckDatas[i].hunterData) {
            equip += hunterD.gender + ",";
            equip += hunterD.weapon.uniqueId + ",";
            equip += hunterD.helmet.uniqueId + ",";
            equip += hunterD.armor.uniqueId + ",";
            equip += hunterD.gauntlet.uniqueId + ",";
            equip += hunterD.npcAiType + ",";
            equip += SimParamManager.Max(new int[4]{hunterD.moncoreWeapon.Length,
                            hunterD.moncoreHelmet.Length,
                            hunterD.moncoreArmor.Length,
                            hunterD.moncoreGauntlet.Length}
                            ) + ",";
            // The row count matches the maximum written above.
            for(int j = 0; j < Mathf.Max(hunterD.moncoreWeapon.Length, hunterD.moncoreHelmet.Length, hunterD.moncoreArmor.Length, hunterD.moncoreGauntlet.Length); j++) {
              equip += hunterD.moncoreWeapon.Length > j ? hunterD.moncoreWeapon[j].uniqueId + "," : "0,";
              equip += hunterD.moncoreHelmet.Length > j ? hunterD.moncoreHelmet[j].uniqueId + "," : "0,";
              equip += hunterD.moncoreArmor.Length > j ? hunterD.moncoreArmor[j].uniqueId + "," : "0,";
              equip += hunterD.moncoreGauntlet.Length > j ? hunterD.moncoreGauntlet[j].uniqueId + "," : "0,";
            }
          }
        }
        SimSeqHttpRequestChangeEquip request = new SimSeqHttpRequestChangeEquip{
          equip = equip,
          deckNo = SimParamManager.jsonHome.userParam.deckNo
        };
        for(int i = 0; i < SimParamManager.jsonDeckDatas.Length; i++ ) {
          // Each deck name goes in a separate "deckName" field as "deckNumber,name".
          request.AddField("deckName", (i+1) + "," + SimParamManager.jsonDeckDatas[i].name);
        }
        WaitSequence(request);
      }
    }

    /// <summary>
    /// Same serialization as changePlayerHunterRequest, but it is sent even during the tutorial and
    /// is stored in changeRequest_ so phase 203 can read resCode and the returned deck data.
    /// </summary>
    private void autoChangePlayerHunterRequest() {
      changePlayerHunter();
      string equip = System.String.Empty;
      for(int i = 0; i < SimParamManager.jsonDeckDatas.Length; i++ ) {
        equip += (i+1) + ",";
        foreach(var hunterD in SimParamManager.jsonDeckDatas[i].hunterData) {
          equip += hunterD.gender + ",";
          equip += hunterD.weapon.uniqueId + ",";
          equip += hunterD.helmet.uniqueId + ",";
          equip += hunterD.armor.uniqueId + ",";
          equip += hunterD.gauntlet.uniqueId + ",";
          equip += hunterD.npcAiType + ",";
          equip += SimParamManager.Max(new int[4]{hunterD.moncoreWeapon.Length,
                          hunterD.moncoreHelmet.Length,
                          hunterD.moncoreArmor.Length,
                          hunterD.moncoreGauntlet.Length}
                          ) + ",";
          for(int j = 0; j < Mathf.Max(hunterD.moncoreWeapon.Length, hunterD.moncoreHelmet.Length, hunterD.moncoreArmor.Length, hunterD.moncoreGauntlet.Length); j++) {
            equip += hunterD.moncoreWeapon.Length > j ? hunterD.moncoreWeapon[j].uniqueId + "," : "0,";
            equip += hunterD.moncoreHelmet.Length > j ? hunterD.moncoreHelmet[j].uniqueId + "," : "0,";
            equip += hunterD.moncoreArmor.Length > j ? hunterD.moncoreArmor[j].uniqueId + "," : "0,";
            equip += hunterD.moncoreGauntlet.Length > j ? hunterD.moncoreGauntlet[j].uniqueId + "," : "0,";
          }
        }
      }
      changeRequest_ = new SimSeqHttpRequestChangeEquip{
        equip = equip,
        deckNo = SimParamManager.jsonHome.userParam.deckNo
      };
      for(int i = 0; i < SimParamManager.jsonDeckDatas.Length; i++ ) {
        changeRequest_.AddField("deckName", (i+1) + "," + SimParamManager.jsonDeckDatas[i].name);
      }
      WaitSequence(changeRequest_);
    }

    /// <summary>
    /// ズーム
    /// </summary>
    private void OnPressZoom(int buttonNo) {
      // Ignored while zooming, with detail cards open, while flipped or while scrolling. buttonNo
      // 0 zooms in; any other value zooms out.
      if( view_.hunterProfile.zoomAnimation.isPlaying ||
        detailType_ != 0 ||
        view_.equipModel.huntersModel[refHunterId_[hunterId_]].isFlip ||
        view_.equipModel.isScrollMove )  {
        return;
      }
      isAnimStop_ = true;
      if (buttonNo == 0) {
        view_.hunterProfile.Setup(false);
        view_.hunterProfile.zoomAnimation.PlayForward();
        // Zooming in disables the model's collider and flipping and resets its rotation; zooming
        // out restores all three.
        view_.equipModel.huntersModel[refHunterId_[hunterId_]].GetComponent<BoxCollider>().enabled = false;
        view_.equipModel.huntersModel[refHunterId_[hunterId_]].zoomAnimation.PlayForward();
        view_.equipModel.huntersModel[refHunterId_[hunterId_]].ChangeFlip(false);
        view_.equipModel.huntersModel[refHunterId_[hunterId_]].InitRotationBack(false);
        view_.buttonAbilityAnim.PlayForward();
      } else {
        view_.hunterProfile.Setup(true);
        view_.hunterProfile.zoomAnimation.PlayReverse();
        view_.equipModel.huntersModel[refHunterId_[hunterId_]].GetComponent<BoxCollider>().enabled = true;
        view_.equipModel.huntersModel[refHunterId_[hunterId_]].zoomAnimation.PlayReverse();
        view_.equipModel.huntersModel[refHunterId_[hunterId_]].ChangeFlip(true);
        view_.equipModel.huntersModel[refHunterId_[hunterId_]].InitRotationBack(true);
        view_.buttonAbilityAnim.PlayReverse();
      }
    }

    private void OnPressMoncore(int buttonNo) {
      // ズーム時はタップしても無反応
      if(view_.hunterProfile.zoomAnimation.isPlaying ||
        !view_.hunterProfile.zoomIn.gameObject.activeSelf ||
        view_.gearAbilityPlates.isMoveAnimation() ||
        view_.gearBurstPlates.isMoveAnimation()) {
        return;
      }
      // Always opens the moncore window with 0 as its third argument.
      int weapon = 0;
      inputResult_ = new SimWindowInputResult{
        changeType = SimWindowChangeType.Next,
        nextWindow = new SimEquipMoncoreWindow(deckId_, hunterId_, weapon)
      };
    }

    private void OnPressAbility(int buttonNo) {
      if(view_.hunterProfile.zoomAnimation.isPlaying ||
        !view_.hunterProfile.zoomIn.gameObject.activeSelf ||
        view_.equipModel.huntersModel[refHunterId_[hunterId_]].isFlip ||
        view_.gearAbilityPlates.isMoveAnimation() ||
        view_.gearBurstPlates.isMoveAnimation() ||
        view_.equipModel.isScrollMove) {
        return;
      }
      // Outside the tutorial detailType_ cycles 0, 1, 2, 3, 0; for example 3 becomes 4 and wraps
      // to 0. During the tutorial it is not advanced here, and TutorialScenarioSetup sets it
      // instead.
      if( SimParamManager.jsonLoginData.nextTutorialId == 0 ) {
        detailType_ += 1;
        if(detailType_ > 3) {
          detailType_ = 0;
        }
      }
      isAnimStop_ = true;
      TutorialScenarioSetup();
      // Back to 0 moves the model back and allows flipping after the animations. Entering 1
      // disables flipping and moves the model away. For 2 and 3 only the view's detail animation
      // changes.
      if(detailType_ == 0 ) {
        isFlipPossible_ = true;
        view_.equipModel.huntersModel[refHunterId_[hunterId_]].PlayMoveAnimation(true);
      } else if(detailType_ == 1 ) {
        SetFlip(false);
        isFlipPossible_ = false;
        view_.equipModel.huntersModel[refHunterId_[hunterId_]].PlayMoveAnimation(false);
      }

      view_.detailAnimationChange(detailType_);
    }

    private void OnPressPotential(int buttonNo) {
      // ズーム時はタップしても無反応
      if(view_.hunterProfile.zoomAnimation.isPlaying ||
        !view_.hunterProfile.zoomIn.gameObject.activeSelf ||
        view_.gearAbilityPlates.isMoveAnimation() ||
        view_.gearBurstPlates.isMoveAnimation()) {
        return;
      }
      view_.parameter.SwitchDisplyParameter();
    }

    private void OnPressPotentialDetail(int buttonNo) {
      // ズーム時はタップしても無反応
      if(view_.hunterProfile.zoomAnimation.isPlaying ||
        !view_.hunterProfile.zoomIn.gameObject.activeSelf ||
        view_.gearAbilityPlates.isMoveAnimation() ||
        view_.gearBurstPlates.isMoveAnimation()) {
        return;
      }
      // Open, unlike Next, shows the potential dialog over this window; buttonNo indexes
      // potentialInfos.
      inputResult_ = new SimWindowInputResult{
        changeType = SimWindowChangeType.Open,
        nextWindow = new SimPotentialDialogWindow(view_.parameter.potentialPlate.potentialInfos[buttonNo]._potentialBase)
      };
    }

    private void OnPressHeadAbility(int buttonNo) {
      if(view_.hunterProfile.zoomAnimation.isPlaying ||
        !view_.hunterProfile.zoomIn.gameObject.activeSelf ||
        view_.equipModel.huntersModel[refHunterId_[hunterId_]].isFlip ||
        view_.gearAbilityPlates.isMoveAnimation() ||
        view_.gearBurstPlates.isMoveAnimation() ||
        view_.equipModel.isScrollMove) {
        return;
      }
      isAnimStop_ = true;
      // Only the request is stored. Phase 1 sees cmdDialogRequest_ on its next call and moves to
      // 200, and the button order here defines Button1–Button3 read in 201.
      cmdDialogRequest_ = new SimSeqMessageDialog(
          SysTextData.GetText("common_confirm"),
          SysTextData.GetText("equip_head_ability_dialog_text"),
          new SimDialogButtonInfo{
          text = SysTextData.GetText("common_cancel"),
          color = SimDialogButtonColor.Red},
          new SimDialogButtonInfo{
          text = SysTextData.GetText("gear_head"),
          color = SimDialogButtonColor.Green},
          new SimDialogButtonInfo{
          text = SysTextData.GetText("gear_weapon"),
          color = SimDialogButtonColor.Green}
      ).request;
    }
    private void SetFlip(bool isFlip) {
      // Applies to every hunter model, not just the centred one.
      foreach(var hunter in view_.equipModel.huntersModel) {
        hunter.FlipActive(isFlip);
      }
    }

    /// <summary>
    /// GetTitleText
    /// </summary>
    private string GetTitleText(int hunterId) {
      // Hunter 0 and any id other than 1 or 2 get the "you" title.
      string title = SysTextData.GetText("equip_deck_select_you");
      if(hunterId == 1) {
        title = SysTextData.GetText("equip_deck_select_sub1");
      } else if(hunterId == 2) {
        title = SysTextData.GetText("equip_deck_select_sub2");
      }
      return title;
    }
    /// <summary>
    /// TutorialEnable
    /// </summary>
    private void TutorialEnable() {
      // Every plate except the weapon plate is locked but still displayed, along with the ability,
      // zoom, gender switch, carousel scroll and head-ability controls.
      for(int i = 0; i < view_.equipPlates.equipPlates.Length; i++) {
        if(i == 0) {
          continue;
        }
        view_.equipPlates.equipPlates[i].button.isEnable = false;
        view_.equipPlates.equipPlates[i].button.isDisplay = true;
        view_.equipPlates.equipPlates[i].buttonEquip.isEnable = false;
      }
      view_.buttonAbility.isEnable = false;
      view_.hunterProfile.zoomButton.isEnable = false;
      view_.hunterProfile.menuSubSwitch.switchButton.isEnable = false;
      view_.equipModel.GetComponentInChildren<UIScrollView>().enabled = false;
      view_.hunterProfile.headAbility.abilityButton.isEnable = false;
      view_.hunterProfile.headAbility.abilityButton.isDisplay = false;
      // In phase BACK (tutorial 9) the weapon plate and the none-all button are also locked,
      // leaving the ability button as the only target.
      if(tutorialPhase_ == TUTORIAL_PHASE_BACK) {
        view_.hunterProfile.noneAllButton.gameObject.SetActive(false);
        view_.hunterProfile.noneAllButton.isEnable = false;
        view_.equipPlates.equipPlates[0].button.isEnable = false;
        view_.equipPlates.equipPlates[0].button.isDisplay = true;
        view_.equipPlates.equipPlates[0].buttonEquip.isEnable = false;
      }
    }

    /// <summary>
    /// OnPressNone
    /// </summary>
    private void OnPressNone(int buttonNo) {
      inputResult_ = new SimWindowInputResult{
        changeType = SimWindowChangeType.Top,
        nextWindow = new SimHomeQuestWindow(),
        select = SimMenuButtonSelect.Home
      };
    }
    /// <summary>
    /// Ability関係を変更する時のbase情報を取る
    /// </summary>
    private void AbilityGearBaseSet() {
      // Checks slots in order weapon, helmet, armor, gauntlet and stops at the first whose
      // uniqueId differs from beforeGearData_. If helmet and armor both changed, only the helmet
      // is animated. If none differ, the ability fields and changeGearType_ keep their previous
      // values.
      int awakeCount = 0;
      if(beforeGearData_[0].uniqueId != SimParamManager.jsonDeckDatas[deckId_].hunterData[hunterId_].weapon.uniqueId ) {
        awakeCount = SimParamManager.jsonDeckDatas[deckId_].hunterData[hunterId_].weapon.awakeCount;
        changeAbilityBase_ = GetAwakeBaseData(SimBaseDataUtil.GetBaseData(SimParamManager.jsonDeckDatas[deckId_].hunterData[hunterId_].weapon), awakeCount);
        awakeCount = beforeGearData_[0].awakeCount;
        originAbilityBase_ = GetAwakeBaseData(SimBaseDataUtil.GetBaseData(beforeGearData_[0]), awakeCount);
        changeGearType_ = GEAR_TYPE_WEAPON;
      } else if(beforeGearData_[1].uniqueId != SimParamManager.jsonDeckDatas[deckId_].hunterData[hunterId_].helmet.uniqueId ) {
        awakeCount = SimParamManager.jsonDeckDatas[deckId_].hunterData[hunterId_].helmet.awakeCount;
        changeAbilityBase_ = GetAwakeBaseData(SimBaseDataUtil.GetBaseData(SimParamManager.jsonDeckDatas[deckId_].hunterData[hunterId_].helmet), awakeCount);
        awakeCount = beforeGearData_[1].awakeCount;
        originAbilityBase_ = GetAwakeBaseData(SimBaseDataUtil.GetBaseData(beforeGearData_[1]), awakeCount);
        changeGearType_ = GEAR_TYPE_HELMET;
      } else if(beforeGearData_[2].uniqueId != SimParamManager.jsonDeckDatas[deckId_].hunterData[hunterId_].armor.uniqueId ) {
        awakeCount = SimParamManager.jsonDeckDatas[deckId_].hunterData[hunterId_].armor.awakeCount;
        changeAbilityBase_ = GetAwakeBaseData(SimBaseDataUtil.GetBaseData(SimParamManager.jsonDeckDatas[deckId_].hunterData[hunterId_].armor), awakeCount);
        awakeCount = beforeGearData_[2].awakeCount;
        originAbilityBase_ = GetAwakeBaseData(SimBaseDataUtil.GetBaseData(beforeGearData_[2]), awakeCount);
        changeGearType_ = GEAR_TYPE_ARMOR;
      } else if(beforeGearData_[3].uniqueId != SimParamManager.jsonDeckDatas[deckId_].hunterData[hunterId_].gauntlet.uniqueId ) {
        awakeCount = SimParamManager.jsonDeckDatas[deckId_].hunterData[hunterId_].gauntlet.awakeCount;
        changeAbilityBase_ = GetAwakeBaseData(SimBaseDataUtil.GetBaseData(SimParamManager.jsonDeckDatas[deckId_].hunterData[hunterId_].gauntlet), awakeCount);
        awakeCount = beforeGearData_[3].awakeCount;
        originAbilityBase_ = GetAwakeBaseData(SimBaseDataUtil.GetBaseData(beforeGearData_[3]), awakeCount);
        changeGearType_ = GEAR_TYPE_GAUNTLET;
      }
    }

    /// <summary>
    /// Tutorial Scenario Setup.
    /// </summary>
    private void TutorialScenarioSetup() {
      // Does nothing outside the tutorial. In the tutorial, each ability press removes the current
      // arrow first.
      if(SimParamManager.jsonLoginData.nextTutorialId == 0) {
        return;
      }
      if( SimUIManager.tutorialArrow != null ) {
        WaitCommand(SimUIManager.tutorialArrow, SimUIManager.tutorialArrow.cmdDestroy);
      }
      // BURST_INIT and ABILITY_INIT are set by TutorialArrowSetup. A press in those phases shows
      // the burst card (1) with scenario 10010 or the ability card (2) with scenario 10011, and
      // the ability button stays locked until that scenario is gone.
      if( tutorialPhase_ == TUTORIAL_PHASE_BURST_INIT ) {
        detailType_ = 1;
        tutorialScenario_ = new SimSeqScenario(10010);
        tutorialPhase_ = TUTORIAL_PHASE_BURST;
        view_.buttonAbility.isEnable = false;
      }
      else if( tutorialPhase_ == TUTORIAL_PHASE_ABILITY_INIT ) {
        detailType_ = 2;
        tutorialScenario_ = new SimSeqScenario(10011);
        tutorialPhase_ = TUTORIAL_PHASE_ABILITY;
        view_.buttonAbility.isEnable = false;
        SimUIManager.menuButtons.HomeOtherNone();
      }
    }

    /// <summary>
    /// Tutorial Arrow Setup.
    /// </summary>
    private void TutorialArrowSetup() {
      // Steps run BACK, BURST_INIT, BURST, ABILITY_INIT, ABILITY, END. In BACK and BURST, once the
      // scenario is destroyed and an arrow exists, an arrow appears at the top right and the
      // ability button is unlocked; the next press advances via TutorialScenarioSetup. The last
      // step points the arrow at the Home menu button.
      if(SimParamManager.jsonLoginData.nextTutorialId == 0) {
        return;
      }
      if( SimUIManager.tutorialArrow != null && SimParamManager.jsonLoginData.nextTutorialId == 8 ) {
        SimUIManager.tutorialArrow.isDisplay = true;
      }
      if( tutorialPhase_ == TUTORIAL_PHASE_BACK ) {
        if(tutorialScenario_.isDestroyed && SimUIManager.tutorialArrow != null ) {
          Vector2 addV2 = new Vector2(-90, -160);
          Quaternion rot = new Quaternion(0,0,180,0);
          WaitCommand(SimUIManager.tutorialArrow, SimUIManager.tutorialArrow.cmdCreate, SysUIAnchorType.TopRight, addV2, true, rot);
          tutorialPhase_ = TUTORIAL_PHASE_BURST_INIT;
          view_.buttonAbility.isEnable = true;
        }
      } else if( tutorialPhase_ == TUTORIAL_PHASE_BURST ) {
        if(tutorialScenario_.isDestroyed && SimUIManager.tutorialArrow != null ) {
          Vector2 addV2 = new Vector2(-90, -160);
          Quaternion rot = new Quaternion(0,0,180,0);
          WaitCommand(SimUIManager.tutorialArrow, SimUIManager.tutorialArrow.cmdCreate, SysUIAnchorType.TopRight, addV2, true, rot);
          tutorialPhase_ = TUTORIAL_PHASE_ABILITY_INIT;
          view_.buttonAbility.isEnable = true;
        }
      } else if( tutorialPhase_ == TUTORIAL_PHASE_ABILITY ) {
        if(tutorialScenario_.isDestroyed && SimUIManager.tutorialArrow != null ) {
          WaitCommand(SimUIManager.tutorialArrow, SimUIManager.tutorialArrow.cmdCreateAsChild, SimUIManager.menuButtons.GetTransform(SimMenuButtonSelect.Home), true);
          tutorialPhase_ = TUTORIAL_PHASE_END;
        }
      }
    }
    /// <summary>
    /// get SimJsonGearAwakeBaseData.
    /// </summary>
    private SimJsonGearAwakeBaseData GetAwakeBaseData(SimJsonGearBaseData baseData, int awakeCount) {
      // awakeCount is used directly as an index, so it must be below awake.Length. Gear with no
      // awake entries yields an empty-name placeholder, which phase 100 checks.
      if(baseData.awake.Length > 0 ) {
        return baseData.awake[awakeCount];
      } else {
        SimJsonGearAwakeBaseData abilityData = new SimJsonGearAwakeBaseData();
        abilityData.abilityName = string.Empty;
        return abilityData;
      }
    }

    /// <summary>
    /// ChangeAutoEquip
    /// </summary>
    private void ChangeAutoEquip(SimJsonGearData gearData) {
      // The snapshot is taken first so phase 202 can find the changed slot.
      beforeGearData_[0] = hunterData_.weapon;
      beforeGearData_[1] = hunterData_.helmet;
      beforeGearData_[2] = hunterData_.armor;
      beforeGearData_[3] = hunterData_.gauntlet;
      // The gear passed in keeps its slot. A helmet (base type 101) gets a new weapon; anything
      // else gets a new helmet. Armor and gauntlet are always reselected.
      if(SimBaseDataUtil.GetBaseData(gearData).type == 101 ) {
        SimParamManager.jsonDeckDatas[deckId_].hunterData[hunterId_].weapon = SelectAutoEquip(gearData, 110);
      } else {
        SimParamManager.jsonDeckDatas[deckId_].hunterData[hunterId_].helmet = SelectAutoEquip(gearData, 101);
      }
      SimParamManager.jsonDeckDatas[deckId_].hunterData[hunterId_].armor = SelectAutoEquip(gearData, 102);
      SimParamManager.jsonDeckDatas[deckId_].hunterData[hunterId_].gauntlet = SelectAutoEquip(gearData, 103);
    }

    /// <summary>
    /// SelectAutoEquip
    /// </summary>
    private SimJsonGearData SelectAutoEquip(SimJsonGearData gearData, int type) {
      // For 110, any base type of 110 or higher counts as a weapon; other categories must match
      // exactly. Candidates exclude the reference gear itself and gear worn by the deck's other
      // hunters.
      int maxRarity = 0;
      int maxLevel = 0;
      SimJsonGearData result = null;
      foreach( SimJsonGearData equipData in SimParamManager.jsonEquipDatas.gear ) {
        SimJsonGearBaseData baseData = SimBaseDataUtil.GetBaseData(equipData);

        // 対象のカテゴリでなければ除外
        if( baseData.type != type &&
          ((type == 110 && baseData.type <= type) ||
          (type != 110))
        )
        {
          continue;
        }

        // 自分と同じ装備なら除外
        if( gearData.uniqueId == equipData.uniqueId ) {
          continue;
        }

        // 装備を変更した装備品が装備されている場合
        if(isEquipGearDeck(equipData.uniqueId)) {
          continue;
        }
        if(baseData.monsterId == SimBaseDataUtil.GetBaseData(gearData).monsterId) {
          // Keeps a candidate only if its level beats the best so far and its rarity is at least
          // the best, so the result depends on list order. Example: (rarity 3, level 10), (2, 20),
          // (4, 5) keeps the first, since 20 fails on rarity and 5 fails on level. Level 0 gear is
          // never chosen.
          if(equipData.level > maxLevel && baseData.rarity >= maxRarity) {
            maxRarity = baseData.rarity;
            maxLevel = equipData.level;
            result = equipData;
          }
        }
      }
      // 一致する装備データなし
      if(result == null) {
        // With no match, the slot's current gear is returned, so that slot stays unchanged.
        switch(type) {
        case 110:
          return SimParamManager.jsonDeckDatas[deckId_].hunterData[hunterId_].weapon;
        case 101:
          return SimParamManager.jsonDeckDatas[deckId_].hunterData[hunterId_].helmet;
        case 102:
          return SimParamManager.jsonDeckDatas[deckId_].hunterData[hunterId_].armor;
        case 103:
          return SimParamManager.jsonDeckDatas[deckId_].hunterData[hunterId_].gauntlet;
        }
      }
      return result;
    }

    /// <summary>
    /// 装備を変更した装備品がdeck内で装備されているか
    /// </summary>
    private bool isEquipGearDeck(long uniqueId) {
      // Skips the shown hunter by position, so gear worn by this hunter itself can still be
      // selected.
      int hunterCount = 0;
      foreach(var hunterD in SimParamManager.jsonDeckDatas[deckId_].hunterData) {
        if(hunterId_ == hunterCount) {
          ++hunterCount;
        } else {
          if(hunterD.weapon.uniqueId == uniqueId ||
             hunterD.helmet.uniqueId == uniqueId ||
             hunterD.armor.uniqueId == uniqueId ||
             hunterD.gauntlet.uniqueId == uniqueId ) {
            return true;
          }
          ++hunterCount;
        }
      }
      return false;
    }

    private void OnPressDetailAbility(int buttonNo) {
      // The ability plate's gear opens with true and the burst plate's with false, so one dialog
      // class serves both card types.
      inputResult_ = new SimWindowInputResult{
        changeType = SimWindowChangeType.Open,
        nextWindow = new SimGearDetailDialogWindow(view_.gearAbilityPlates.abilityPlates[buttonNo].gearIcon.gearData, true)
      };
    }

    private void OnPressDetailBurst(int buttonNo) {
      inputResult_ = new SimWindowInputResult{
        changeType = SimWindowChangeType.Open,
        nextWindow = new SimGearDetailDialogWindow(view_.gearBurstPlates.gearPlates[buttonNo].gearIcon.gearData, false)
      };
    }
  }
}
