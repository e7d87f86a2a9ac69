/*
 * Window for the soul box, shown through SimSoulSelectViewFast, with sort settings loaded from and
 * saved to SimSortMemorize under SoulSelect. OnInitialize starts an equipment data request only
 * when SimParamManager.jsonEquipDatas is null. cmdCreate waits for that request, stores the
 * result, creates the view and sorts it once. cmdInput is a phase machine: phase 0 registers
 * callbacks and enables button input, and phase 1 polls for a sort dialog or an input result.
 * Phases 100–101 hand control to the sort dialog and then return to phase 0. Tapping an icon ends
 * input with a request to open that soul's profile window.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
    /// <summary>
    /// ソウル図鑑ウインドウ.
    /// </summary>
    public class SimSoulSelectWindow : SimWindowBase
    {
        const int DEPTH_BACK = -100;

        /// <summary>
        /// ビュー.
        /// </summary>
        SimSoulSelectViewFast view_;

        /// <summary>
        /// メニュー入力結果.
        /// </summary>
        SimWindowInputResult inputResult_ = null;

        /// <summary>
        /// ソートダイアログ.
        /// </summary>
        SimSeqSortDialog sortDialog_ = null;

        /// <summary>
        /// ソート順.
        /// </summary>
        SimSortOrder sortOrder_;
        /// <summary>
        /// 選択中のタブ.
        /// </summary>
        int selectedTab_;

        /// <summary>
        /// Defaults that are passed by ref to SimSortMemorize.Load in OnInitialize. sortOrder_ has
        /// no initializer, so it starts at its enum's zero value.
        /// </summary>
        SimSortRule sortRule_ = SimSortRule.Rarity;
        SimSortAttribute sortAttributes_ = SimSortAttribute.All;

        /// <summary>
        /// 装備データ取得エフェクト
        /// </summary>
        SimSeqHttpRequestGetEquipData equipData_ = null;

        /// <summary>
        /// コンストラクタ.
        /// </summary>
        public SimSoulSelectWindow(int type)
        {
            // type becomes the initial tab filter; the view treats 0 as "show every soul".
            selectedTab_ = type;
        }

        /// <summary>
        /// 初期化.
        /// </summary>
        public override SimViewBase OnInitialize()
        {
            SimSortMemorize.Load(SimSortOccasion.SoulSelect, ref sortRule_, ref sortAttributes_, ref sortOrder_);
            menuTitle = SysTextData.GetText("equip_soul_box");

            // Cached equipment data is reused; a request is made only when none has been loaded
            // yet.
            if( SimParamManager.jsonEquipDatas == null)
                equipData_ = new SimSeqHttpRequestGetEquipData();

            view_ = new SimSoulSelectViewFast();

            return view_;
        }

        /// <summary>
        /// 作成開始.
        /// </summary>
        public override void cmdCreate()
        {
            switch (phase)
            {
                case 0:
                    {
                        if (equipData_ != null)
                        {
                            // Breaking without advancing phase keeps phase 0 polling until the
                            // request finishes.
                            if (!equipData_.request.isDone)
                                break;

                            // The result is stored globally because the view's Sort and the icon
                            // handlers both read SimParamManager.jsonEquipDatas.soul.
                            SimParamManager.jsonEquipDatas = equipData_.jsonResult;
                            equipData_ = null;
                        }

                        ++phase;
                    }
                    break;

                case 1:
                    // Runs the view's creation command. Sort in phase 2 needs the gallery and sort
                    // button that this command instantiates.
                    WaitCommand(view_, view_.cmdCreate);
                    ++phase;
                    break;

                case 2:
                    view_.Sort(sortRule_, sortAttributes_, sortOrder_, selectedTab_, true);
                    Done();
                    break;
            }
        }

        /// <summary>
        /// 入力開始.
        /// </summary>
        public override void cmdInput()
        {
            switch( phase)
            {
                case 0:
                    {
                        // Needed because goto case 0 from phase 101 arrives with phase still at
                        // 101; the phase++ below then brings it to 1.
                        phase = 0;
                        inputResult_ = null;
                        sortDialog_ = null;

                        // コールバック登録.
                        addCallback_();
                        // 入力開始.
                        SimUIManager.BeginAcceptButtonPress();

                        phase++;
                    }
                    // Returning here means the input-result check below the switch runs only from
                    // phase 1.
                    return;

                case 1:
                    // ソートダイアログ表示.
                    if (sortDialog_ != null)
                    {
                        // OnPressSortButton sets sortDialog_. Jumping to phase 100 in the same
                        // call hands control to the dialog right away.
                        phase = 100;
                        goto case 100;
                    }
                    // With no dialog pending, control falls through to the input-result check
                    // below.
                    break;

                case 100:
                    // コールバック解除.
                    removeCallback_();
                    // 入力終了.
                    SimUIManager.EndAcceptButtonPress();
                    // Callbacks are removed and button input ended before the wait, so this window
                    // takes no presses while the dialog runs.
                    WaitSequence(sortDialog_);
                    phase++;
                    return;

                case 101:
                    // ソートダイアログ終了待ち.
                    inputResult_ = lastRequest.result as SimWindowInputResult;
                    // If the dialog produced a window change, input ends with it. Otherwise the
                    // dialog is dropped and input starts over.
                    if (inputResult_ != null)
                    {
                        Done(inputResult_);
                        return;
                    }

                    // Unsubscribing stops the dropped dialog from calling OnSortChange again.
                    sortDialog_.onSortChange -= OnSortChange;
                    sortDialog_ = null;
                    // Re-enters phase 0, which clears state, re-registers callbacks and restarts
                    // button input.
                    goto case 0;

                default:
                    return;
            }

            // 入力結果をチェック.
            if (inputResult_ == null)
            {
                // OnPressIcon may already have set inputResult_. Otherwise the window falls back
                // to the result held by SimUIManager, and keeps waiting while both are null.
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

        /// <summary>
        /// ShowFrip.
        /// </summary>
        public override void cmdShow()
        {
            SimUIManager.ticker.Setup(10051);
            // Passes only the first argument on to the base show step.
            SelfCommand(base.cmdShow, args[0]);
            Done();
        }

   
        /// <summary>
        /// 解放開始.
        /// </summary>
        public override void cmdRelease()
        {
            // new演出
            SimSeqHttpRequestSoulIsNewOff seqNewOffAlert = null;
            // Every soul's isNew flag is cleared locally, and isNew records whether at least one
            // was set. For example, if one soul out of five is new, all five end false and a
            // single request sequence is created and waited on. If none were new, no request is
            // made.
            bool isNew = false;
            foreach (SimJsonSoulData soul in SimParamManager.jsonEquipDatas.soul)
            {
                if (soul.isNew)
                {
                    isNew = true;
                    soul.isNew = false;
                }
            }
            if(isNew == true)
            {
                seqNewOffAlert = new SimSeqHttpRequestSoulIsNewOff();
            }
            if (seqNewOffAlert != null)
            {
                WaitSequence(seqNewOffAlert);
            }
            Done();
        }

        /// <summary>
        /// コールバック登録.
        /// </summary>
        void addCallback_()
        {
            // Every += here has a matching -= in removeCallback_. removeCallback_ runs before each
            // exit from input, so handlers are not stacked when phase 0 registers them again.
            view_.buttonSort.button.onPressOn += OnPressSortButton;
            view_.iconGallery.onClick += OnPressIcon;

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
            sortDialog_ = new SimSeqSortDialog(sortRule_, sortAttributes_, sortOrder_,SimSortDialogType.Soul);
            // Subscribing lets changes made in the dialog re-sort the list while the dialog is
            // still open.
            sortDialog_.onSortChange += OnSortChange;
        }

        /// <summary>
        /// コールバック.ソート通知.
        /// </summary>
        void OnSortChange(SimSortRule sortRule, SimSortAttribute sortAttributes, SimSortOrder sortOrder)
        {
            // The list is re-sorted and the settings saved only when at least one of the three
            // values differs from the current one.
            if (sortRule_ != sortRule || sortAttributes_ != sortAttributes || sortOrder_ != sortOrder)
            {
                sortRule_ = sortRule;
                sortAttributes_ = sortAttributes;
                sortOrder_ = sortOrder;
                view_.Sort(sortRule_, sortAttributes_, sortOrder_, selectedTab_,true);
                SimSortMemorize.Save(SimSortOccasion.SoulSelect, sortRule_, sortAttributes_, sortOrder_);
            }
        }

        /// <summary>
        /// コールバック.アイコン通知.
        /// </summary>
        void OnPressIcon(int buttonNo)
        {
            // buttonNo indexes SimParamManager.jsonEquipDatas.soul. The view sets each icon's
            // button number to its index in soulList_, which the Sort overload used here takes
            // from that same array.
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
            // The pressed tab's button number becomes the type filter, and the list is rebuilt
            // with the current sort settings. Only the sort settings are saved, not the tab.
            selectedTab_ = buttonNo;
            view_.Sort(sortRule_, sortAttributes_, sortOrder_, selectedTab_, true);
            SimSortMemorize.Save(SimSortOccasion.SoulSelect, sortRule_, sortAttributes_, sortOrder_);
        }
    }
}
