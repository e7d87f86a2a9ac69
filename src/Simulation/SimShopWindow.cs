/*
 * Runs the shop screen as two polled phase machines. cmdCreate loads the shop list, waits up to
 * five seconds for store product data and builds the tabs. cmdInput then waits for taps in phase 1
 * and routes each one into a dialog, HTTP purchase, store purchase or list-reload flow, returning
 * to phase 0 afterwards. The tap handlers do no work themselves: they only set fields such as
 * cmdDialogRequest_, isBuy, buyPremiumNo_ or requestPremiumDetail_, which phase 1 reads on its
 * next call. Rainbow-gear balances, shop lists and purchase flags live in SimParamManager and are
 * shared with the rest of the game.
 */
namespace Simulation
{
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    //======================================================================
    //	SimShopWindow
    //======================================================================
    public class SimShopWindow : SimWindowBase
    {
        // ------------- 定数定義:ここから -------------

        /// <summary>ダイアログタイプ:スタミナ回復</summary>
        const int DIALOG_SUTAMINA = 1;

        /// <summary>ダイアログタイプ:ライセンス発行</summary>
        const int DIALOG_LICENSE = 2;

        /// <summary>ダイアログタイプ:おたからBOX拡張</summary>
        const int DIALOG_BOX = 3;

        /// <summary>ダイアログタイプ:イベントアイテム購入</summary>
        const int DIALOG_EVENT = 4;

        /// <summary>ダイアログタイプ:取り寄せオーブ購入</summary>
        const int DIALOG_ORB_REMOVE = 5;

        /// <summary>商品情報取得を待つ時間</summary>
        const float WAIT_PRODUCT_LIST_TIME = 5.0f;

        /// <summary>プレミアム商品未選択時の番号</summary>
        const int SHOP_ERROR_NO = 99;

        // ------------- 定数定義:ここまで -------------

        public SimShopWindow(bool isShopItem = false, bool isPremium = false)
        {
            // These flags are used only once, in cmdCreate phase 102, where InitTabItem or
            // InitTabPremium reads them to choose which tab opens first.
            this.isShopItem_ = isShopItem;
            // The premium flag takes precedence: when both flags are passed, isShopItem_ is
            // cleared so only the premium tab is opened.
            if (isPremium)
            {
                this.isShopItem_ = false;
                this.isShopPremium_ = true;
            }
        }

        /// <summary>初期化</summary>
        public override SimViewBase OnInitialize()
        {
            // サウンド
            this.SetBGM("bgm_sim_common");

            // 背景
			this.bgType = SimBGType.BgShop;

            // タイトル
            this.menuTitle = DRAROTEC.SysTextData.GetText("title_shop_top");

            // ビュー生成
            this.view_ = new SimShopView();

            // 商品情報リスト取得(Android)
            SysSingletonBase<DRAROTEC.InAppPurchaseControl>.instance.GetProductInfo(ref m_productInfo);

            // 処理開始
            this.requestShopList_ = new SimSeqHttpRequestShopList();

            // Both request fields start empty because cmdInput phase 1 treats a non-null
            // requestPremiumDetail_ as a pending detail tap and a non-null requestView_ as a
            // pending badge-clear request.
            this.requestView_ = null;
            this.requestPremiumDetail_ = null;
            // premiumDetailText is filled only just before a premium product is selected for
            // purchase, and is emptied again when that purchase finishes in phase 602.
            SimParamManager.premiumDetailText = string.Empty;
            return this.view_;
        }

        /// <summary>生成</summary>
        public override void cmdCreate()
        {
            // Each call advances at most one step. Phase 0 waits for the shop list, 100 and 101
            // wait for store product data, 102 sets up the tabs and finishes, and 200 handles the
            // no-products dialog.
            switch (this.phase)
            {
                case 0:
                    if (this.requestShopList_ != null)
                    {
                        // Breaking without changing the phase makes the next call poll the same
                        // HTTP request again.
                        if (this.requestShopList_.request.isDone == false)
                        {
                            break;
                        }
                        // The shop list must be stored before the view is built, because phase 102
                        // and the tab handlers read SimParamManager.jsonShopList.
                        SimParamManager.jsonShopList = this.requestShopList_.jsonResult;
                        this.requestShopList_ = null;
                    }
                    {
                        // バッジ情報を取得する
                        this.WaitSequence(new SimSeqUpdateBadgeData());
                    }
                    // The badge update sequence is handed to WaitSequence before the product-data
                    // check in phase 100 runs.
                    this.phase = 100;
                    break;

                case 100:
                    // プロダクト情報が取得できていなかったらリトライ
                    if (SysSingletonBase<DRAROTEC.InAppPurchaseControl>.instance.IsPrepared() == false)
                    {
                        // The timer restarts at zero, so phase 101 measures only the time spent
                        // after this retry request.
                        this.waitTimer_ = 0f;
                        SysSingletonBase<DRAROTEC.InAppPurchaseControl>.instance.RequestProductsDataExternal();
                        // Phase 101 then polls IsPrepared on each call until it succeeds or the
                        // timeout is reached.
                        this.phase += 1;
                        break;
                    }
                    else
                    {
                        // 購入ボタンの表示切替様のデータをセットする
                        SimParamManager.jsonProductList = this.m_productInfo;
                        // The list that GetProductInfo filled in OnInitialize now lives in
                        // SimParamManager.jsonProductList, which the purchase buttons read by
                        // index.
                        this.m_productInfo = null;
                    }

                    // ここに来たらプロダクト情報は取得できているので、レイアウトを組み立てる
                    this.WaitCommand(this.view_, this.view_.cmdCreate);
                    // Going straight to 102 skips the retry phase when product data was already
                    // ready on the first check.
                    this.phase = 102;
                    break;

                case 101:
                    // Once the store reports ready, the same product list is published and layout
                    // continues. Until then, the else branch counts elapsed time.
                    if (SysSingletonBase<DRAROTEC.InAppPurchaseControl>.instance.IsPrepared())
                    {
                        // 購入ボタンの表示切替様のデータをセットする
                        SimParamManager.jsonProductList = this.m_productInfo;
                        this.m_productInfo = null;
                    }
                    else
                    {
                        // Time.deltaTime adds real frame time. With WAIT_PRODUCT_LIST_TIME at 5
                        // seconds and 60 frames per second, about 300 calls pass before the shop
                        // gives up.
                        this.waitTimer_ += Time.deltaTime;
                        if (this.waitTimer_ >= WAIT_PRODUCT_LIST_TIME)
                        {
                            // Without product data the shop cannot show prices, so a confirm
                            // dialog is shown and phase 200 waits for its answer.
                            this.WaitSequence(SimSeqMessageDialog.CreateConfirm(DRAROTEC.SysTextData.GetText("shop_none_list_text"), DRAROTEC.SysUIPanelId.Dialog));
                            this.phase = 200;
                        }
                        break;
                    }

                    this.WaitCommand(this.view_, this.view_.cmdCreate);
                    // The increment takes 101 to 102, the same layout step that the direct path
                    // reaches.
                    this.phase += 1;
                    break;

                case 102:
                    // The free button is displayed only when the offer flag is set at creation
                    // time.
                    this.view_.freeButon.isDisplay = NoahUnity.Noah.Instance.GetOfferFlag();

                    // Both secondary scroll views start hidden. InitTabItem or InitTabPremium may
                    // show one of them again depending on the constructor flags; otherwise the
                    // main scroll view is left as the view created it.
                    this.view_.itemScrollView.gameObject.SetActive(false);
                    this.view_.premiumScrollView.gameObject.SetActive(false);
                    // The item tab badge mirrors the flag from the freshly loaded shop list.
                    // OnPressTab and InitTabItem clear both copies together.
                    this.view_.shopTab.isGoBadge = SimParamManager.jsonShopList.isItemBadge;
                    this.InitTabItem();
                    this.InitTabPremium();

                    // Done(null) ends creation without changing windows; input handling starts in
                    // cmdInput.
                    this.Done(null);
                    break;

                case 200:
                    // Only OK1 leaves for the home quest window. Any other value keeps phase 200,
                    // and the check runs again on the next call.
                    int dialogButton = (int)this.lastRequest.result;
                    if (dialogButton == (int)SimDialogButtonType.OK1)
                    {
                        this.inputResult_ = new SimWindowInputResult()
                        {
                            changeType = SimWindowChangeType.Top,
                            nextWindow = new SimHomeQuestWindow(),
                            select = SimMenuButtonSelect.Home,
                        };
                        this.Done(this.inputResult_);
                    }
                    break;
            }
        }

        /// <summary>入力</summary>
        public override void cmdInput()
        {
            // This check runs before the phase switch on every call. When the flag is set it is
            // cleared and the window is finished toward the home quest top screen, but the switch
            // below still runs once for the current phase.
            if (this.isInitEnd_)
            {
                this.isInitEnd_ = false;
                this.inputResult_ = new SimWindowInputResult()
                {
                    changeType = SimWindowChangeType.Top,
                    nextWindow = new SimHomeQuestWindow(),
                    select = SimMenuButtonSelect.Home,
                };
                this.Done(this.inputResult_);
            }
            // Phase numbers group the flows: 0–1 idle, 100s dialog answers, 200/300 HTTP purchase,
            // 400s full reload, 500s rainbow gear store purchase, 600s premium purchase, 700s
            // premium detail, 800 expired premium. A goto case runs the target phase within the
            // same call.
            switch (this.phase)
            {
                case 0:
                    // 初期化パート
                    this.phase = 0;

                    // Any half-built purchase is discarded here: the dialog, goods type, bulk
                    // count, purchase flags and chosen premium index all start fresh whenever a
                    // flow returns to case 0.
                    this.inputResult_ = null;
                    this.cmdDialogRequest_ = null;
                    this.dialogType_ = 0;
                    this.isEventEnd_ = false;
                    this.isBulkBuying_ = false;
                    this.bulkBuyCount_ = 1;
                    SimParamManager.isShopFail = false;
                    SimParamManager.isBuy = false;
                    // SHOP_ERROR_NO means no premium cell is chosen. OnPressPremiumPrice and
                    // OnPressPremiumDetail overwrite it, and phase 1 and 402 branch on it.
                    this.buyPremiumNo_ = SHOP_ERROR_NO;
                    // Handlers are registered only here and are removed before every non-idle
                    // flow, so taps are accepted only while phase 1 is waiting.
                    this.addCallback_();
                    SimUIManager.BeginAcceptButtonPress();

                    this.phase += 1;
                    break;

                // The checks run in a fixed order, and only the first one that applies acts: badge
                // request, pending premium detail, reload request, tap-created dialog, expired
                // offer, store purchase, and finally UI input.
                case 1:
                    if (this.requestView_ != null)
                    {
                        // Only a successful view request clears the shop badge. A pending or
                        // failed request stays in requestView_ and is checked again on the next
                        // call.
                        if (this.requestView_.isSuccess)
                        {
                            this.requestView_ = null;
                            SimParamManager.jsonBadgeData.shop = false;
                            SimParamManager.OnBadgeData();
                        }
                    }
                    // A detail request created by OnPressPremiumDetail takes priority over all
                    // other pending work.
                    if (this.requestPremiumDetail_ != null) { goto case 700; }
                    // isShopReload is a shared SimParamManager flag; whenever it is set, the whole
                    // shop list is fetched again.
                    if (SimParamManager.isShopReload)
                    {
                        goto case 400;
                    }
                    if (this.cmdDialogRequest_ == null)
                    {
                        // 期間外のイベントアイテム購入
                        if (this.isEventEnd_)
                        {
                            this.isEventEnd_ = false;
                            // A stored premium index means the expired item was a premium pack
                            // from OnPressPremiumPrice, so case 800 shows the premium message.
                            // Otherwise the rainbow gear message is shown and the shop reloads.
                            if (this.buyPremiumNo_ != SHOP_ERROR_NO)
                            {
                                goto case 800;
                            }
                            SimSeqMessageDialog.CreateConfirm(DRAROTEC.SysTextData.GetText("shop_limit_end_text"), DRAROTEC.SysUIPanelId.System);
                            goto case 400;
                        }

                        // isBuy set by a tap selects the store flow: a premium index goes to 600,
                        // while SHOP_ERROR_NO (rainbow gear) goes to 500.
                        if (SimParamManager.isBuy)
                        {
                            if (this.buyPremiumNo_ != SHOP_ERROR_NO)
                            {
                                goto case 600;
                            }
                            goto case 500;
                        }

                        // Input already set by a handler, such as the law or web buttons, is kept.
                        // Otherwise the UI manager's input is used, and if there is none the call
                        // ends so phase 1 polls again.
                        if (this.inputResult_ == null)
                        {
                            this.inputResult_ = SimUIManager.inputResult;
                            if (this.inputResult_ == null)
                            {
                                break;
                            }
                        }
                        // A buy request that is still running takes priority over leaving the
                        // window.
                        if (this.requestShopBuy_ != null)
                        {
                            goto case 200;
                        }

                        // Leaving the window: handlers are detached and button acceptance ends
                        // before Done hands over the input result.
                        this.removeCallback_();
                        SimUIManager.EndAcceptButtonPress();
                        this.Done(this.inputResult_);
                        break;
                    }
                    else
                    {
                        // ダイアログ処理に切り替え
                        this.phase = 100;
                        this.removeCallback_();
                        SimUIManager.EndAcceptButtonPress();
                        this.WaitRequest(this.cmdDialogRequest_);
                    }
                    // The phase was set to 100 just above, so this increment lands on 101, and the
                    // next call reads the dialog's answer.
                    this.phase += 1;
                    break;

                // Phase 100 is entered directly after OnBoxExpansion replaces cmdDialogRequest_
                // with a second dialog; it repeats the same hand-off to 101.
                case 100:
                    // ダイアログ処理に切り替え
                    this.phase = 100;
                    this.removeCallback_();
                    SimUIManager.EndAcceptButtonPress();
                    this.WaitRequest(this.cmdDialogRequest_);
                    this.phase += 1;
                    break;

                case 101:
                    // ダイアログ：問い合わせ
                    this.inputResult_ = this.cmdDialogRequest_.result as SimWindowInputResult;
                    int dialogButton = (int)this.cmdDialogRequest_.result;
                    // YES buys goodsId_, NO returns to idle, and YES1 from the box expansion
                    // dialog opens the follow-up dialog. The type check compares the full type
                    // name of the dialog target.
                    if (dialogButton == (int)SimDialogButtonType.YES)
                    {
                        // Only the box expansion path sets isBulkBuying_. Every other purchase
                        // sends count 1, even if bulkBuyCount_ still holds an earlier value.
                        if (isBulkBuying_ == false)
                        {
                            bulkBuyCount_ = 1;
                        }
                        // 商品を購入
                        this.requestShopBuy_ = new SimSeqHttpRequestShopBuy()
                        {
                            id = goodsId_,
                            count = bulkBuyCount_,
                        };
                        // The new buy request is polled immediately by case 200 within this same
                        // call.
                        goto case 200;
                    }
                    else
                    if (dialogButton == (int)SimDialogButtonType.NO)
                    {
                        // ショップに戻る
                        goto case 0;
                    }
                    else
                    if (dialogButton == (int)SimDialogButtonType.YES1 &&
                        this.cmdDialogRequest_.target.GetType().ToString() == "Simulation.SimSeqBoxExpansionDialog") // おたからBOX拡張の場合
                    {
                        // おたからBOX拡張拡張
                        var target = this.cmdDialogRequest_.target as SimSeqBoxExpansionDialog;
                        // OnBoxExpansion stores its own yes/no or confirm dialog in
                        // cmdDialogRequest_. Phase 100 makes the next call wait on that dialog.
                        this.OnBoxExpansion(target);
                        this.phase = 100;
                    }

                    // 次の画面へ
                    if (this.inputResult_ != null)
                    {
                        this.Done(this.inputResult_);
                    }
                    break;

                // The phase is set here because this case is often reached by goto case, and later
                // calls must come back to this poll.
                case 200:
                    this.phase = 200;
                    if (this.requestShopBuy_ != null)
                    {
                        if (this.requestShopBuy_.request.isDone == false)
                        {
                            break;
                        }
                        if (this.requestShopBuy_.isSuccess == true)
                        {
                            // Local balances and counts change only on success; a failed purchase
                            // just drops the request and returns to idle.
                            this.DialogAnswerYes(this.dialogType_);
                        }
                        this.requestShopBuy_ = null;

                        // isResetList_ was set by OnPressEventItem when this purchase reaches the
                        // item's limit, so the list is fetched again to show the new limit state.
                        if (this.isResetList_)
                        {
                            // 購入数と制限数が同じならリストを更新する
                            this.isResetList_ = false;
                            this.requestShopList_ = new SimSeqHttpRequestShopList();
                            goto case 300;
                        }
                    }

                    // Reached when no buy request is pending or after a purchase without a list
                    // reset; the next call re-registers handlers in case 0.
                    this.phase = 0;
                    break;

                // This refreshes only the item scroll view, unlike phase 401, which rebuilds all
                // three views.
                case 300:
                    this.phase = 300;
                    if (this.requestShopList_ != null)
                    {
                        if (this.requestShopList_.request.isDone == false)
                        {
                            break;
                        }
                        // The old list is replaced before the rebuild, because cmdItemScrollView
                        // reads SimParamManager.jsonShopList.
                        SimParamManager.jsonShopList = null;
                        SimParamManager.jsonShopList = this.requestShopList_.jsonResult;
                        this.requestShopList_ = null;
                        this.view_.cmdItemScrollView();
                    }
                    this.phase = 0;
                    break;

                // A full reload is reached from phase 1 via the reload flag or an expired offer,
                // from 602 after a premium purchase, and from 800.
                case 400:
                    // ショップ再生成
                    this.phase = 400;
                    // isShopReload is cleared first so that phase 1 does not jump straight back
                    // here after the reload finishes.
                    SimParamManager.isShopReload = false;
                    this.requestShopList_ = new SimSeqHttpRequestShopList();
                    // Handlers are detached before the view rebuilds its cells. Case 0 attaches
                    // them again to whatever cells the view holds at that point.
                    this.removeCallback_();
                    SimUIManager.EndAcceptButtonPress();
                    this.phase += 1;
                    break;

                case 401:
                    // ショップ一覧を取得しなおしてスクロールビューを再構築
                    if (this.requestShopList_ != null)
                    {
                        if (this.requestShopList_.request.isDone == false)
                        {
                            break;
                        }
                        SimParamManager.jsonShopList = null;
                        SimParamManager.jsonShopList = this.requestShopList_.jsonResult;
                        this.requestShopList_ = null;
                        // All three scroll views are rebuilt from the new list, and the item and
                        // premium views are hidden again afterwards.
                        this.view_.cmdScrollView();
                        this.view_.cmdItemScrollView();
                        this.view_.itemScrollView.gameObject.SetActive(false);
                        this.view_.cmdPremiumScrollView();
                        this.view_.premiumScrollView.gameObject.SetActive(false);
                    }
                    this.phase += 1;
                    break;

                case 402:
                    // プレミアム購入後はプレミアムタブを表示
                    if (this.buyPremiumNo_ != SHOP_ERROR_NO)
                    {
                        this.view_.premiumScrollView.gameObject.SetActive(true);
                    }
                    this.phase = 0;
                    break;

                // The store purchase was already started by OnPressRainbowGear; this step only
                // detaches input while it runs.
                case 500:
                    // 通常購入
                    this.phase = 500;
                    this.removeCallback_();
                    SimUIManager.EndAcceptButtonPress();
                    this.phase += 1;
                    break;

                case 501:
                    // 購入処理の終了待ち
                    if (SimParamManager.isBuy == false)
                    {
                        this.phase = 0;
                    }
                    break;

                // Reached from phase 1 after OnPressPremiumPrice; the pack's details are fetched
                // before the store purchase is started.
                case 600:
                    // プレミアム購入
                    this.phase = 600;
                    this.removeCallback_();
                    SimUIManager.EndAcceptButtonPress();
                    // The request is sent with service 0, unlike the detail-button path, which may
                    // set bit 0x01.
                    this.GetPremiumDetailRequest(this.view_.premiumCell[this.buyPremiumNo_].packInfo.id, 0);
                    this.WaitRequest(this.requestPremiumDetail_.request);
                    this.phase += 1;
                    break;

                case 601:
                    // プレミアム商品詳細情報の取得待ち
                    if (this.requestPremiumDetail_.request.isDone == false)
                    {
                        break;
                    }
                    // A request that has neither succeeded nor failed keeps this phase waiting.
                    if (this.requestPremiumDetail_.isSuccess)
                    {
                        // The completion text is stored in SimParamManager before SelectProduct
                        // starts the store purchase for this cell's product.
                        SimParamManager.premiumDetailText = this.SetupBuyComplete(this.requestPremiumDetail_.jsonResult, this.view_.premiumCell[this.buyPremiumNo_].packInfo);
                        SysSingletonBase<DRAROTEC.InAppPurchaseControl>.instance.SelectProduct(this.view_.premiumCell[this.buyPremiumNo_].productInfo.productID);
                        SimLoading.Show(true);
                        this.phase += 1;
                        break;
                    }
                    else if (this.requestPremiumDetail_.isFail)
                    {
                        // A failed detail fetch abandons the purchase; case 0 also clears isBuy
                        // and buyPremiumNo_.
                        this.requestPremiumDetail_ = null;
                        goto case 0;
                    }
                    break;

                case 602:
                    // プレミアム購入の終了待ち
                    if (SimParamManager.isShopFail)
                    {
                        // A reported shop failure abandons the premium flow and returns to idle
                        // without reloading the list.
                        this.requestPremiumDetail_ = null;
                        goto case 0;
                    }
                    if (SimParamManager.isBuy == false)
                    {
                        // A finished purchase reloads the list through 400–402, and 402 then shows
                        // the premium tab because buyPremiumNo_ is still set.
                        this.phase = 400;
                        SimParamManager.premiumDetailText = string.Empty;
                        this.requestPremiumDetail_ = null;
                    }
                    break;

                // Reached from phase 1 when OnPressPremiumDetail has created a detail request;
                // input is detached while the server answers.
                case 700:
                    // プレミアム商品詳細情報
                    this.phase = 700;
                    this.removeCallback_();
                    SimUIManager.EndAcceptButtonPress();
                    this.WaitRequest(this.requestPremiumDetail_.request);
                    this.phase += 1;
                    break;

                // Unlike 601, this does not check request.isDone; it relies on the isSuccess and
                // isFail flags.
                case 701:
                    // プレミアム商品詳細情報
                    if (this.requestPremiumDetail_.isSuccess)
                    {
                        this.phase += 1;
                        break;
                    }
                    else if (this.requestPremiumDetail_.isFail)
                    {
                        this.requestPremiumDetail_ = null;
                        goto case 0;
                    }
                    break;

                case 702:
                    // detailPremiumNo_ was stored by OnPressPremiumDetail, so the response is
                    // matched to the tapped cell.
                    var info = this.view_.premiumCell[this.detailPremiumNo_].packInfo;
                    var time = FromUnixTime(info.buyAgainTime);
                    // With buyAgainTime 0, time is the epoch at 1970-01-01 09:00, so timeSpan is
                    // negative and the TotalSeconds > 0 checks below are false.
                    var timeSpan = time.Subtract(DRAROTEC.SysTime.GetDateTime());
                    // 残時間がある商品はエラー
                    if (info.endTime == 0)
                    {
                        // For packs with endTime 0, buying is refused when the buy-again time is
                        // still ahead or when a nonzero limit_count has been reached. For example,
                        // limit_count 1 with buy_count 1 refuses, and limit_count 0 never does.
                        if (timeSpan.TotalSeconds > 0 || (info.limit_count != 0 && info.limit_count <= info.buy_count))
                        {
                            // 期限前購入不可商品ダイアログ
                            if (this.isSamePack(info) == true)
                            {
                                // The style codes choose text blocks in SetupDetailText: 7,2,8
                                // when another pack in the same group has a sequence end time,
                                // otherwise 4,2,5.
                                this.WaitSequence(SimSeqMessageDialog.CreateConfirm(DRAROTEC.SysTextData.GetText("shop_service_confirm"), this.SetupDetailText(info, this.requestPremiumDetail_.jsonResult, 7, 2, 8), DRAROTEC.SysUIPanelId.Dialog));
                            }
                            else
                            {
                                this.WaitSequence(SimSeqMessageDialog.CreateConfirm(DRAROTEC.SysTextData.GetText("shop_service_confirm"), this.SetupDetailText(info, this.requestPremiumDetail_.jsonResult, 4, 2, 5), DRAROTEC.SysUIPanelId.Dialog));
                            }
                            // The dialog only informs; clearing the request keeps phase 1 from
                            // routing back into 700.
                            this.requestPremiumDetail_ = null;
                            goto case 0;
                        }
                        else
                        {
                            if (isSamePack(info) == true)
                            {
                                // The buy dialog is built with Cancel and Buy buttons, and case
                                // 703 reads its answer; the detail text uses 7,2,9 for a grouped
                                // pack and 1,2,3 otherwise.
                                this.cmdDialogRequest_ = new SimSeqMessageDialog(DRAROTEC.SysTextData.GetText("shop_buy_confirm"), this.SetupDetailText(info, this.requestPremiumDetail_.jsonResult, 7, 2, 9), new SimDialogButtonInfo() { text = DRAROTEC.SysTextData.GetText("common_cancel"), color = SimDialogButtonColor.Red }, new SimDialogButtonInfo() { text = DRAROTEC.SysTextData.GetText("shop_buy"), color = SimDialogButtonColor.Green }, null).request;
                            }
                            else
                            {
                                this.cmdDialogRequest_ = new SimSeqMessageDialog(DRAROTEC.SysTextData.GetText("shop_buy_confirm"), this.SetupDetailText(info, this.requestPremiumDetail_.jsonResult, 1, 2, 3), new SimDialogButtonInfo() { text = DRAROTEC.SysTextData.GetText("common_cancel"), color = SimDialogButtonColor.Red }, new SimDialogButtonInfo() { text = DRAROTEC.SysTextData.GetText("shop_buy"), color = SimDialogButtonColor.Green }, null).request;
                            }
                            this.WaitRequest(this.cmdDialogRequest_);
                            this.phase += 1;
                        }
                    }
                    else
                    {
                        // For packs with a nonzero endTime, a reached purchase limit is checked
                        // first and shows only text blocks 4 and 2. A buy-again time still ahead
                        // is checked next.
                        if (info.limit_count != 0 && info.limit_count <= info.buy_count)
                        {
                            this.WaitSequence(SimSeqMessageDialog.CreateConfirm(DRAROTEC.SysTextData.GetText("shop_service_confirm"), this.SetupDetailText(info, this.requestPremiumDetail_.jsonResult, 4, 2), DRAROTEC.SysUIPanelId.Dialog));
                            this.requestPremiumDetail_ = null;
                            goto case 0;
                        }
                        if (timeSpan.TotalSeconds > 0)
                        {
                            this.WaitSequence(SimSeqMessageDialog.CreateConfirm(DRAROTEC.SysTextData.GetText("shop_service_confirm"), this.SetupDetailText(info, this.requestPremiumDetail_.jsonResult, 4, 2, 5), DRAROTEC.SysUIPanelId.Dialog));
                            this.requestPremiumDetail_ = null;
                            goto case 0;
                        }
                        // When neither limit applies, a buy dialog with blocks 4,2,6 is shown.
                        this.cmdDialogRequest_ = new SimSeqMessageDialog(DRAROTEC.SysTextData.GetText("shop_buy_confirm"), this.SetupDetailText(info, this.requestPremiumDetail_.jsonResult, 4, 2, 6), new SimDialogButtonInfo() { text = DRAROTEC.SysTextData.GetText("common_cancel"), color = SimDialogButtonColor.Red }, new SimDialogButtonInfo() { text = DRAROTEC.SysTextData.GetText("shop_buy"), color = SimDialogButtonColor.Green }, null).request;
                        this.WaitRequest(this.cmdDialogRequest_);
                        this.phase += 1;
                    }
                    break;

                // Reads the answer to the premium buy dialog built in 702.
                case 703:
                    // プレミアム
                    this.inputResult_ = this.cmdDialogRequest_.result as SimWindowInputResult;
                    // Any result other than YES or NO leaves phase 703 unchanged, so it is checked
                    // again on the next call.
                    int yesNoButton = (int)this.cmdDialogRequest_.result;
                    if (yesNoButton == (int)SimDialogButtonType.YES)
                    {
                        this.phase += 1;
                    }
                    else if (yesNoButton == (int)SimDialogButtonType.NO)
                    {
                        this.requestPremiumDetail_ = null;
                        goto case 0;
                    }
                    break;

                case 704:
                    // Copying the detail index into buyPremiumNo_ lets phase 402 show the premium
                    // tab after the reload.
                    this.buyPremiumNo_ = this.detailPremiumNo_;
                    var seqEnd = FromUnixTime(this.view_.premiumCell[this.buyPremiumNo_].packInfo.seqEndTime);
                    // A seqEndTime of 0 is excluded. Any other end time that has already passed
                    // goes to case 800 instead of buying.
                    if (seqEnd <= DRAROTEC.SysTime.GetDateTime() && this.view_.premiumCell[this.buyPremiumNo_].packInfo.seqEndTime != 0)
                    {
                        goto case 800;
                    }
                    SimParamManager.premiumDetailText = this.SetupBuyComplete(this.requestPremiumDetail_.jsonResult, this.view_.premiumCell[this.detailPremiumNo_].packInfo);
                    // isBuy is set here because this path does not go through OnPressPremiumPrice.
                    // Jumping straight to 602 skips the second detail fetch that 600/601 would do.
                    SimParamManager.isBuy = true;
                    SysSingletonBase<DRAROTEC.InAppPurchaseControl>.instance.SelectProduct(this.view_.premiumCell[this.detailPremiumNo_].productInfo.productID);
                    SimLoading.Show(true);
                    this.phase = 602;
                    break;

                // Reached when a premium sequence ended before the purchase could start; the
                // message is shown and the shop list is fetched again.
                case 800:
                    // premium limit取得中にタイマーで期間終了した場合
                    this.phase = 800;
                    SimSeqMessageDialog.CreateConfirm(DRAROTEC.SysTextData.GetText("shop_premium_limit_end_text"), DRAROTEC.SysUIPanelId.System);
                    goto case 400;
            }
        }

        /// <summary>表示</summary>
        public override void cmdShow()
        {
            SimUIManager.ticker.Setup(10058);
            this.SelfCommand(base.cmdShow, this.args[0]);
            // Showing completes in one call by running the base show with the window's first
            // argument.
            this.Done(null);
        }

        /// <summary>コールバック関数を登録する</summary>
        private void addCallback_()
        {
            // addCallback_ and removeCallback_ must touch exactly the same events. With C# events,
            // a handler added twice and removed once would still fire.
            this.view_.freeButon.onPressOn += this.OnPressFree;
            this.view_.lawButton.onClick += this.OnPressLaw;

            foreach (SimUIEquipTabIcon button in view_.shopTab.tabButton)
            {
                button.button.onPressOn += this.OnPressTab;
            }

            // 商品
            foreach (SimUIItemCell item in this.view_.itemCell)
            {
                item.buttonPrice.onClick += this.OnPressEventItem;
            }
            for (int i = 0; i < this.view_.rainbowGear.Count; i++)
            {
                this.view_.rainbowGear[i].buttonPrice.onClick += this.OnPressRainbowGear;
            }
            // プレミアム
            foreach (SimUIPremiumCell item in this.view_.premiumCell)
            {
                item.buttonBG.onClick += this.OnPressPremiumDetail;
                item.buttonPrice.onClick += this.OnPressPremiumPrice;
            }

            this.view_.itemList.staminaButton.onClick += this.OnPressStamina;
            this.view_.itemList.licenseButton.onClick += this.OnPressLicense;
            this.view_.itemList.boxButton.onClick += this.OnPressBox;
            this.view_.itemList.orbRemoveButton.onClick += this.OnPressOrbRemove;
        }

        /// <summary>コールバック関数を解除する</summary>
        private void removeCallback_()
        {
            // Every -= here mirrors a += in addCallback_. Cell lists are walked again, so they
            // must be the same cells that were registered.
            this.view_.freeButon.onPressOn -= this.OnPressFree;
            this.view_.lawButton.onClick -= this.OnPressLaw;
            foreach (SimUIEquipTabIcon button in view_.shopTab.tabButton)
            {
                button.button.onPressOn -= this.OnPressTab;
            }

            // 商品
            foreach (SimUIItemCell item in this.view_.itemCell)
            {
                item.buttonPrice.onClick -= this.OnPressEventItem;
            }
            for (int i = 0; i < this.view_.rainbowGear.Count; i++)
            {
                this.view_.rainbowGear[i].buttonPrice.onClick -= this.OnPressRainbowGear;
            }
            // プレミアム
            foreach (SimUIPremiumCell item in this.view_.premiumCell)
            {
                item.buttonBG.onClick -= this.OnPressPremiumDetail;
                item.buttonPrice.onClick -= this.OnPressPremiumPrice;
            }

            this.view_.itemList.staminaButton.onClick -= this.OnPressStamina;
            this.view_.itemList.licenseButton.onClick -= this.OnPressLicense;
            this.view_.itemList.boxButton.onClick -= this.OnPressBox;
            this.view_.itemList.orbRemoveButton.onClick -= this.OnPressOrbRemove;
        }

        /// <summary>
        /// Tab 0 shows the main list, 1 the premium list and 2 the item list, leaving exactly one
        /// of the three views active. Any other number changes no view but is still passed to
        /// Setup.
        /// </summary>
        private void OnPressTab(int buttonNo)
        {
            if (buttonNo == 0)
            {
                this.view_.scrollView.gameObject.SetActive(true);
                this.view_.itemScrollView.gameObject.SetActive(false);
                this.view_.premiumScrollView.gameObject.SetActive(false);
            }
            else if (buttonNo == 1)
            {
                this.view_.scrollView.gameObject.SetActive(false);
                this.view_.itemScrollView.gameObject.SetActive(false);
                this.view_.premiumScrollView.gameObject.SetActive(true);
            }
            else if (buttonNo == 2)
            {
                this.view_.scrollView.gameObject.SetActive(false);
                this.view_.itemScrollView.gameObject.SetActive(true);
                this.view_.premiumScrollView.gameObject.SetActive(false);
                if (SimParamManager.jsonBadgeData.shop)
                {
                    // The view request is only polled in cmdInput phase 1, which clears the shop
                    // badge when the request succeeds.
                    this.requestView_ = new SimSeqHttpRequestShopView();
                }

                // Both the tab state and the shared shop list lose the item badge, so a later
                // rebuild from jsonShopList does not show it again.
                if (this.view_.shopTab.isGoBadge)
                {
                    this.view_.shopTab.isGoBadge = false;
                    SimParamManager.jsonShopList.isItemBadge = false;
                }

            }
            view_.shopTab.Setup(buttonNo, true);
        }

        /// <summary>無料を選んだとき</summary>
        private void OnPressFree(int buttonNo)
        {
            // Only the dialog request is stored; phase 1 sees cmdDialogRequest_ and takes over
            // waiting on it.
            this.cmdDialogRequest_ = new SimSeqNoahOffer().request;
        }

        /// <summary>特商法を選んだとき</summary>
        private void OnPressLaw(int buttonNo)
        {
            // Setting inputResult_ makes phase 1 finish the window with this result instead of
            // reading UI input.
            this.inputResult_ = SimWebViewWindow.Create(6);
        }

        /// <summary>プレミアムを選んだとき</summary>
        private void OnPressWebPremium(int buttonNo)
        {
            // Works like OnPressLaw: phase 1 leaves the window with the web view result.
            this.inputResult_ = SimWebViewWindow.Create(44);
        }

        /// <summary>スタミナを選んだとき</summary>
        private void OnPressStamina(int buttonNo)
        {
            // The checks run in order: stamina already full, then a stamina pot in stock, then
            // enough rainbow gears, otherwise a not-enough message.
            int cp = SimParamManager.jsonHome.userParam.cp;
            // GetShopPrice returns 0 when the goods id is missing from the list, and then the cp
            // check below always passes.
            int shopPrice = this.GetShopPrice(2000);
            if (SimParamManager.jsonHome.userParam.stamina >= SimParamManager.jsonHome.userParam.staminaMax)
            {
                this.cmdDialogRequest_ = SimSeqMessageDialog.CreateConfirm(DRAROTEC.SysTextData.GetText("shop_sutamina_text01"), DRAROTEC.SysUIPanelId.Dialog).request;
            }
            else if (SimParamManager.jsonHome.userParam.potStamina > 0)
            {
                // Owning a pot takes priority over paying. With priceRainbow_ set to 0,
                // DialogAnswerYes deducts no rainbow gears.
                this.cmdDialogRequest_ = SimSeqMessageDialog.CreateYesNo(DRAROTEC.SysTextData.GetText("shop_sutamina_text02", shopPrice.ToString(), SimParamManager.jsonHome.userParam.potStamina.ToString()), DRAROTEC.SysUIPanelId.Dialog).request;
                this.dialogType_ = DIALOG_SUTAMINA;
                this.goodsId_ = 2000;
                this.priceRainbow_ = 0;
            }
            else if (cp >= shopPrice)
            {
                this.cmdDialogRequest_ = SimSeqMessageDialog.CreateYesNo(DRAROTEC.SysTextData.GetText("shop_sutamina_text", shopPrice.ToString(), cp.ToString(), SimParamManager.jsonHome.userParam.rainbowGearPaid, SimParamManager.jsonHome.userParam.rainbowGearFree), DRAROTEC.SysUIPanelId.Dialog).request;
                this.dialogType_ = DIALOG_SUTAMINA;
                this.goodsId_ = 2000;
                this.priceRainbow_ = shopPrice;
            }
            else
            {
                // Not enough rainbow gears: only an informational dialog is shown,
                // cmdDialogRequest_ stays unset, and phase 1 keeps waiting.
                this.WaitSequence(SimSeqMessageDialog.CreateConfirm(DRAROTEC.SysTextData.GetText("shop_rainbow_none"), DRAROTEC.SysUIPanelId.Dialog));
            }
        }

        /// <summary>ライセンスを選んだとき</summary>
        private void OnPressLicense(int buttonNo)
        {
            int license = SimParamManager.jsonHome.userParam.license;
            int shopPrice = this.GetShopPrice(3000);
            // This follows the same order as stamina: licenses at maximum, then a power pot in
            // stock (price 0), then paying with rainbow gears.
            if (license >= SimParamManager.jsonHome.userParam.licenseMax)
            {
                this.cmdDialogRequest_ = SimSeqMessageDialog.CreateConfirm(DRAROTEC.SysTextData.GetText("shop_license_text00"), DRAROTEC.SysUIPanelId.Dialog).request;
            }
            else if (SimParamManager.jsonHome.userParam.potPower > 0)
            {
                this.cmdDialogRequest_ = SimSeqMessageDialog.CreateYesNo(DRAROTEC.SysTextData.GetText("shop_license_text02", shopPrice.ToString(), SimParamManager.jsonHome.userParam.potPower.ToString()), DRAROTEC.SysUIPanelId.Dialog).request;
                this.dialogType_ = DIALOG_LICENSE;
                this.goodsId_ = 3000;
                this.priceRainbow_ = 0;
            }
            else
            {
                int cp = SimParamManager.jsonHome.userParam.cp;
                if (cp >= shopPrice)
                {
                    this.cmdDialogRequest_ = SimSeqMessageDialog.CreateYesNo(DRAROTEC.SysTextData.GetText("shop_license_text01", shopPrice.ToString(), SimParamManager.jsonHome.userParam.cp.ToString()), DRAROTEC.SysUIPanelId.Dialog).request;
                    this.dialogType_ = DIALOG_LICENSE;
                    this.goodsId_ = 3000;
                    this.priceRainbow_ = shopPrice;
                }
                else
                {
                    this.WaitSequence(SimSeqMessageDialog.CreateConfirm(DRAROTEC.SysTextData.GetText("shop_rainbow_none"), DRAROTEC.SysUIPanelId.Dialog));
                }
            }
        }

        /// <summary>おたからBOXを選んだとき</summary>
        private void OnPressBox(int buttonNo)
        {
            // Expansion is refused once gearMax has reached the shop list's extendMax.
            int gearMax = SimParamManager.jsonHome.userParam.gearMax;
            int shopPrice = this.GetShopPrice(1000);
            if (gearMax >= SimParamManager.jsonShopList.extendMax)
            {
                this.WaitSequence(SimSeqMessageDialog.CreateConfirm(DRAROTEC.SysTextData.GetText("shop_box_text00"), DRAROTEC.SysUIPanelId.Dialog));
            }
            else
            {
                int cp = SimParamManager.jsonHome.userParam.cp;
                if (cp >= shopPrice)
                {
                    // The text shows the box size before and after one purchase, which adds 5. A
                    // YES1 answer from this dialog type leads to OnBoxExpansion instead.
                    this.cmdDialogRequest_ = SimSeqBoxExpansionDialog.CreateYesNo(DRAROTEC.SysTextData.GetText("shop_box_text01", shopPrice.ToString(), SimParamManager.jsonHome.userParam.cp.ToString(), SimParamManager.jsonHome.userParam.rainbowGearPaid.ToString(), SimParamManager.jsonHome.userParam.rainbowGearFree.ToString(), SimParamManager.jsonHome.userParam.gearMax.ToString(), (SimParamManager.jsonHome.userParam.gearMax + 5).ToString()), DRAROTEC.SysUIPanelId.Dialog).request;
                    this.dialogType_ = DIALOG_BOX;
                    this.goodsId_ = 1000;
                    this.priceRainbow_ = shopPrice;
                }
                else
                {
                    this.WaitSequence(SimSeqMessageDialog.CreateConfirm(DRAROTEC.SysTextData.GetText("shop_rainbow_none"), DRAROTEC.SysUIPanelId.Dialog));
                }
            }
        }

        /// <summary>おたからBOX拡張を選んだとき</summary>
        private void OnBoxExpansion(SimSeqBoxExpansionDialog dialogRet)
        {
            // Called from phase 101 after a YES1 answer. It checks the cap again and builds a
            // second yes/no dialog for the amount picked in the expansion dialog.
            int gearMax = SimParamManager.jsonHome.userParam.gearMax;
            if (gearMax >= SimParamManager.jsonShopList.extendMax)
            {
                this.WaitSequence(SimSeqMessageDialog.CreateConfirm(DRAROTEC.SysTextData.GetText("shop_box_text00"), DRAROTEC.SysUIPanelId.Dialog));
            }
            else
            {
                int cp = SimParamManager.jsonHome.userParam.cp;
                if (cp >= dialogRet.useCount)
                {
                    // isBulkBuying_ makes phase 101 keep bulkBuyCount_ rather than resetting it to
                    // 1. useCount is both the count and the price: useCount 3 sends count 3,
                    // charges 3 and adds 15 to gearMax.
                    this.isBulkBuying_ = true;
                    bulkBuyCount_ = dialogRet.useCount;
                    this.cmdDialogRequest_ = SimSeqMessageDialog.CreateYesNo(DRAROTEC.SysTextData.GetText("shop_box_text01", 
                                                                                           dialogRet.useCount.ToString(),
                                                                                           SimParamManager.jsonHome.userParam.cp.ToString(),
                                                                                           SimParamManager.jsonHome.userParam.rainbowGearPaid.ToString(),
                                                                                           SimParamManager.jsonHome.userParam.rainbowGearFree.ToString(), 
                                                                                           SimParamManager.jsonHome.userParam.gearMax.ToString(),
                                                                                           dialogRet.afterGearBoxMax.ToString()), DRAROTEC.SysUIPanelId.Dialog).request;
                    this.dialogType_ = DIALOG_BOX;
                    this.goodsId_ = 1000;
                    this.priceRainbow_ = dialogRet.useCount;
                }
                else
                {
                    // Unlike OnPressBox, the not-enough dialog here is stored as
                    // cmdDialogRequest_, so phase 100 waits on it.
                    this.cmdDialogRequest_ = SimSeqMessageDialog.CreateConfirm(DRAROTEC.SysTextData.GetText("shop_rainbow_none"), DRAROTEC.SysUIPanelId.Dialog).request;
                }
            }
        }

        /// <summary>取り寄せオーブを選んだとき</summary>
        private void OnPressOrbRemove(int buttonNo)
        {
            // There is a single check: enough rainbow gears opens a yes/no dialog for the orb;
            // otherwise a not-enough message is shown.
            int shopPrice = this.GetShopPrice(5000);
            int cp = SimParamManager.jsonHome.userParam.cp;
            if (cp >= shopPrice)
            {
                this.cmdDialogRequest_ = SimSeqMessageDialog.CreateYesNo(DRAROTEC.SysTextData.GetText("shop_orb_remove_text", 
                                                                                       cp.ToString(),
                                                                                       SimParamManager.jsonHome.userParam.rainbowGearPaid,
                                                                                       SimParamManager.jsonHome.userParam.rainbowGearFree), DRAROTEC.SysUIPanelId.Dialog).request;
                this.dialogType_ = DIALOG_ORB_REMOVE;
                this.goodsId_ = 5000;
                this.priceRainbow_ = shopPrice;
            }
            else
            {
                this.WaitSequence(SimSeqMessageDialog.CreateConfirm(DRAROTEC.SysTextData.GetText("shop_rainbow_none"), DRAROTEC.SysUIPanelId.Dialog));
            }
        }

        /// <summary>イベント：アイテム取り寄せセットを選んだとき</summary>
        private void OnPressEventItem(int buttonNo)
        {
            // buttonNo indexes jsonShopList.list directly, so the item cells must follow the
            // list's order.
            int rainbow = SimParamManager.jsonHome.userParam.cp;
            int num = SimParamManager.jsonShopList.list[buttonNo].price;
            if (rainbow >= num)
            {
                this.cmdDialogRequest_ = SimSeqMessageDialog.CreateYesNo(DRAROTEC.SysTextData.GetText("shop_event_tex", num.ToString(), SimParamManager.jsonShopList.list[buttonNo].title, rainbow.ToString(), SimParamManager.jsonHome.userParam.rainbowGearPaid, SimParamManager.jsonHome.userParam.rainbowGearFree), DRAROTEC.SysUIPanelId.Dialog).request;
                this.dialogType_ = DIALOG_EVENT;
                this.goodsId_ = SimParamManager.jsonShopList.list[buttonNo].goods_id;
                this.priceRainbow_ = num;
                int bought = SimParamManager.jsonShopList.list[buttonNo].bought;
                int limit = SimParamManager.jsonShopList.list[buttonNo].limit;
                // The list is reloaded after this purchase only when it uses up a positive limit.
                // For example, bought 2 and limit 3 gives true, while limit 0 always gives false.
                this.isResetList_ = (bought + 1 >= limit) && (SimParamManager.jsonShopList.list[buttonNo].limit > 0);
            }
            else
            {
                this.WaitSequence(SimSeqMessageDialog.CreateConfirm(DRAROTEC.SysTextData.GetText("shop_rainbow_none"), DRAROTEC.SysUIPanelId.Dialog));
            }
        }

        /// <summary>
        /// Applies a successful HTTP purchase locally: it shows the server's effect message,
        /// updates the bought stat, charges priceRainbow_ and refreshes the UI.
        /// </summary>
        private void DialogAnswerYes(int type)
        {

            if (type == DIALOG_SUTAMINA)
            {
                this.WaitSequence(SimSeqMessageDialog.CreateConfirm(this.requestShopBuy_.jsonResult.effect_msg, DRAROTEC.SysUIPanelId.Dialog));
                SimParamManager.jsonHome.userParam.stamina = this.requestShopBuy_.jsonResult.new_val;

                // The pot count is copied into the matching entry of jsonShopList.items so that
                // the list passed to UpdateList below carries the new count.
                if (SimParamManager.jsonHome.userParam.potStamina > 0)
                {
                    SimParamManager.jsonHome.userParam.potStamina--;
                    DRAROTEC.SysArrayExtension.Find(SimParamManager.jsonShopList.items, p => p.id == 20000001).num = SimParamManager.jsonHome.userParam.potStamina;
                }

                this.view_.itemList.SetupStaminaIcon(SimParamManager.jsonHome.userParam.potStamina > 0);
            }
            else if (type == DIALOG_LICENSE)
            {
                this.WaitSequence(SimSeqMessageDialog.CreateConfirm(this.requestShopBuy_.jsonResult.effect_msg, DRAROTEC.SysUIPanelId.Dialog));

                // License refill always sets the count to licenseMax, whether paid or taken from a
                // pot.
                SimParamManager.jsonHome.userParam.license = SimParamManager.jsonHome.userParam.licenseMax;

                if (SimParamManager.jsonHome.userParam.potPower > 0)
                {
                    SimParamManager.jsonHome.userParam.potPower--;
                }

                this.view_.itemList.SetupLicenseIcon(SimParamManager.jsonHome.userParam.potPower > 0);
            }
            else if (type == DIALOG_BOX)
            {
                this.WaitSequence(SimSeqMessageDialog.CreateConfirm(this.requestShopBuy_.jsonResult.effect_msg, DRAROTEC.SysUIPanelId.Dialog));
                // bulkBuyCount_ is 1 after a single purchase, so the box grows by 5; a bulk
                // purchase of n grows it by 5 × n.
                SimParamManager.jsonHome.userParam.gearMax += 5 * bulkBuyCount_;
                this.view_.itemList.Setup();
            }
            else if (type == DIALOG_ORB_REMOVE)
            {
                this.WaitSequence(SimSeqMessageDialog.CreateConfirm(this.requestShopBuy_.jsonResult.effect_msg, DRAROTEC.SysUIPanelId.Dialog));
                SimParamManager.jsonHome.userParam.orbToreru = this.requestShopBuy_.jsonResult.new_val;
                // The new orb count is copied into the shop list's item entry so the possession
                // list shows it.
                DRAROTEC.SysArrayExtension.Find(SimParamManager.jsonShopList.items, p => p.id == 20000006).num = SimParamManager.jsonHome.userParam.orbToreru;
            }
            else
            {
                this.WaitSequence(SimSeqMessageDialog.CreateConfirm(this.requestShopBuy_.jsonResult.effect_msg, DRAROTEC.SysUIPanelId.Dialog));
            }

            // cp is the total; free gears are spent before paid ones.
            SimParamManager.jsonHome.userParam.cp = SimParamManager.jsonHome.userParam.cp - this.priceRainbow_;
            // Example: price 50, free 30, paid 100. Free is below the price, so paid becomes 100 −
            // 20 = 80, free becomes 0 and cp drops by 50.
            if (SimParamManager.jsonHome.userParam.rainbowGearFree >= this.priceRainbow_)
            {
                SimParamManager.jsonHome.userParam.rainbowGearFree = SimParamManager.jsonHome.userParam.rainbowGearFree - this.priceRainbow_;
            }
            else
            {
                SimParamManager.jsonHome.userParam.rainbowGearPaid = SimParamManager.jsonHome.userParam.rainbowGearPaid - (this.priceRainbow_ - SimParamManager.jsonHome.userParam.rainbowGearFree);
                SimParamManager.jsonHome.userParam.rainbowGearFree = 0;
            }
            // The price is cleared so that a later purchase cannot charge it again.
            this.priceRainbow_ = 0;

            SimUserParamUtil.ApplyToUI();
            // goodsId_ tells the possession list which goods changed.
            this.view_.possessionsList.UpdateList(SimParamManager.jsonShopList, this.goodsId_);
        }

        /// <summary>
        /// Returns the price of the first list entry with this goods id, or 0 when there is none.
        /// </summary>
        private int GetShopPrice(int goodsId)
        {
            foreach (var catalog in SimParamManager.jsonShopList.list)
            {
                if (catalog.goods_id == goodsId)
                {
                    return catalog.price;
                }
            }
            return 0;
        }

        /// <summary>イベント：虹歯車を選んだとき</summary>
        private void OnPressRainbowGear(int buttonNo)
        {
            // An expired offer only sets isEventEnd_. Phase 1 then shows the limit-end message and
            // reloads, because buyPremiumNo_ still holds SHOP_ERROR_NO.
            if (this.view_.rainbowGear[buttonNo].endDateTime <= DRAROTEC.SysTime.GetDateTime())
            {
                this.isEventEnd_ = true;
                return;
            }

            // isBuy also ignores further taps while a store purchase is running.
            if (SimParamManager.isBuy)
            {
                return;
            }
            SimParamManager.isBuy = true;
            SimParamManager.premiumDetailText = string.Empty;
            // SHOP_ERROR_NO sends phase 1 to the rainbow gear wait in 500 rather than the premium
            // flow in 600.
            this.buyPremiumNo_ = SHOP_ERROR_NO;

            // The button number indexes both view_.rainbowGear and
            // SimParamManager.jsonProductList, so those two lists must stay aligned.
            SysSingletonBase<DRAROTEC.InAppPurchaseControl>.instance.SelectProduct(SimParamManager.jsonProductList[buttonNo].productID);
            SimLoading.Show(true);
        }

        /// <summary>プレミアム：価格ボタンを選んだとき</summary>
        private void OnPressPremiumPrice(int buttonNo)
        {
            // A nonzero seqEndTime that has already passed marks the pack as expired. The index is
            // kept so that phase 1 routes to case 800.
            var seqEnd = FromUnixTime(this.view_.premiumCell[buttonNo].packInfo.seqEndTime);
            if (seqEnd <= DRAROTEC.SysTime.GetDateTime() && this.view_.premiumCell[buttonNo].packInfo.seqEndTime != 0)
            {
                this.buyPremiumNo_ = buttonNo;
                this.isEventEnd_ = true;
                return;
            }

            if (SimParamManager.isBuy)
            {
                return;
            }
            SimParamManager.isBuy = true;
            // The store purchase is not started here; phase 1 sends this index to 600, which
            // fetches details and then calls SelectProduct.
            this.buyPremiumNo_ = buttonNo;
        }

        /// <summary>プレミアム：商品詳細情報を選んだとき</summary>
        private void OnPressPremiumDetail(int buttonNo)
        {
            // Only builds the detail request; phase 1 picks it up and routes to 700, where the
            // dialog is chosen.
            var info = this.view_.premiumCell[buttonNo].packInfo;
            var time = FromUnixTime(info.buyAgainTime);
            var timeSpan = time.Subtract(DRAROTEC.SysTime.GetDateTime());
            // service ends as 0 or 0x01, and both checks set the same bit. For example, a
            // buy-again time still ahead, or limit_count 3 with buy_count 3, each give 1.
            int service = 0;
            // サービスに残時間がある商品の場合か制限数がある場合は購入履歴で購入不可ダイアログ出すかどうか判定する
            if (info.buyAgainTime != 0 && timeSpan.TotalSeconds > 0)
            {
                service |= 0x01;
            }
            if (info.limit_count != 0 && info.limit_count <= info.buy_count)
            {
                service |= 0x01;
            }
            // The cell index is stored so that phase 702 knows which pack the response belongs to.
            this.detailPremiumNo_ = buttonNo;
            this.GetPremiumDetailRequest(info.id, service);
        }

        private void GetPremiumDetailRequest(int premiumId, int service = 0)
        {
            // Only one detail request can be pending. Further calls are ignored until the 600 or
            // 700 flow clears the field.
            if (this.requestPremiumDetail_ != null)
            {
                return;
            }

            // 処理開始
            this.requestPremiumDetail_ = new SimSeqHttpRequestShopPremiumPackDetail()
            {
                id = premiumId,
                service = service,
            };
        }

        /// <summary>
        /// Returns true when another pack with the same groupId has a nonzero seqEndTime; the pack
        /// itself is skipped.
        /// </summary>
        private bool isSamePack(SimJsonPremiumPackInfo info)
        {
            foreach (var data in SimParamManager.jsonShopList.premiumPackList)
            {
                if (data.id == info.id) { continue; }
                if (data.groupId == info.groupId && data.seqEndTime != 0)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Joins text blocks in the order given, adding a newline after each. For example, codes
        /// 4,2,5 give DetailText04, DetailText02 and DetailText05, each followed by a newline.
        /// </summary>
        private string SetupDetailText(SimJsonPremiumPackInfo info, SimJsonShopPremiumPackDetail detail, params object[] style)
        {
            string message = string.Empty;
            for (int i = 0; i < style.Length; i++)
            {
                // Each entry must be a boxed int, because the unboxing cast throws for other
                // types. An unknown code adds only the newline.
                switch ((int)style[i])
                {
                    case 1:
                        message += this.DetailText01(info);
                        break;
                    case 2:
                        message += this.DetailText02(detail, info);
                        break;
                    case 3:
                        message += this.DetailText03(info);
                        break;
                    case 4:
                        message += this.DetailText04(info);
                        break;
                    case 5:
                        message += this.DetailText05(info);
                        break;
                    case 6:
                        message += DRAROTEC.SysTextData.GetText("shop_dialog_text06");
                        break;
                    case 7:
                        message += this.DetailText07(info);
                        break;
                    case 8:
                        message += this.DetailText08(info);
                        break;
                    case 9:
                        message += this.DetailText09(info);
                        break;
                    default:
                        break;
                }
                message += "\n";
            }
            return message;
        }

        private DRAROTEC.InAppPurchaseControl.ProductInfo GetProductInfo(int premiumId)
        {
            // List.Find returns null when no product carries this premium pack id.
            return SimParamManager.jsonProductList.Find(p => p.premiumPackID == premiumId);
        }

        //プレミアム購入のテキスト表示
        private string DetailText01(SimJsonPremiumPackInfo info)
        {
            string message = string.Empty;
            var productInfo = this.GetProductInfo(info.id);
            var masterData = SimBaseDataUtil.GetPremiumPackBaseData(info.id);
            // Combines the pack's master name and effective days with the store price of the
            // matching product.
            message = DRAROTEC.SysTextData.GetText("shop_dialog_text01", masterData.name, productInfo.price, masterData.effective_days);
            return message;
        }

        private string DetailText02(SimJsonShopPremiumPackDetail detail, SimJsonPremiumPackInfo info)
        {
            string message = string.Empty;
            // The rainbow gear section is added only when the pack grants some.
            if (info.cp > 0)
            {
                message += DRAROTEC.SysTextData.GetText("shop_bonus_rainbow") + "\n";
                message += DRAROTEC.SysTextData.GetText("item_gear_rainbow") + " " + info.cp + DRAROTEC.SysTextData.GetText("item_count_ko") + "\n";
                // The free part is cp minus cp_buy, never below 0. For example, cp 100 and cp_buy
                // 60 give 40, while cp_buy 120 gives 0.
                int num = (info.cp - info.cp_buy) > 0 ? (info.cp - info.cp_buy) : 0;
                message += DRAROTEC.SysTextData.GetText("shop_cp_free_buy_num", info.cp_buy, num) + "\n";
            }
            // The completion and sequence reward sections each appear only when their arrays are
            // non-empty, with one line per reward.
            if (detail.normalReward.Length > 0)
            {
                message += DRAROTEC.SysTextData.GetText("shop_bonus_complete") + "\n";
                foreach (var reward in detail.normalReward)
                {
                    message += SimItemUtil.GetItemName(reward.itemId) + " " + SimItemUtil.GetItemNum(reward.itemId, reward.num) + "\n";
                }
            }
            if (detail.sequenceReward.Length > 0)
            {
                message += DRAROTEC.SysTextData.GetText("shop_bonus_continue") + "\n";
                foreach (var reward in detail.sequenceReward)
                {
                    message += SimItemUtil.GetItemName(reward.itemId) + " " + SimItemUtil.GetItemNum(reward.itemId, reward.num) + "\n";
                }
            }
            // The daily bonus section is skipped when the login bonus message is empty.
            if (detail.loginBonusMessage != string.Empty)
            {
                message += DRAROTEC.SysTextData.GetText("shop_bonus_daily") + "\n";
                message += detail.loginBonusMessage + "\n";
            }
            return message;
        }

        private string DetailText03(SimJsonPremiumPackInfo info)
        {
            string message = string.Empty;
            var masterData = SimBaseDataUtil.GetPremiumPackBaseData(info.id);
            // Shows effective days minus bonus days. For example, 30 and 7 give 23.
            message = DRAROTEC.SysTextData.GetText("shop_dialog_text03", (masterData.effective_days - masterData.bonus_days_before));
            return message;
        }

        private string DetailText04(SimJsonPremiumPackInfo info)
        {
            string message = string.Empty;
            var masterData = SimBaseDataUtil.GetPremiumPackBaseData(info.id);
            // The end time is converted with FromUnixTime, so the shown date and time use the
            // UTC+9 wall clock.
            var endTime = FromUnixTime(info.endTime);
            message = DRAROTEC.SysTextData.GetText("shop_dialog_text04", masterData.name, endTime.Year, endTime.Month, endTime.Day, endTime.Hour, endTime.Minute);
            return message;
        }

        private string DetailText05(SimJsonPremiumPackInfo info)
        {
            string message = string.Empty;
            var time = FromUnixTime(info.buyAgainTime);
            var timeSpan = time.Subtract(DRAROTEC.SysTime.GetDateTime());
            // The remaining time until buy-again is formatted by SetAgainTime.
            message = DRAROTEC.SysTextData.GetText("shop_dialog_text05", this.SetAgainTime(timeSpan));
            return message;
        }

        /// <summary>
        /// Picks the largest unit present. For example, 2 days 5 hours shows 2 days, and 0 days 5
        /// hours shows 5 hours.
        /// </summary>
        private string SetAgainTime(TimeSpan timeSpan)
        {
            if (timeSpan.Days > 365)
            {
                // A span longer than 365 days shows no remaining-time text at all.
                return string.Empty;
            }
            else if (timeSpan.Days > 0)
            {
                return DRAROTEC.SysTextData.GetText("shop_cell_remaining", timeSpan.Days.ToString());
            }
            else if (timeSpan.Hours > 0)
            {
                return DRAROTEC.SysTextData.GetText("shop_cell_remaining_m", timeSpan.Hours.ToString());
            }
            else if (timeSpan.Minutes > 0 && timeSpan.Seconds > 0)
            {
                // Partial minutes round up: 3 min 20 s shows 4.
                return DRAROTEC.SysTextData.GetText("shop_cell_remaining_s", (timeSpan.Minutes + 1).ToString());
            }
            else if (timeSpan.Minutes > 0 && timeSpan.Seconds == 0)
            {
                // Whole minutes show as they are: 3 min 0 s shows 3.
                return DRAROTEC.SysTextData.GetText("shop_cell_remaining_s", timeSpan.Minutes.ToString());
            }
            else
            {
                // Under one minute, and also any zero or negative span, shows 1.
                return DRAROTEC.SysTextData.GetText("shop_cell_remaining_s", "1");
            }
        }

        private string DetailText07(SimJsonPremiumPackInfo info)
        {
            string message = string.Empty;
            var productInfo = this.GetProductInfo(info.id);
            var masterData = SimBaseDataUtil.GetPremiumPackBaseData(info.id);
            // Uses the same arguments as DetailText01 with a different text key.
            message = DRAROTEC.SysTextData.GetText("shop_dialog_text07", masterData.name, productInfo.price, masterData.effective_days);
            return message;
        }

        private string DetailText08(SimJsonPremiumPackInfo info)
        {
            string message = string.Empty;
            string packNam = string.Empty;
            var time = FromUnixTime(info.buyAgainTime);
            var timeSpan = time.Subtract(DRAROTEC.SysTime.GetDateTime());
            foreach (var data in SimParamManager.jsonShopList.premiumPackList)
            {
                if (info.id == data.id) { continue; }
                // If several other packs in the group have a nonzero endTime, the last one wins;
                // packNam stays empty when none does. This checks endTime, whereas isSamePack
                // checks seqEndTime.
                if (data.groupId == info.groupId && data.endTime != 0)
                {
                    packNam = SimBaseDataUtil.GetPremiumPackBaseData(data.id).name;
                }
            }
            message = DRAROTEC.SysTextData.GetText("shop_dialog_text08", packNam, SetAgainTime(timeSpan));
            return message;
        }

        private string DetailText09(SimJsonPremiumPackInfo info)
        {
            string message = string.Empty;
            string packNam = string.Empty;
            foreach (var data in SimParamManager.jsonShopList.premiumPackList)
            {
                if (info.id == data.id) { continue; }
                // This matches in the same way as DetailText08 but adds no remaining-time text.
                if (data.groupId == info.groupId && data.endTime != 0)
                {
                    packNam = SimBaseDataUtil.GetPremiumPackBaseData(data.id).name;
                }
            }
            message = DRAROTEC.SysTextData.GetText("shop_dialog_text09", packNam);
            return message;
        }

        //プレミアムパック購入完了
        private string SetupBuyComplete(SimJsonShopPremiumPackDetail detail, SimJsonPremiumPackInfo info)
        {
            string message = string.Empty;
            // A header with the pack name, a blank line, then the same bonus text as DetailText02.
            message += DRAROTEC.SysTextData.GetText("shop_dialog_text02", SimBaseDataUtil.GetPremiumPackBaseData(info.id).name);
            message += "\n\n" + DetailText02(detail, info);
            return message;
        }

        private void InitTabItem()
        {
            // Runs the same steps as tapping tab 2, but only once, when the window was opened on
            // the item tab.
            if (this.isShopItem_)
            {
                this.isShopItem_ = false;
                this.view_.scrollView.gameObject.SetActive(false);
                this.view_.itemScrollView.gameObject.SetActive(true);
                this.view_.premiumScrollView.gameObject.SetActive(false);
                if (SimParamManager.jsonBadgeData.shop)
                {
                    this.requestView_ = new SimSeqHttpRequestShopView();
                }

                if (this.view_.shopTab.isGoBadge)
                {
                    this.view_.shopTab.isGoBadge = false;
                    SimParamManager.jsonShopList.isItemBadge = false;
                }
                view_.shopTab.Setup(2, true);
            }
        }

        private void InitTabPremium()
        {
            // Runs the same steps as tapping tab 1, but only once, when the window was opened on
            // the premium tab.
            if (this.isShopPremium_)
            {
                this.isShopPremium_ = false;
                this.view_.scrollView.gameObject.SetActive(false);
                this.view_.itemScrollView.gameObject.SetActive(false);
                this.view_.premiumScrollView.gameObject.SetActive(true);
                view_.shopTab.Setup(1, true);
            }
        }

        /// <summary>
        /// Unix time is read as UTC+9, so every DateTime from FromUnixTime is a wall-clock value at
        /// that offset and is compared with DRAROTEC.SysTime.GetDateTime(). Example: 0 becomes
        /// 1970-01-01 09:00.
        /// </summary>
        public static readonly DateTime UnixEpoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).Add(TimeSpan.FromHours(9));

        /// <summary>
        /// Adds the seconds to the shifted epoch; for example, 86400 gives 1970-01-02 09:00.
        /// DateTime arithmetic keeps DateTimeKind.Utc even though the value holds UTC+9 wall time.
        /// </summary>
        public static DateTime FromUnixTime(long unixTime)
        {
            return UnixEpoch.AddSeconds(unixTime);
        }

        /// <summary>ビュー</summary>
        private SimShopView view_;

        /// <summary>入力結果</summary>
        private SimWindowInputResult inputResult_;

        /// <summary>ダイアログ呼出コマンド</summary>
        private DRAROTEC.SysCommandRequest cmdDialogRequest_;

        /// <summary>ショップ一覧</summary>
        private SimSeqHttpRequestShopList requestShopList_;

	    //ショップ購入シークエンス.
	    SimSeqHttpRequestShopBuy requestShopBuy_;
	
	    //ショップ商品詳細シークエンス.
	    SimSeqHttpRequestShopView requestView_;
	
        /// <summary>プレミアム - パック商品詳細表示シークエンス.</summary>
        SimSeqHttpRequestShopPremiumPackDetail requestPremiumDetail_;

	    //ダイアログのタイプ.
	    int dialogType_;

        /// <summary>商品のID</summary>
        int goodsId_;

        /// <summary>レインボーギアの値段</summary>
        int priceRainbow_;

        /// <summary>キャンセルまでの時間</summary>
        float waitTimer_;

        /// <summary>初期化が終了したか</summary>
        private bool isInitEnd_;

        /// <summary>ショップを取得しなおすか</summary>
        private bool isResetList_;

        /// <summary>期間外のイベント購入フラグ</summary>
        private bool isEventEnd_;

        /// <summary>おたからBOX一括拡張購入ダイアログ表示フラグ</summary>
        private bool isBulkBuying_;

        /// <summary>おたからBOX一括購入数</summary>
        private int bulkBuyCount_ = 1;

        /// <summary>一緒に受け取った情報からどこのウィンドウを表示するか判定</summary>
        private bool isShopItem_;
        /// <summary>
        /// Cleared by InitTabPremium once the premium tab has been opened.
        /// </summary>
        private bool isShopPremium_;

        /// <summary>商品情報リスト(Android)</summary>
        private List<DRAROTEC.InAppPurchaseControl.ProductInfo> m_productInfo = new List<DRAROTEC.InAppPurchaseControl.ProductInfo>();

        /// <summary>
        /// Index into view_.premiumCell of the pack being bought, or SHOP_ERROR_NO when none is
        /// chosen.
        /// </summary>
        private int buyPremiumNo_;
        /// <summary>
        /// Index of the premium cell whose detail was last requested; phases 702 and 704 read it.
        /// </summary>
        private int detailPremiumNo_;
    }
}
