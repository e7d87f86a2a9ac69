/*
 * Window for choosing a soul to put up for delivery, built on SimSoulSelectViewFast, with sort
 * settings stored under SoulSellSelect. The constructor replaces SimParamManager.deliveryParameter
 * with one whose isDelivery is false. Whenever cmdInput re-enters phase 0 and finds that flag set,
 * it clears the flag and re-sorts the list in place with SortNoneMove. Loading, creation and the
 * sort-dialog phases match the soul box window. While option tutorial 108 is active, scrolling is
 * disabled and input ends at once by opening a tutorial dialog. Icons respond to a tap by opening
 * the delivery dialog and to a long tap by opening the profile dialog.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
    /// <summary>
    /// ソウル出品選択ウインドウ.
    /// </summary>

    public class SimSoulSellSelectWindow : SimWindowBase
    {
        const int DEPTH_BACK = -100;

        SimSoulSelectViewFast view_;

        SimWindowInputResult inputResult_ = null;

        SimSeqSortDialog sortDialog_ = null;
        SimJsonGearData equipGearData_ = null;

        SimSortOrder sortOrder_;
        int selectedTab_;

        SimSortRule sortRule_ = SimSortRule.Rarity;
        SimSortAttribute sortAttributes_ = SimSortAttribute.All;

        SimSeqHttpRequestGetEquipData equipData_ = null;

        public SimSoulSellSelectWindow(int type)
        {
            selectedTab_ = type;
            
            // A fresh parameter with isDelivery false means the first entry into cmdInput does not
            // re-sort.
            SimDeliveryParameter param = new SimDeliveryParameter();
            param.isDelivery = false;
            SimParamManager.deliveryParameter = param;
        }

        public override SimViewBase OnInitialize()
        {
            // Loads saved settings by ref into the defaults above, under a key separate from the
            // soul box window.
            SimSortMemorize.Load(SimSortOccasion.SoulSellSelect, ref sortRule_, ref sortAttributes_, ref sortOrder_);
            menuTitle = SysTextData.GetText("equip_soul_delivery");

            // Equipment data is requested only when none is cached; cmdCreate phase 0 waits for
            // it.
            if (SimParamManager.jsonEquipDatas == null)
                equipData_ = new SimSeqHttpRequestGetEquipData();

            view_ = new SimSoulSelectViewFast();

            return view_;
        }

        public override void cmdCreate()
        {
            switch (phase)
            {
                case 0:
                    {
                        if (equipData_ != null)
                        {
                            // Phase 0 repeats until the request is done; the result then replaces
                            // the global equipment data.
                            if (!equipData_.request.isDone)
                                break;

                            SimParamManager.jsonEquipDatas = equipData_.jsonResult;
                            equipData_ = null;
                        }

                        ++phase;
                    }
                    break;

                case 1:
                    // Creates the view; the Sort in phase 2 needs the parts this command
                    // instantiates.
                    WaitCommand(view_, view_.cmdCreate);
                    ++phase;
                    break;

                case 2:
                    view_.Sort(sortRule_, sortAttributes_, sortOrder_, selectedTab_, true);
                    // While option tutorial 108 is active, the list is shown but cannot be
                    // scrolled.
                    if (SimTutorialUtil.IsOptionTutorial(108))
                    {
                        view_.iconGallery.simScrollView.scrollView.enableScroll = false;
                    }
                    Done();
                    break;
            }
        }

        public override void cmdInput()
        {
            switch (phase)
            {
                case 0:
                    {
                        // Resets phase for the goto case 0 from phase 101, so the phase++ below
                        // gives 1.
                        phase = 0;
                        inputResult_ = null;
                        sortDialog_ = null;
                        // The tutorial path ends input before any callbacks are registered or
                        // button input starts, so there is nothing to undo. The tutorial dialog is
                        // given the gallery's scroll view.
                        if (SimTutorialUtil.IsOptionTutorial(108))
                        {
                            inputResult_ = new SimWindowInputResult
                            {
                                changeType = SimWindowChangeType.Open,
                                nextWindow = new SimTutorialDialogWindow(108, view_.iconGallery.simScrollView.scrollView),
                            };
                            Done(inputResult_);
                            return;
                        }

                        // Re-sorts before callbacks are registered, keeping the scroll position
                        // through SortNoneMove, and clears the flag so the re-sort happens once
                        // per set.
                        if (SimParamManager.deliveryParameter.isDelivery)
                        {
                            SimParamManager.deliveryParameter.isDelivery = false;
                            view_.SortNoneMove(sortRule_, sortAttributes_, sortOrder_, selectedTab_, true);
                        }

                        // コールバック登録.
                        addCallback_();
                        // 入力開始.
                        SimUIManager.BeginAcceptButtonPress();

                        phase++;
                    }
                    return;

                case 1:
                    // ソートダイアログ表示.
                    if (sortDialog_ != null)
                    {
                        // OnPressSortButton has created a dialog; phase 100 takes over in this
                        // same call.
                        phase = 100;
                        goto case 100;
                    }
                    // Without a dialog, control falls through to the input-result check after the
                    // switch.
                    break;

                case 100:
                    // コールバック解除.
                    removeCallback_();
                    // 入力終了.
                    SimUIManager.EndAcceptButtonPress();
                    // Input is stopped and callbacks removed before waiting, so the list takes no
                    // presses while the dialog is shown.
                    WaitSequence(sortDialog_);
                    phase++;
                    return;

                case 101:
                    // ソートダイアログ終了待ち.
                    inputResult_ = lastRequest.result as SimWindowInputResult;
                    // A window change from the dialog ends input. Otherwise the dialog is dropped
                    // and phase 0 restarts input with fresh callbacks.
                    if (inputResult_ != null)
                    {
                        Done(inputResult_);
                        return;
                    }

                    // Unsubscribing keeps the dropped dialog from changing the sort settings
                    // later.
                    sortDialog_.onSortChange -= OnSortChange;
                    sortDialog_ = null;
                    goto case 0;

                default:
                    return;
            }

            // 入力結果をチェック.
            if (inputResult_ == null)
            {
                // A handler may already have set inputResult_. If not, SimUIManager's result is
                // used, and the phase keeps waiting while both are null.
                inputResult_ = SimUIManager.inputResult;
                if (inputResult_ == null)
                    return;
            }

            // コールバック解除.
            removeCallback_();

            // 入力終了.
            SimUIManager.EndAcceptButtonPress();

            // 完了.
            Done(inputResult_);
        }

        public override void cmdShow()
        {
            SimUIManager.ticker.Setup(10048);

            // Passes only the first argument on to the base show step.
            SelfCommand(base.cmdShow, args[0]);

            Done();
        }

        /// <summary>
        /// コールバック登録.
        /// </summary>
        void addCallback_()
        {
            view_.buttonSort.button.onPressOn += OnPressSortButton;
            view_.iconGallery.onClick += OnPressIcon;
            // The long-tap handler is registered alongside the tap handler; removeCallback_
            // removes both.
            view_.iconGallery.onLongTap += OnLongTapIcon;
            
            foreach (SimUIEquipTabIcon tab in view_.tabSoul.tabButton)
            {
                tab.button.onPressOn += OnPressTab;
            }
        }

        /// <summary>
        /// コールバック解除.
        /// </summary>
        void removeCallback_()
        {
            view_.buttonSort.button.onPressOn -= OnPressSortButton;
            view_.iconGallery.onClick -= OnPressIcon;
            view_.iconGallery.onLongTap -= OnLongTapIcon;

            foreach (SimUIEquipTabIcon tab in view_.tabSoul.tabButton)
            {
                tab.button.onPressOn -= OnPressTab;
            }
        }

        /// <summary>
        /// コールバック.ソート通知.
        /// </summary>
        void OnPressSortButton(int buttonNo)
        {
            // ソートダイアログ表示.
            sortDialog_ = new SimSeqSortDialog(sortRule_, sortAttributes_, sortOrder_, SimSortDialogType.Soul);
            sortDialog_.onSortChange += OnSortChange;
        }

        /// <summary>
        /// コールバック.ソート通知.
        /// </summary>
        void OnSortChange(SimSortRule sortRule, SimSortAttribute sortAttributes, SimSortOrder sortOrder)
        {
            if (sortRule_ != sortRule || sortAttributes_ != sortAttributes || sortOrder_ != sortOrder)
            {
                sortRule_ = sortRule;
                sortAttributes_ = sortAttributes;
                sortOrder_ = sortOrder;
                view_.Sort(sortRule_, sortAttributes_, sortOrder_, selectedTab_, true);
                SimSortMemorize.Save(SimSortOccasion.SoulSellSelect, sortRule_, sortAttributes_, sortOrder_);
            }
        }

        void OnPressIcon(int buttonNo)
        {
            // Taps past the end of the soul array, or on a null entry, set no result, so input
            // carries on. For example, with 5 souls, buttonNo 5 is ignored.
            if (SimParamManager.jsonEquipDatas.soul.Length <= buttonNo) return;
            if (SimParamManager.jsonEquipDatas.soul[buttonNo] != null)
            {
                inputResult_ = new SimWindowInputResult
                {
                    changeType = SimWindowChangeType.Open,
                    nextWindow = new SimSoulDeliveryDialogWindow(SimParamManager.jsonEquipDatas.soul[buttonNo]),
                };

                // Raises raycast priority to the dialog layer together with opening the delivery
                // dialog.
                SysUIPanelManager.PushRaycastPriority(SysUILayerId.Dialog);
            }
        }

        /// <summary>
        /// コールバック.アイコン通知 長押し.
        /// </summary>
        void OnLongTapIcon(int buttonNo)
        {
            // A long tap opens the profile dialog for the same soul index instead of the delivery
            // dialog.
            inputResult_ = new SimWindowInputResult
            {
                changeType = SimWindowChangeType.Open,
                nextWindow = new SimSoulProfileDialogWindow(SimParamManager.jsonEquipDatas.soul[buttonNo]),
            };
        }

        /// <summary>
        /// コールバック.タブ.
        /// </summary>
        void OnPressTab(int buttonNo)
        {
            // The pressed tab becomes the type filter and the list is rebuilt; only the sort
            // settings are saved.
            selectedTab_ = buttonNo;
            view_.Sort(sortRule_, sortAttributes_, sortOrder_, selectedTab_, true);
            SimSortMemorize.Save(SimSortOccasion.SoulSellSelect, sortRule_, sortAttributes_, sortOrder_);
        }
    }
}
