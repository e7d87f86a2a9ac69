/*
 * Connects the purchase flow of DRAROTEC.InAppPurchaseControl to the game server, with one HTTP
 * request each for the product list, purchase start, under-age confirmation and purchase
 * completion. Each public call stores the caller's callbacks in fields, reads the lazily built
 * PurchaseConfig, and starts a coroutine that polls the request and then runs a success or error
 * handler. Those handlers call the stored callbacks and the PurchaseSuccessDelegate or
 * PurchaseFailureDelegate. OnSingletonAwake wires these delegates to OnPurchaseSuccess and
 * OnPurchaseFailure, which update CP and shop flags, hide the loading indicator and open the
 * result dialog. Purchase start can branch through ConfirmPurchaseDelegate when the server asks
 * for parental confirmation.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Simulation
{
    public class InAppPurchaseControlPotato : DRAROTEC.InAppPurchaseControl
    {
        /// <summary>
        /// Its values are copied into every request as lang, platform, store and bundle_id.
        /// </summary>
        public class PurchaseConfig
        {
            public int language;
            public int platform_id;
            public int store_id;
            public string bundle_id;
        }

        /// <summary>
        /// Built on the first read and cached in m_purchaseConfig, so GetPurchaseConfig runs at
        /// most once per instance.
        /// </summary>
        public PurchaseConfig PurchaseConfigInfo
        {
            get
            {
                if (m_purchaseConfig == null)
                {
                    m_purchaseConfig = GetPurchaseConfig();
                }
                return m_purchaseConfig;
            }
        }
        public delegate void ConfirmAcceptDelegate(string uniq_id);
        /// <summary>
        /// The handler is given accept and deny callbacks. Accept sends the under-age confirmation
        /// request and deny reports REJECTED. If the handler calls neither, the start callback
        /// never runs.
        /// </summary>
        public delegate void ConfirmDelegate(InAppPurchase.ProductInfo pinfo, string uniq_id,
                                       ConfirmAcceptDelegate acceptDlgt, ConfirmDenyDelegate denyDlgt);

        public ConfirmDelegate ConfirmPurchaseDelegate { get { return m_confirmDlgt; } set { m_confirmDlgt = value; } }
        public delegate void ConfirmDenyDelegate(string uniq_id);

        /// <summary>
        /// destination carries cp_destination from the completion response.
        /// </summary>
        public delegate void SuccessDelegate(InAppPurchase.TransactionInfo? tinfo, SimJsonCpPurchaseResult cpResult, int destination);
        public SuccessDelegate PurchaseSuccessDelegate { get { return m_successDlgt; } set { m_successDlgt = value; } }

        public delegate void ErrorDelegate(InAppPurchase.TransactionInfo? tinfo, int error_code, Exception exception);
        public ErrorDelegate PurchaseFailureDelegate { get { return m_errorDlgt; } set { m_errorDlgt = value; } }

        /// <summary>
        /// Every Fetch, Start or Complete call overwrites these fields. A response that arrives
        /// after a newer call of the same kind therefore uses the newer call's callbacks.
        /// </summary>
        private System.Action<ProductInfoBase[]> FetchProductListSuccessCallback;
        private System.Action FetchProductListFailureCallback;

        /// <summary>
        /// A false return from this callback is turned into OnPurchaseFailure with
        /// ERRCODE_IAP_SELECTPRODUCT.
        /// </summary>
        private Func<string, string, bool> StartPurchaseSuccessCallback;
        private System.Action<PURCHASE_START_RESULT> StartPurchaseFailureCallback;

        private System.Action CompletePurchaseSuccessCallback;
        private System.Action<PURCHASE_COMPLETE_RESULT> CompletePurchaseFailureCallback;

        protected PurchaseConfig          m_purchaseConfig;
        protected ConfirmDelegate m_confirmDlgt;
        protected SuccessDelegate m_successDlgt;
        protected ErrorDelegate   m_errorDlgt;

        /// <summary>
        /// Using += on the delegate properties reads through the getter and writes back through the
        /// setter, so any handlers assigned earlier are kept.
        /// </summary>
        protected override void OnSingletonAwake()
        {
            base.OnSingletonAwake();
            PurchaseSuccessDelegate += this.OnPurchaseSuccess;
            PurchaseFailureDelegate += this.OnPurchaseFailure;
            PurchaseAbortedCallback += this.OnPurchaseAborted;
        }

        protected override void OnSingletonDestroy()
        {
            base.OnSingletonDestroy();
            PurchaseSuccessDelegate -= this.OnPurchaseSuccess;
            PurchaseFailureDelegate -= this.OnPurchaseFailure;
            PurchaseAbortedCallback -= this.OnPurchaseAborted;
        }

        private void OnPurchaseSuccess(InAppPurchase.TransactionInfo? tinfo, SimJsonCpPurchaseResult cpResult, int destination) {
            // The purchased product is looked up by ID in the inherited m_productBaseList. If it
            // is not found, the LTV report and CP update are skipped, but the flags, loading and
            // dialog steps still run.
            ProductInfoBase pbase = Array.Find(m_productBaseList, t => t.productID == tinfo.Value.productID );
            if (pbase != null) {
                DRAROTEC.SysFoxWrapper.sendLtvPurchase(5289, tinfo.Value.productID, pbase.priceNumber, pbase.name, new KeyValuePair<string, string>[0] { });
                // The server's total_cp replaces the local cp value instead of being added to it.
                SimParamManager.jsonHome.userParam.cp = cpResult.total_cp;
                SimUserParamUtil.ApplyToUI();
            }
            SimParamManager.isShopReload = true;
            SimParamManager.isBuy = false;

            SimLoading.Hide ();

            // Without premium detail text, the dialog shows the CP gained. For example, add_cp_buy
            // 100 plus add_cp_free 20 gives "120".
            if (DRAROTEC.SysStringExtension.IsNullOrEmpty(SimParamManager.premiumDetailText))
            {
                int addrainbow = cpResult.add_cp_buy + cpResult.add_cp_free;
                SimSeqMessageDialog.CreateConfirm(DRAROTEC.SysTextData.GetText("shop_rainbow_success_title"), DRAROTEC.SysTextData.GetText("shop_rainbow_success", addrainbow.ToString()), DRAROTEC.SysUIPanelId.System);
            } else {
                SimSeqMessageDialog.CreateConfirm(DRAROTEC.SysTextData.GetText("shop_buy_complete"), SimParamManager.premiumDetailText, DRAROTEC.SysUIPanelId.Dialog);
            }
        }
        /// <summary>
        /// The message stays the generic failure text unless the exception is an
        /// InAppPurchaseException with ERRCODE_IAP_DEFERREDMESSAGE. In that case it shows the
        /// product's addCp, or "-" when there is no transaction or the product is unknown.
        /// </summary>
        private void OnPurchaseFailure(InAppPurchase.TransactionInfo? tinfo, int error_code, Exception exception) {
            string msg = DRAROTEC.SysTextData.GetText("shop_rainbow_failure");
            if (exception != null) {
                var caughtException = exception as InAppPurchaseException;
                if (caughtException != null) {
                    switch (caughtException.ErrorCode) {
                    case InAppPurchaseException.ERRCODE_IAP_SELECTPRODUCT: break;
                    case InAppPurchaseException.ERRCODE_IAP_STARTPURCHASE: break;
                    case InAppPurchaseException.ERRCODE_IAP_FAILEDMESSAGE: break;
                    case InAppPurchaseException.ERRCODE_IAP_DEFERREDMESSAGE: {
                            string s_addCp = "-";
                            if (tinfo.HasValue) {
                                ProductInfoBase pbase = Array.Find(m_productBaseList, t => t.productID == tinfo.Value.productID );
                                if (pbase != null) {
                                    s_addCp = pbase.addCp.ToString();
                                }
                            }
                            msg = DRAROTEC.SysTextData.GetText("shop_rainbow_deferred", s_addCp);
                        }
                        break;
                    }
                }
            }
            SimParamManager.isShopFail = true;
            SimParamManager.isBuy = false;

            SimLoading.Hide ();

            // error_code is the server's res from the start or completion error handler, or 0 on
            // internal paths. Only 50208 opens the age dialog instead of the message box.
            if (error_code == 50208) {
                SimSeqAgeDialog.Create ();
            } else {
                SimSeqMessageDialog.CreateConfirm (msg, DRAROTEC.SysUIPanelId.System);
            }
        }

        /// <summary>
        /// Turns a start result into a failure. ABORTED becomes code 3 (ERRCODE_IAP_FAILEDMESSAGE,
        /// generic text), DEFERRED becomes 4 (deferred text), and any other status keeps 0, which
        /// matches no case. The error_code passed is 0, so this path never opens the age dialog.
        /// </summary>
        private void OnPurchaseAborted(InAppPurchase.TransactionInfo? tinfo, PURCHASE_START_RESULT result_status)
        {
            if (PurchaseFailureDelegate != null) {
                int error_code = 0;
                switch (result_status)
                {
                case DRAROTEC.InAppPurchaseControl.PURCHASE_START_RESULT.ABORTED:   error_code = 3; break;
                case DRAROTEC.InAppPurchaseControl.PURCHASE_START_RESULT.DEFERRED:  error_code = 4; break;
                }
                PurchaseFailureDelegate(tinfo, 0, new InAppPurchaseException(error_code, string.Empty));
            }
        }

        public override bool FetchProductList(Action<ProductInfoBase[]> successCallback, Action failureCallback)
        {
            FetchProductListSuccessCallback = successCallback;
            FetchProductListFailureCallback = failureCallback;
            PurchaseConfig pconf = PurchaseConfigInfo;
            StartCoroutine(WaitHttpRequest<SimSeqHttpRequestCpProductList>
                           (new SimSeqHttpRequestCpProductList{
                                    platform = pconf.platform_id, store = pconf.store_id },
                            productList_dlgt, productList_ErrHandler));
            // true only means the request was started; the result arrives later through the stored
            // callbacks.
            return true;
        }
        
        public override bool StartPurchase(string productID, Func<string, string, bool> successCallback, Action<PURCHASE_START_RESULT> failureCallback)
        {
            StartPurchaseSuccessCallback = successCallback;
            StartPurchaseFailureCallback = failureCallback;
            PurchaseConfig pconf = PurchaseConfigInfo;
            StartCoroutine(WaitHttpRequest<SimSeqHttpRequestStartIapPurchaseGoogle>
                           (new SimSeqHttpRequestStartIapPurchaseGoogle{
                                    lang = pconf.language, platform = pconf.platform_id, store = pconf.store_id,
                                    bundle_id = pconf.bundle_id, product_id = productID },
                            startPurchaseGoogle_dlgt, startPurchaseGoogle_ErrHandler));
            return true;
        }
        public override bool CompletePurchase(string transactionID, string receiptEncoded, bool isLeftoverTransaction,
                                              Action successCallback, Action<PURCHASE_COMPLETE_RESULT> failureCallback)
        {
            CompletePurchaseSuccessCallback = successCallback;
            CompletePurchaseFailureCallback = failureCallback;
            PurchaseConfig pconf = PurchaseConfigInfo;
            // WaitHttpRequestWithDialog has the same body as WaitHttpRequest.
            StartCoroutine(WaitHttpRequestWithDialog<SimSeqHttpRequestCompleteIapPurchaseGoogle>
                           (new SimSeqHttpRequestCompleteIapPurchaseGoogle{
                                    lang = pconf.language, platform = pconf.platform_id, store = pconf.store_id,
                                    bundle_id = pconf.bundle_id, transaction_id = transactionID,
                                    receipt_data = receiptEncoded, presentbox = isLeftoverTransaction ? 1 : 0 },
                            completePurchaseGoogle_dlgt, completePurchaseGoogle_ErrHandler));
            return true;
        }

        private PurchaseConfig GetPurchaseConfig()
        {
            PurchaseConfig config = new PurchaseConfig();
            // These ids are fixed values; only bundle_id is read at run time.
            config.language = 1;
            config.platform_id = 2;
            config.store_id = 2;
            config.bundle_id = BundleVersion.GetBundleIdentifier();
            return config;
        }

        /// <summary>
        /// Maps server product fields to ProductInfoBase, with add_cp_buy going to addCp and
        /// add_cp_free going to addCpFree.
        /// </summary>
        private static readonly Converter<SimJsonCpProductData, ProductInfoBase> productDataConverter = (id) => {
            ProductInfoBase pbase = new ProductInfoBase {
            productID       = id.product_id,
            name            = id.item_name,
            premiumPackID   = id.premium_pack_id,
            addCp           = id.add_cp_buy,
            addCpFree       = id.add_cp_free,
            priceNumber     = id.price
            };
            return pbase;
        };

        private void productList_dlgt(SimSeqHttpRequestCpProductList req)
        {
            AppDebug.Log(">>> CpProductList Success !!!");
            // ConvertAll keeps the order and length of the list, so an empty product_list reaches
            // the callback as an empty array.
            ProductInfoBase[] pbaselist = Array.ConvertAll(req.jsonResult.product_list, productDataConverter);
            FetchProductListSuccessCallback(pbaselist);
        }
        private void productList_ErrHandler(SimSeqHttpRequestCpProductList req)
        {
            AppDebug.Log(">>> CpProductList Failure = "+req.jsonResult.msg);
            FetchProductListFailureCallback();
        }

        private void startPurchaseGoogle_dlgt(SimSeqHttpRequestStartIapPurchaseGoogle req)
        {
            // Any nonzero need_parental_confirm counts as needing confirmation.
            startPurchaseCommon(req.jsonResult.need_parental_confirm == 0 ? false : true,
                                req.jsonResult.item_id, req.jsonResult.uniq_id);
        }
        private void startPurchaseCommon(bool need_parental_confirm, string item_id, string uniq_id)
        {
            // When confirmation is required but no ConfirmPurchaseDelegate is set, the start is
            // rejected outright.
            if (need_parental_confirm) {
                if (this.ConfirmPurchaseDelegate != null) {
                    InAppPurchase.ProductInfo pinfo = new InAppPurchase.ProductInfo();
                    // pinfo is filled from item_id by the inherited GetProductInfo.
                    GetProductInfo(ref pinfo, item_id);
                    this.ConfirmPurchaseDelegate(pinfo, uniq_id, this.ConfirmUnderAgeAccepted, this.ConfirmUnderAgeDenied);
                } else {
                    StartPurchaseFailureCallback(PURCHASE_START_RESULT.REJECTED);
                }
            } else {
                // If the caller refuses the item, the failure goes out with code 0, so the generic
                // failure message is shown.
                if ( !StartPurchaseSuccessCallback(item_id, uniq_id) ) {
                    OnPurchaseFailure(null, 0, new InAppPurchaseException(InAppPurchaseException.ERRCODE_IAP_SELECTPRODUCT, string.Empty));
                }
            }
        }
        private void startPurchaseGoogle_ErrHandler(SimSeqHttpRequestStartIapPurchaseGoogle req)
        {
            // The caller hears FAILURE first. Then the failure UI runs with the server's res,
            // which can open the age dialog when it is 50208.
            StartPurchaseFailureCallback(PURCHASE_START_RESULT.FAILURE);
            OnPurchaseFailure(null, req.jsonResult.res, new InAppPurchaseException(InAppPurchaseException.ERRCODE_IAP_STARTPURCHASE, req.jsonResult.msg));
        }

        private void ConfirmUnderAgeAccepted(string uniq_id)
        {
            // No error handler is passed, so if this request fails, neither start callback is
            // called.
            StartCoroutine(WaitHttpRequest<SimSeqHttpRequestConfirmPurchaseUnderAge>
                           (new SimSeqHttpRequestConfirmPurchaseUnderAge{ uuid = uniq_id },
                            confirmPurchase_dlgt, null));
        }

        private void ConfirmUnderAgeDenied(string uniq_id)
        {
            StartPurchaseFailureCallback(PURCHASE_START_RESULT.REJECTED);
        }

        private void confirmPurchase_dlgt(SimSeqHttpRequestConfirmPurchaseUnderAge req)
        {
            if ( !StartPurchaseSuccessCallback(req.jsonResult.item_id, req.jsonResult.uniq_id) ) {
                OnPurchaseFailure(null, 0, new InAppPurchaseException(InAppPurchaseException.ERRCODE_IAP_SELECTPRODUCT, string.Empty));
            }
        }

        private void completePurchaseGoogle_dlgt(SimSeqHttpRequestCompleteIapPurchaseGoogle req)
        {
            AppDebug.Log(">>> CompletePurchase Success !!!");
            // The transaction is captured before the caller's callback runs, so the success
            // delegate receives the value from before that callback.
            InAppPurchase.TransactionInfo? lastTinfo = CurrentTransactionInfo;
            CompletePurchaseSuccessCallback();
            if (this.PurchaseSuccessDelegate != null) {
                this.PurchaseSuccessDelegate(lastTinfo, req.jsonResult.cp_result, req.jsonResult.cp_destination);
            }
        }
        private void completePurchaseGoogle_ErrHandler(SimSeqHttpRequestCompleteIapPurchaseGoogle req)
        {
            InAppPurchase.TransactionInfo? lastTinfo = CurrentTransactionInfo;
            PURCHASE_COMPLETE_RESULT presult = PURCHASE_COMPLETE_RESULT.FAILURE;
            // Only res 301 counts as an invalid receipt; every other error is reported as FAILURE.
            if (req.jsonResult.res == 301) {
                presult = PURCHASE_COMPLETE_RESULT.INVALID_RECEIPT;
            }
            CompletePurchaseFailureCallback(presult);
            if (this.PurchaseFailureDelegate != null) {
                // The exception is null, so the dialog falls back to the generic text, or to the
                // age dialog for res 50208.
                this.PurchaseFailureDelegate(lastTinfo, req.jsonResult.res, null);
            }
        }

        /// <summary>
        /// Yielding null resumes on the next frame, so the request is checked once per frame until
        /// isDone. Then isSuccess picks the callback, and a null callback is skipped.
        /// </summary>
        private IEnumerator WaitHttpRequest<T>(T req, Action<T> successCallback, Action<T> failureCallback) where T : SimSeqHttpRequestBase
        {
            while(!req.request.isDone){
                yield return null;
            }
            if (req.isSuccess) {
                if (successCallback != null) {
                    successCallback(req);
                }
            } else      {
                if (failureCallback != null) {
                    failureCallback(req);
                }
            }
        }

        private IEnumerator WaitHttpRequestWithDialog<T>(T req, Action<T> successCallback, Action<T> failureCallback) where T : SimSeqHttpRequestBase
        {
            while(!req.request.isDone){
                yield return null;
            }
            if (req.isSuccess) {
                if (successCallback != null) {
                    successCallback(req);
                }
            } else      {
                if (failureCallback != null) {
                    failureCallback(req);
                }
            }
        }
    }
}
