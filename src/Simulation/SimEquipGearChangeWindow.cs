/*
 * Drives the gear change confirmation window. OnInitialize creates a SimEquipGearChangeView,
 * cmdCreate waits for it and may add a tutorial arrow, and cmdInput is polled as a phase machine
 * that reacts to OK and Cancel callbacks. OK either equips the right gear on the current hunter
 * directly or, when some hunter in the same deck already holds it, asks a Yes/No question and
 * trades the gear. Each path serialises the edited SimParamManager.jsonDeckDatas into a
 * comma-separated equip string for an equip change request. The callbacks talk to cmdInput only
 * through inputResult_, cmdRequest_ and changeRequest_.
 */
using System;
using System.Linq;
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
    //===============================================================
    /**
     * @brief ギア変更確認.
     */
    public class SimEquipGearChangeWindow : SimWindowBase
    {
        //===============================================================
        /**
        * @brief コンストラクタ.
        */
        //---------------------------------------------------------------    
        public SimEquipGearChangeWindow(SimJsonGearData leftGear,
                                        SimJsonGearData rightGear, int deckId, int hunterId)
        {
            // deckId_ is a zero-based index into SimParamManager.jsonDeckDatas, and the
            // server-facing deck number is deckId_ + 1. hunterId_ indexes that deck's hunterData
            // for the hunter being edited.
            leftGearData_ = leftGear;
            rightGearData_ = rightGear;
            deckId_ = deckId;
            hunterId_ = hunterId;
        }
        //==============================================================
        /**
         * 初期化処理
         * @brief 所持ギアを取得する
         * @brief 表示設定を行う
         */
        // --------------------------------------------------------------
        public override SimViewBase OnInitialize()
        {
            // The view is always created as a Gear window. view_ is kept because cmdCreate, the
            // callbacks and cmdInput all reach the buttons through view_.gearEquipChange.
            view_ = new SimEquipGearChangeView(leftGearData_, rightGearData_,
                EquipChangeWindowType.Gear);
            return view_;
        }

        //==============================================================
        /**
         * コマンド生成.
         */
        // --------------------------------------------------------------
        public override void cmdCreate()
        {
            switch (phase)
            {
                case 0:
                    // ビュー生成.
                    WaitCommand(view_, view_.cmdCreate);
                    // The view's own creation command is queued first, so view_.gearEquipChange
                    // exists by phase 1 and its buttons can be touched.
                    phase++;
                    break;
                case 1:
                    // チュートリアル中で装備画面だったら
                    if (SimParamManager.jsonLoginData.nextTutorialId == 8)
                    {
                        // When nextTutorialId is 8, Cancel is disabled and the tutorial arrow is
                        // attached as a child of the OK button's transform, offset by 20 on y.
                        view_.gearEquipChange.buttonCancel.isEnable = false;
                        Vector2 offset = new Vector2(0.0f, 20.0f);
                        WaitCommand(SimUIManager.tutorialArrow, 
                            SimUIManager.tutorialArrow.cmdCreateAsChild, 
                            view_.gearEquipChange.buttonOk.transform, 
                            /*playFlag*/ true, offset);
                    }
                    Done();
                    break;
            }
        }

        //===============================================================
        //! 入力処理.
        //---------------------------------------------------------------    
        public override void cmdInput()
        {
            switch (phase)
            {
                case 0: // 初期化.
                    // Resets the three shared fields so that nothing from an earlier pass remains
                    // before the callbacks are registered again.
                    phase = 0;
                    inputResult_ = null;
                    cmdRequest_ = null;
                    changeRequest_ = null;


                    addCallback_();

                    // ボタン押下 開始.
                    SimUIManager.BeginAcceptButtonPress();

                    phase++;
                    break;

                case 1: // 入力待ち.
                    // Order matters. A pending dialog in cmdRequest_ wins over everything else.
                    // When no dialog is needed, OK sets changeRequest_ together with inputResult_,
                    // so changeRequest_ must be checked before inputResult_ or the change request
                    // would be skipped.
                    if (cmdRequest_ != null)
                    {
                        // 確認ダイアログ待ちへ.
                        goto case 100;
                    }
                    if (changeRequest_ != null)
                    {
                        // 変更通信待ちへ.
                        goto case 200;
                    }
                    if (inputResult_ == null)
                    {
                        // When no callback has set a result, SimUIManager.inputResult is polled,
                        // and null means keep waiting in phase 1. A Top result first switches the
                        // player's active deck through changePlayerHunterRequest, then finishes.
                        inputResult_ = SimUIManager.inputResult;
                        if (inputResult_ == null)
                        {
                            return;
                        }
                        if (inputResult_.changeType == SimWindowChangeType.Top)
                        {
                            changePlayerHunterRequest();
                        }
                    }

                    // Reached with a Close result from Cancel or with a result from SimUIManager,
                    // so the handlers are removed and button acceptance is ended before
                    // completing.
                    removeCallback_();

                    // ボタン受付終了.
                    SimUIManager.EndAcceptButtonPress();

                    // 完了.
                    Done(inputResult_);
                    break;
                // 共通処理.
                case 100:
                    // The phase is set explicitly because this case is entered by goto from phase
                    // 1; after phase++ the next poll resumes at 101.
                    phase = 100;

                    removeCallback_();

                    // ボタン受付終了.
                    SimUIManager.EndAcceptButtonPress();

                    // cmdRequest_
                    WaitRequest(cmdRequest_);
                    phase++;
                    break;

                case 101: // cmdRequest_ 完了待ち.
                    // Yes calls tradeGearData, which builds changeRequest_ and sets a Back result,
                    // then jumps to 200. No completes with a Close result. Any other answer
                    // completes only when the result could be read as a SimWindowInputResult;
                    // otherwise the method returns with phase still 101, so the next poll checks
                    // again.
                    inputResult_ = cmdRequest_.result as SimWindowInputResult;
                    // The dialog result is cast to int and compared with the Yes/No result;
                    // only Yes (trade) falls through to wait for the change request.
                    switch ((int)cmdRequest_.result)
                    {
                        case (int)SimSeqMessageDialog.Result.Yes: // 入れ替え
                            tradeGearData();

                            break;
                        case (int)SimSeqMessageDialog.Result.No: // キャンセル.
                            inputResult_ = new SimWindowInputResult()
                            {
                                changeType = SimWindowChangeType.Close,     // キャンセルを種類を指定.
                            };
                            // 完了.
                            Done(inputResult_);
                            return;
                        default: // その他.
                            if (inputResult_ != null)
                            {
                                // 完了.
                                Done(inputResult_);
                                return;
                            }
                            return;
                    }

                    // 変更通信待ちへ.
                    goto case 200;

                case 200: // 共通処理.
                    // The phase is set explicitly because this case is entered by goto from phase
                    // 1 or 101. The handlers are removed so that no further presses reach the
                    // callbacks.
                    phase = 200;

                    removeCallback_();

                    // ボタン受付終了.
                    SimUIManager.EndAcceptButtonPress();

                    phase++;
                    break;
                case 201:// 変更通信終了待ち.
                    // If a change request exists, each poll breaks until its request reports done.
                    // The returned deck data then replaces SimParamManager.jsonDeckDatas, and a
                    // nonzero nextTutorialId is copied into the login data; zero leaves the
                    // current id as it is. The command then finishes with the result set earlier.
                    if (changeRequest_ != null)
                    {
                        if (!changeRequest_.request.isDone)
                        {
                            break;
                        }
                        SimParamManager.jsonDeckDatas = changeRequest_.jsonResult.deckData;
                        if (changeRequest_.jsonResult.nextTutorialId != 0)
                        {
                            SimParamManager.jsonLoginData.nextTutorialId = changeRequest_.jsonResult.nextTutorialId;
                        }
                        changeRequest_ = null;
                    }
                    Done(inputResult_);
                    break;
            }

        }
        //==============================================================
        /**
         * コールバック登録.
         *
         */
        // --------------------------------------------------------------
        private void addCallback_()
        {
            // Added in cmdInput phase 0 and removed on each exit path of cmdInput: phase 1
            // directly, and the goto targets 100 and 200.
            view_.gearEquipChange.buttonOk.onPressOn += OnPressOk;
            view_.gearEquipChange.buttonCancel.onPressOn += OnPressCansel;
        }
        //==============================================================
        /**
         * コールバック解除.
         *
         */
        // --------------------------------------------------------------
        private void removeCallback_()
        {
            view_.gearEquipChange.buttonOk.onPressOn -= OnPressOk;
            view_.gearEquipChange.buttonCancel.onPressOn -= OnPressCansel;
        }
        //==============================================================
        /**
         * Okボタンが押された時の処理
         */
        // --------------------------------------------------------------
        private void OnPressOk(int buttonNo)
        {
            //確認
            SimJsonHunterData eqiupHunter = checkEquipHunter(rightGearData_);
            // checkEquipHunter scans every hunter of the deck, including the one being edited, so
            // any holder of the right gear leads to the Yes/No dialog. The dialog's request is
            // stored in cmdRequest_, and cmdInput phase 1 picks it up.
            if (eqiupHunter != null)
            {
                // 本当に変更するかの確認
                cmdRequest_ =
                    SimSeqMessageDialog.CreateYesNo(
                        SysTextData.GetText("equip_change_text02"),
                        SysUIPanelId.Dialog
                    ).request;
            }
            else
            {
                // With no holder, the slot is changed locally first, because requestChangeEquip
                // serialises the already edited SimParamManager.jsonDeckDatas.
                changeEquip(rightGearData_); // UI 交換処理.
                requestChangeEquip(); // 交換指示通信.
                inputResult_ = new SimWindowInputResult()
                {
                    changeType = SimWindowChangeType.Back,     // バックを種類を指定.
                };
            }
            //チュートリアルボタン停止
            if (SimUIManager.tutorialArrow != null)
            {
                // Runs on every OK press, whichever branch ran, as long as a tutorial arrow
                // exists.
                WaitCommand(SimUIManager.tutorialArrow,  SimUIManager.tutorialArrow.cmdDestroy); ;
            }
        }
        //==============================================================
        /**
         * Cancelボタンが押された時の処理
         */
        // --------------------------------------------------------------
        private void OnPressCansel(int buttonNo)
        {
            // With no request set, cmdInput phase 1 sees this Close result and finishes.
            inputResult_ = new SimWindowInputResult()
            {
                changeType = SimWindowChangeType.Close,     // キャンセルを種類を指定.
            };
        }
        //==============================================================
        /**
         * 相手に渡して自分がでがを受け取る。
         */
        // --------------------------------------------------------------
        private void tradeGearData()
        {
            // Runs only after the Yes answer. The holder is looked up again here, and the local
            // trade happens before the request so that the equip string contains both hunters' new
            // gear.
            SimJsonHunterData eqiupHunter = checkEquipHunter(rightGearData_);
            tradeEquip(eqiupHunter, rightGearData_); // UI 交換処理.
            requestChangeEquip(); // 交換指示通信.

            inputResult_ = new SimWindowInputResult()
            {
                changeType = SimWindowChangeType.Back,     // バックを種類を指定.
            };
        }
        //==============================================================
        /**
         * 自分の左でがを変更する
         */
        // --------------------------------------------------------------
        private void changeEquip(SimJsonGearData gearData)
        {
            // The slot is chosen from the base data of leftGearData_, not of the gear being
            // equipped. For example, type 115 takes the weapon branch. A missing base data, or a
            // type below 110 other than 101, 102 or 103, changes nothing.
            SimJsonGearBaseData leftBaseData = SimBaseDataUtil.GetBaseData(leftGearData_);
            if (leftBaseData == null) return;
            if (leftBaseData.type >= 110) // 武器.
            {
                SimParamManager.jsonDeckDatas[deckId_].hunterData[hunterId_].weapon = gearData;

            }
            else if (leftBaseData.type == 101) // 兜.
            {
                SimParamManager.jsonDeckDatas[deckId_].hunterData[hunterId_].helmet = gearData;

            }
            else if (leftBaseData.type == 102) // 鎧.
            {
                SimParamManager.jsonDeckDatas[deckId_].hunterData[hunterId_].armor = gearData;

            }
            else if (leftBaseData.type == 103) // 腕.
            {
                SimParamManager.jsonDeckDatas[deckId_].hunterData[hunterId_].gauntlet = gearData;
            }
        }
        //==============================================================
        /**
         * 指定したハンターのギアと自分の左でがを交換する。
         */
        // --------------------------------------------------------------
        private void tradeEquip(SimJsonHunterData hunterData, SimJsonGearData gearData)
        {
            SimJsonGearBaseData leftBaseData = SimBaseDataUtil.GetBaseData(leftGearData_);
            if (leftBaseData == null) return;
            if (leftBaseData.type >= 110) // 武器.
            {
                // The holder's position in the deck picks the replacement weapon id. Positions 1
                // and 2 each have their own id; any other position keeps the first value,
                // including 0, which getHunterId also returns when the holder is not found.
                int hunterId = getHunterId(hunterData);
                int defWeapon = 1110000000;
                if (hunterId == 1)
                {
                    defWeapon = 1130000000;
                }
                else if(hunterId == 2)
                {
                    defWeapon = 1140000000;
                }
                // The edited hunter receives the traded gear, and the previous holder gets a new
                // gear record in the same slot with a fixed id and uniqueId 0.
                SimParamManager.jsonDeckDatas[deckId_].hunterData[hunterId_].weapon = gearData;
                hunterData.weapon = new SimJsonGearData();
                hunterData.weapon.id = defWeapon;
                hunterData.weapon.uniqueId = 0;

            }
            else if (leftBaseData.type == 101) // 兜.
            {
                SimParamManager.jsonDeckDatas[deckId_].hunterData[hunterId_].helmet = gearData;
                hunterData.helmet = new SimJsonGearData();
                hunterData.helmet.id = 1010000000;
                hunterData.helmet.uniqueId = 0;

            }
            else if (leftBaseData.type == 102) // 鎧.
            {
                SimParamManager.jsonDeckDatas[deckId_].hunterData[hunterId_].armor = gearData;
                hunterData.armor = new SimJsonGearData();
                hunterData.armor.id = 1020000000;
                hunterData.armor.uniqueId = 0;

            }
            else if (leftBaseData.type == 103) // 腕.
            {
                SimParamManager.jsonDeckDatas[deckId_].hunterData[hunterId_].gauntlet = gearData;
                hunterData.gauntlet = new SimJsonGearData();
                hunterData.gauntlet.id = 1030000000;
                hunterData.gauntlet.uniqueId = 0;
            }
        }
        //==============================================================
        /**
         * 指定したハンタが自分の何番目かを返す
         * 見つからなかったら、0を返す
         */
        // --------------------------------------------------------------
        private int getHunterId(SimJsonHunterData hunterData)
        {
            // Compares references, so a hunter is found only if it is the same object stored in
            // the deck, as returned by checkEquipHunter.
            for (int i = 0; i < SimParamManager.jsonDeckDatas[deckId_].hunterData.Length; i++)
            {
                if (SimParamManager.jsonDeckDatas[deckId_].hunterData[i] == hunterData)
                {
                    return i;
                }
            }
            return 0;
        }
        //==============================================================
        /**
         *  変更
         */
        // --------------------------------------------------------------
        private void requestChangeEquip()
        {
            // Clears any earlier request before building a new one that covers only the deck at
            // deckId_.
            changeRequest_ = null;

            string equip = string.Empty;
            // For deckId_ 0 the string starts with "1,". Each hunter then adds gender, the weapon,
            // helmet, armor and gauntlet uniqueIds and npcAiType, followed by a moncore block,
            // with a comma after every value.
            equip += (deckId_+1) + ",";
            foreach (SimJsonHunterData newHunterData in SimParamManager.jsonDeckDatas[deckId_].hunterData)
            {
                equip += newHunterData.gender + ",";
                equip += newHunterData.weapon.uniqueId + ",";
                equip += newHunterData.helmet.uniqueId + ",";
                equip += newHunterData.armor.uniqueId + ",";
                equip += newHunterData.gauntlet.uniqueId + ",";
                equip += newHunterData.npcAiType + ",";
                // When CheckSameEquipGearCategory returns false for NoEquip, the fixed block
                // "1,0,0,0,0," is sent. Otherwise the count of moncoreWeapon entries is written,
                // followed by the four moncore uniqueIds for each index. The helmet, armor and
                // gauntlet arrays must therefore be at least as long as moncoreWeapon.
                if (!SimGearUtil.CheckSameEquipGearCategory(newHunterData,
                    (int)GearEquipMoncoreCheck.NoEquip))
                {
                    equip += "1,"; // モンコア装備用数値.
                    equip += 0 + ","; // モンコア装備数.
                    equip += 0 + ","; // モンコア装備数.
                    equip += 0 + ","; // モンコア装備数.
                    equip += 0 + ","; // モンコア装備数.
                }
                else
                {
                    int num = newHunterData.moncoreWeapon.Length;
                    equip += num + ",";

                    // モンコア装備数分.
                    for (int i = 0; i < newHunterData.moncoreWeapon.Length; i++)
                    {
                        equip += newHunterData.moncoreWeapon[i].uniqueId + ",";
                        equip += newHunterData.moncoreHelmet[i].uniqueId + ",";
                        equip += newHunterData.moncoreArmor[i].uniqueId + ",";
                        equip += newHunterData.moncoreGauntlet[i].uniqueId + ",";
                    }
                }
            }
            changeRequest_ = new SimSeqHttpRequestChangeEquip()
            {
                equip = equip,
                deckNo = (deckId_+1),
            };
            // Adds one deckName field per deck, as "1,name", "2,name" and so on, even though equip
            // covers only this deck.
            for (int i = 0; i < SimParamManager.jsonDeckDatas.Count(); i++)
            {
                changeRequest_.AddField("deckName", (i + 1) + "," + SimParamManager.jsonDeckDatas[i].name);
            }
        }

        //==============================================================
        /**
         * 変えようとしているのギアを持っているかを確認する
         */
        // --------------------------------------------------------------
        private SimJsonHunterData checkEquipHunter(SimJsonGearData gearData)
        {
            // Returns the first hunter, in deck order, that has gearData's uniqueId in any of the
            // four main slots. Moncore arrays are not checked, and null means no hunter holds the
            // gear.
            foreach (SimJsonHunterData hunterData in SimParamManager.jsonDeckDatas[deckId_].hunterData)
            {
                // 武器
                if (hunterData.weapon.uniqueId == gearData.uniqueId)
                {
                    return hunterData;
                }
                // 兜
                if (hunterData.helmet.uniqueId == gearData.uniqueId)
                {
                    return hunterData;
                }
                // 鎧
                if (hunterData.armor.uniqueId == gearData.uniqueId)
                {
                    return hunterData;
                }
                // 腕
                if (hunterData.gauntlet.uniqueId == gearData.uniqueId)
                {
                    return hunterData;
                }
            }
            return null;
        }
        //==============================================================
        /**
         * 装備したデッキが選ばれたデッキに切り替わる
         */
        // --------------------------------------------------------------
        private void changePlayerHunter()
        {
            //デッキ番号を変更
            SimParamManager.jsonHome.userParam.deckNo = (deckId_ + 1);

            // deckNo is one-based, so deckId_ 2 becomes deck 3; the first hunter of that deck
            // becomes the player's hunter.
            SimParamManager.jsonPlayerData.hunter = SimParamManager.jsonDeckDatas[deckId_].hunterData[0];
        }
        //==============================================================
        /**
         * チュートリアルの最後なので、切り替え処理
         */
        // --------------------------------------------------------------
        private void changePlayerHunterRequest()
        {
            // The local switch always happens first, so when a nonzero nextTutorialId skips the
            // request below, the active deck and player hunter have still changed.
            changePlayerHunter();
            if (SimParamManager.jsonLoginData.nextTutorialId != 0)
            {

                return;
            }
            string equip = string.Empty;
            // Unlike requestChangeEquip, this serialises every deck and prefixes each block with
            // its one-based number.
            for (int i = 0; i < SimParamManager.jsonDeckDatas.Length; i++)
            {
                equip += (i + 1) + ",";
                foreach (SimJsonHunterData newHunterData in SimParamManager.jsonDeckDatas[i].hunterData)
                {
                    equip += newHunterData.gender + ",";
                    equip += newHunterData.weapon.uniqueId + ",";
                    equip += newHunterData.helmet.uniqueId + ",";
                    equip += newHunterData.armor.uniqueId + ",";
                    equip += newHunterData.gauntlet.uniqueId + ",";
                    equip += newHunterData.npcAiType + ",";
                    {
                        //モンコアの数
                        int num = SimParamManager.Max(
                            newHunterData.moncoreWeapon.Length,
                            newHunterData.moncoreHelmet.Length,
                            newHunterData.moncoreArmor.Length,
                            newHunterData.moncoreGauntlet.Length);
                        // num is the length of the longest of the four moncore arrays, and shorter
                        // arrays are padded with "0,". For lengths 2, 1, 0 and 2, num is 2. Row 0
                        // writes weapon[0], helmet[0], 0, gauntlet[0], and row 1 writes weapon[1],
                        // 0, 0, gauntlet[1].
                        equip += num + ",";

                        // モンコア装備数分.
                        for (int j = 0; j < num; j++)
                        {
                            equip += (newHunterData.moncoreWeapon.Length > j) ? newHunterData.moncoreWeapon[j].uniqueId + "," : "0,";
                            equip += (newHunterData.moncoreHelmet.Length > j) ? newHunterData.moncoreHelmet[j].uniqueId + "," : "0,";
                            equip += (newHunterData.moncoreArmor.Length > j) ? newHunterData.moncoreArmor[j].uniqueId + "," : "0,";
                            equip += (newHunterData.moncoreGauntlet.Length > j) ? newHunterData.moncoreGauntlet[j].uniqueId + "," : "0,";
                        }
                    }
                }
            }
            // deckNo comes from userParam, which changePlayerHunter has just set to deckId_ + 1.
            // This request goes to WaitSequence rather than into changeRequest_, so cmdInput phase
            // 201 does not copy its result back.
            SimSeqHttpRequestChangeEquip request = new SimSeqHttpRequestChangeEquip()
            {
                equip = equip,
                deckNo = SimParamManager.jsonHome.userParam.deckNo,
            };
            for (int i = 0; i < SimParamManager.jsonDeckDatas.Count(); i++)
            {
                request.AddField("deckName", (i + 1) + "," + SimParamManager.jsonDeckDatas[i].name);
            }
            // 装備変更シーケンス生成.
            WaitSequence(request);
        }

        /// <summary>
        /// Created in OnInitialize and used by cmdCreate, the button callbacks and cmdInput.
        /// </summary>
        SimEquipGearChangeView view_;
        /// <summary>
        /// inputResult_, cmdRequest_ and changeRequest_ are written by the button callbacks and
        /// read by cmdInput to choose its next phase.
        /// </summary>
        SimWindowInputResult inputResult_;
        SysCommandRequest cmdRequest_;
        int questId_;
        SimJsonGearData leftGearData_;
        SimJsonGearData rightGearData_;
        int deckId_;
        int hunterId_;
        int gearType_;
        SimSeqHttpRequestChangeEquip changeRequest_;
    }
}
