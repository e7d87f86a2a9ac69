/*
 * Runs the shop popup as a phase machine stepped by Update. Start fires the shop-list request,
 * reads the purchase product info and begins an async prefab load. Phases 0, 1 and 2 then wait on
 * each of these in turn, store the results in SimParamManager, build the scroll view and settle in
 * the idle phase 100. A price-button press hands the product to InAppPurchaseControl and moves to
 * 200. Phase 201 then waits for SimParamManager.isShopFail or isShopReload, which this class does
 * not set, and on success exposes buyCp and isEnd before parking in 202.
 */
using System.Collections.Generic;
using UnityEngine;
using DRAROTEC;
using Simulation;

namespace Rpg.Battle.Widget
{
    public class ShopDialog : ConfirmDialog
    {
        [SerializeField] SimUIScrollView scrollView;

        enum ResourceType
        {
            RainbowGear,
            Num
        }
        private static readonly string[] ResourceNames =
        {
            "Assets/Sim Assets/Interfaces/Prefabs/Shop/SimEmptyMessageShop.prefab",
        };

        /// <summary>
        /// Phases 1 and 2 are reached by incrementing from PHASE_INIT, and 201 and 202 by
        /// incrementing from PHASE_BUY_SEQUENCE, so the numbers in between must stay free.
        /// </summary>
        private const int PHASE_INIT = 0;
        private const int PHASE_SUB_SEQUENCE = 100;
        private const int PHASE_BUY_SEQUENCE = 200;

        private const int EMPTY_BG_SIZE = 80;

        private SysResourceRequest[] requests_;
        private int phase_;
        private SimSeqHttpRequestShopList requestShopList_;
        private List<SimUIRainbowGearCell> rainbowGear_ = new List<SimUIRainbowGearCell>();
        private List<InAppPurchaseControl.ProductInfo> m_productInfo = new List<InAppPurchaseControl.ProductInfo>();


        public int buyCp { get; private set; }
        /// <summary>
        /// Raised after a successful purchase, or when the pressed item's sale period has already
        /// ended.
        /// </summary>
        public bool isEnd { get; private set; }

        protected override void Start()
        {
            base.Start();

            phase_ = PHASE_INIT;
            buyCp = 0;
            isEnd = false;

            InAppPurchaseControl.instance.GetProductInfo(ref m_productInfo);


            // ショップ用データ取得.
            requestShopList_ = new SimSeqHttpRequestShopList();

            // リソースのロード開始.
            requests_ = new SysResourceRequest[1];
            // ResourceType.Num is 1, so this issues one async load, matching the one-element
            // requests_ array.
            for (var i = 0; i < (int)ResourceType.Num; ++i)
            {
                requests_[i] = SysResourceLoader.Load(ResourceNames[i], SysResourceLoadType.Async);
            }

            // 戻るボタンは押下不可.
            cancelButton.isEnable = false;
        }

        private void Update()
        {
            switch (phase_)
            {
                case PHASE_INIT:
                    // Phase 0 breaks out every frame until the HTTP request is done, then
                    // publishes its JSON to SimParamManager and drops the request.
                    if (requestShopList_ != null)
                    {
                        // ショップ用データ取得完了待ち.
                        if (!requestShopList_.request.isDone)
                        {
                            break;
                        }

                        // jsonデータ格納.
                        SimParamManager.jsonShopList = requestShopList_.jsonResult;
                        requestShopList_ = null;
                    }

                    // ショップ用データ完了したので次のステップへ.
                    ++phase_;
                    break;
                case 1:

                    // Phase 1 waits for the purchase system to be ready, then publishes the
                    // product list gathered in Start, which OnPressRainbowGear later indexes by
                    // button number.
                    if (InAppPurchaseControl.instance.IsPrepared())
                    {
                        SimParamManager.jsonProductList = m_productInfo;
                        m_productInfo = null;
                    }else{
                        break;
                    }

                    ++phase_;
                    break;
                case 2:
                    // リソースのロード完了待ち.
                    for (int i = 0; i < (int)ResourceType.Num; ++i)
                    {
                        if (!requests_[i].isDone)
                        {
                            return;
                        }
                    }

                        // Both outcome flags are cleared before any purchase can start, so values
                        // left from an earlier shop session cannot be read as a result in phase
                        // 201.
                        SimParamManager.isShopReload = false;
                        SimParamManager.isShopFail = false;
                        SetScrollView();
                        addCallback_();
                    //通常の更新処理へ
                    phase_ = PHASE_SUB_SEQUENCE;
                    cancelButton.isEnable = true;
                    break;
                case PHASE_SUB_SEQUENCE:
                    // 購入ボタンが押されたら次のステップへ.
                    break;
                case PHASE_BUY_SEQUENCE: //in-store purchase
                    // Unhooking the price buttons keeps a second press from starting another
                    // purchase while this one is pending; phase 201 rehooks them only on failure.
                    removeCallback_();
                    ++phase_;
                    break;
                case 201: //接続失敗
                    // Polled each frame and waits while neither flag is set. Failure returns to
                    // phase 100 with the buttons and cancel reenabled. Success copies cp from the
                    // home data into buyCp, raises isEnd and moves to 202, where nothing more
                    // happens.
                    if (SimParamManager.isShopFail)
                    {
                        SimParamManager.isShopFail = false;
                        cancelButton.isEnable = true;
                        addCallback_();

                        //通常の更新処理へ
                        phase_ = PHASE_SUB_SEQUENCE;
                    }
                    else if (SimParamManager.isShopReload) //接続成功
                    {
                        SimParamManager.isShopReload = false;
                        buyCp = SimParamManager.jsonHome.userParam.cp;
                        isEnd = true;
                        ++phase_;
                    }
                    break;
                case 202: //無限ループさせる
                    break;
            }
        }

        /// <summary>
        /// Clears all cells, adds only the loaded prefab set up as the sale-ended message with an
        /// EMPTY_BG_SIZE-high background, and scrolls back to the start.
        /// </summary>
        private void SetScrollView()
        {
            
            scrollView.ClearCells(true);
            scrollView.cellPadding = 40;

            // セルを生成する.
            var cellGo = requests_[(int)ResourceType.RainbowGear].prefab.InstantiateAsChild(scrollView.transform);
            SimUICell cell = cellGo.GetComponent<SimUICell>();
            
            SimUIEmptyMessage emptyMessage = cell.GetComponent<SimUIEmptyMessage>(); 
            emptyMessage.Setup(SimEmptyMessageType.shop_rainbow_sale_end);
            emptyMessage.BgHeightSet(EMPTY_BG_SIZE);
            emptyMessage.LabelAlignment(NGUIText.Alignment.Center);
            scrollView.AddCell(cell);

            scrollView.ResetPosition(true);
        }

        private void addCallback_()
        {
            for (var i = 0; i < rainbowGear_.Count; i++)
            {
                rainbowGear_[i].buttonPrice.onClick += OnPressRainbowGear;
            }
        }

        private void removeCallback_()
        {
            for (var i = 0; i < rainbowGear_.Count; i++)
            {
                rainbowGear_[i].buttonPrice.onClick -= OnPressRainbowGear;
            }
        }


        /// <summary>
        /// 虹ギア購入ボタンがクリックされた時のコールバック
        /// </summary>
        private void OnPressRainbowGear(int buttonNo)
        {
            // Presses count only while idle in phase 100, so clicks during loading or an open
            // purchase are dropped.
            if (phase_ != PHASE_SUB_SEQUENCE)
            {
                return;
            }

            // 戻るボタンを押された時の待機時間中に押されたら何もしない
            if (cancelButton.IsInvoking())
            {
                return;
            }

            // 期間終了の場合メッセージを出して終了
            if (rainbowGear_[buttonNo].endDateTime <= SysTime.GetDateTime())
            {
                // The sale period is over by SysTime. Phase 102 has no case in Update, so the
                // machine stops while the confirm message is shown.
                isEnd = true;
                phase_ = 102;
                SimSeqMessageDialog.CreateConfirm(SysTextData.GetText("shop_limit_end_text"), SysUIPanelId.System);
                return;
            }

            // buttonNo indexes SimParamManager.jsonProductList, so the product list order has to
            // match the cell order in rainbowGear_.
            InAppPurchaseControl.instance.SelectProduct(SimParamManager.jsonProductList[buttonNo].productID);

            SimLoading.Show(false);
            cancelButton.isEnable = false;
            phase_ = PHASE_BUY_SEQUENCE;
        }

        #region ポップアップ

        /// <summary>
        /// ポップアップを開く.
        /// </summary>
        public static ShopDialog Open()
        {
            ShopDialog instance = Dialog.Open("ShopDialog") as ShopDialog;
            if (instance != null)
            {
                //閉じるボタンの設定.
                instance.SetupHandler();
            }
            return instance;
        }

        #endregion
    }
}
