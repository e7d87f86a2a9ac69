/*
 * Shows one gear's details and the state of its orb slots, and hands on each button press as a
 * window transition. The constructor stores the gear, weapon id and gender. OnInitialize chooses
 * the title and copies the gear into the static originalGearData. cmdCreate builds the view, hides
 * the profile's action buttons and sets each orb slot's buttons through OrbButtonSetup. cmdInput
 * attaches every handler and then waits until a handler or SimUIManager supplies an input result,
 * which it detaches the handlers for and passes to Done. When the window comes back with a Back
 * change, cmdShow reloads gearData_ from originalGearData and rebuilds the orb buttons.
 */
using UnityEngine;
using System;
using DRAROTEC;

namespace Simulation
{
  public class SimOrbSlotStrGearDetailWindow : SimWindowBase
  {
    // 装備確認画面
    private SimGearDetailView view_;

    // 入力返却
    private SimWindowInputResult inputResult_;
    private SysCommandRequest cmdRequest_;

    // 表示ギア
    private SimJsonGearData gearData_;
    // 変更前のギア情報
    private SimJsonGearData initGearData_;

    // オーブ装着・解除
    private SimSeqHttpRequestOrbTryEquip requestTryEquip_; // 装着
    private SimSeqHttpRequestOrbRemove requestRemove_; // 取り外し

    // 性別
    private int gender_;
    // 武器ID
    private int weaponId_;

    // オーブ強化用武器
    public static SimJsonGearData originalGearData { get; set; }

    // コンストラクタ ("商店" -> "特殊強化" 用)
    public SimOrbSlotStrGearDetailWindow(SimJsonGearData gearData, int weaponId, int gender)
       : base()
    {
       gearData_ = gearData;
       weaponId_ = weaponId;
       gender_ = gender;
       // Clears the global SimParamManager.isOrbEquip flag each time this window is constructed.
       SimParamManager.isOrbEquip = false;
    }

    // UIビュー生成
    public override SimViewBase OnInitialize()
    {
      var baseData = SimBaseDataUtil.GetBaseData(gearData_);
      // A base type of 110 or more takes the weapon title, and anything lower takes the guard
      // title: type 110 shows "title_detail_weapon", type 109 shows "title_detail_guard".
      this.menuTitle = SysTextData.GetText(
        baseData.type >= 110 ? "title_detail_weapon" : "title_detail_guard"
      );
      // The property is static and publicly settable, and UpDateGearData copies it back into
      // gearData_ on a Back return, so whatever it holds at that point is what the screen shows.
      originalGearData = gearData_;
      this.view_ = new SimGearDetailView();
      return this.view_;
    }

    // ビュー初期化
    public override void cmdCreate()
    {
      // Phase 0 only advances. Phase 1 hands view creation to WaitCommand. Phase 2 fills the view
      // and finishes the command with Done.
      switch (phase)
      {
      case 0:
        phase++;
        break;
      case 1:
        this.WaitCommand(this.view_, this.view_.cmdCreate);
        phase++;
        break;
      case 2:
        {
          this.view_.Setup(gearData_, weaponId_, gender_, -1);

          // ナビゲーター表示
          goMenuTitle = this.view_.gearTitle.gameObject;


          // ボタンの表示制御
          this.view_.gearProfile.buttonFavorite.isDisplay = false;
          this.view_.gearProfile.buttonAwake.isDisplay = false;
          this.view_.gearProfile.buttonStrengthen.isDisplay = false;
          this.view_.gearProfile.buttonEvolve.isDisplay = false;
          this.view_.gearProfile.buttonOrbOk.isDisplay = false;
          this.view_.gearProfile.buttonOrbEquip.isDisplay = false;
          this.view_.gearProfile.buttonOrbSlotStrength.isDisplay = false;
          // OrbButtonSetup indexes orbPlates by orb position, so it runs after Setup has filled
          // the profile. The orb slot panel then starts open.
          this.OrbButtonSetup();
          this.view_.gearProfile.SwitchDisplyOrbSlot(true);

          Done(null);
          break;
        }
      }
    }

    // 画面表示
    public override void cmdShow()
    {
      // args[0] holds the change type boxed as an int. Only a Back return reloads the gear data.
      // Open and Next returns keep the current gearData_.
      var changeType = (SimWindowChangeType)(int)args[0];
      if(changeType == SimWindowChangeType.Back){
        UpDateGearData();
      }
      // チッカーのセットアップ
      SimUIManager.ticker.Setup(10119);
      // The base cmdShow runs with the same argument after the ticker is set up.
      SelfCommand(base.cmdShow, this.args[0]);
      Done(null);
    }

    // 入力取得
    public override void cmdInput()
    {
      switch (phase)
      {
      case 0:
        {
          phase = 0;

          // 入力クリア
          inputResult_ = null;
          cmdRequest_ = null;

          // ボタンの押下イベント登録
          this.addCallback_();

          // ボタン入力受け付け開始
          SimUIManager.BeginAcceptButtonPress();

          // Same mapping as OnPressModelSwitch: the hunter model is shown while the gear is not
          // selected, and the monster model, when there is one, only while it is.
          this.view_.gearModel.SetDisplayHunterModel(!view_.modelSubSwitch.isSelectGear);
          if(this.view_.monsterModel != null){
            this.view_.monsterModel.gameObject.SetActive (this.view_.modelSubSwitch.isSelectGear);
          }

          phase++;
          break;
        }
      case 1:
        {
          // 入力完了待ち
          if (inputResult_ == null)
          {
            // A button handler may already have filled inputResult_. Otherwise the manager's
            // result is polled, and while both are null the method returns so that phase 1 runs
            // again on the next call.
            inputResult_ = SimUIManager.inputResult;
            if (inputResult_ == null)
            {
              return;
            }
          }


          // ボタンの押下イベント削除
          this.removeCallback_();

          // ボタン入力受け付け終了
          SimUIManager.EndAcceptButtonPress();

          // Handlers are removed and button acceptance ends before the result goes to Done, so a
          // late press on this screen cannot overwrite it.
          Done(inputResult_);
          break;
        }
      }
    }


    // コールバック登録
    private void addCallback_()
    {
      // ボタン入力
      this.view_.gearProfile.buttonZoom.onPressOn += OnPressZoom;
      this.view_.modelSubSwitch.switchButton.onPressOn += OnPressModelSwitch;
      this.view_.gearProfile.potentialButton.button.onPressOn += OnPressPotential;
      this.view_.gearProfile.buttonDetailAbility.onPressOn += OnPressDetailAbility;
      this.view_.gearProfile.buttonDetailBurst.onPressOn += OnPressDetailBurst;
      this.view_.buttonSkillMatch.onPressOn += OnPressSkillMatch;
      this.view_.gearProfile.buttonRod.onPressOn += OnPressRodInfo;
      this.view_.gearProfile.buttonAffect.onPressOn += OnPressAffectExInfo;
      // プロフィールのオーブ情報ボタン.
      this.view_.gearProfile.buttonOrbSlot.onPressOn += OnPressOrbSlot;
      //プロフィールのオーブ情報の閉じるボタン.
      this.view_.gearProfile.buttonOrbSlotClose.onPressOn += OnPressOrbSlotClose;
      // Each orb slot i stores i as the button number on its detail, grow and icon buttons, so
      // OnPressDetail and OnPressGrow receive the slot index. The loop assumes orbPlates has at
      // least gearData_.orb.Length entries.
      for(int i = 0; i < gearData_.orb.Length; ++i)
      {
        this.view_.gearProfile.orbPlates.orbPlates[i].buttonDetail.buttonNo = i;
        this.view_.gearProfile.orbPlates.orbPlates[i].buttonDetail.onLongTap += OnPressDetail;
        this.view_.gearProfile.orbPlates.orbPlates[i].buttonOrbGrow.buttonNo = i;
        this.view_.gearProfile.orbPlates.orbPlates[i].buttonOrbGrow.onPressOn += OnPressGrow;
        // Only slots that have an icon get the long-tap on the icon.
        if(this.view_.gearProfile.orbPlates.orbPlates[i].orbIcon != null)
        {
          // アイコンの上にボタン置いてる？
          this.view_.gearProfile.orbPlates.orbPlates[i].orbIcon.button.buttonNo = i;
          this.view_.gearProfile.orbPlates.orbPlates[i].orbIcon.button.onLongTap += OnPressDetail;
        }
      }
      // The potential, rod and affect buttons are not given numbers here, so their handlers index
      // their data by whatever buttonNo the view already assigned.
      foreach(var info in this.view_.gearProfile.potentialPlate.potentialInfos)
      {
        info._button.onPressOn += OnPressPotentialDetail;
      }
      foreach(var info in this.view_.gearProfile.rodPlate.rodInfos)
      {
        info._button.onPressOn += OnPressRodDetail;
      }
      foreach(var info in this.view_.gearProfile.affectPlate.affectInfos)
      {
        info._button.onPressOn += OnPressAffectExDetail;
      }
    }
    // コールバック削除
    private void removeCallback_()
    {
      // ボタン入力
      this.view_.gearProfile.buttonZoom.onPressOn -= OnPressZoom;
      this.view_.modelSubSwitch.switchButton.onPressOn -= OnPressModelSwitch;
      this.view_.gearProfile.potentialButton.button.onPressOn -= OnPressPotential;
      this.view_.gearProfile.buttonDetailAbility.onPressOn -= OnPressDetailAbility;
      this.view_.gearProfile.buttonDetailBurst.onPressOn -= OnPressDetailBurst;
      this.view_.buttonSkillMatch.onPressOn -= OnPressSkillMatch;
      this.view_.gearProfile.buttonRod.onPressOn -= OnPressRodInfo;
      this.view_.gearProfile.buttonAffect.onPressOn -= OnPressAffectExInfo;
      this.view_.gearProfile.buttonOrbSlot.onPressOn -= OnPressOrbSlot;
      this.view_.gearProfile.buttonOrbSlotClose.onPressOn -= OnPressOrbSlotClose;
      // This must mirror addCallback_ exactly. C# events call a delegate once for each time it was
      // added, so a handler left attached would run twice after the next cmdInput registers it
      // again.
      for(int i = 0; i < gearData_.orb.Length; ++i)
      {
        this.view_.gearProfile.orbPlates.orbPlates[i].buttonDetail.onLongTap -= OnPressDetail;
        this.view_.gearProfile.orbPlates.orbPlates[i].buttonOrbGrow.onPressOn -= OnPressGrow;
        if(this.view_.gearProfile.orbPlates.orbPlates[i].orbIcon != null)
        {
          // アイコンの上にボタン置いてる？
          this.view_.gearProfile.orbPlates.orbPlates[i].orbIcon.button.onLongTap -= OnPressDetail;
        }
      }
      foreach(var info in this.view_.gearProfile.potentialPlate.potentialInfos)
      {
        info._button.onPressOn -= OnPressPotentialDetail;
      }
      foreach(var info in this.view_.gearProfile.rodPlate.rodInfos)
      {
        info._button.onPressOn -= OnPressRodDetail;
      }
      foreach(var info in this.view_.gearProfile.affectPlate.affectInfos)
      {
        info._button.onPressOn -= OnPressAffectExDetail;
      }
    }

    // ボタン入力
    private void OnPressDetail(int buttonNo)
    {
      // 確認ダイアログへ
          inputResult_ = new SimWindowInputResult{
            changeType = SimWindowChangeType.Open,
            nextWindow = new SimOrbProfileDialogWindow(view_.gearProfile.orbPlates.orbPlates[buttonNo].orbIcon.orbData)
          };
    }

    // ズームボタン入力
    private void OnPressZoom(int buttonNo)
    {
      // 再生中
      if (this.view_.gearProfile.zoomAnimation.isPlaying)
        return;

      // Button 0 zooms in: the profile lifts, both animations play forward and the model flips to
      // false. Any other number plays the animations in reverse and restores the flip. Presses
      // while the zoom animation is playing are ignored.
      if (buttonNo == 0)
      {
        // 浮き上がる
        this.view_.gearProfile.SetupZoom(false);
        this.view_.gearProfile.zoomAnimation.PlayForward();
        this.view_.gearModel.zoomAnimation.PlayForward();
        this.view_.gearModel.ChangeFlip(false);
      }
      else
      {
        // 戻す
        this.view_.gearProfile.SetupZoom(true);
        this.view_.gearProfile.zoomAnimation.PlayReverse();
        this.view_.gearModel.zoomAnimation.PlayReverse();
        this.view_.gearModel.ChangeFlip(true);
      }
    }

    private void OrbButtonSetup()
    {
      // num is both the orbPlates index and the orbSlotInfo index for the same orb.
      int num = 0;
      foreach(var orb in gearData_.orb)
      {
        this.view_.gearProfile.orbPlates.orbPlates[num].buttonEquip.gameObject.SetActive(false);
        this.view_.gearProfile.orbPlates.orbPlates[num].buttonRemove.gameObject.SetActive(false);
        this.view_.gearProfile.orbPlates.orbPlates[num].buttonOrbGrow.gameObject.SetActive(false);

        // The equip and remove buttons stay hidden for every slot. Only the grow button can be
        // turned back on below.
        bool slotOpenCheck = false;
        bool awakeCheck = false;
        int awakeCount = 0;
        // Only orb positions from 4 upward map to an awakening-opened slot. For positions 0–3,
        // slotNum is negative, so slotOpenCheck stays false and the awake rule never applies.
        int slotNum = num-4;
        // 空き枠の解放数と空き枠覚醒数チェック。
        foreach (SimJsonGearAwakeBaseData awakeData in SimBaseDataUtil.GetBaseData(gearData_).awake)
        {
          // 空いてる枠が開放されるかどうか
          if((slotNum) >= 0 && awakeData.orbSlotOpen.Length > (slotNum)
          && awakeData.orbSlotOpen[slotNum] > 0)
          {
            // awakeCount is the index of the first awake entry whose orbSlotOpen[slotNum] is
            // positive. Example: num 5 gives slotNum 1. If awake[0].orbSlotOpen has length 1 and
            // awake[1].orbSlotOpen[1] is 1, the loop stops with awakeCount 1. If no entry opens
            // the slot, the count is ignored.
            slotOpenCheck = true;
            break;
          }
          // 上記が偽の場合はカウント番号を進める
          awakeCount++;
        }

        // 解放しているオーブ枠数が覚醒数より小さい。
        if(slotOpenCheck && gearData_.awakeCount < awakeCount)
        {
          // Continuing the example, a gear with awakeCount 0 is below 1, so the slot counts as not
          // yet opened.
          awakeCheck = true;
        }

        // 装備オーブ稼働確認
        if (orb.slotLevel != -1 && orb.slotLevel < SimBaseDataUtil.GetBaseData(gearData_).orbSlotInfo[num].orbSlotMaxRarity)
        {//次ランク装備オーブが無い場合はボタン非表示
          // The grow button appears when the slot level is not -1 and is below the slot's
          // orbSlotMaxRarity. For example, level 2 with a maximum of 3 shows it, and level 3 does
          // not.
          this.view_.gearProfile.orbPlates.orbPlates[num].buttonOrbGrow.gameObject.SetActive(true);
        }
        // 解放しているオーブ枠数が覚醒数より小さい場合は非表示
        if(awakeCheck && gearData_.awakeCount < awakeCount)
        {
          // The awake rule overrides the rule above: an unopened slot never shows grow, even if
          // its level is below the maximum.
          this.view_.gearProfile.orbPlates.orbPlates[num].buttonOrbGrow.gameObject.SetActive(false);
          // The message receives awakeCount-1, which is 0 in the example above.
          this.view_.gearProfile.orbPlates.orbPlates[num].textMessage = SysTextData.GetText("equip_ex_slot_awake_open", awakeCount-1);
        }
        ++num;
      }
    }

    // モデル表示切替
    private void OnPressModelSwitch(int buttonNo)
    {
       // The view is switched to the opposite of the current isSelectGear. The lines below then
       // read isSelectGear again to choose between the hunter and monster models.
       this.view_.modelSubSwitch.SetButtonObject(!view_.modelSubSwitch.isSelectGear);

      this.view_.gearModel.InitRotation(false);

       this.view_.gearModel.SetDisplayHunterModel(!view_.modelSubSwitch.isSelectGear);
       this.view_.monsterModel.gameObject.SetActive (this.view_.modelSubSwitch.isSelectGear);
    }

    private void OnPressGrow(int buttonNo)
    {
      bool isDeleteGoldConfirm = true;
      // isDeleteGoldConfirm is false only when the slot level is exactly 0. Levels above 0 and -1
      // both leave it true.
      if(gearData_.orb[buttonNo].slotLevel == 0)
      {
        isDeleteGoldConfirm = false;
      }
      // A Next transition hands this gear and the pressed slot index to SimOrbSlotWindow.
      inputResult_ = new SimWindowInputResult{
        changeType = SimWindowChangeType.Next,
        nextWindow = new SimOrbSlotWindow(gearData_, buttonNo, isDeleteGoldConfirm, false, true)
      };
    }

    // 装備ステータス情報表示
    private void OnPressPotential(int buttonNo)
    {
      // The potential, rod and extra-affect panels are switched so that only the chosen one is
      // left showing.
      this.view_.gearProfile.SwitchDisplyRodInfo(false);
      this.view_.gearProfile.SwitchDisplyExAffect(false);
      this.view_.gearProfile.SwitchDisplyParameter(gearData_);
    }

    // 装備ステータス情報表示
    private void OnPressPotentialDetail(int buttonNo)
    {
      // 確認ダイアログへ
      inputResult_ = new SimWindowInputResult{
        changeType = SimWindowChangeType.Open,
        nextWindow = new SimPotentialDialogWindow(
          this.view_.gearProfile.potentialPlate.potentialInfos[buttonNo]._potentialBase)
      };
    }

    //能力詳細を閲覧
    private void OnPressDetailAbility(int buttonNo)
    {
      // 確認ダイアログへ
      inputResult_ = new SimWindowInputResult{
      changeType = SimWindowChangeType.Open,
        nextWindow = new SimGearDetailDialogWindow(
        gearData_,
        true
          )
      };
    }

    //バースト詳細を閲覧
    private void OnPressDetailBurst(int buttonNo)
    {
      // 確認ダイアログへ
      inputResult_ = new SimWindowInputResult{
      changeType = SimWindowChangeType.Open,
        nextWindow = new SimGearDetailDialogWindow(
        gearData_,
        false
          )
      };
    }

    // 適合スキル表示
    private void OnPressSkillMatch(int buttonNo)
    {
      // Sets no inputResult_, so this press does not end the input phase. The dialog gets only the
      // gear id.
      WaitSequence(
        new SimMonsterSkillPossibilityDialog01(gearData_.id)
      );
    }

    // 刻玉表示
    private void OnPressRodInfo(int buttonNo)
    {
      this.view_.gearProfile.SetSwitchDisplyParameter(gearData_, false);
      this.view_.gearProfile.SwitchDisplyExAffect(false);
      this.view_.gearProfile.SwitchDisplyRodInfo(true);
    }

    // 刻玉情報詳細表示
    private void OnPressRodDetail(int buttonNo)
    {
      var baseData = SimParamManager.jsonGameBaseData;
      // Uses the first rodInfo entry whose gearId matches this gear, and the pressed button's
      // index picks the rod within it.
      var rodInfoData = Array.Find(baseData.rodInfo, p => p.gearId == gearData_.id);
      // 刻玉IDから取得
      var rodBaseData = rodInfoData.info[buttonNo];
      // A null rod entry opens no dialog.
      if(rodBaseData == null)
      {
        return;
      }
      // 確認ダイアログへ
      inputResult_ = new SimWindowInputResult{
      changeType = SimWindowChangeType.Open,
        nextWindow = new SimRodInfoDialogWindow(
        rodBaseData
          )
      };
    }

    // オーブ情報表示
    private void OnPressOrbSlot(int buttonNo)
    {
      this.view_.gearProfile.SetSwitchDisplyParameter(gearData_, false);
      this.view_.gearProfile.SwitchDisplyOrbSlot(true);
    }

    // オーブ情報閉じるボタン.
    private void OnPressOrbSlotClose(int buttonNo)
    {
      this.view_.gearProfile.SwitchDisplyOrbSlot(false);
    }

    // 追加効果表示
    private void OnPressAffectExInfo(int buttonNo)
    {
      this.view_.gearProfile.SetSwitchDisplyParameter(gearData_, false);
      this.view_.gearProfile.SwitchDisplyRodInfo(false);
      this.view_.gearProfile.SwitchDisplyExAffect(true);
    }

    // 追加効果情報詳細表示
    private void OnPressAffectExDetail(int buttonNo)
    {
      // Looks up the extra-affect data for this gear's base data and takes the entry at the
      // button's index. A null entry opens nothing.
      var itemData = SimBaseDataUtil.GetGearAffectExInfo(SimBaseDataUtil.GetBaseData(gearData_)).datas[buttonNo];
      if (itemData == null)
      {
        return;
      }
      // 確認ダイアログへ
      inputResult_ = new SimWindowInputResult
      {
        changeType = SimWindowChangeType.Open,
        nextWindow = new SimAffectExInfoDialogWindow(itemData)
      };
    }

    // オーブ情報表示
    private void UpDateGearData()
    {
      // The profile is set up again from the shared data, and after that the action buttons are
      // hidden and the orb slot buttons rebuilt.
      gearData_ = originalGearData;
      this.view_.gearProfile.Setup(gearData_);
      // ボタンの表示制御
      this.view_.gearProfile.buttonFavorite.isDisplay = false;
      this.view_.gearProfile.buttonAwake.isDisplay = false;
      this.view_.gearProfile.buttonStrengthen.isDisplay = false;
      this.view_.gearProfile.buttonEvolve.isDisplay = false;
      this.view_.gearProfile.buttonOrbOk.isDisplay = false;

      // Grow buttons and slot messages are recomputed because the slot levels or awake count may
      // differ from the gear that was shown before.
      OrbButtonSetup();
    }
  }
}
