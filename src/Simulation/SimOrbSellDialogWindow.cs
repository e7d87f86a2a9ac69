/*
 * Asks the player to confirm a sale already prepared in SimParamManager.deliveryParameter, and
 * shows its gold and medal gains. On OK it sends the sell request with the stored orb id, level
 * and count and waits for it. On success it refetches the equipment list, credits gold and closes;
 * a failed request returns to input. Cancel or Escape resets deliveryParameter and closes. Every
 * close goes through the reverse animation before Done hands back inputResult_, and cmdRelease
 * pops the raycast priority that SimOrbSellWindow pushed when it opened this window.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
    /// <summary>
    /// オーブ売却確認ダイアログ
    /// </summary>
    public class SimOrbSellDialogWindow : SimWindowBase
    {
        SimDeliveryDialogView view_;
        SimWindowInputResult inputResult_;
        /// <summary>
        /// Holds the pending sell request. While it is non-null, a sale is in flight and further OK
        /// presses are ignored.
        /// </summary>
        SysCommandRequest cmdRequest_;
        SimSeqHttpRequestGetEquipData equipData_;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public SimOrbSellDialogWindow()
        {
        }

        /// <summary>
        /// 初期化処理
        /// </summary>
        /// <returns>ビューのインスタンス</returns>
        public override SimViewBase OnInitialize()
        {
            view_ = new SimDeliveryDialogView(SimDeliveryDialogView.WindowType.Normal);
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
                // outGameシーン時はUIパネルのセットアップが二度呼ばれてしまうため遅延処理が必要
                phase++;
                break;
            case 1:
                WaitCommand(view_, view_.cmdCreate);
                ++phase;
                break;
            case 2:
                // The labels come from deliveryParameter, which
                // SimOrbDeliveryDialogWindow.OnPressOk filled before this window was opened.
                view_.deliveryWindow.Setup(DeliveryWindowType.Orb);
                view_.deliveryWindow.gainGoldLabel.text = SimParamManager.deliveryParameter.gainGold.ToString();
                view_.deliveryWindow.gainHunterMedalLabel.text = SimParamManager.deliveryParameter.gainMedal.ToString();
                // IsDeliveryRarityWarning returns true, so the warning label is shown every time.
                view_.deliveryWindow.warningLabel.gameObject.SetActive(IsDeliveryRarityWarning());
                SimUserParamUtil.ApplyToUI();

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
                cmdRequest_ = null;
                addCallback_();
                ++phase;
                break;
            case 1:
                // A pending request is checked before Escape, so Escape has no effect once OK has
                // sent the sale.
                if (cmdRequest_ != null) {
                    goto case 100;
                }
                if (UnityEngine.Input.GetKeyDown(KeyCode.Escape)) {
                    OnPressCansel(0);
                }
                if (inputResult_ == null) {
                    break;
                }
                removeCallback_();
                goto case 200;

            //==============================================================================
            case 100:
                phase = 100;
                removeCallback_();
                // Callbacks are removed before the wait. If the request fails, case 0 registers
                // them again.
                WaitRequest(cmdRequest_);
                ++phase;
                break;
            case 101:
                // The equipment list is refetched only after a sale the server accepted; a failed
                // sale goes back to input.
                inputResult_ = cmdRequest_.result as SimWindowInputResult;
                if (SimHttpUtil.IsSuccess(cmdRequest_)) {
                    equipData_ = new SimSeqHttpRequestGetEquipData();
                } else {
                    // Going back to case 0 clears inputResult_ and cmdRequest_. This discards the
                    // result taken from the failed request and lets OK send a new one.
                    goto case 0;
                }
                goto case 102;

            //==============================================================================
            case 102:
                phase = 102;
                // Polled on each call until the refetch is done. Gold is credited only then, from
                // the gainGold the delivery dialog computed.
                if (equipData_ != null) {
                    if (equipData_.request.isDone == false) {
                        break;
                    }
                    GoldUpdate();
                    SimUserParamUtil.ApplyToUI();

                    SimParamManager.jsonEquipDatas = equipData_.jsonResult;
                    equipData_ = null;
                    inputResult_ = new SimWindowInputResult();
                    inputResult_.changeType = SimWindowChangeType.Close;
                }
                if (inputResult_ == null) {
                    break;
                }
                goto case 200;

            //==============================================================================
            case 200:
                // Shared exit. The reverse animation starts once, and case 201 waits for it to
                // stop before passing inputResult_ to Done.
                phase = 200;
                ++phase;
                view_.deliveryWindow.anime.PlayReverse();
                break;
            case 201:
                if (view_.deliveryWindow.anime.isPlaying) {
                    break;
                }
                Done(inputResult_);
                break;
            }
        }

        public override void cmdRelease()
        {
            // Pops the raycast priority that SimOrbSellWindow pushed in its case 100 when it
            // opened this dialog.
            SysUIPanelManager.PopRaycastPriority(SysUILayerId.Dialog);
            Done();
        }

        // コールバックの登録
        void addCallback_()
        {
            view_.deliveryWindow.OkButton.onPressOn += OnPressOk;
            view_.deliveryWindow.NoButton.onPressOn += OnPressCansel;
        }

        // コールバックの解除
        void removeCallback_()
        {
            view_.deliveryWindow.OkButton.onPressOn -= OnPressOk;
            view_.deliveryWindow.NoButton.onPressOn -= OnPressCansel;
        }

        void OnPressOk(int buttonNo)
        {
            // Ignores repeat presses while a request is pending.
            if (cmdRequest_ != null) {
                return;
            }
            requestSell();
        }

        void OnPressCansel(int buttonNo)
        {
            inputResult_ = new SimWindowInputResult();
            inputResult_.changeType = SimWindowChangeType.Close;
            // Storing a fresh parameter object with isDelivery false keeps SimOrbSellWindow from
            // applying any medal gain when it resumes input.
            SimDeliveryParameter param = new SimDeliveryParameter();
            param.deliveryOrbId = 0;
            param.deliveryOrbLevel = 0;
            param.deliveryOrbNum = 0;
            param.gainGold = 0;
            param.gainMedal = 0;
            param.isDelivery = false;
            param.isDialog = false;
            SimParamManager.deliveryParameter = param;
        }

        bool IsDeliveryRarityWarning()
        {
            return true;
        }

        // 売却リクエスト
        void requestSell()
        {
            SimSeqHttpRequestOrbSell orbSellSequence = null;
            orbSellSequence = new SimSeqHttpRequestOrbSell();
            orbSellSequence.orbId = SimParamManager.deliveryParameter.deliveryOrbId;
            orbSellSequence.level = SimParamManager.deliveryParameter.deliveryOrbLevel;
            orbSellSequence.num = SimParamManager.deliveryParameter.deliveryOrbNum;

            // isDelivery is set as soon as the request is issued. SimOrbSellWindow reads it in its
            // next input phase to credit medals and clear the sale fields.
            SimParamManager.deliveryParameter.isDelivery = true;
            // Only the request is kept. Case 1 of cmdInput notices it, and case 100 waits on it.
            cmdRequest_ = orbSellSequence.request;
        }

        void GoldUpdate()
        {
            // Adds the gain the delivery dialog computed as level price times count. Medals are
            // added to coins by SimOrbSellWindow instead.
            SimParamManager.jsonHome.userParam.gold += SimParamManager.deliveryParameter.gainGold;
            inputResult_ = new SimWindowInputResult();
            inputResult_.changeType = SimWindowChangeType.Close;
        }
    }
}
