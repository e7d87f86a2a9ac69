/*
 * Runs the confirmation dialog for an orb change, showing the gear before (left) and after (right)
 * the change and, on OK, sending the new orb layout to the server. cmdCreate builds the view;
 * cmdInput attaches the OK and Cancel handlers and then waits. OK fills orbEquipRequest_, which
 * moves cmdInput into its closing phases: they detach the handlers, wait for the HTTP request and,
 * on success, write the right gear into every deck hunter and into
 * SimParamManager.jsonEquipDatas.gear at gearNo_. Cancel or a UI-manager result closes through the
 * generic input block instead.
 */
namespace Simulation
{
  using UnityEngine;
  using DRAROTEC;

  /// <summary>
  /// オーブチェンジを決める
  /// </summary>
  public class SimOrbChangeDialogWindow : SimWindowBase
  {
    private SimEquipGearChangeView view_;
    private SimWindowInputResult inputResult_;
    private int questId_;
    /// <summary>
    /// leftGearData_ is written back into the shared gear list when the dialog is left via Top or
    /// Back; rightGearData_ is the gear sent on OK and stored on success.
    /// </summary>
    private SimJsonGearData leftGearData_;
    private SimJsonGearData rightGearData_;
    /// <summary>
    /// Index into SimParamManager.jsonEquipDatas.gear; both the success path and the Top/Back path
    /// overwrite that entry.
    /// </summary>
    int gearNo_;
    /// <summary>
    /// Orb unique IDs from the last ChangeOrbRequest call, with unused slots left at 0; IsEquipOrb
    /// treats any ID found here as already taken.
    /// </summary>
    long[] setUniqueId_ = new long[8];
    /// <summary>
    /// Non-null from the OK press until the response has been handled; its presence is what moves
    /// cmdInput from waiting for input to the closing phases.
    /// </summary>
    SimSeqHttpRequestOrbEquip orbEquipRequest_ = null;

    /// <summary>
    /// コンストラクタ―
    /// </summary>
    /// <param name="leftGear"></param>
    /// <param name="rightGear"></param>
    public SimOrbChangeDialogWindow(SimJsonGearData leftGear, SimJsonGearData rightGear, int gearNo)
    {
      leftGearData_ = leftGear;
      rightGearData_ = rightGear;
      gearNo_ = gearNo;
    }

    /// <summary>
    /// 初期化
    /// </summary>
    /// <returns></returns>
    public override SimViewBase OnInitialize()
    {
      view_ = new SimEquipGearChangeView(leftGearData_, rightGearData_, EquipChangeWindowType.Orb);
      return view_;
    }

    /// <summary>
    /// 生成
    /// </summary>
    public override void cmdCreate()
    {
      switch (phase)
      {
        //-----------------------------------------------------------------------------------
        // ビュー生成
        case 0:
          // Phase 0 hands control to the view's own cmdCreate; phase 1 finishes creation.
          WaitCommand(view_, view_.cmdCreate);
          ++phase;
          break;
        //-----------------------------------------------------------------------------------
        // 終了
        case 1:
          Done();
          break;
      }
    }

    /// <summary>
    /// 入力
    /// </summary>
    public override void cmdInput()
    {
      switch (phase)
      {
        //-----------------------------------------------------------------------------------
        // 初期化
        case 0:
          phase = 0;
          inputResult_ = null;
          orbEquipRequest_ = null;
          // Handlers are attached only for the input phase and are removed on both exit paths
          // below.
          addCallback_();
          SimUIManager.BeginAcceptButtonPress();
          ++phase;

          return;
        //-----------------------------------------------------------------------------------
        // 入力＆終了待ち
        case 1:
          // OK was pressed: skip the generic input handling below and go to the request phases.
          if (orbEquipRequest_ != null) goto case 100;
          break;
        //-----------------------------------------------------------------------------------
        // 終了
        case 100:
          // Set explicitly because this case is entered by goto from phase 1, so the increment
          // below lands on 101.
          phase = 100;
          removeCallback_();
          SimUIManager.EndAcceptButtonPress();
          ++phase;
          return;


        //-----------------------------------------------------------------------------------
        // ダイアログ終了待ち
        case 101:
          if (orbEquipRequest_ != null)
          {
            // Polled once per cmdInput call; the dialog stays in phase 101 until the HTTP request
            // finishes.
            if (!orbEquipRequest_.request.isDone)
            {
              return;
            }

            // Only a successful response changes local data: first every deck hunter wearing this
            // gear, then the gear list entry, then the flag. On failure nothing is changed, but
            // the dialog still closes with a Close result.
            if (orbEquipRequest_.isSuccess)
            {
              equipHunterUpdate(rightGearData_);
              SimParamManager.jsonEquipDatas.gear[gearNo_] = rightGearData_;
              SimParamManager.isOrbEquip = true;
            }
            orbEquipRequest_ = null;
            inputResult_ = new SimWindowInputResult() { changeType = SimWindowChangeType.Close };
          }

          Done(inputResult_);
          return;

        default:
          return;
      }

      // 入力
      {
        // 入力情報取得
        if (inputResult_ == null)
        {
          // Cancel sets inputResult_ directly; otherwise the UI manager's result is used, and the
          // method returns and retries on the next call while neither exists.
          inputResult_ = SimUIManager.inputResult;
          if (inputResult_ == null)
          {
            return;
          }
        }

        if (inputResult_.changeType == SimWindowChangeType.Top || inputResult_.changeType == SimWindowChangeType.Back)
        {
          // Leaving via Top or Back restores the pre-change gear into the shared list; a Close
          // from Cancel leaves the entry untouched.
          SimParamManager.jsonEquipDatas.gear[gearNo_] = leftGearData_;
        }

        // 削除
        removeCallback_();
        SimUIManager.EndAcceptButtonPress();


        Done(inputResult_);
      }
    }

    /// <summary>
    /// ウィンドウイベントを追加
    /// </summary>
    private void addCallback_()
    {
      view_.gearEquipChange.buttonOk.onPressOn += OnPressOk;
      view_.gearEquipChange.buttonCancel.onPressOn += OnPressCansel;
    }

    /// <summary>
    /// ウィンドウイベントを削除
    /// </summary>
    private void removeCallback_()
    {
      view_.gearEquipChange.buttonOk.onPressOn -= OnPressOk;
      view_.gearEquipChange.buttonCancel.onPressOn -= OnPressCansel;
    }

    /// <summary>
    /// 「OK」を押された
    /// </summary>
    /// <param name="buttonNo"></param>
    private void OnPressOk(int buttonNo)
    {
      // OK only creates the request; cmdInput picks it up on its next pass.
      ChangeOrbRequest(rightGearData_);
    }

    /// <summary>
    /// 「キャンセル」を押された
    /// </summary>
    /// <param name="buttonNo"></param>
    private void OnPressCansel(int buttonNo)
    {
      inputResult_ = new SimWindowInputResult() { changeType = SimWindowChangeType.Close };
    }

    /// <summary>
    /// オーブを保持しているギアに、装備させているか（先頭以外も含む）
    /// </summary>
    /// <param name="uniqueId"></param>
    /// <returns></returns>
    private bool IsEquipOrb(long uniqueId, SimJsonGearData gearData)
    {
      // 1装備させているもの
      foreach (SimJsonGearData getGearData in SimParamManager.jsonEquipDatas.gear)
      {
        // Returns false when uniqueId appears among the orbs of any gear other than gearData, or
        // in setUniqueId_; true means the orb is not in use. Null orb slots are skipped.
        foreach (SimJsonOrbData getOrbData in getGearData.orb)
        {
          if (getOrbData == null) continue;
          // Gear with the same uniqueId as gearData is skipped; a null gearData disables the skip,
          // so every gear is checked.
          if (gearData != null && gearData.uniqueId == getGearData.uniqueId)
          {
            continue;
          }

          // 既に装備させてある
          if (getOrbData.uniqueId == uniqueId)
          {
            return false;
          }
        }
      }

      // 2選択したもの
      for (int i = 0; i < setUniqueId_.Length; i++)
      {
        if (uniqueId == setUniqueId_[i])
        {
          return false;
        }
      }

      return true;
    }

    #region---使用者変更
    /// <summary>
    /// ロビーで選択しているハンターの装備変更
    /// </summary>
    /// <param name="gearData"></param>
    private void equipHunterUpdate(SimJsonGearData gearData)
    {
      // Every hunter of every deck is checked, so each slot holding this gear by uniqueId receives
      // the updated data.
      for (int i = 0; i < SimParamManager.jsonDeckDatas.Length; i++)
      {
        for (int j = 0; j < SimParamManager.jsonDeckDatas[i].hunterData.Length; j++)
        {
          updateHunterCheck(gearData, SimParamManager.jsonDeckDatas[i].hunterData[j]);
        }
      }
    }

    /// <summary>
    /// ハンターが同じギアを装備していれば差し替える
    /// </summary>
    /// <param name="gearData"></param>
    /// <param name="hunter"></param>
    private void updateHunterCheck(SimJsonGearData gearData, SimJsonHunterData hunter)
    {
      // 武器
      if (hunter.weapon.uniqueId == gearData.uniqueId)
      {
        // The four slots are compared independently and assume non-null weapon, helmet, armor and
        // gauntlet; the final assignment leaves the slot holding gearData.
        hunter.weapon = new SimJsonGearData();
        hunter.weapon = gearData;
      }
      // 頭
      if (hunter.helmet.uniqueId == gearData.uniqueId)
      {
        hunter.helmet = new SimJsonGearData();
        hunter.helmet = gearData;
      }
      // 胴
      if (hunter.armor.uniqueId == gearData.uniqueId)
      {
        hunter.armor = new SimJsonGearData();
        hunter.armor = gearData;
      }
      // 腕
      if (hunter.gauntlet.uniqueId == gearData.uniqueId)
      {
        hunter.gauntlet = new SimJsonGearData();
        hunter.gauntlet = gearData;
      }
    }
    #endregion

    /// <summary>
    /// オーブ変更シーケンス
    /// </summary>
    private void ChangeOrbRequest(SimJsonGearData gearData)
    {
      string orb_ = "";
      long[] components = new long[8];
      // A fresh array on each call, so IDs from an earlier request do not remain.
      setUniqueId_ = new long[8];
      // Equip string: the gear uniqueId, then exactly eight orb uniqueIds, each value followed by
      // a comma. Gear 500 with orbs 11 and 12 and a null third slot gives 500,11,12,0,0,0,0,0,0,
      orb_ = gearData.uniqueId + ",";

      for (int i = 0; i < gearData.orb.Length; i++)
      {
        // Filling stops at the first null orb, so later slots stay 0 in both arrays; the fixed
        // eight-entry arrays assume at most eight orb slots.
        if (gearData.orb[i] == null)
        {
          break;
        }
        setUniqueId_[i] = gearData.orb[i].uniqueId;
        components[i] = gearData.orb[i].uniqueId;
      }

      for (int i = 0; i < 8; i++)
      {
        orb_ = orb_ + components[i]+",";
      }

      // Assigning this field is the signal cmdInput waits for in phase 1.
      orbEquipRequest_ = new SimSeqHttpRequestOrbEquip() { equip = orb_ };
    }
  }
}
