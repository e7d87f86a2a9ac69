/*
 * Lets the player pick gear items as material for strengthening strengthParameter.strengthMonster,
 * storing the picks in the shared SimParamManager.strengthParameter.materialGear array. That array
 * is kept packed, with filled slots first and nulls after, and every loop over it here stops at
 * the first null. Tapping an icon toggles a gear into or out of the array, and each change runs
 * Refresh, which recounts slots, redraws the gallery and recomputes gold cost, gained exp and
 * predicted level. cmdInput is a phase machine that waits for a tap result, a sort dialog or a
 * yes/no confirmation raised by OK. cmdRelease saves the scroll position through
 * strengthParameter, and cmdCreate restores it.
 */
using System;
using DRAROTEC;
using UnityEngine;

namespace Simulation
{

public class SimBreedMaterialSelectWindow : SimWindowBase
{


    // メンバ変数

    SimEquipGearSelectViewFast view_;

    /// <summary>
    /// Result the window finishes with; set by the long-press, OK and Back paths and polled in
    /// phase 1 of cmdInput.
    /// </summary>
    SimWindowInputResult inputResult_;
    /// <summary>
    /// Non-null while a sort dialog is pending or open; cmdInput phase 1 switches to phase 100 as
    /// soon as it is set.
    /// </summary>
    SimSeqSortDialog sortDialog_;
    /// <summary>
    /// Yes/no dialog request made by OnPressOK when a selected gear needs confirmation; its
    /// presence sends cmdInput to phase 200.
    /// </summary>
    SysCommandRequest cmdDialogRequest_;
    SimSortInfo sortInfo_;
    /// <summary>
    /// Tab given to the constructor; copied into sortInfo_ once in OnInitialize, after which
    /// sortInfo_.selectedTab is the value that changes.
    /// </summary>
    int selectedTab_;
    SimSeqHttpRequestGetEquipData equipData_;
    /// <summary>
    /// True when every material slot is filled; onSetupIcon_ then dims every icon that is not
    /// selected, so the only possible action is deselecting.
    /// </summary>
    bool isDimAll_;
    /// <summary>
    /// Breeding data handed to view_.skillGet on every Refresh.
    /// </summary>
    SimJsonBreedMonsterData breedData_;

    // コンストラクタ

    public SimBreedMaterialSelectWindow(int type, SimJsonBreedMonsterData breedData)
    {  
        selectedTab_ = type;
        breedData_ = breedData;
    }

    // 初期化

    public override SimViewBase OnInitialize()
    {
        // Restores the memorized sort settings for this screen, then overrides their tab with the
        // one given to the constructor.
        sortInfo_  = SimSortMemorize.Load(SimSortOccasion.BreedMaterialSelect);
        sortInfo_.selectedTab = selectedTab_;
        menuTitle  = SysTextData.GetText("equip_material_select_title");
        view_ = new SimEquipGearSelectViewFast(null, 99, SimEquipGearSelectViewParam.MonsterStrengthMaterial);
        return view_;
    }

    public override void cmdCreate()
    {
        switch (phase)
        {
        case 0:
            WaitCommand(view_, view_.cmdCreate);
            phase++;
            break;
        case 1:
            // Runs after the view exists; onSetupIcon_ is hooked before sort_ and Refresh so the
            // first icon pass already shows selection numbers and dimming.
            view_.iconGallery.simScrollView.SetAnchor(SysUIPanelManager.GetPanel(view_.panelId).panel.transform, SimUIScrollView.AnchorType.MonsterBreed);
            view_.onSetupIcon = onSetupIcon_;
            sort_();
            Refresh();
            phase++;
            break;
        case 2:
            // A zero position means nothing was saved, matching cmdRelease, which only stores
            // non-zero positions; localPosition and clipOffset are restored together so the panel
            // clip stays aligned with the moved scroll view.
            if(SimParamManager.strengthParameter.scrollPosition != Vector3.zero)
            {
                view_.iconGallery.simScrollView.scrollView.transform.localPosition = SimParamManager.strengthParameter.scrollPosition;
                view_.iconGallery.simScrollView.scrollView.panel.clipOffset = SimParamManager.strengthParameter.scrollOffset;
            }
             Done(null);
            break;
        }
    }

    // 入力

    public override void cmdInput()
    {
        switch (phase)
        {
        case 0: // 表示開始
            // Also the re-entry point reached by goto from the dialog phases; it clears all
            // pending state and rehooks callbacks so input starts fresh.
            phase = 0;
            inputResult_ = null;
            sortDialog_ = null;
            cmdDialogRequest_ = null;
            Refresh();
            addCallback_();
            SimUIManager.BeginAcceptButtonPress();
            // Gives the scroll view's panel the same depth as the window panel.
            view_.iconGallery.simScrollView.scrollView.panel.depth = SysUIPanelManager.GetPanel(view_.panelId).panel.depth;
            phase++;
            break;
        case 1: // 入力、演出待ち
            // Dialogs are checked before inputResult_, so a dialog opened by the same tap that set
            // a result, as OnPressOK does, is shown first.
            if (sortDialog_ != null) // ソートダイアログ
            {
                goto case 100;
            }
            else if (cmdDialogRequest_ != null)
            {
                goto case 200;
            }
            else
            {
                if (inputResult_ == null) // 演出待ちはここ
                {
                    inputResult_ = SimUIManager.inputResult;
                    if (inputResult_ == null)
                    {
                        return;
                    }
                    // Back goes through the OK validation: with no warning it finishes as Back,
                    // otherwise the confirmation dialog is shown before leaving.
                    if (inputResult_.changeType == SimWindowChangeType.Back)
                    {
                        OnPressOK(0);
                        if(cmdDialogRequest_ != null)
                        {
                            goto case 200;
                        }
                    }
                }
                removeCallback_();
                SimUIManager.EndAcceptButtonPress();
                Done(inputResult_);
            }
            break;
        // Callbacks are removed while the dialog runs so taps on the window underneath are
        // ignored; phase 101 runs once the sequence completes.
        case 100: // ソートダイアログ開始
            phase = 100;
            removeCallback_();
            SimUIManager.EndAcceptButtonPress();
            WaitSequence(sortDialog_);
            phase++;
            break;
        case 101: // ソートダイアログ終了
            // A sort dialog that returns a window result ends this window with it; otherwise input
            // restarts from phase 0.
            inputResult_ = lastRequest.result as SimWindowInputResult;
            DestroySortDialog();
            if (inputResult_ != null)
            {
                Done(inputResult_);
            }
            else
            {
                goto case 0;
            }
            break;
        case 200: // ヘルプダイアログ開始
            phase = 200;
            removeCallback_();
            SimUIManager.EndAcceptButtonPress();
            WaitRequest(cmdDialogRequest_);
            phase++;
            break;
        case 201: // ヘルプダイアログ終了
            phase = 201;
            // No leaves the screen as Back, and Yes returns to selection; any other result stays
            // in phase 201 and is read again on the next call.
            var dialogResult = (int)cmdDialogRequest_.result;
            if (dialogResult == (int)SimSeqMessageDialog.Result.No)
            {
                inputResult_ = new SimWindowInputResult { changeType = SimWindowChangeType.Back };
                goto case 202;
            }
            if (dialogResult == (int)SimSeqMessageDialog.Result.Yes)
            {
                goto case 0;
            }
            break;
        case 202: // 終了
            phase = 202;
            Done(inputResult_);
            break;
        case 300:  // ヘルプON/OFF
            removeCallback_();
            SimUIManager.EndAcceptButtonPress();
            Done(inputResult_);
            break;
        }
    }

    // 表示

    public override void cmdShow()
    {
        // args[0] holds the change type that brought this window back into view; on a Back return,
        // selected gear now flagged favorite is dropped before the gallery is shown.
        var lastWindowChangeType = (SimWindowChangeType)((int)args[0]);
        if (lastWindowChangeType == SimWindowChangeType.Back)
        {
            BackSceneFavorite();
        }
        SimUIManager.ticker.Setup(10116);
        SelfCommand(base.cmdShow, args);
        Done(null);
    }

    // 解放

    public override void cmdRelease()
    {
        // Only a non-zero position is stored, so a zero position leaves the previously saved one
        // in place.
        if(view_.iconGallery.simScrollView.scrollView.transform.localPosition != Vector3.zero)
        {
            SimParamManager.strengthParameter.scrollPosition = view_.iconGallery.simScrollView.scrollView.transform.localPosition;
            SimParamManager.strengthParameter.scrollOffset = view_.iconGallery.simScrollView.scrollView.panel.clipOffset;
        }
        Done(null);
    }

    // コールバック

    // アドレスを登録
    void addCallback_()
    {
        // Every handler added here is removed in removeCallback_; the two lists must stay in step,
        // or handlers would be added twice after the next phase 0.
        view_.buttonSort.button.onPressOn += OnPressSortButton;
        view_.iconGallery.onClickWithoutDim += OnPressIcon;
        view_.iconGallery.onLongTap += OnLongPressIcon;
        foreach (var button in view_.tabGear.tabButton)
        {
            button.button.onPressOn += OnPressTab;
        }
        view_.strengthMaterial.ResetButton.onPressOn += OnPressReset;
        view_.strengthMaterial.OkButton.onPressOn += OnPressOK;
    }   

    // アドレス解除
    void removeCallback_()
    {
        view_.buttonSort.button.onPressOn -= OnPressSortButton;
        view_.iconGallery.onClickWithoutDim -= OnPressIcon;
        view_.iconGallery.onLongTap -= OnLongPressIcon;
        foreach (var button in view_.tabGear.tabButton)
        {
            button.button.onPressOn -= OnPressTab;
        }
        view_.strengthMaterial.ResetButton.onPressOn -= OnPressReset;
        view_.strengthMaterial.OkButton.onPressOn -= OnPressOK;
    }

    // 並び替えボタンを押した
    void OnPressSortButton(int buttonNo)
    {
        CreateSortDialog();
    }

    // ソートダイアログを表示
    void CreateSortDialog()
    {
        if (sortDialog_ != null)
            return;

        // The guard above allows one dialog at a time; the dialog is told of gallery count changes
        // until DestroySortDialog unhooks it.
        sortDialog_ = new SimSeqSortDialog(sortInfo_, SimSortDialogType.Gear, view_.iconGalleryNum);
        sortDialog_.OnSortInfoChange += onSortInfoChange_;
        view_.OnIconGalleryNumChange += sortDialog_.SetIconGalleryNum;
    }

    // ソートダイアログを非表示
    void DestroySortDialog()
    {
        if (sortDialog_ == null)
            return;

        sortDialog_.OnSortInfoChange -= onSortInfoChange_;
        view_.OnIconGalleryNumChange -= sortDialog_.SetIconGalleryNum;
        sortDialog_ = null;
    }

    // ソートパラメータが変わった
    void onSortInfoChange_(SimSortInfo sortInfo)
    {
        // Takes the dialog's sort info as the stored one and re-sorts right away.
        sortInfo_ = sortInfo;

        sort_();
    }

    // 装備をした
    void OnPressIcon(int buttonNo)
    {
        // Toggles the gear at this gallery index into or out of the selection, then refreshes
        // counts and labels.
        MaterialGearCheck(SimParamManager.jsonEquipDatas.gear[buttonNo]);
        Refresh();
    }

    // 装備を長押し
    void OnLongPressIcon(int buttonNo)
    {
        // Indexes past the end of the gear list are ignored; otherwise a Next result opening the
        // gear detail window is set, which cmdInput phase 1 picks up and finishes with.
        if(SimParamManager.jsonEquipDatas.gear.Length <= buttonNo)
        {
            return;
        }

        // The detail window gets the weapon id of the first hunter in the first deck and the
        // player's gender.
        inputResult_ = new SimWindowInputResult {
            changeType = SimWindowChangeType.Next,
            nextWindow = new SimGearDetailWindow(
                SimParamManager.jsonEquipDatas.gear[buttonNo],
                SimParamManager.jsonDeckDatas[0].hunterData[0].weapon.id,
                SimParamManager.jsonPlayerData.hunter.gender,
                SimParamManager.jsonEquipDatas.gear[buttonNo].uniqueId,
                false
            )
            {
                enableSkillMatch  = true
            }
        };
    }

    // タブが押された
    void OnPressTab(int buttonNo)
    {
        // Maps tab index 0 to 4 onto the tab codes sortInfo_ uses, for example index 2 becomes
        // 101; any other index returns without re-sorting.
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
        sort_();
    }

    // リセットボタンが押された
    void OnPressReset(int buttonNo)
    {
        // A fresh array of 10 nulls replaces the shared one, which also sets the slot count used
        // by Refresh and MaterialGearCheck.
        SimParamManager.strengthParameter.materialGear = new SimJsonGearData[10];
        Refresh();
    }

    // OKボタンが押された
    void OnPressOK(int buttonNo)
    {
        var errorHelp = string.Empty;
        SysCommandRequest request;

        // A Back result is set first; if nothing needs a warning it is replaced by
        // SimWindowInputResult.Back and no dialog is made.
        inputResult_ = new SimWindowInputResult { changeType = SimWindowChangeType.Back };

        errorHelp = string.Empty;
        // A level above 1 picks one warning but the scan goes on, so a later gear with exceedLimit
        // above 0 overrides it and stops the loop; a level 3 gear followed by one with exceedLimit
        // 1 gives equip_dialog_select_strength.
        for (int i = 0;i < SimParamManager.strengthParameter.materialGear.Length;i++)
        {
            if (SimParamManager.strengthParameter.materialGear[i] == null)
            {
                break;
            }
            if (SimParamManager.strengthParameter.materialGear[i].level > 1)
            {
                errorHelp = "equip_evolution_dialog_text02";
            }
            if (SimParamManager.strengthParameter.materialGear[i].exceedLimit > 0)
            {
                errorHelp = "equip_dialog_select_strength";
                break;
            }
        }

        if(errorHelp == string.Empty )
        {
            inputResult_ = SimWindowInputResult.Back;

            return;
        }

        request = SimSeqMessageDialog.CreateYesNo(SysTextData.GetText(errorHelp), SysUIPanelId.Dialog).request;

        // cmdInput phase 1 sees this request and moves to phase 200 to show it.
        cmdDialogRequest_ = request;
    }

    //  選択装備詰め込み
    int MaterialGearCheck(SimJsonGearData gearData)
    {
        // Because the array is packed, reaching a null slot means the gear is not yet selected, so
        // it is stored there and its 1-based slot number returned. Finding it earlier removes it
        // instead and returns 0; a full array with no match changes nothing and also returns 0.
        for (int i = 0;i < SimParamManager.strengthParameter.materialGear.Length;i++)
        {
            if(SimParamManager.strengthParameter.materialGear[i] == null)
            {
                SimParamManager.strengthParameter.materialGear[i] = gearData;
                return i + 1;
            }
            if (SimParamManager.strengthParameter.materialGear[i] == gearData)
            {
                SimParamManager.strengthParameter.materialGear[i] = null;
                MaterialGearNumberDown(i+1);
                // Closes the gap: for [A, B, C, null...] removing B shifts C into slot 1, giving
                // [A, C, null...].
                MaterialGearAdjust(i);
                Refresh();
                return 0;
            }
        }
        return 0;
    }

    // 装備取り外し次番号則し
    void MaterialGearNumberDown(int startNo)
    {
    }

    // 装備取り外し後整理
    void MaterialGearAdjust(int startNo)
    {
        // Shifts each later slot down by one from startNo, then clears the last slot, so nulls
        // stay at the end.
        for (int i = startNo; i < SimParamManager.strengthParameter.materialGear.Length - 1; i++)
        {
            SimParamManager.strengthParameter.materialGear[i] = SimParamManager.strengthParameter.materialGear[i + 1];
        }
        var j = SimParamManager.strengthParameter.materialGear.Length - 1;
        SimParamManager.strengthParameter.materialGear[j] = null;
    }

    // 装備経験値計算
    void ExpCaluculation()
    {
        // needGold adds (monster level + gear level) * 100 per selected gear; a level 10 monster
        // with gears at levels 1 and 3 gives 1100 + 1300 = 2400. Exp is summed from
        // SimBreedLevelUtil per gear base data and level.
        var maxExp = 0;
        var exp = 0;

        foreach (var item in SimParamManager.strengthParameter.materialGear)
        {
            if (item == null)
            {
                break;
            }

            SimJsonGearBaseData item_ = SimBaseDataUtil.GetBaseData(item);

            maxExp += (SimParamManager.strengthParameter.strengthMonster.level + item.level) * 100;

            exp += GetGearExp(item_ ,item.level);
        }

        SimParamManager.strengthParameter.needGold = maxExp;
        SimParamManager.strengthParameter.getExp = exp;

        StrengthMaterialLabel();
    }
    
    int GetGearExp(SimJsonGearBaseData baseData ,int level)
    {
        return SimBreedLevelUtil.getGearBreedExp(baseData ,level );
    }

    void StrengthMaterialLabel()
    {
        view_.strengthMaterial.needGoldLabel.text = SimParamManager.strengthParameter.needGold.ToString();
        view_.strengthMaterial.gainedExpLabel.text = SimParamManager.strengthParameter.getExp.ToString();
        view_.strengthMaterial.beforeLevel.text   = SimParamManager.strengthParameter.strengthMonster.level.ToString();
        view_.strengthMaterial.afterLevel.text    = GetLimitLevel().ToString();
        // The before and after max level labels show the same value, both computed from the
        // monster's current exceedLimit.
        view_.strengthMaterial.beforeMaxLevel.text = SimBreedLevelUtil.getLimitLevelMax(SimParamManager.strengthParameter.strengthMonster,SimParamManager.strengthParameter.strengthMonster.exceedLimit).ToString();
        view_.strengthMaterial.afterMaxLevel.text = SimBreedLevelUtil.getLimitLevelMax(SimParamManager.strengthParameter.strengthMonster,SimParamManager.strengthParameter.strengthMonster.exceedLimit).ToString();

        // The colour flag is true only when the predicted level is above the current level.
        view_.strengthMaterial.SetupColor(SimParamManager.strengthParameter.strengthMonster.level < GetLimitLevel() ? true : false ,false);

        // Checking slot 0 is enough because the array is packed: OK and Reset are enabled only
        // while at least one gear is selected.
        if (SimParamManager.strengthParameter.materialGear[0] != null)
        {
            view_.strengthMaterial.OkButton.isEnable = true;
            view_.strengthMaterial.ResetButton.isEnable = true;
    }
        else
        {
            view_.strengthMaterial.OkButton.isEnable = false;
            view_.strengthMaterial.ResetButton.isEnable = false;
        }
    }

    // アイコンのセット
    void onSetupIcon_(int num, SimUICommonIcon icon)
    {
        // Matches by uniqueId to find the icon's slot and shows its 1-based slot number;
        // unselected icons show 0.
        var selection = false;

        for (int i = 0;i < SimParamManager.strengthParameter.materialGear.Length;i++)
        {
            var gearData = SimParamManager.strengthParameter.materialGear[i];

            if(gearData == null)
            {
                continue;
            }

            if (gearData.uniqueId == icon.gearIcon.gearData.uniqueId)
            {
                icon.gearIcon.selection = i + 1;
                selection = true;
                break;
            }
        }

        if (!selection)
        { 
            icon.gearIcon.selection = 0;
        }


        // When all slots are full only selected icons stay active; otherwise favorite and base
        // gear, and gear that checkEquipHunter returns non-null for, are dimmed.
        if (isDimAll_)
        {
            icon.button.isDim = !selection;
        }
        else
        {
            icon.button.isDim = icon.gearIcon.isFavorite || icon.gearIcon.isBase || view_.checkEquipHunter(icon.gearIcon.gearData) != null;
        }
    }

    int GetLimitLevel()
    {
        // Builds breed data for the monster with its current exp and exceedLimit, asks for the
        // level reached after adding getExp, and caps it at the limit maximum: a raw 35 against a
        // maximum of 30 gives 30.
        var itemData = SimBreedLevelUtil.CreateBreedData(SimParamManager.strengthParameter.strengthMonster.id, SimParamManager.strengthParameter.strengthMonster.level);

        itemData.exp = SimParamManager.strengthParameter.strengthMonster.exp;
        itemData.exceedLimit = SimParamManager.strengthParameter.strengthMonster.exceedLimit;

        var level = SimBreedLevelUtil.getLevelExp_(itemData, SimParamManager.strengthParameter.getExp);
        if (SimBreedLevelUtil.getLimitLevelMax(itemData, itemData.exceedLimit) > level)
        {
            return level;
        }
        else
        {
            return SimBreedLevelUtil.getLimitLevelMax(itemData, itemData.exceedLimit);
        }
    }

    // 表示更新
    void Refresh()
    {
        // Counts filled slots up to the first null; isDimAll_ is set once that count reaches the
        // array length.
        var gearNum = 0;

        foreach(var level in SimParamManager.strengthParameter.materialGear)
        {
            if (level == null)
            {
                break;
            }
            gearNum++;
        }

        isDimAll_ = gearNum >= SimParamManager.strengthParameter.materialGear.Length;

        // isDimAll_ is set before the gallery refresh because onSetupIcon_ reads it;
        // ExpCaluculation then updates labels and button states.
        view_.iconGallery.Refresh();
        view_.skillGet.Setup(breedData_);  // ここで入れてあげる
        ExpCaluculation();
    }


    	void BackSceneFavorite()
    {
        // Removes each selected gear flagged favorite and compacts the array; i-- rechecks the
        // slot the shift just filled, so [F, G, A] with F and G favorite ends as [A, null, null].
        for (int i = 0; i < SimParamManager.strengthParameter.materialGear.Length; i++)
        {
            if (SimParamManager.strengthParameter.materialGear[i] == null)
            {
                break;
            }

            if (SimParamManager.strengthParameter.materialGear[i].favorite)
            {
                SimParamManager.strengthParameter.materialGear[i] = null;
                MaterialGearNumberDown(i + 1);
                MaterialGearAdjust(i);
                i--;
            }
        }
    }

    // ソート
    void sort_()
    {
        // GetNoneSortCheckTab may swap the sort rule for the chosen tab; the swap is kept in
        // sortInfo_ so later sorts and the sort dialog see it. The view always receives the full
        // gear list.
        var sortRule = SimIconUtil.GetNoneSortCheckTab(sortInfo_.sortRule, sortInfo_.selectedTab);
        if (sortRule != sortInfo_.sortRule)
        {
            sortInfo_.sortRule = sortRule;
        }
        view_.Sort(SimParamManager.jsonEquipDatas.gear, sortInfo_);
    }
}

} // namespace Simulation
