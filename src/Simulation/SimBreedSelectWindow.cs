/*
 * Shows the breed monster list and lets the player pick one, reporting the pick through the static
 * SimBreedTopWindow.selectMonsterId_ and then leaving with a Back result. It loads the memorized
 * sort rule, attributes and order, creates SimBreedSelectView, and re-sorts it when a tab or the
 * sort dialog changes them, saving only the dialog's changes. cmdInput is a phase machine: phase 1
 * polls for a result, while phases 100 and 200 hand control to a sort dialog or a pending request
 * with callbacks removed, returning to phase 0 afterwards unless a window result arrives.
 */
using System;
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
public class SimBreedSelectWindow : SimWindowBase
{
    // メンバ変数

    SimBreedSelectView view_;

    SimWindowInputResult inputResult_; // 操作状態
    SimSeqSortDialog sortDialog_; // ソートダイアログ
    SysCommandRequest cmdRequest_;

    SimSortRule       sortRule_ = SimSortRule.Numerical;
    SimSortAttribute sortAttributes_ = SimSortAttribute.All; // 表示条件
    SimSortOrder      sortOrder_; // 表示順序

    int selectedTab_;

    // 初期化

    public override SimViewBase OnInitialize()
    {
        // Loads the memorized sort settings into the three fields by reference.
        SimSortMemorize.Load(SimSortOccasion.BreedSelect, ref sortRule_, ref sortAttributes_, ref sortOrder_);
        menuTitle = DRAROTEC.SysTextData.GetText("breed_list_title");
        view_ = new SimBreedSelectView();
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
            // The first sort passes Decending explicitly rather than the loaded sortOrder_;
            // selectedTab_ starts at 0, the tab that shows every rarity.
            view_.Sort(sortRule_, sortAttributes_, selectedTab_, SimSortOrder.Decending);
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
                phase = 0;
                inputResult_ = null;
                sortDialog_ = null;
                cmdRequest_ = null;
                addCallback_();
                SimUIManager.BeginAcceptButtonPress();
                phase++;
                break;
            case 1: // 入力、演出待ち
                // A pending sort dialog or request takes priority over a tap result.
                if (sortDialog_ != null) // ソートダイアログ
                {
                    goto case 100;
                }
                else if (cmdRequest_ != null) // シーケンス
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
                    }
                    removeCallback_();
                    SimUIManager.EndAcceptButtonPress();
                    Done(inputResult_);
                }
                break;
            case 100: // ソートダイアログ開始
                phase = 100;
                removeCallback_();
                SimUIManager.EndAcceptButtonPress();
                WaitSequence(sortDialog_);
                phase++;
                break;
            case 101: // ソートダイアログ終了
                // Unhooks OnSortChange before dropping the dialog, then restarts input from phase
                // 0.
                sortDialog_.onSortChange -= OnSortChange;
                sortDialog_ = null;
                goto case 0;
            case 200: // ACT開始
                phase = 200;
                removeCallback_();
                SimUIManager.EndAcceptButtonPress();
                WaitRequest(cmdRequest_);
                phase++;
                break;
            case 201: // ACT終了
                // A request that returns a window result ends this window with it; otherwise input
                // restarts.
                inputResult_ = cmdRequest_.result as SimWindowInputResult;
                if (inputResult_ != null) // ウィンドウ切り替え
                {
                    Done(inputResult_);
                }
                else
                {
                    goto case 0;
                }
                break;
        }
    }

    // 表示ONの処理
    public override void cmdShow()
    {
        SimUIManager.ticker.Setup(10112);
        SelfCommand(base.cmdShow, args[0]);
        Done(null);
    }

    // モンスター図鑑表示
    public void cmdMonsterPedia()
    {
        switch(phase)
        {
        case 0: // リクエスト
            // args[0] is the monster id; the detail fetched by the request feeds the profile
            // window opened as the Next result.
            WaitSequence(new SimSeqHttpRequestMonsterDetail{ monsterId = (int)args[0] });
            phase++;
            break;
        case 1: // 図鑑表示
            Done(new SimWindowInputResult { changeType = SimWindowChangeType.Next, nextWindow = new SimMonsterDetailProfileWindow(((SimJsonMonsterDetail)lastRequest.result).monster) });
            break;
        }
    }

    // コールバック登録
    void addCallback_()
    {
        view_.buttonSort.button.onPressOn += OnPressSortButton;
        view_.iconGallery.onClick += OnPressMonster;
        // Numbers the tab buttons 0, 1, 2 and so on in order, matching the tab cases the view's
        // selector_ checks.
        var buttonNo = 0;
        foreach (var button in view_.tabRarity.tabButton)
        {
            button.button.buttonNo = buttonNo;
            button.button.onPressOn += OnPressTab;
            buttonNo++;
        }
    }

    // コールバック解除
    void removeCallback_()
    {
        view_.buttonSort.button.onPressOn -= OnPressSortButton;
        view_.iconGallery.onClick -= OnPressMonster;
        foreach (var button in view_.tabRarity.tabButton)
        {
            button.button.onPressOn -= OnPressTab;
        }
    }

    // 並び替えボタン押した
    void OnPressSortButton(int buttonNo)
    {
        sortDialog_ = new SimSeqSortDialog(sortRule_, sortAttributes_, sortOrder_, SimSortDialogType.Breed, string.Empty);
        // シーケンスリクエスト
        sortDialog_.onSortChange += OnSortChange;
    }

    // ソートパラメータ変更
    void OnSortChange(SimSortRule sortRule, SimSortAttribute sortAttributes, SimSortOrder sortOrder)
    {
        // Re-sorts and saves only when a value actually changed; the saved tab is always 0, so the
        // chosen tab is not remembered.
        if (sortRule_ != sortRule || sortAttributes_ != sortAttributes || sortOrder_ != sortOrder)
        {
            sortRule_ = sortRule;
            sortAttributes_ = sortAttributes;
            sortOrder_ = sortOrder;
            view_.Sort(sortRule_, sortAttributes_, selectedTab_, sortOrder_);
            SimSortMemorize.Save(SimSortOccasion.BreedSelect, sortRule_, sortAttributes_, sortOrder_, 0);
        }
    }

    // モンスターがタップされた
    void OnPressMonster(int buttonNo)
    {
        // Only owned monsters set the selection; any tap still leaves the window as Back.
        if(view_.iconGallery.datas[buttonNo].breedData != null)
        {
            SimBreedTopWindow.selectMonsterId_ = view_.iconGallery.datas[buttonNo].breedData.id;
        }

        inputResult_ = new SimWindowInputResult { changeType = SimWindowChangeType.Back};
    }

    // タブが押された
    void OnPressTab(int buttonNo)
    {
        // A tab change re-sorts at once but is not saved.
        selectedTab_ = buttonNo;
        view_.Sort(sortRule_, sortAttributes_, selectedTab_, sortOrder_);
    }
}

} // namespace Simulation
