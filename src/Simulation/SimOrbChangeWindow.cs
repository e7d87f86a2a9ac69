/*
 * A window that lets the player choose an orb for one slot of one gear, writing the choice
 * straight into SimParamManager.jsonEquipDatas. The constructor fixes the gear, the slot and the
 * slot level. OnInitialize builds the gallery view, cmdCreate waits for it and runs the first
 * sort, and cmdInput polls for a result set by the button callbacks or a sort dialog. Each sort
 * rebuilds the gallery through a filter, while onSetupIcon_ dims orbs the slot cannot take.
 * cmdRelease clears every orb's isNew flag and waits on one request only if some flag was set.
 */
using System.Collections.Generic;
using DRAROTEC;
using System;
using UnityEngine;

namespace Simulation
{
    public class SimOrbChangeWindow : SimWindowBase
    {

	// ウィンドウ中に必要になるオブジェクト

	private SimOrbSelectViewFast view_;
	private SimWindowInputResult inputResult_;
	private SysCommandRequest cmdChangeRequest_;
	private SimSeqSortDialog sortDialog_;

	private SimSortInfo sortInfo_;
	private int selectedTab_;
	private SimJsonOrbData orbData_;

	private int orbNo_;
	private int gearNo_;

	private int selsectOrbNo_;

	private bool isExtra_;

	private int slotRarity_;

	/// <summary>
	/// Ids of every orb on this gear, including the one in the slot being changed; used to refuse a
	/// second copy of an orb marked isUniqOnGear.
	/// </summary>
	private List<int> equipUniqOnGearOrbList = new List<int>();
	private SimJsonGearData gearData_ = new SimJsonGearData();
	private SimJsonGearBaseData gearBaseData_ = new SimJsonGearBaseData();


	public SimOrbChangeWindow(int type, int gearNo, int orbNo, SimJsonGearData gearData, bool isExtra)
	{
	    selectedTab_ = type;
	    gearNo_ = gearNo;
	    orbNo_ = orbNo;

	    // Gear and slot are read by index from the shared data, so gearNo and orbNo must be valid
	    // indices there.
	    gearData_ = SimParamManager.jsonEquipDatas.gear[gearNo_];

	    gearBaseData_ = SimBaseDataUtil.GetBaseData(gearData_);

	    orbData_ = SimParamManager.jsonEquipDatas.gear[gearNo_].orb[orbNo_];

	    isExtra_ = isExtra;

	    // The slot level caps orb rarity: with slotLevel 3, an orb of rarity 4 is dimmed in
	    // onSetupIcon_.
	    slotRarity_ = gearData_.orb[orbNo_].slotLevel;

	    foreach(SimJsonOrbData o in gearData_.orb)
	    {
	        equipUniqOnGearOrbList.Add(o.id);
	    }
	}

	public override SimViewBase OnInitialize()
	{
	    // Saved sort settings for this occasion are loaded, but the tab always comes from the
	    // constructor's type.
	    sortInfo_ = SimSortMemorize.Load(SimSortOccasion.OrbChange);
	    sortInfo_.selectedTab = selectedTab_;

	    menuTitle = SysTextData.GetText("equip_orb_select");
	    view_ = new SimOrbSelectViewFast(1);

	    return view_;
	}

	/*
	 * 読み込み終了
	 * ViewとSortXを作成
	 */
	public override void cmdCreate()
	{
	    switch (phase) {
	    case 0:
	        // Phase 0 only advances, so view creation starts on the next call.
	        phase++;
	        break;

	    case 1:
	        WaitCommand(view_, view_.cmdCreate);
	        phase++;
	        break;

        case 2:
	        // The icon hook is attached before the first sort_ call.
	        view_.onSetupIcon += onSetupIcon_;
	        sort_();
	        Done(null);
	        break;
	    }
	}

	/*
	 * ウィンドウの状態では各種入力を受け付ける
	 * 選択したものに従ってViewの表示を変更
	 */
	public override void cmdInput()
	{
	    switch (phase) {
	    case 0:
	        // Case 201 jumps back here after a sort dialog closes with no result, so the earlier
	        // result and dialog are cleared and the callbacks are added again.
	        phase = 0;
	        inputResult_ = null;
	        sortDialog_ = null;

	        // Raises the gallery panel one above the view's panel, undoing the -100 depth set by
	        // OnLongPressIcon.
	        view_.iconGallery.simScrollView.scrollView.panel.depth = SysUIPanelManager.GetPanel(view_.panelId).panel.depth + 1;

	        addCallback_();
	        SimUIManager.BeginAcceptButtonPress();
	        phase++;
	        break;

	    case 1:
	        // OnPressSortButton sets sortDialog_. Input callbacks are removed while the dialog
	        // sequence runs.
	        if (sortDialog_ != null)
	        {
	            // Setting 200 and then incrementing leaves phase at 201, so the next call reads
	            // the dialog's result.
	            phase = 200;
	            removeCallback_();
	            SimUIManager.EndAcceptButtonPress();
	            WaitSequence(sortDialog_);
	            phase++;
	            break;
	        }

	        // OnPressEquip or OnLongPressIcon may already have set inputResult_. Otherwise the UI
	        // manager is polled, and null keeps the window waiting.
	        if(inputResult_ == null) {
	            inputResult_ = SimUIManager.inputResult;
	            if (inputResult_ == null) {
	                break;
	            }
	        }

	        removeCallback_();
	        SimUIManager.EndAcceptButtonPress();
	        Done(inputResult_);

	        break;

	    case 200:
	        removeCallback_();
	        SimUIManager.EndAcceptButtonPress();
	        WaitSequence(sortDialog_);
	        phase++;
	        break;

	    case 201:
	        // A null result means the dialog ended without a window change, so input restarts from
	        // case 0.
	        inputResult_ = lastRequest.result as SimWindowInputResult;
	        DestroySortDialog();

	        if (inputResult_ != null) {
	            Done(inputResult_);
	        }
	        else {
	            goto case 0;
	        } 
	        break;
	    }
	}

	/*
	 * 閉じる際の動作
	 */
	public override void cmdRelease()
	{
	    SimSeqHttpRequestOrbIsNewOff newOff = null;
		
	    bool isNewChange = false;
	    // Checks every owned orb, not just the ones shown in the gallery.
	    foreach(SimJsonOrbData  orbData in SimParamManager.jsonEquipDatas.orb)
	    {
	        if(orbData.isNew == true)
	        {
	            isNewChange = true;
	            orbData.isNew = false;
	        }
	    }

	    if(isNewChange == true) {
	        newOff = new SimSeqHttpRequestOrbIsNewOff();
	    }

	    if(newOff != null) {
	        WaitSequence(newOff);
	    }

	    DestroySortDialog();

	    Done(null);
	}


	/*
	 * コールバック系
	 */

	/*
	 * スロットに着けられないなら黒表示にして触れないようにする
	 */
	private void onSetupIcon_(int num, SimUICommonIcon icon)
	{
	    SimJsonOrbData orbData = icon.orbIcon.orbData;
	    SimJsonOrbBaseData orbBaseData = icon.orbIcon.orbBaseData;

	    //より付き判定で着けられないオーブの確認
	    int possession = view_.GetNoneEquipPossession (orbData.id, orbData.level, gearData_);
	    icon.orbIcon.possession = possession;
	    icon.orbIcon.showPossession = true;
	    // Rules are tried in order, and the first match dims the icon and blocks clicks.
	    if (slotRarity_ < orbBaseData.rarity) {
	        icon.orbIcon.SetLevelColorBlack();
	        icon.orbIcon.button.isDim = true;
	        icon.orbIcon.showLack = true;
	    }
	    else if (gearBaseData_.type > 110 &&
	            orbBaseData.parts > 110 && 
	            orbBaseData.parts != gearBaseData_.type) {
	        icon.orbIcon.SetLevelColorBlack();
	        icon.orbIcon.button.isDim = true;
	        icon.orbIcon.showLack = true;
	    }
	    else if (possession == 0 || (!isExtra_ && orbBaseData.isExtra)) {
	        icon.orbIcon.SetLevelColorBlack();
	        icon.orbIcon.button.isDim = true;
	        icon.orbIcon.showLack = true;
	    }
	    else if (orbBaseData.isUniqOnGear && equipUniqOnGearOrbList.Contains(orbBaseData.id)) {
	        icon.orbIcon.SetLevelColorBlack();
	        icon.orbIcon.button.isDim = true;
	        icon.orbIcon.showLack = true;
	    }
	    else {
	        icon.orbIcon.SetLevelColorWhite();
	        icon.orbIcon.button.isDim = false;
	        icon.orbIcon.showLack = false;
	    }
	}


	/*
	 * ボタンに登録するコールバック
	 */
	private void addCallback_()
	{
	    view_.buttonSort.button.onPressOn += OnPressSortButton;
	    view_.iconGallery.onClickWithoutDim += OnPressEquip;
	    view_.iconGallery.onLongTap += OnLongPressIcon;
	}

	private void removeCallback_()
	{
	    view_.buttonSort.button.onPressOn -= OnPressSortButton;
	    view_.iconGallery.onClickWithoutDim -= OnPressEquip;
	    view_.iconGallery.onLongTap -= OnLongPressIcon;
	}

	// Sortボタンを押した時の処理
	private void OnPressSortButton(int buttonNo)
	{
	    CreateSortDialog();
	}

	private void CreateSortDialog()
	{
	    if (sortDialog_ != null) {
	        return;
	    }

	    // The dialog starts with the current gallery count, and the subscription below keeps that
	    // count updated.
	    sortDialog_ = new SimSeqSortDialog(sortInfo_, SimSortDialogType.Orb, view_.iconGalleryNum);
	    sortDialog_.OnSortInfoChange += onSortInfoChange_;

	    view_.OnIconGalleryNumChange += sortDialog_.SetIconGalleryNum;
	}

	private void DestroySortDialog()
	{
	    // The null guard lets cmdRelease and case 201 both call this safely.
	    if (sortDialog_ == null) {
	        return;
	    }
	    sortDialog_.OnSortInfoChange -= onSortInfoChange_;

	    view_.OnIconGalleryNumChange -= sortDialog_.SetIconGalleryNum;

	    sortDialog_ = null;
	}

	private void onSortInfoChange_(SimSortInfo sortInfo)
	{
	    this.sortInfo_ = sortInfo;
	    // Every change of sort settings re-sorts the gallery at once.
	    sort_();
	}

	// Equipボタンを押した時の処理
	private void OnPressEquip(int buttonNo)
	{
	    // buttonNo indexes the full orb list. Returning Back makes cmdInput finish with this
	    // result.
	    SimParamManager.jsonEquipDatas.gear[gearNo_].orb[orbNo_] = SimParamManager.jsonEquipDatas.orb[buttonNo];
	    inputResult_ = new SimWindowInputResult() { changeType = SimWindowChangeType.Back };
	}

	// アイコンを長押しした時の処理
	private void OnLongPressIcon(int buttonNo)
	{
	    // Pushes the gallery panel down so the profile dialog window opened next is shown above
	    // it.
	    view_.iconGallery.simScrollView.scrollView.panel.depth = -100;
	    inputResult_ = new SimWindowInputResult() { changeType = SimWindowChangeType.Open, nextWindow = new SimOrbProfileDialogWindow(SimParamManager.jsonEquipDatas.orb[buttonNo]) };

	}

	/*
	 * ギャラリーのソートを実行
	 * 今現在のデータとそのソートタイプにあわせてギャラリーの並び順をしてする
	 */
	private void sort_(bool dontMove = false)
	{

	    // Holds the orbs accepted during this sort. An orb the set already contains is filtered
	    // out, so each shows once.
	    SimOrbMultiSet multiSet = new SimOrbMultiSet();

	    view_.Sort(SimParamManager.jsonEquipDatas.orb, sortInfo_, false,
	    // 以下フィルター
	      delegate(SimJsonOrbData orbData)
	      {
	        // 重複を避ける
	        if (multiSet.Contains(orbData)) {
	            return false;
	        }

	        // The orb currently in this slot is left out by uniqueId.
	        if (orbData_ != null && 
	            orbData_.uniqueId == orbData.uniqueId) {
	            return false;
	        }

	        // 今選択してるギアにより付けしてるオーブじゃないか
	        // ギアでの重複がでるかどうかははギア側でかんがえる
	         foreach (SimJsonGearData g in SimParamManager.jsonEquipDatas.gear) {
	            // Leaves out any orb that the view reports as equipped on any gear.
	            if (view_.IsEquipTryOrb(g , orbData.uniqueId)) {
	                return false;
	            }
	        }
	        multiSet.Add(orbData);

	        return true;
	    });
	}


    }
}
