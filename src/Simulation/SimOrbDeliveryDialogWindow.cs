/*
 * Lets the player pick how many copies of one orb to sell, using a slider and plus/minus buttons,
 * and then either sells at once or hands off to a confirmation window. cmdCreate builds the view
 * and fills it from the orb passed to the constructor. cmdInput is a phase machine: it recomputes
 * the count on every call, waits for a press, the Escape key or a UI result, and closes through a
 * reverse animation. For rarity below 4, the sale request is sent here, gold is credited and the
 * equipment list is refetched. For rarity 4 and up, the amounts go into
 * SimParamManager.deliveryParameter with isDialog set, which SimOrbSellWindow reads to open
 * SimOrbSellDialogWindow.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
    /// <summary>
    /// オーブ売却個数選択ダイアログ
    /// </summary>
    public class SimOrbDeliveryDialogWindow : SimWindowBase
    {
        SimSoulDeliveryDialogView view_;
        SimWindowInputResult inputResult_;
        SimSeqHttpRequestGetEquipData equipData_;
        /// <summary>
        /// Set only by requestSell. While it is non-null, cmdInput leaves the input wait and moves
        /// to the sale phases.
        /// </summary>
        SimSeqHttpRequestOrbSell requestOrbSell_;

        SimJsonOrbData orbData_;
        /// <summary>
        /// Quantity chosen. It is recomputed from the slider on every phase-1 call of cmdInput and
        /// is never below 1.
        /// </summary>
        int sellOrbNum_;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public SimOrbDeliveryDialogWindow(SimJsonOrbData orbData)
        {
            orbData_ = orbData;
        }

        /// <summary>
        /// 初期化処理
        /// </summary>
        /// <returns>ビューのインスタンス</returns>
        public override SimViewBase OnInitialize()
        {
            view_ = new SimSoulDeliveryDialogView();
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
                WaitCommand(view_, view_.cmdCreate);
                ++phase;
                break;
            case 1:
                // Runs only after phase 0 has waited for the view's own creation, because
                // deliveryWindow must exist before Setup is called.
                view_.deliveryWindow.Setup(orbData_);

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
                // Clears pending results so each entry into input starts fresh. The callbacks
                // registered here are removed on both exit paths, in case 1 and in case 100.
                phase = 0;
                inputResult_ = null;
                requestOrbSell_ = null;
                addCallback_();
                SimUIManager.BeginAcceptButtonPress();
                ++phase;
                break;
            case 1:
                // Keeps sellOrbNum_ and the labels in step with the slider, so OnPressOk sells the
                // count last shown.
                SellSoulUpdate();
                if (UnityEngine.Input.GetKeyDown(KeyCode.Escape)) {
                    OnPressCansel(0);
                }
                // Checked before inputResult_. A low-rarity OK press sets requestOrbSell_ and goes
                // to the request phases instead of closing.
                if (requestOrbSell_ != null) {
                    goto case 100;
                }
                // A result set by a handler wins. Otherwise the UI manager's pending result is
                // polled, and the method returns until one exists.
                if (inputResult_ == null) {
                    inputResult_ = SimUIManager.inputResult;
                    if (inputResult_ == null) {
                        return;
                    }
                }
                removeCallback_();
                SimUIManager.EndAcceptButtonPress();
                goto case 200;

            //==============================================================================
            case 100:
                // Input is shut off before the wait, so no further press can start a second
                // request.
                phase = 100;
                removeCallback_();
                SimUIManager.EndAcceptButtonPress();
                ++phase;
                break;
            case 101:
                // Polls the HTTP request on each call. Only after it finishes are its gold and
                // medal values credited.
                if (requestOrbSell_.request.isDone == false) {
                    break;
                }
                GoldUpdate(requestOrbSell_.jsonResult.gold, requestOrbSell_.jsonResult.medal);
                SimUserParamUtil.ApplyToUI();
                requestOrbSell_ = null;

                // Selling changes the owned counts, so the equipment list is fetched again before
                // the window closes.
                equipData_ = new SimSeqHttpRequestGetEquipData();
                ++phase;
                break;
            case 102:
                // equipData_ becomes null once its result is stored. The Close result set here
                // replaces the one GoldUpdate set.
                if (equipData_ != null) {
                    if (equipData_.request.isDone == false) {
                        break;
                    }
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

        /// <summary>
        /// リリースコマンド
        /// </summary>
        public override void cmdRelease()
        {
            // Clears isNew on every soul entry of the cached equipment data. Only if at least one
            // flag was set is a single request sent, and the release waits for it.
            SimSeqHttpRequestSoulIsNewOff isnewOff = null;
            bool update = false;
            foreach (SimJsonSoulData data in SimParamManager.jsonEquipDatas.soul) {
                if (data.isNew) {
                    update = true;
                    data.isNew = false;
                }
            }
            if (update) {
                isnewOff = new SimSeqHttpRequestSoulIsNewOff();
            }
            if (isnewOff != null) {
                WaitSequence(isnewOff);
            }
            // Balances the PushRaycastPriority that SimOrbSellWindow.OnClickCell made when it
            // opened this dialog.
            SysUIPanelManager.PopRaycastPriority(SysUILayerId.Dialog);
            Done();
        }

        // コールバックの登録
        void addCallback_()
        {
            // Every handler added here has a matching removal in removeCallback_, so re-entering
            // input does not subscribe twice.
            view_.deliveryWindow.deliveryButton.onPressOn += OnPressOk;
            view_.deliveryWindow.cancelButton.onPressOn += OnPressCansel;
            view_.deliveryWindow.plusButton.onPressOn += OnPressPlus;
            view_.deliveryWindow.minusButton.onPressOn += OnPressMinus;
        }

        // コールバックの解除
        void removeCallback_()
        {
            view_.deliveryWindow.deliveryButton.onPressOn -= OnPressOk;
            view_.deliveryWindow.cancelButton.onPressOn -= OnPressCansel;
            view_.deliveryWindow.plusButton.onPressOn -= OnPressPlus;
            view_.deliveryWindow.minusButton.onPressOn -= OnPressMinus;
        }

        void OnPressOk(int buttonNo)
        {
            // deliveryOrbNum is written on both paths. For rarity 4 and above, it completes the
            // orb id and level that SimOrbSellWindow.OnClickCell already stored, which the
            // confirmation window sells from.
            SimParamManager.deliveryParameter.deliveryOrbNum = sellOrbNum_;
            if (SimBaseDataUtil.GetBaseData(orbData_).rarity >= 4) {
                inputResult_ = new SimWindowInputResult();
                inputResult_.changeType = SimWindowChangeType.Close;

                // The gold is the level price times the quantity, for example a price of 50 for 3
                // orbs gives 150. The medal value is multiplied by the quantity in the same way.
                SimParamManager.deliveryParameter.gainGold = SimBaseDataUtil.GetOrbLevelBaseData(orbData_.id, orbData_.level).price * sellOrbNum_;
                SimParamManager.deliveryParameter.gainMedal =
                    SimBaseDataUtil.GetOrbLevelBaseData(orbData_.id, orbData_.level).medal * sellOrbNum_;

                // Once this window closes, isDialog tells SimOrbSellWindow to open the
                // confirmation window instead of selling now.
                SimParamManager.deliveryParameter.isDialog = true;
                return;
            }
            // Lower rarities sell at once; cmdInput sees requestOrbSell_ on its next call.
            requestSell();
        }

        void OnPressCansel(int buttonNo)
        {
            inputResult_ = new SimWindowInputResult();
            inputResult_.changeType = SimWindowChangeType.Close;
        }

        void OnPressPlus(int buttonNo)
        {
            // Passes the unequipped owned count and the direction, true for plus and false for
            // minus. SellSoulUpdate then derives the count from the slider value the view sets.
            view_.deliveryWindow.SliderButtonPlusMinus(SimItemUtil.GetNoneEquipPossession(orbData_.id, orbData_.level), true);
        }

        void OnPressMinus(int buttonNo)
        {
            view_.deliveryWindow.SliderButtonPlusMinus(SimItemUtil.GetNoneEquipPossession(orbData_.id, orbData_.level), false);
        }


        // スライダー操作更新
        void SellSoulUpdate()
        {
            // Scales the unequipped owned count by the slider value and truncates it. With 7
            // owned, 0.5 gives 3, while 0.1 gives 0, which the next step raises to 1.
            sellOrbNum_ = (int)(SimItemUtil.GetNoneEquipPossession(orbData_.id, orbData_.level) * view_.deliveryWindow.deliverySlider.value);
            if (sellOrbNum_ == 0) {
                sellOrbNum_ = 1;
            }
            view_.deliveryWindow.selectNum = sellOrbNum_;
            view_.deliveryWindow.nowNumLabel.text = SysTextData.GetText("equip_soul_num", sellOrbNum_.ToString());
            // Shows the same price-times-count figure that OnPressOk stores, updated live as the
            // slider moves.
            view_.deliveryWindow.totalGoldLabel.text = (SimBaseDataUtil.GetOrbLevelBaseData(orbData_.id, orbData_.level).price * sellOrbNum_).ToString();
        }

        // 売却リクエスト
        void requestSell()
        {
            // Only creates and fills the request. Phase 1 of cmdInput reacts to it being non-null,
            // and phase 101 polls it until it completes.
            requestOrbSell_ = new SimSeqHttpRequestOrbSell();
            requestOrbSell_.orbId = orbData_.id;
            requestOrbSell_.level = orbData_.level;
            requestOrbSell_.num = sellOrbNum_;
        }

        // 売却成功・ゴールド加算
        void GoldUpdate(int gold, int medal)
        {
            // Only gold is credited here. The medal amount travels in deliveryParameter, and
            // SimOrbSellWindow adds it to coins when it sees isDelivery.
            SimParamManager.jsonHome.userParam.gold += gold;
            inputResult_ = new SimWindowInputResult();
            inputResult_.changeType = SimWindowChangeType.Close;
            // A new parameter object is stored, so the orb id, level and count set earlier are
            // dropped. Only isDelivery, gainGold and gainMedal are set here.
            SimParamManager.deliveryParameter = new SimDeliveryParameter();
            SimParamManager.deliveryParameter.isDelivery = true;
            SimParamManager.deliveryParameter.gainGold = gold;
            SimParamManager.deliveryParameter.gainMedal = medal;
        }
    }
}
