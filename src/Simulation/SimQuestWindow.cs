/*
 * Drives the quest menu window as phase-numbered state machines: cmdCreate fetches the quest menu
 * over HTTP, stores it in SimParamManager.jsonQuestMenu and fills the view. cmdInput then polls
 * flags and inputResult_, which the button callbacks set, and cmdRegion runs as a parallel command
 * when the regional button is pressed. From the top screen, cmdInput can switch to the ruins list
 * or to the support item list and its detail panel, or end the window with a SimWindowInputResult.
 * Most callbacks only set fields; screen switches, animation waits and handler registration happen
 * inside the phase steps.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation {
    //==========================================================
    // ゲームメニュー1[クエスト]
    //==========================================================
    public class SimQuestWindow : SimWindowBase {

        /// <summary>
        /// Holds the base, ruins and support screens plus the item cells and detail panel. It is
        /// created in OnInitialize, and of the methods that use it, only Update and cmdShow check
        /// it for null.
        /// </summary>
        private SimQuestView view_;

        // 操作制御.
        private SimWindowInputResult inputResult_;
        /// <summary>
        /// Set only by OnPressLocal to the parallel cmdRegion request. A non-null value wins over
        /// every other flag in input phase 1, and its result becomes this window's result in phase
        /// 101.
        /// </summary>
        private SysCommandRequest cmdRequest_;
        /// <summary>
        /// Set by both OnPressClose and OnPressLocal. Together with the regional request, it makes
        /// phase 100 play the closing animation; without one, phase 1 jumps straight to the end
        /// step.
        /// </summary>
        private bool closeWindow_;

        // HTTPリクエスト.
        private SimSeqHttpRequestQuestMenu requestQuestMenu_;
        private SimSeqHttpRequestQuestList requestQuestList_;
        private SimSeqHttpRequestEventQuestList requestEventQuestList_;

        // E017対応
        // 冒険クエスト封印
        private bool adventQuestSealed_;
        /// <summary>
        /// Number shown on the lock overlay; if several entries match, the last one's value is
        /// kept.
        /// </summary>
        private int releaseMissionNo_;
        //<-- E017対応
        // 共通アイコン.
        private SimUICommonIcon commonIcon_;

        // 冒険クエスト遺跡選択を開く.
        private bool isAdvent_;

        // 地方クエスト.
        private SimLocationResult location_;
        /// <summary>
        /// Kept across cmdRegion steps so the message and url steps can read the same response
        /// after the quest-data check.
        /// </summary>
        private SimJsonRegionQuestList regionList_;

        // 支援アイテムメニューを開く.
        private bool openSupport_;

        // 支援アイテム詳細を開く。
        private bool openDetail_;
        // 支援アイテム使用.
        private bool useItem_;
        /// <summary>
        /// Item chosen in the support list. Phase 402 uses it only when it is non-null and Use was
        /// pressed, and phases 500 and 501 read its id.
        /// </summary>
        private SimJsonItemData itemData_;
        private SimSeqHttpRequestItemUse requestItemUse_;

        //--------------------------------------------------------
        public SimQuestWindow() {
            adventQuestSealed_ = false;
            foreach (SimJsonMenuLimitData jsonMenu in SimParamManager.jsonHome.menuLimit) {
                if (jsonMenu.menuId == 14) {
                    adventQuestSealed_ = true;
                    releaseMissionNo_ = jsonMenu.releaseMissionNo;
                }
            }
        }

        //--------------------------------------------------------
        public override SimViewBase OnInitialize()  {
            // The request is created here and cmdCreate only polls it, replacing it with a new
            // instance on failure, so no separate start call appears.
            requestQuestMenu_ = new SimSeqHttpRequestQuestMenu();
            view_ = new SimQuestView();
            return view_;
        }

        //--------------------------------------------------------
        public override void cmdCreate() {
            switch (phase) {
            case 0 :
                // APIリクエスト.
                if (!requestQuestMenu_.request.isDone) {
                    break;
                }
				// A failed request is replaced and polled again on the next call, so a persistent
				// failure keeps the command in phase 0.
				if (requestQuestMenu_.isFail)
				{
					// 通信エラー：再通信.
					requestQuestMenu_ = new SimSeqHttpRequestQuestMenu();
					break;
				}
                // Stored globally because Update, cmdCreate and the advent banner callback all
                // read the menu through SimParamManager rather than a field.
                SimParamManager.jsonQuestMenu = requestQuestMenu_.jsonResult;
                requestQuestMenu_ = null;

                // Phases 1 and 2 are not used by this command; execution continues at 3.
                phase = 3;
              break;
            case 3 :
                // Raised here and lowered in cmdRelease, so each created window must keep the push
                // and pop paired.
                SysUIPanelManager.PushRaycastPriority(SysUILayerId.Dialog);
                WaitCommand(view_, view_.cmdCreate);
                phase ++;
              break;
            case 4 :
                // Banners, badges, the ruins list and the support items all come from the stored
                // menu response; the adventure and regional badges are always turned off.
                view_.Base.scrollBanner.Setup(SimParamManager.jsonQuestMenu.banners, 4);
                view_.Base.buttonClose.buttonNo = 0;
                view_.Base.badgeEvent.Setup(SimParamManager.jsonQuestMenu.isBadge, SimParamManager.jsonQuestMenu.isFrog);
                view_.Base.badgeAdvent.Setup(false, false);
                view_.Base.badgeLocal.Setup(false, false);
                view_.Ruins.Setup(SimParamManager.jsonQuestMenu);
                view_.SetupItem(SimParamManager.jsonQuestMenu);
                // Called once here so the support panel is correct before the first Update
                // refresh.
                supportItemDisp();
                phase ++;
              break;
            case 5 :
                Done();
              break;
            }
        }

        //--------------------------------------------------------
        public override void cmdInput() {
            switch (phase) {
            case 0 :
                // 入力初期化.
                phase = 0;
                // Phase 0 is also re-entered from phases 101 and 203, so the navigation flags are
                // cleared and the top-screen handlers are attached again on every entry.
                closeWindow_ = false;
                isAdvent_ = false;
                inputResult_ = null;
                cmdRequest_ = null;
                openSupport_ = false;

                addCallback_();
                SimUIManager.BeginAcceptButtonPress();
                phase ++;
              break;
            case 1 :
                // 入力待ち開始.
                if (cmdRequest_ != null) {
                    goto case 100;
                }
                if (isAdvent_) {
                    goto case 200;
                }
                if (closeWindow_) {
                    // 終了.
                    goto case 1000;
                }
                // A scroll banner result is copied into inputResult_ before the support check and
                // before the global fallback.
                if (view_.Base.scrollBanner.inputResult != null) {
                    inputResult_ = view_.Base.scrollBanner.inputResult;
                }
                if (openSupport_) {
                    goto case 300;
                }

                // 遷移先選択中.
                if (inputResult_ == null) {
                    // SimUIManager.inputResult is read only when no callback or banner has
                    // produced a result; null means keep waiting in phase 1.
                    inputResult_ = SimUIManager.inputResult;
                    if (inputResult_ == null) {
                        // 情報なし、待ち要求を継続.
                        break;
                    }
                }
                // 終了.
                goto case 1000;
            case 100 :
                // 入力待ち.→破棄
                phase = 100;
                if (closeWindow_) {
                    view_.Base.animeOpen.PlayReverse("common_window_01");
                }

                removeCallback_();
                SimUIManager.EndAcceptButtonPress();
                // Waits until the parallel cmdRegion command finishes. The top-screen handlers are
                // removed first, so presses during the lookup are not acted on.
                WaitRequest(cmdRequest_);
                phase ++;
              break;
            case 101 :
                // 入力待ち破棄.
                view_.Base.gameObject.SetActive(false);
                // If the request result is not a SimWindowInputResult, the as cast yields null,
                // and control returns to phase 0 to accept input again.
                inputResult_ = cmdRequest_.result as SimWindowInputResult;
                if (inputResult_ != null) {
                    Done(inputResult_);
                    break;
                }
                // 同一画面に戻る.
                goto case 0;
            case 200 :
                // 遺跡画面へ切り替え.
                phase = 200;
                // The top-screen handlers are removed while the ruins list is up. Phase 203
                // restores them by re-entering phase 0.
                removeCallback_();
                view_.Base.gameObject.SetActive(false);
                view_.Ruins.gameObject.SetActive(true);
                view_.Ruins.animeOpen.PlayForward("common_window_01");
                phase ++;
              break;
            case 201 :
                // 遺跡画面入力開始.
                if (view_.Ruins.animeOpen.IsAnimating("common_window_01")) {
                    break;
                }
                view_.Ruins.scrollView.gameObject.SetActive(true);
                view_.Ruins.scrollView.ResetPosition(true);
                view_.Ruins.buttonClose.onPressOn += OnPressCloseAdvent;
                view_.Ruins.buttonOpenWebView.onPressOn += OnPressOpenCaptureWeb;
                for (int i = 0; i < view_.Ruins.cells.Length; ++i) {
                    // buttonNo is the index into jsonQuestMenu.advent that OnPressAdventBanner
                    // reads. It matches the numbering that SimUIQuestRuinsSelect.Setup assigns.
                    view_.Ruins.cells[i].button.buttonNo = i;
                    view_.Ruins.cells[i].button.onPressOn += OnPressAdventBanner;
                }
                phase ++;
              break;
            case 202 :
                // 遺跡画面入力.
                if (inputResult_ != null) {
                    goto case 1000;
                }
                if (isAdvent_) {
                    break;
                }
                // 戻り先は[クエストTOP]のみ.
                view_.Ruins.animeOpen.PlayReverse("common_window_01");
                view_.Ruins.scrollView.gameObject.SetActive(false);
                view_.Ruins.buttonClose.onPressOn -= OnPressCloseAdvent;
                view_.Ruins.buttonOpenWebView.onPressOn -= OnPressOpenCaptureWeb;
                for (int i = 0; i < view_.Ruins.cells.Length; ++i) {
                    view_.Ruins.cells[i].button.onPressOn -= OnPressAdventBanner;
                }
                phase ++;
              break;
            case 203 :
                // 遺跡画面、戻り操作完了待ち.
                if (view_.Ruins.animeOpen.IsPlaying("common_window_01")) {
                    break;
                }
                // Swaps back to the base screen and re-enters phase 0 in the same call, which
                // clears the flags and re-attaches the top-screen handlers.
                view_.Ruins.gameObject.SetActive(false);
                view_.Base.gameObject.SetActive(true);
                goto case 0;
            case 300 :
                // 支援アイテムメニューへ切り替え.
                phase = 300;
                // Unlike the ruins switch, the top-screen handlers stay attached here; only the
                // base screen is hidden.
                view_.Base.gameObject.SetActive(false);
                view_.Support.gameObject.SetActive(true);
                view_.Support.animeOpen.PlayForward("common_window_01");
                phase ++;
                break;
            case 301 :
                // 支援アイテムメニュー入力開始.
                if (view_.Support.animeOpen.IsAnimating("common_window_01")) {
                    break;
                }
                view_.Support.scrollView.gameObject.SetActive(true);
                view_.Support.scrollView.ResetPosition(true);
                view_.Support.buttonClose.onPressOn += OnPressCloseSupport;
                for (int i = 0; i < view_.cellItem.Count; i++) {
                    // buttonNo is the cell position. OnPressSupportItem maps it through the cell's
                    // listIndex into view_.itemList, so cell order need not match list order.
                    view_.cellItem[i].button.buttonNo = i;
                    view_.cellItem[i].button.onClick += OnPressSupportItem;
                }
                phase ++;
              break;
            case 302 :
                // 支援アイテムメニュー入力.
                if (openDetail_ == true) {
                    view_.itemDetail.gameObject.SetActive(true);
                    view_.itemDetail.animOpen.PlayForward(string.Empty);
                    view_.Support.gameObject.SetActive(false);
                    goto case 400;
                }
                // openSupport_ stays true until OnPressCloseSupport clears it, or until phase 502
                // clears it after an item is used.
                if (openSupport_ == true) {
                    break;
                }
                // 戻り先は[クエストTOP]のみ.
                view_.Support.animeOpen.PlayReverse("common_window_01");
                view_.Support.scrollView.gameObject.SetActive(false);
                view_.Support.buttonClose.onPressOn -= OnPressCloseSupport;
                for (int i = 0; i < view_.cellItem.Count; i++) {
                    view_.cellItem[i].button.onClick -= OnPressSupportItem;
                }
                phase ++;
              break;
            case 303 :
                // 支援アイテムメニュー、戻り操作完了待ち.
                if (view_.Support.animeOpen.IsAnimating("common_window_01")) {
                    break;
                }
                view_.Support.gameObject.SetActive(false);
            	// Leaving the support list ends the whole window with a Close result instead of
            	// re-entering phase 0.
            	inputResult_ = new SimWindowInputResult();
                inputResult_.changeType = SimWindowChangeType.Close;        // Isolを終了させるために「終了」を要求する
                goto case 1000;
            case 400:
                // 支援アイテム詳細入力開始.
                phase = 400;
                // Use and Cancel are attached only once the detail's open animation has stopped.
                if (view_.itemDetail.animOpen.IsAnimating()) {
                    break;
                }
                view_.itemDetail.buttonUse.onClick += OnClickUse;
                view_.itemDetail.buttonCancel.onClick += OnClickCancel;
                phase ++;
                break;
            case 401:
                // 支援アイテム詳細入力.
                if (openDetail_ == false) {
                    view_.itemDetail.buttonUse.onClick -= OnClickUse;
                    view_.itemDetail.buttonCancel.onClick -= OnClickCancel;
                    view_.itemDetail.animOpen.PlayReverse(string.Empty);
                    phase ++;
                }
                break;
            case 402:
                // 支援アイテム詳細戻り操作完了待ち.
                if (view_.itemDetail.animOpen.IsAnimating()) {
                    break;
                }
                // Use with an item already active (non-zero itemId) asks about replacing it in
                // phase 600, and use with none active goes straight to the request. Cancel, or a
                // null item, returns to the still-attached list in phase 302.
                if (useItem_ && itemData_ != null) {
                    if (SimParamManager.jsonHome.userParam.activeSupportItem.itemId != 0) {
                        goto case 600;
                    }
                    goto case 500;
                }
                view_.Support.gameObject.SetActive(true);
                phase = 302;
                break;
            case 500:
                // アイテム使用リクエスト送信.
                phase = 500;
                // The request is built from the chosen item's id, and phase 501 polls it.
                requestItemUse_ = new SimSeqHttpRequestItemUse();
                requestItemUse_.itemId = itemData_.id;
                phase ++;
                break;
            case 501:
                // アイテム使用リクエスト返信待ち.
                if (requestItemUse_.request.isDone == false) {
                    break;
                }
                // On failure the request is rebuilt with the same id and polling resumes, with no
                // retry limit.
                if (requestItemUse_.isFail == true) {
                    requestItemUse_ = new SimSeqHttpRequestItemUse();
                    requestItemUse_.itemId = itemData_.id;
                    break;
                }
                // The item's base data supplies the name inserted into the used-item text.
                SimJsonItemBaseData jsonData = SimBaseDataUtil.GetBaseData(itemData_);
                WaitSequence(SimSeqMessageDialog.CreateConfirm(DRAROTEC.SysTextData.GetText("support_item_used", new object[] { jsonData.name }), SysUIPanelId.Dialog));
                phase ++;
                break;
            case 502:
                //アイテム使用完了ダイアログ待ち
                
                //アイテム消費の反映
                WaitSequence(new SimSeqUpdateHome(0, true));
                openSupport_ = false;
                phase = 302;
                break;
            case 600:
                // 使用中のアイテムを交換しますか.
                phase = 600;
                WaitSequence(SimSeqMessageDialog.CreateYesNo(DRAROTEC.SysTextData.GetText("support_item_overwrite", new object[] { }), SysUIPanelId.Dialog));
                phase ++;
                break;
            case 601:
                // Yes/No返信待ち.
                if ((SimSeqMessageDialog.Result) lastRequest.result == SimSeqMessageDialog.Result.No) {
                    goto case 500;
                }
                view_.Support.gameObject.SetActive(true);
                phase = 302;
                break;
            case 1000 :
                // 終了.
                phase = 1000;
                // Phases 1, 202 and 303 finish through here, so the top-screen handlers are
                // detached before inputResult_ is handed to Done.
                removeCallback_();
                Done(inputResult_);
              break;
            }
        }

        //--------------------------------------------------------
        public override void cmdShow() {
            // The seal state is applied each time the window is shown. The mission label is
            // written only when sealed, while the overlay and the advent button always follow the
            // flag.
            if (view_ != null) {
                if (adventQuestSealed_) {
                    view_.Base.openMissionNum = releaseMissionNo_;
                }
                view_.Base.inactive.SetActive(adventQuestSealed_);
                view_.Base.buttonAdvent.isEnable = !adventQuestSealed_;
            }
            SelfCommand(base.cmdShow, args[0]);
            Done();
        }

        //--------------------------------------------------------
        public override void cmdRelease() {
            SysUIPanelManager.PopRaycastPriority(SysUILayerId.Dialog);
            Done();
        }

        //--------------------------------------------------------
        public override void Update() {
            if (view_ == null) {
                return;
            }
            if (view_.Base == null) {
                return;
            }
            // The info label follows the banner that the scroll banner currently selects;
            // selectCellNum indexes banners directly, so cell 2 shows banners[2].text. With no
            // banners the label is left as it is.
            if (SimParamManager.jsonQuestMenu.banners.Length != 0) {
                int cellIndex = view_.Base.scrollBanner.selectCellNum;
                view_.Base.labelInfo.text = SimParamManager.jsonQuestMenu.banners[cellIndex].text;
            }
            // Refreshed every frame so the remaining count or time of the active support item
            // stays current.
            supportItemDisp();
        }

        //--------------------------------------------------------
        // コールバック処理群.

        //........................................................
        private void addCallback_() {
            // Must stay in step with removeCallback_. Phase 0 calls this on every entry, so a
            // handler left out of the removal could end up attached twice.
            view_.Base.buttonEvent.onPressOn += OnPressEvent;
            view_.Base.buttonAdvent.onPressOn += OnPressAdvent;
            view_.Base.buttonNormal.onPressOn += OnPressNormal;
            view_.Base.buttonGear.onPressOn += OnPressGear;
            view_.Base.buttonSchedule.onPressOn += OnPressSchedule;
            view_.Base.buttonClose.onPressOn += OnPressClose;
            view_.Base.buttonHelp.onPressOn += OnPressHelp;
            view_.Base.buttonSupport.onPressOn += OnPressSupport;
            view_.Base.buttonMulti.onPressOn += OnPressMulti;
            view_.Base.buttonTower.onPressOn += OnPressTower;
            view_.Base.buttonLocal.onPressOn += OnPressLocal;
            view_.Base.scrollBanner.BeginAcceptButtonPress();
        }

        //........................................................
        private void removeCallback_() {
            view_.Base.buttonEvent.onPressOn -= OnPressEvent;
            view_.Base.buttonAdvent.onPressOn -= OnPressAdvent;
            view_.Base.buttonNormal.onPressOn -= OnPressNormal;
            view_.Base.buttonGear.onPressOn -= OnPressGear;
            view_.Base.buttonSchedule.onPressOn -= OnPressSchedule;
            view_.Base.buttonClose.onPressOn -= OnPressClose;
            view_.Base.buttonHelp.onPressOn -= OnPressHelp;
            view_.Base.buttonSupport.onPressOn -= OnPressSupport;
            view_.Base.buttonMulti.onPressOn -= OnPressMulti;
            view_.Base.buttonTower.onPressOn -= OnPressTower;
            view_.Base.buttonLocal.onPressOn -= OnPressLocal;

            view_.Base.scrollBanner.EndAcceptButtonPress();
        }

        //........................................................
        private void OnPressEvent(int buttonNo) {
            // Builds a result that replaces the top window with the event quest window. Phase 1
            // ends the window with it on its next pass; the tower, normal and gear handlers follow
            // the same pattern.
            inputResult_ = new SimWindowInputResult();
            inputResult_.changeType = SimWindowChangeType.Top;
            inputResult_.nextWindow = new SimEventQuestWindow(1);
            inputResult_.select = SimMenuButtonSelect.Home;
        }

        //........................................................
        private void OnPressAdvent(int buttonNo) {
            // Only raises the flag; phase 1 performs the switch so that animation and handler
            // changes happen inside the state machine.
            isAdvent_ = true;
        }

        //........................................................
        private void OnPressTower(int buttonNo) {
            inputResult_ = new SimWindowInputResult();
            inputResult_.changeType = SimWindowChangeType.Top;
            inputResult_.nextWindow = new SimTowerQuestWindow(false);
            inputResult_.select = SimMenuButtonSelect.Home;
        }

        //........................................................
        private void OnPressNormal(int buttonNo) {
            inputResult_ = new SimWindowInputResult();
            inputResult_.changeType = SimWindowChangeType.Top;
            inputResult_.nextWindow = new SimQuestMapWindow(SimQuestMapStartType.Normal, -1);
            inputResult_.select = SimMenuButtonSelect.Home;
        }

        //........................................................
        private void OnPressGear(int buttonNo) {
            inputResult_ = new SimWindowInputResult();
            inputResult_.changeType = SimWindowChangeType.Top;
            inputResult_.nextWindow = new SimGachaQuestTopWindow();
            inputResult_.select = SimMenuButtonSelect.Home;
        }
        private void OnPressLocal(int buttonNo) {
            // Starts cmdRegion as a parallel command and keeps its request for phase 1.
            // closeWindow_ makes phase 100 play the close animation before waiting on the lookup.
            cmdRequest_ = SelfCommandParallel(cmdRegion);
            closeWindow_ = true;
        }

        //........................................................
        private void OnPressSchedule(int buttonNo) {
            // The web view window's result becomes this window's result, so phase 1 ends the
            // window with it.
            inputResult_ = SimWebViewWindow.Create(11);
        }

        //........................................................
        private void OnPressClose(int buttonNo) {
            inputResult_ = new SimWindowInputResult();
            // Because closeWindow_ is also set, phase 1 ends through the close check rather than
            // the result check.
            inputResult_.changeType = SimWindowChangeType.Close;
            closeWindow_ = true;
        }

        //........................................................
        private void OnPressAdventBanner(int buttonNo) {
            // buttonNo must be a valid index into the menu's advent array, as assigned when the
            // ruins cells were numbered.
            int pageId = SimParamManager.jsonQuestMenu.advent[buttonNo].pageId;

            // 冒険トップへ.
            inputResult_ = new SimWindowInputResult();
            inputResult_.changeType = SimWindowChangeType.Top;
            inputResult_.nextWindow = new SimAdventTopWindow(pageId);
            inputResult_.select = SimMenuButtonSelect.Home;

            isAdvent_ = false;
        }
        private void OnPressOpenCaptureWeb(int buttonNo) {
            SimJsonWebBaseData jsonData = SimBaseDataUtil.GetWebBaseData(58); // "アトラクションキャプチャ".
            // guardTime is webviewWaitFrame divided by 60.0f; for example, 30 gives 0.5, and the
            // float division keeps the fraction.
            WaitSequence(new SimSeqWebViewDialog(DRAROTEC.SysTextData.GetText("common_capture"), jsonData.url, WebViewSize.Dialog, (SimDialogButtonInfo[]) null) { guardTime = SimParamManager.jsonHome.systemInfo.webviewWaitFrame / 60.0f });
        }
        private void OnPressCloseAdvent(int buttonNo) {
            isAdvent_ = false;
        }

        //........................................................
        private void OnPressHelp(int buttonNo) {
            inputResult_ = SimWebViewWindow.Create(40);         // "ゲームメニューのヘルプURL".
        }
        //........................................................
        private void OnPressSupport(int buttonNo) {
            openSupport_ = true;
        }
        //........................................................
        private void OnPressSupportItem(int cellNo) {
            // Only records the choice and fills the detail panel; phase 302 sees openDetail_ and
            // opens the panel.
            openDetail_ = true;
            int itemIndex = view_.cellItem[cellNo].listIndex;
            SimJsonItemData data = view_.itemList[itemIndex];
            itemData_ = data;
            view_.itemDetail.Setup(data);
        }
        //........................................................
        private void OnPressCloseSupport(int buttonNo) {
            openSupport_ = false;
        }
        //........................................................
        private void supportItemDisp() {
            // A non-zero active item id means a support item is in effect. The icon is created
            // once, reused on later calls and only set up again with the current id.
            if (SimParamManager.jsonHome.userParam.activeSupportItem.itemId != 0) {
                view_.Base.IsSupported = true;
                if (commonIcon_ == null) {
                    commonIcon_ = SimObjectPool.CreateCommonIcon(view_.Base.transItemIcon);
                    commonIcon_.depth = 20;
                }
                commonIcon_.Setup(SimParamManager.jsonHome.userParam.activeSupportItem.itemId, 1, false, -1, 0);
                // A positive use count takes precedence over time. Otherwise whole minutes are
                // shown from 60 seconds up (125 seconds shows 2) and seconds below that (45 shows
                // 45).
                if (SimUIManager.resources.supportNum > 0) {
                    view_.Base.labelItemTime.text = SysTextData.GetText("common_times", SimUIManager.resources.supportNum);
                } else {
                    int restSeconds = SimUIManager.resources.supportTime;
                    if (restSeconds >= 60) {
                        view_.Base.labelItemTime.text = DRAROTEC.SysTextData.GetText("common_minute", (restSeconds / 60));
                    } else {
                        view_.Base.labelItemTime.text = DRAROTEC.SysTextData.GetText("common_second", (restSeconds % 60));
                    }
                }
                view_.Base.labelItemEffect.text = SimParamManager.jsonHome.userParam.activeSupportItem.message;
            } else {
                view_.Base.IsSupported = false;
            }
        }
        // マルチクエストを開く.
        //........................................................
        private void OnPressMulti(int buttonNo) {
            inputResult_ = new SimWindowInputResult();
            inputResult_.changeType = SimWindowChangeType.Top;
            // Unlike the other quest buttons, select is not assigned here, so it keeps the value
            // that SimWindowInputResult starts with.
            inputResult_.nextWindow = new SimQuestRoomSearchWindow(false);
        }
        //........................................................
        private void OnClickCancel(int buttonNo) {
            // Both detail buttons clear openDetail_ so phase 401 closes the panel; useItem_ tells
            // phase 402 which button was pressed.
            openDetail_ = false;
            useItem_ = false;
        }
        //........................................................
        private void OnClickUse(int buttonNo) {
            openDetail_ = false;
            useItem_ = true;
        }

        //--------------------------------------------------------
        // 地方クエスト.

        //........................................................
        private void cmdRegion() {
            // Runs in parallel with cmdInput; the result passed to Done here is what cmdInput
            // reads in phase 101. Each goto target sets phase explicitly so the following
            // increment resumes at the right step.
            switch (phase) {
            case 0 :
                // 位置情報.
                phase = 0;
                WaitSequence(new SimSeqGetLocationAcceptUserDeny(false));
                phase ++;
                break;
            case 1 :
                location_ = (SimLocationResult) lastRequest.result;
                // A failed or denied location lookup ends with a Close result.
                if (location_.succeed == false) {
                    // 失敗.
                    Done(SimWindowInputResult.Close);
                    break;
                }
                goto case 100;
            case 100 :
                // 地方クエスト検索.
                phase = 100;
                SimSeqHttpRequestRegionQuestList seq = new SimSeqHttpRequestRegionQuestList();
                // Latitude is sent as pos_x and longitude as pos_y.
                seq.pos_x = location_.latitude;
                seq.pos_y = location_.longitude;
                WaitSequence(seq);
                phase ++;
                break;
            case 101 :
                if (lastRequest.isError) {
                    Done(SimWindowInputResult.Close);
                    break;
                }
                regionList_ = (SimJsonRegionQuestList) lastRequest.result;
                // Any quest data opens the regional quest window with the whole list. An empty
                // list falls through to the message step, then the url step, then a plain Close,
                // and each step is skipped when its field is empty.
                if (regionList_.questData.Length > 0) {
                    SimWindowInputResult regionResult = new SimWindowInputResult();
                    regionResult.changeType = SimWindowChangeType.Top;
                    regionResult.nextWindow = new SimRegionQuestWindow(regionList_);
                    Done(regionResult);
                    break;
                }
                goto case 200;
            case 200 :
                // メッセージダイアログ.
                phase = 200;
                if (regionList_.message.IsNullOrEmpty()) {
                    goto case 201;
                }
                WaitSequence(SimSeqMessageDialog.CreateConfirm(regionList_.message, SysUIPanelId.Dialog));
                phase ++;
                break;
            case 201 :
                // URL画面遷移.
                phase = 201;
                if (regionList_.url.IsNullOrEmpty()) {
                    goto case 202;
                }
                SimWindowInputResult webResult = new SimWindowInputResult();
                webResult.changeType = SimWindowChangeType.Top;
                // When a url is present the window ends by opening it, so phase 202 is reached
                // only when there are no quests and no url.
                webResult.nextWindow = new SimWebViewWindow(DRAROTEC.SysTextData.GetText("title_region_quest"), regionList_.url, WebViewSize.Window);
                Done(webResult);
                break;
            case 202 :
                // WiFi切断処理.
                phase = 202;
                Done(SimWindowInputResult.Close);
                break;
            }
        }
    }
}
