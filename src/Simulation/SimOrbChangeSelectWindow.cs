/*
 * Shows the gear list from which a gear is chosen for orb replacement, with tabs and a sort
 * dialog. If the shared equip data is missing, OnInitialize starts a request and cmdCreate waits
 * for it before creating and sorting the view. cmdInput either opens a tutorial dialog or attaches
 * tap, long-press, sort and tab handlers; an icon press yields a Next result that opens a detail
 * window. The sort dialog runs as its own sequence, with this window's handlers detached until it
 * returns. On release, all new-gear flags are cleared and reported to the server.
 */
namespace Simulation
{
  using System;
  using UnityEngine;
  using DRAROTEC;

  /// <summary>
  /// オーブ入れ替え用のギア選択呈のWindow
  /// </summary>
  public class SimOrbChangeSelectWindow : SimWindowBase
  {
    private SimEquipGearSelectViewFast view_;
    private SimWindowInputResult inputResult_;
    /// <summary>
    /// Non-null while the sort dialog is open; phase 1 of cmdInput checks it to hand control to the
    /// dialog sequence.
    /// </summary>
    private SimSeqSortDialog sortDialog_;
    /// <summary>
    /// Loaded from saved settings for this screen and then changed by tab presses and the sort
    /// dialog; every re-sort uses it.
    /// </summary>
    private SimSortInfo sortInfo_;
    private int selectedTab_ ;

    /// <summary>
    /// Created only when the equip data is not yet loaded; cmdCreate phase 0 waits on it.
    /// </summary>
    SimSeqHttpRequestGetEquipData equipData_ = null;
    public SimOrbChangeSelectWindow(int type)
    {
      selectedTab_ = type;
    }

    /// <summary>
    /// 初期化
    /// </summary>
    /// <returns></returns>
    public override SimViewBase OnInitialize()
    {
      sortInfo_ = SimSortMemorize.Load(SimSortOccasion.OrbChangeSelect);
      // The tab passed to the constructor overrides the saved tab.
      sortInfo_.selectedTab =selectedTab_;
      menuTitle = SysTextData.GetText("equip_gear_select");

      if (SimParamManager.jsonEquipDatas == null)
      {
        equipData_ = new SimSeqHttpRequestGetEquipData();
      }

      view_ = new SimEquipGearSelectViewFast(null, 99, SimEquipGearSelectViewParam.EquipMoncoreView);
      return view_;
    }

    /// <summary>
    /// 生成
    /// </summary>
    public override void cmdCreate()
    {
      switch (phase)
      {
        case 0:
          //-----------------------------------------------------------------------------------
          // 装備アイテムデータ取得待ち
          if (equipData_ != null)
          {
            // Phase 0 repeats until the response arrives; the result then becomes the shared equip
            // data that every sort and icon handler reads.
            if (!equipData_.request.isDone)
            {
              return;
            }
            SimParamManager.jsonEquipDatas = equipData_.jsonResult;
            equipData_ = null;
          }
          ++phase;
          break;
        case 1:
          WaitCommand(view_, view_.cmdCreate);
          ++phase;
          break;
        case 2:
          view_.Sort(SimParamManager.jsonEquipDatas.gear, sortInfo_);
          // While option tutorial 106 is active, scrolling is disabled here and cmdInput opens a
          // tutorial dialog instead of accepting input.
          if (SimTutorialUtil.IsOptionTutorial(106))
          {
            view_.iconGallery.simScrollView.scrollView.enableScroll = false;
          }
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
        case 0:
          // Set explicitly because phase 101 jumps back here with goto when the sort dialog closes
          // without a result.
          phase = 0;
          inputResult_ = null;
          sortDialog_ = null;

          if (SimTutorialUtil.IsOptionTutorial(106))
          {
            // チュートリアル申請
            inputResult_ = new SimWindowInputResult() { changeType = SimWindowChangeType.Open, nextWindow = new SimTutorialDialogWindow(106, view_.iconGallery.simScrollView.scrollView) };
            // In the tutorial, input ends at once with an Open result that puts the tutorial
            // dialog on top.
            Done(inputResult_);
          }
          else
          {
            addCallback_();
            SimUIManager.BeginAcceptButtonPress();
            ++phase;
          }
          return;
        case 1:
          // The sort button created a dialog: detach this window's handlers and run the dialog as
          // a sequence.
          if (sortDialog_ != null) goto case 100;
          break;
        case 100:
          // goto from phase 1 arrives with phase still 1, so the value is set before the
          // increment.
          phase = 100;
          removeCallback_();
          SimUIManager.EndAcceptButtonPress();
          WaitSequence(sortDialog_);
          ++phase;
          return;
        case 101:
          // If the sort dialog produced a window result it is passed on; otherwise the dialog is
          // cleaned up and input resumes from phase 0.
          inputResult_ = lastRequest.result as SimWindowInputResult;
          DestroySortDialog();

          if (inputResult_ != null)
          {
            Done(inputResult_);
            return;
          }

          goto case 0;
        default:
          return;
      }



      // 入力
      {
        // 入力情報取得
        if (inputResult_ == null)
        {
          // Icon presses set inputResult_ directly; otherwise the UI manager is polled until a
          // result appears.
          inputResult_ = SimUIManager.inputResult;
          if (inputResult_ == null)
          {
            return;
          }
        }

        // 削除
        removeCallback_();
        SimUIManager.EndAcceptButtonPress();


        Done(inputResult_);
      }
    }

    /// <summary>
    /// 再表示
    /// </summary>
    public override void cmdShow()
    {
      SimWindowChangeType type = (SimWindowChangeType)args[0];

      if (type == SimWindowChangeType.Back)
      {
        // Returning with Back rebuilds the list from the current
        // SimParamManager.jsonEquipDatas.gear.
        view_.Sort(SimParamManager.jsonEquipDatas.gear, sortInfo_);
      }

      SimUIManager.ticker.Setup(10045);

      SelfCommand(base.cmdShow, args[0]);

      Done();
    }

    public override void cmdRelease()
    {
      SimSeqHttpRequestGearIsNewOff offRequest = null;
      bool isOff = false;
      // Clears every isNew flag locally; a single GearIsNewOff request is sent only when at least
      // one flag was set.
      foreach (SimJsonGearData gearData in SimParamManager.jsonEquipDatas.gear)
      {
        if (gearData.isNew == true)
        {
          isOff = true;
          gearData.isNew = false;
        }
      }

      if (isOff)
      {
        offRequest = new SimSeqHttpRequestGearIsNewOff();
      }

      if (offRequest != null)
      {
        WaitSequence(offRequest);
      }


      Done();
    }

    /// <summary>
    /// ウィンドウイベントを追加
    /// </summary>
    private void addCallback_()
    {
      view_.buttonSort.button.onPressOn += OnPressSortButton;
      view_.iconGallery.onClickWithoutDim += OnPressIcon;
      view_.iconGallery.onLongTap += OnLongPressIcon;

      foreach (var tabButton in view_.tabGear.tabButton)
      {
        tabButton.button.onPressOn += OnPressTab;
      }
    }

    /// <summary>
    /// ウィンドウイベントを削除
    /// </summary>
    private void removeCallback_()
    {
      view_.buttonSort.button.onPressOn -= OnPressSortButton;
      view_.iconGallery.onClickWithoutDim -= OnPressIcon;
      view_.iconGallery.onLongTap -= OnLongPressIcon;
      foreach (var tabButton in view_.tabGear.tabButton)
      {
        tabButton.button.onPressOn -= OnPressTab;
      }
    }

    /// <summary>
    /// ソートボタンを押した
    /// </summary>
    /// <param name="buttonNo"></param>
    private void OnPressSortButton(int buttonNo)
    {
      CreateSortDialog();
    }

    #region ソートダイアログ
    /// <summary>
    /// ソートダイアログを作る
    /// </summary>
    private void CreateSortDialog()
    {

      // Only one sort dialog at a time; repeated presses are ignored while one exists.
      if (sortDialog_ != null) return;

      sortDialog_ = new SimSeqSortDialog(sortInfo_, SimSortDialogType.Gear, view_.iconGalleryNum);
      sortDialog_.OnSortInfoChange += onSortInfoChange_;
      // Keeps the dialog's gallery count in step with the view; DestroySortDialog removes both
      // subscriptions before dropping the dialog.
      view_.OnIconGalleryNumChange += sortDialog_.SetIconGalleryNum;
    }

    /// <summary>
    /// ソートダイアログを解放する
    /// </summary>
    private void DestroySortDialog()
    {
      if (sortDialog_ == null) return;

      sortDialog_.OnSortInfoChange -= onSortInfoChange_;
      view_.OnIconGalleryNumChange -= sortDialog_.SetIconGalleryNum;

      sortDialog_ = null;
    }

    /// <summary>
    /// ソート条件変更
    /// </summary>
    /// <param name="sortInfo"></param>
    private void onSortInfoChange_(SimSortInfo sortInfo)
    {

      // Applied live: each change from the dialog re-sorts at once.
      sortInfo_ = sortInfo;

      view_.Sort(SimParamManager.jsonEquipDatas.gear, sortInfo_);
    }
    #endregion

    /// <summary>
    /// アイコンを押した
    /// </summary>
    /// <param name="buttonNo"></param>
    private void OnPressIcon(int buttonNo)
    {
      // buttonNo is used as an index into the gear array; an out-of-range or null entry leaves
      // inputResult_ unset, so the press has no effect. The detail window gets the weapon id of
      // the first deck's first hunter.
      if (SimParamManager.jsonEquipDatas.gear.Length <= buttonNo) return;
      if (SimParamManager.jsonEquipDatas.gear[buttonNo] != null)
      {
        inputResult_ =
        new SimWindowInputResult()
        {
          changeType = SimWindowChangeType.Next
          , nextWindow = new SimOrbGearDetailWindow(SimParamManager.jsonEquipDatas.gear[buttonNo], SimParamManager.jsonDeckDatas[0].hunterData[0].weapon.id
                                                    , buttonNo, SimParamManager.jsonPlayerData.hunter.gender)
        };
      }
    }

    /// <summary>
    /// アイコンを長押しした
    /// </summary>
    /// <param name="buttonNo"></param>
    private void OnLongPressIcon(int buttonNo)
    {
      // A long press opens the general gear detail window rather than the orb one, and unlike a
      // tap it has no null check on the entry.
      if (SimParamManager.jsonEquipDatas.gear.Length <= buttonNo) return;
      inputResult_ =
        new SimWindowInputResult()
        {
          changeType = SimWindowChangeType.Next
          // ここだけGear系のかたになる
          , nextWindow = new SimGearDetailWindow(SimParamManager.jsonEquipDatas.gear[buttonNo],
                                                     SimParamManager.jsonDeckDatas[0].hunterData[0].weapon.id, SimParamManager.jsonPlayerData.hunter.gender,
                                                    SimParamManager.jsonEquipDatas.gear[buttonNo].uniqueId, false, -1)
        };
    }

    /// <summary>
    /// タブを押す
    /// </summary>
    /// <param name="buttonNo"></param>
    private void OnPressTab(int buttonNo)
    {
      // Maps the tab index to the selectedTab code used by Sort: 0 to 0, 1 to 110, 2 to 101, 3 to
      // 102, 4 to 103; any other index returns without re-sorting.
      switch (buttonNo)
      {
        case 0:
          sortInfo_.selectedTab = 0;
          break;
        case 1:
          sortInfo_.selectedTab = 110;
          break;
        case 2:
          sortInfo_.selectedTab = 101;
          break;
        case 3:
          sortInfo_.selectedTab = 102;
          break;
        case 4:
          sortInfo_.selectedTab = 103;
          break;
        default:
          return;

      }

      view_.Sort(SimParamManager.jsonEquipDatas.gear, sortInfo_);
    }
  }
}
