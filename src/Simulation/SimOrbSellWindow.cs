/*
 * Shows the owned orbs as a sortable, tab-filtered icon gallery from which the player picks an orb
 * to sell. Tapping an orb stores its id and level in SimParamManager.deliveryParameter and opens
 * SimOrbDeliveryDialogWindow. A long press opens a profile dialog, and the sort button runs a sort
 * dialog sequence. On entering input, an isDelivery flag left by a finished sale credits medals,
 * may open an item-get dialog, clears the sale fields and re-sorts without moving the scroll.
 * While input waits, an isDialog flag opens the SimOrbSellDialogWindow confirmation. The cached
 * list in SimParamManager.jsonEquipDatas feeds the gallery and the child dialogs, and cmdRelease
 * clears its new flags.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
    /// <summary>
    /// オーブ売却ウィンドウ
    /// </summary>
    public class SimOrbSellWindow : SimWindowBase
    {
		SimOrbSelectViewFast view_;
        SimWindowInputResult inputResult_;
        SimSeqHttpRequestGetEquipData equipData_;
        SimSeqSortDialog sortDialog_;

		/// <summary>
		/// Tab passed to the constructor; OnInitialize uses it to override the tab in the memorized
		/// sort settings.
		/// </summary>
		int selectedTab_;
		/// <summary>
		/// Current sort settings. OnPressTab and the sort dialog change it, and sort_ applies it.
		/// </summary>
		SimSortInfo sortInfo_;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public SimOrbSellWindow(int type)
        {
            selectedTab_ = type;
        }

        /// <summary>
        /// 初期化処理
        /// </summary>
        /// <returns>ビューのインスタンス</returns>
        public override SimViewBase OnInitialize()
		{
            // ソート情報
			sortInfo_ = SimSortMemorize.Load(SimSortOccasion.OrbSellWindow);
            // The tab passed in wins over the one loaded from memory.
            sortInfo_.selectedTab = selectedTab_;

            // 売却オーブ情報の取得
			if (SimParamManager.jsonEquipDatas == null) {
				// Cached equipment data is reused. A request is started only when none is held,
				// and phase 0 of cmdCreate waits for it.
				equipData_ = new SimSeqHttpRequestGetEquipData();
            }


            // 売却情報リセット
            SimDeliveryParameter param = new SimDeliveryParameter();
            // Clears sale state left from earlier use, so stale isDelivery or isDialog flags
            // cannot trigger actions when input starts.
            param.deliveryOrbId = 0;
            param.deliveryOrbLevel = 0;
            param.deliveryOrbNum = 0;
            param.gainGold = 0;
            param.gainMedal = 0;
            param.isDelivery = false;
            param.isDialog = false;
            SimParamManager.deliveryParameter = param;

            // UI初期化
            menuTitle = SysTextData.GetText("equip_orb_delivery");
			view_ = new SimOrbSelectViewFast(1);
			return view_;
		}

        /// <summary>
        /// 生成コマンド
        /// </summary>
        public override void cmdCreate()
        {
            switch (phase) {
            //==============================================================================
            case 0:
                // オーブの取得
                if (equipData_ != null) {
                    // Polled on each call until the fetch finishes, then stored in the shared
                    // cache.
                    if (equipData_.request.isDone == false) {
                        break;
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
                // The icon setup handler is attached before the first sort, which builds the
                // gallery cells.
                view_.onSetupIcon += onSetupIcon_;
                sort_ ();
			// While option tutorial 107 is active, scrolling is locked, and cmdInput opens the
			// tutorial dialog.
			if(SimTutorialUtil.IsOptionTutorial(107) == true){
				// スクロールを無効にする
				view_.iconGallery.simScrollView.scrollView.enableScroll = false;
			}

                Done();
                break;
            }
        }

        /// <summary>
        /// 入力コマンド
        /// </summary>
        public override void cmdInput()
        {
            switch (phase) {
            //==============================================================================
            case 0:
                phase = 0;
                inputResult_ = null;
                sortDialog_ = null;
                // Places the gallery scroll panel one depth above this window's panel. This also
                // undoes the -100 depth that OnLongPressIcon sets before opening the profile
                // dialog.
                view_.iconGallery.simScrollView.scrollView.panel.depth = SysUIPanelManager.GetPanel(view_.panelId).panel.depth + 1;
                // During tutorial 107, no input is taken. The tutorial dialog opens at once and
                // receives the scroll view.
                if (SimTutorialUtil.IsOptionTutorial(107) == true) {
                    inputResult_ = new SimWindowInputResult();
                    inputResult_.changeType = SimWindowChangeType.Open;
                    inputResult_.nextWindow = new SimTutorialDialogWindow(107, view_.iconGallery.simScrollView.scrollView);
                    Done(inputResult_);
                    return;
                }
                // isDelivery is set by a sale made in a child dialog. It is acted on here once and
                // then cleared.
                if (SimParamManager.deliveryParameter.isDelivery) {
                    // 売却後処理
                    if (SimParamManager.deliveryParameter.gainMedal > 0) {
                        // Medals from the sale are added to coins only here. The item-get dialog
                        // is not opened yet: phase 1 finds inputResult_ already set and finishes
                        // with it.
                        SimParamManager.jsonHome.userParam.coin += SimParamManager.deliveryParameter.gainMedal;
                        inputResult_ = new SimWindowInputResult();
                        inputResult_.changeType = SimWindowChangeType.Open;
                        inputResult_.nextWindow = new SimItemGetDialogWindow(SimParamManager.deliveryParameter.gainMedal);
                        SysUIPanelManager.PushRaycastPriority(SysUILayerId.Dialog);
                    }
                    // gainGold is left as is, because the dialog that sold has already credited
                    // gold.
                    SimParamManager.deliveryParameter.gainMedal = 0;
                    SimParamManager.deliveryParameter.isDelivery = false;
                    SimParamManager.deliveryParameter.deliveryOrbId = 0;
                    SimParamManager.deliveryParameter.deliveryOrbLevel = 0;
                    SimParamManager.deliveryParameter.deliveryOrbNum = 0;
                    // Re-sorts the refetched list while keeping the scroll position.
                    sort_(true);
                }

                addCallback_();
			SimUIManager.BeginAcceptButtonPress();
			++phase;
                break;
            case 1:
                // Set by SimOrbDeliveryDialogWindow for rarity 4 and above. It is cleared before
                // the confirmation opens, so it fires only once.
                if (SimParamManager.deliveryParameter.isDialog) {
                    SimParamManager.deliveryParameter.isDialog = false;
                    goto case 100;
                }
                // A sort dialog created by the sort button takes over input until it finishes.
                if (sortDialog_ != null) {
                    goto case 200;
                }

                // 入力待ち
                if (inputResult_ == null) {
                    // A result set by a handler wins. Otherwise the UI manager's pending result is
                    // polled, and the method returns until one exists.
                    inputResult_ = SimUIManager.inputResult;
                    if (inputResult_ == null) {
                        return;
                    }
                }
                removeCallback_();
			SimUIManager.EndAcceptButtonPress();
                // Any result closes this input phase and is passed on with Done.
                Done(inputResult_);
                break;

            //==============================================================================
            case 100: // オーブ売却へ
                phase = 100;
                removeCallback_();
			SimUIManager.EndAcceptButtonPress();
                inputResult_ = new SimWindowInputResult();
                inputResult_.changeType = SimWindowChangeType.Open;
                inputResult_.nextWindow = new SimOrbSellDialogWindow();
                // The priority pushed here is popped in SimOrbSellDialogWindow.cmdRelease.
                SysUIPanelManager.PushRaycastPriority(SysUILayerId.Dialog);
                Done(inputResult_);
                break;

            //==============================================================================
            case 200:
                phase = 200;
                removeCallback_();
			SimUIManager.EndAcceptButtonPress();
                // Input stays shut off while the sort dialog runs. Its result is read from
                // lastRequest in the next phase.
                WaitSequence(sortDialog_);
                ++phase;
                break;
            case 201:
                inputResult_ = lastRequest.result as SimWindowInputResult;
    			DestroySortDialog();
                // A result from the sort dialog is passed on. Without one, input restarts at case
                // 0, which registers the callbacks again.
                if (inputResult_ != null) {
                    Done(inputResult_);
                    return;
                }
                goto case 0;
            }
        }

        /// <summary>
        /// 表示コマンド
        /// </summary>
        public override void cmdShow()
        {
            // Sets the ticker with id 10047, then runs the base show with the same first argument.
            SimUIManager.ticker.Setup(10047);

            SelfCommand(base.cmdShow, args[0]);
            Done();
        }

        /// <summary>
        /// リリースコマンド
        /// </summary>
        public override void cmdRelease()
        {
			SimSeqHttpRequestOrbIsNewOff isnewOff = null;
			bool update = false;
			// Clears isNew on every cached orb. Only if at least one flag changed is a single
			// request sent, and the release waits for it.
			foreach (SimJsonOrbData data in SimParamManager.jsonEquipDatas.orb) {
				if (data.isNew) {
					update = true;
					data.isNew = false;
				}
			}
			if (update) {
				isnewOff = new SimSeqHttpRequestOrbIsNewOff();
			}
			if (isnewOff != null) {
				WaitSequence(isnewOff);
			}

			// Removes the handlers of any sort dialog still held.
			DestroySortDialog ();
            Done();
        }

        void onSetupIcon_(int num, SimUICommonIcon icon)
        {
            // num indexes jsonEquipDatas.orb, the list that sort_ gives the view. Orbs with no
            // unequipped copies are dimmed and shown with a black level color; the rest are white
            // and active.
            int possession = view_.GetNoneEquipPossession(SimParamManager.jsonEquipDatas.orb[num]);
            icon.orbIcon.showPossession = true;
            icon.orbIcon.showLack = false;
            icon.orbIcon.possession = possession;
            if (possession > 0) {
                icon.orbIcon.SetLevelColorWhite();
                icon.orbIcon.button.isDim = false;
            }
            else {
                icon.orbIcon.SetLevelColorBlack();
                icon.orbIcon.button.isDim = true;
            }
        }

        // コールバックの登録
        void addCallback_()
        {
            // Every subscription here has a matching removal in removeCallback_. Each exit from
            // input calls it, so re-entering input does not add handlers twice.
            view_.buttonSort.button.onPressOn += OnPressSortButton;
            foreach (SimUIEquipTabIcon tab in view_.tabGear.tabButton) {
                tab.button.onPressOn += OnPressTab;
            }
            view_.iconGallery.onLongTap += OnLongPressIcon;
            view_.iconGallery.onClickWithoutDim += OnClickCell;
        }

        // コールバックの解除
        void removeCallback_()
        {
            view_.buttonSort.button.onPressOn -= OnPressSortButton;
            foreach (SimUIEquipTabIcon tab in view_.tabGear.tabButton) {
                tab.button.onPressOn -= OnPressTab;
            }
            view_.iconGallery.onLongTap -= OnLongPressIcon;
            view_.iconGallery.onClickWithoutDim -= OnClickCell;
        }

        void OnPressSortButton(int buttonNo)
        {
            CreateSortDialog();
        }

        void CreateSortDialog()
        {
            // Only one sort dialog exists at a time; a press while one is held does nothing.
            if (sortDialog_ != null) {
                return;
            }

            sortDialog_ = new SimSeqSortDialog(sortInfo_, SimSortDialogType.Orb, view_.iconGalleryNum);
            sortDialog_.OnSortInfoChange += onSortInfoChange_;
            // The dialog follows changes in gallery size until DestroySortDialog removes both
            // handlers.
            view_.OnIconGalleryNumChange += sortDialog_.SetIconGalleryNum;
        }

        void DestroySortDialog()
        {
            if (sortDialog_ == null) {
                return;
            }

            sortDialog_.OnSortInfoChange -= onSortInfoChange_;
            view_.OnIconGalleryNumChange -= sortDialog_.SetIconGalleryNum;
            sortDialog_ = null;
        }

        void onSortInfoChange_(SimSortInfo sortInfo)
        {
            // Sort changes made in the dialog apply at once.
            sortInfo_ = sortInfo;
            sort_();
        }
		/// <summary>
		/// カテゴリタブ表示
		/// </summary>
		void OnPressTab (int buttonNo)
		{
			// Maps the button index to the tab code stored in sortInfo_. Indexes outside 0 to 4
			// return without re-sorting.
			switch (buttonNo) {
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
			sort_ ();
		}

        void OnClickCell(int buttonNo)
        {
            // Stores the id and level for the later confirmation; the delivery dialog adds the
            // count. The raycast priority pushed here is popped by
            // SimOrbDeliveryDialogWindow.cmdRelease.
            if (SimParamManager.jsonEquipDatas.orb[buttonNo] != null) {
                SimParamManager.deliveryParameter.deliveryOrbId = SimParamManager.jsonEquipDatas.orb[buttonNo].id;
                SimParamManager.deliveryParameter.deliveryOrbLevel = SimParamManager.jsonEquipDatas.orb[buttonNo].level;

                inputResult_ = new SimWindowInputResult();
                inputResult_.changeType = SimWindowChangeType.Open;
                inputResult_.nextWindow = new SimOrbDeliveryDialogWindow(SimParamManager.jsonEquipDatas.orb[buttonNo]);
                SysUIPanelManager.PushRaycastPriority(SysUILayerId.Dialog);
            }
        }

        void OnLongPressIcon(int buttonNo)
        {
            // Lowers the gallery panel depth so it does not cover the profile dialog; case 0 of
            // cmdInput restores it.
            view_.iconGallery.simScrollView.scrollView.panel.depth = -100;
            inputResult_ = new SimWindowInputResult();
            inputResult_.changeType = SimWindowChangeType.Open;
            inputResult_.nextWindow = new SimOrbProfileDialogWindow(SimParamManager.jsonEquipDatas.orb[buttonNo]);
        }

        void sort_(bool dontMove = false)
        {
            // A new set is made for each call. The filter below passes an orb only when
            // SimOrbMultiSet.Contains matches none already passed in this sort.
            var multiSet = new SimOrbMultiSet();

            // dontMove selects SortNoneMove, which is used after a sale so the list keeps its
            // scroll position.
            if (dontMove) {
                view_.SortNoneMove(SimParamManager.jsonEquipDatas.orb, sortInfo_, true, orbData =>
                {
                    if (multiSet.Contains(orbData)) {
                        return false;
                    }

                    multiSet.Add(orbData);

                    return true;
                });
            }
            else {
                view_.Sort(SimParamManager.jsonEquipDatas.orb, sortInfo_, true, orbData =>
                {
                    if (multiSet.Contains(orbData)) {
                        return false;
                    }

                    multiSet.Add(orbData);

                    return true;
                });
            }
        }
    }
}
