/*
 * Runs the alchemy screen for one lineup item as a phased command window around a SimAlchemyView.
 * OnInitialize replaces the shared SimParamManager.evolutionParameter with one material slot per
 * recipe entry. Selection windows, auto-select and the view's enable check all read and write
 * those slots. cmdCreate loads the equipment list before building the view. cmdInput works as a
 * state machine: it registers button handlers, waits for a handler or the UI manager to supply a
 * result, and runs confirmation dialogs. It then sends the trade request, refreshes the equipment
 * list and item holdings, and shows the rewards. Handlers only set fields that cmdInput polls on
 * later calls.
 */
using UnityEngine;
using System;
using DRAROTEC;

namespace Simulation
{
    public class SimAlchemyWindow : SimWindowBase
    {
        /// <summary>
        /// Created in OnInitialize and returned to the base class; its panels exist only after the
        /// cmdCreate phase 1 wait has finished.
        /// </summary>
        SimAlchemyView view_;
        SimWindowInputResult inputResult_;

        /// <summary>
        /// Set by button handlers and polled in cmdInput phase 1; phase 0 clears both so an old
        /// dialog is not acted on twice.
        /// </summary>
        SysCommandRequest cmdDialogRequest_;
        SysCommandRequest cmdOverDialogRequest_;

        //ギアデータ
        private SimSeqHttpRequestGetEquipData equipData_ = null;
        // 錬金素材データ
        private SimJsonAlchemyData alchemyData_ = null;

        /// <summary>
        /// The trade request; its count and jsonResult are read again after success to update
        /// exchange counts and show rewards.
        /// </summary>
        private SimSeqHttpRequestAlchemyTrade alchemyRequest_ = null;
        private SimSeqHttpRequestItemGet itemGetRequest_ = null;

        //錬金回数
        private int alchemyCount_;

        /// <summary>
        /// Set once a single-reward dialog window has been opened; the next pass through cmdInput
        /// phase 0 then jumps straight to phase 107 to finish.
        /// </summary>
        private bool isAlchemyEnd_;

        /// <summary>
        /// Sent as the exchangeId of the trade request, together with the selected item's
        /// alchemyId.
        /// </summary>
        private int exchangeId_;
        private SimJsonAlchemyLineupData lineupData_;

        /// <summary>
        /// buttonNo selects which lineup entry this window works on; the lineup itself is kept so
        /// its exchange counter can be updated and passed to the count dialog.
        /// </summary>
        public SimAlchemyWindow(SimJsonAlchemyLineupData lineupData, int buttonNo)
        {
            this.alchemyData_ = lineupData.itemData[buttonNo];
            this.exchangeId_ = lineupData.exchangeId;
            lineupData_ = lineupData;
        }

        /// <summary>
        /// Prepares state before any phase runs: an equipment data request for cmdCreate to poll,
        /// the view, and a fresh shared evolution parameter sized to this recipe.
        /// </summary>
        public override SimViewBase OnInitialize()
        {
            menuTitle = SysTextData.GetText("title_alchemy_material");

            equipData_ = new SimSeqHttpRequestGetEquipData();
            view_ = new SimAlchemyView(alchemyData_);

            // Replaces any earlier shared parameter, so selections from another screen do not
            // carry over.
            SimParamManager.evolutionParameter = new SimEvolutionParameter();
            SimParamManager.evolutionParameter.evolutionGear = null;
            SimParamManager.evolutionParameter.evolutionMaterial = new SimEvolutionMaterial[alchemyData_.recipeData.Length];
            SimParamManager.evolutionParameter.originalGear = null;
            // Both counts start at 1, so the first cmdInput phase 0 finds them equal and does not
            // reset the slots.
            SimParamManager.evolutionParameter.count = 1;

            alchemyCount_ = 1;

            SimParamManager.evolutionParameter.originalGear = null;
            SimParamManager.evolutionParameter.evolutionGear = null;

            // Every slot is filled because UpdateView, IsMaterialOver and IsMaterialOrb read each
            // one without a null check.
            for (int i = 0; i < alchemyData_.recipeData.Length; i++)
            {
                SimParamManager.evolutionParameter.evolutionMaterial[i] = new SimEvolutionMaterial();
            }

            isAlchemyEnd_ = false;

            return view_;
        }

        /// <summary>
        /// Phase 0 waits for the equipment list, phase 1 waits for the view's own cmdCreate, and
        /// phase 2 completes.
        /// </summary>
        public override void cmdCreate()
        {
            switch (phase)
            {
                case 0:
                    if (equipData_.request.isDone == false)
                    {
                        break;
                    }

                    // On failure a new request replaces the old one and phase stays 0, so loading
                    // repeats until it succeeds.
                    if (equipData_.isFail)
                    {
                        equipData_ = new SimSeqHttpRequestGetEquipData();
                    }
                    else
                    {
                        // The shared equipment list is stored before the view is built;
                        // auto-select and other screens read it from SimParamManager.
                        SimParamManager.jsonEquipDatas = equipData_.jsonResult;
                        ++phase;
                    }
                    break;

                case 1:
                    // Starts the view's cmdCreate and advances; phase 2 runs only once that wait
                    // has ended.
                    WaitCommand(view_, view_.cmdCreate);
                    ++phase;
                    break;

                case 2:
                    Done();
                    break;
            }
        }

        // UIが切り替わって表示が始まるタイミングで呼ばれる
        public override void cmdShow()
        {
            // args[0] carries the change type; Back is used when returning to this window.
            SimWindowChangeType changeType = (SimWindowChangeType)(args[0]);

            if (changeType == SimWindowChangeType.Back)
            {
                // On Back the material icons, buttons and enabled state are rebuilt from the
                // current shared slots before the window is shown.
                view_.alchemyMaterial.MaterialGearIconReSetup(alchemyData_);
                view_.alchemyMaterial.MaterialButtonDisplay(alchemyData_);
                view_.UpdateView(alchemyCount_);
            }

            SimUIManager.ticker.Setup(10078);

            // 元のshowコマンドを実行する
            SelfCommand(base.cmdShow, args[0]);

            Done();
        }


        /// <summary>
        /// Phases: 0 prepares and registers handlers, 1 waits for input, 200 to 202 handle the
        /// material-excess dialog, 100 to 107 handle confirmation, the trade, data refresh and
        /// rewards.
        /// </summary>
        public override void cmdInput()
        {
            //状態遷移（擬似StateMachine）
            switch (phase)
            {
                case 0:
                    phase = 0;

                    inputResult_ = null;
                    cmdDialogRequest_ = null;
                    cmdOverDialogRequest_ = null;

                    // After a single-reward dialog, returning here skips handler setup and
                    // finishes in phase 107.
                    if (isAlchemyEnd_)
                    {
                        
                        phase = 107;
                        break;
                    }
                    // Handlers are added on each entry to phase 0; every path that leaves phase 1,
                    // or later returns here, removes them first, so they are not registered twice.
                    addCallback_();

                    SimUIManager.BeginAcceptButtonPress();

                    // A different shared count means the count dialog changed it; the slots are
                    // cleared because the old selection was sized for the old count. For example,
                    // going from 1 to 3 empties every slot before the panels are rebuilt.
                    if (alchemyCount_ != SimParamManager.evolutionParameter.count)
                    {
                        alchemyCount_ = SimParamManager.evolutionParameter.count;
                        for (int i = 0; i < alchemyData_.recipeData.Length; i++)
                        {
                            SimParamManager.evolutionParameter.evolutionMaterial[i] = new SimEvolutionMaterial();
                        }
                        view_.alchemyMaterial.ReSetup(alchemyData_, alchemyCount_);
                        view_.alchemyMaterial.MaterialGearIconReSetup(alchemyData_);
                        view_.alchemyMaterial.MaterialButtonDisplay(alchemyData_);
                        view_.UpdateView(alchemyCount_);
                    }

                    phase++;
                    break;

                case 1:
                    // 素材超過確認
                    if (cmdOverDialogRequest_ != null)
                    {
                        // The excess dialog is checked before the confirmation dialog, and goto
                        // runs phase 200 in this same call.
                        phase = 200;
                        goto case 200;
                    }
                    // 錬金確認
                    if (cmdDialogRequest_ != null)
                    {
                        phase = 100;
                        goto case 100;
                    }

                    // A handler may already have set inputResult_; otherwise the UI manager's
                    // result is polled, and null keeps phase at 1 for the next call.
                    if (inputResult_ == null)
                    {
                        inputResult_ = SimUIManager.inputResult;
                        if (inputResult_ == null)
                        {
                            break;
                        }
                    }

                    // Leaving with Back drops the shared parameter so no other screen sees these
                    // selections.
                    if (inputResult_.changeType == SimWindowChangeType.Back)
                    {
                        SimParamManager.evolutionParameter = null;
                    }
                    removeCallback_();
                    SimUIManager.EndAcceptButtonPress();
                    Done(inputResult_);
                    break;

                case 200:

                    removeCallback_();
                    SimUIManager.EndAcceptButtonPress();
                    // Waits for the yes/no dialog; phase 201 then reads its result.
                    WaitRequest(cmdOverDialogRequest_);
                    phase++;
                    break;

                case 201:
                    // 素材超過確認
                    int result = (int)cmdOverDialogRequest_.result;
                    // Yes builds the confirmation dialog through RequestDiaLog and goes to 202; a
                    // result other than Yes or No leaves phase at 201 so it is read again on the
                    // next call.
                    if (result == (int)SimSeqMessageDialog.Result.Yes)
                    {
                        RequestDiaLog();
                        phase++;
                    }
                    else if (result == (int)SimSeqMessageDialog.Result.No)
                    {
                        // No returns to phase 0, which re-registers handlers and input acceptance
                        // removed in phase 200.
                        goto case 0;
                    }
                    break;

                // Sets 100 without goto, so the confirmation dialog wait starts on the next call.
                case 202:
                    phase = 100;
                    break;

                case 100:

                    removeCallback_();
                    SimUIManager.EndAcceptButtonPress();
                    // cmdDialogRequest_ was set either by OnPressStartAlchemy or by RequestDiaLog
                    // in phase 201.
                    WaitRequest(cmdDialogRequest_);
                    phase++;
                    break;

                case 101:
                    // 錬金確認
                    result = (int)cmdDialogRequest_.result;

                    if (result == (int)SimSeqMessageDialog.Result.Yes)
                    {
                        phase++;
                        // phase is advanced first; RequestAlchemy builds the trade request that
                        // phase 102 polls.
                        RequestAlchemy();
                    }
                    else if (result == (int)SimSeqMessageDialog.Result.No)
                    {
                        goto case 0;
                    }
                    break;

                case 102:
                    if(alchemyRequest_.request.isDone == false)
                    {
                        break;
                    }

                    // After a successful trade the equipment list is fetched again so
                    // SimParamManager.jsonEquipDatas matches the server state.
                    if (alchemyRequest_.isSuccess)
                    {
                        ++phase;
                        equipData_ = new SimSeqHttpRequestGetEquipData();
                        break;
                    }
                    else if (alchemyRequest_.isFail)
                    {
                        goto case 0;
                    }
                    break;

                case 103:
                    if (equipData_.request.isDone == false)
                    {
                        break;
                    }

                    // Same retry rule as cmdCreate: a failed refresh is replaced and repeated
                    // until it succeeds.
                    if (equipData_.isFail)
                    {
                        equipData_ = new SimSeqHttpRequestGetEquipData();
                    }
                    else
                    {
                        SimParamManager.jsonEquipDatas = equipData_.jsonResult;
                        ++phase;
                    }
                    break;
                case 104:
                    // The item holdings request is created here and polled in phase 105.
                    itemGetRequest_ = new SimSeqHttpRequestItemGet();
                    // The lineup limit is lowered only when positive; with exchange 5 and a count
                    // of 2 it becomes 3, while 0 or below is left unchanged.
                    if (lineupData_.exchange > 0)
                    {
                        lineupData_.exchange -= alchemyRequest_.count;
                    }
                    ++phase;
                    break;
                case 105:
                    if (itemGetRequest_.request.isDone == false)
                    {
                        break;
                    }

                    if (itemGetRequest_.isFail)
                    {
                        itemGetRequest_ = new SimSeqHttpRequestItemGet();
                    }
                    else
                    {
                        SimParamManager.jsonItemGet = itemGetRequest_.jsonResult;

                        // With no rewards the window simply goes back.
                        if (alchemyRequest_.jsonResult.multiReward.Length == 0)
                        {
                            Done(new SimWindowInputResult { changeType = SimWindowChangeType.Back });
                            break;
                        }

                        // Exactly one reward group holding one item opens the single-item dialog;
                        // the extra text is added only when presentBox is nonzero.
                        if (alchemyRequest_.jsonResult.multiReward.Length == 1
                            && alchemyRequest_.jsonResult.multiReward[0].reward.Length == 1)
                        {
                            string text = (alchemyRequest_.jsonResult.presentBox != 0)
                                ? SysTextData.GetText("alchemy_max_goto_present") : string.Empty;
                            Done(new SimWindowInputResult { changeType = SimWindowChangeType.Open, nextWindow = new SimItemGetDialogWindow(text, alchemyRequest_.jsonResult.multiReward[0].reward[0]) });
                            // Marks the trade as finished so the next cmdInput phase 0 jumps to
                            // 107 when this window regains control.
                            isAlchemyEnd_ = true;
                        }
                        else
                        {
                            // Any other reward shape goes to phase 106, which shows the
                            // multi-reward dialog for the first group.
                            ++phase;
                        }
                    }
                    break;
                case 106:
                    
                    // Waits for the multi-reward dialog, then phase 107 refreshes the holdings and
                    // goes back.
                    WaitSequence(new SimSeqItemMultiDialog(alchemyRequest_.jsonResult.multiReward[0], alchemyRequest_.jsonResult.itemName));
                    ++phase;
                    break;

                case 107:
                    // The currency fields are refreshed from the new item data before leaving with
                    // Back.
                    itemCountReset();
                    Done(new SimWindowInputResult { changeType = SimWindowChangeType.Back });
                    break;
            }
        }

        //イベントハンドラ追加
        private void addCallback_()
        {
            //各素材ボタン
            for (int i = 0; i < alchemyData_.recipeData.Length; i++)
            {
                // buttonNo is set to the slot index so OnPressMaterialSelect can pick the matching
                // recipe entry; materialButton needs an entry for every recipe slot.
                view_.alchemyMaterial.materialButton[i].buttonNo = i;
                view_.alchemyMaterial.materialButton[i].onPressOn += OnPressMaterialSelect;

                // Gear icons can be null for a slot, so the handler is attached only where an icon
                // exists.
                if (view_.alchemyMaterial.materialGearIcon[i] != null)
                {
                    view_.alchemyMaterial.materialGearIcon[i].button.buttonNo = i;
                    view_.alchemyMaterial.materialGearIcon[i].button.onPressOn += OnPressMaterialSelect;
                }
            }

            //入手先確認ボタン
            if (alchemyData_.itemType == 3)
            {
                // The forecast handler is attached only for this item type; removeCallback_ uses
                // the same test so add and remove stay paired.
                view_.alchemyStatus.itemButton.onPressOn += OnPressForecast;
            }

            //もどる
            view_.alchemyButton.changeButton.onPressOn += OnPressBack;
            // The change button leads back and the start button begins the confirmation flow.
            view_.alchemyButton.startButton.onPressOn += OnPressStartAlchemy;

            //自動選択
            view_.randomButton.onPressOn += OnPressAutoSelect;

            // The count button opens the count dialog; the new count is picked up from the shared
            // parameter in phase 0.
            view_.countButton.onPressOn += OnPressCountChange;

        }

        //イベントハンドラ削除
        private void removeCallback_()
        {
            // Mirrors addCallback_ exactly, including the null icon check and the item type test.
            for (int i = 0; i < alchemyData_.recipeData.Length; i++)
            {
                view_.alchemyMaterial.materialButton[i].onPressOn -= OnPressMaterialSelect;
                if (view_.alchemyMaterial.materialGearIcon[i] != null)
                {
                    view_.alchemyMaterial.materialGearIcon[i].button.onPressOn -= OnPressMaterialSelect;
                }
            }
            //入手先確認ボタン
            if (alchemyData_.itemType == 3)
            {
                view_.alchemyStatus.itemButton.onPressOn -= OnPressForecast;
            }
            view_.alchemyButton.changeButton.onPressOn -= OnPressBack;
            view_.alchemyButton.startButton.onPressOn -= OnPressStartAlchemy;
            view_.randomButton.onPressOn -= OnPressAutoSelect;
            view_.countButton.onPressOn -= OnPressCountChange;
        }


        // 装備品プレートが押された
        private void OnPressGearIcon(int buttonNo)
        {

            // Slot 0 shows the original gear and slot 1 the evolution gear; any other number
            // leaves inputResult_ unchanged. The weapon id comes from deck 0 and the gender from
            // the current deck.
            if (0 == buttonNo)
            {
                inputResult_ = new SimWindowInputResult
                {
                    changeType = SimWindowChangeType.Next,
                    nextWindow = new SimGearDetailWindow(
                        SimParamManager.evolutionParameter.originalGear, SimParamManager.jsonDeckDatas[0].hunterData[0].weapon.id,
                        SimParamManager.jsonDeckDatas[SimParamManager.jsonHome.userParam.deckNo - 1].hunterData[0].gender,
                        SimParamManager.evolutionParameter.originalGear.uniqueId,
                        false,
                        -1
                        )
                };

            }
            else if (1 == buttonNo)
            {
                inputResult_ = new SimWindowInputResult
                {
                    changeType = SimWindowChangeType.Next,
                    nextWindow = new SimGearDetailWindow(
                        SimParamManager.evolutionParameter.evolutionGear, SimParamManager.jsonDeckDatas[0].hunterData[0].weapon.id,
                        SimParamManager.jsonDeckDatas[SimParamManager.jsonHome.userParam.deckNo - 1].hunterData[0].gender,
                        SimParamManager.evolutionParameter.evolutionGear.uniqueId,
                        false,
                        -1
                        )
                };
            }
        }

        // 錬金実行
        private void OnPressStartAlchemy(int buttonNo)
        {
            // If any gear slot holds more than the recipe needs, a yes/no dialog comes first and
            // phase 201 calls RequestDiaLog on Yes.
            if (IsMaterialOver())
            {
                cmdOverDialogRequest_ = SimSeqMessageDialog.CreateYesNo(SysTextData.GetText("alchemy_dialog_text02"), SysUIPanelId.Dialog).request;
                return;
            }

            RequestDiaLog();
        }

        private void RequestDiaLog()
        {
            string text = SysTextData.GetText("alchemy_dialog_text01");
            // The orb warning is appended only when a selected material gear carries an orb.
            if (IsMaterialOrb())
            {
                text += "\n\n" + SysTextData.GetText("equip_orb_error_text01");
            }

            // Stored for cmdInput phase 1, which moves to phase 100 to wait for the answer.
            cmdDialogRequest_ = SimSeqMessageDialog.CreateYesNo(text, SysUIPanelId.Dialog).request;
        }

        private void OnPressBack(int buttonNo)
        {
            // Only sets the result; cmdInput phase 1 removes handlers and completes with it.
            inputResult_ = new SimWindowInputResult { changeType = SimWindowChangeType.Back };
        }

        /// <summary>
        /// buttonNo is the slot index set in addCallback_, used to pass that recipe entry and index
        /// to the selection window.
        /// </summary>
        private void OnPressMaterialSelect(int buttonNo)
        {
            //装備タップ
            inputResult_ = new SimWindowInputResult { changeType = SimWindowChangeType.Next, nextWindow = new SimAlchemyMaterialSelectWindow(alchemyData_.recipeData[buttonNo], buttonNo) };
        }


        private void OnPressForecast(int buttonNo)
        {
            // Shows the item's forecast text in a confirmation dialog while input handling
            // continues.
            WaitSequence(SimSeqMessageDialog.CreateConfirm(
                SysTextData.GetText("alchemy_forecast"), alchemyData_.forecast, SysUIPanelId.Dialog));
        }

        // 錬金処理リクエスト作成
        private void RequestAlchemy()
        {
            // The request carries the item, the lineup and the count; gear ids are added below as
            // sacrifice fields.
            alchemyRequest_ = new SimSeqHttpRequestAlchemyTrade();
            alchemyRequest_.alchemyId = alchemyData_.alchemyId;
            alchemyRequest_.exchangeId = exchangeId_;
            alchemyRequest_.count = alchemyCount_;

            string sacrificeIds = string.Empty;
            // With no slots the request is sent with only these three fields set.
            if (SimParamManager.evolutionParameter.evolutionMaterial.Length == 0)
            {
                return;
            }

            // Slots are filled from index 0, so the first null ends the list. Ids are joined with
            // a trailing comma; for example 11 and 12 give "11,12,". Slots 0 to 5 map to
            // sacrifice1 to sacrifice6, so this code reads six slots once any exist.
            if (SimParamManager.evolutionParameter.evolutionMaterial[0].materialGear[0] != null)
            {
                for (int i = 0; i < SimParamManager.evolutionParameter.evolutionMaterial[0].materialGear.Length; i++)
                {
                    if (SimParamManager.evolutionParameter.evolutionMaterial[0].materialGear[i] == null)
                    {
                        break;
                    }
                    sacrificeIds += SimParamManager.evolutionParameter.evolutionMaterial[0].materialGear[i].uniqueId.ToString() + ",";
                }
                alchemyRequest_.sacrifice1 = sacrificeIds;
                sacrificeIds = string.Empty;
            }
            // Same joining as slot 0, producing sacrifice2 from slot 1; the string is reset
            // afterward for the next slot.
            if (SimParamManager.evolutionParameter.evolutionMaterial[1].materialGear[0] != null)
            {
                for (int i = 0; i < SimParamManager.evolutionParameter.evolutionMaterial[1].materialGear.Length; i++)
                {
                    if (SimParamManager.evolutionParameter.evolutionMaterial[1].materialGear[i] == null)
                    {
                        break;
                    }
                    sacrificeIds += SimParamManager.evolutionParameter.evolutionMaterial[1].materialGear[i].uniqueId.ToString() + ",";
                }
                alchemyRequest_.sacrifice2 = sacrificeIds;
                sacrificeIds = string.Empty;
            }
            if (SimParamManager.evolutionParameter.evolutionMaterial[2].materialGear[0] != null)
            {
                for (int i = 0; i < SimParamManager.evolutionParameter.evolutionMaterial[2].materialGear.Length; i++)
                {
                    if (SimParamManager.evolutionParameter.evolutionMaterial[2].materialGear[i] == null)
                    {
                        break;
                    }
                    sacrificeIds += SimParamManager.evolutionParameter.evolutionMaterial[2].materialGear[i].uniqueId.ToString() + ",";
                }
                alchemyRequest_.sacrifice3 = sacrificeIds;
                sacrificeIds = string.Empty;
            }
            if (SimParamManager.evolutionParameter.evolutionMaterial[3].materialGear[0] != null)
            {
                for (int i = 0; i < SimParamManager.evolutionParameter.evolutionMaterial[3].materialGear.Length; i++)
                {
                    if (SimParamManager.evolutionParameter.evolutionMaterial[3].materialGear[i] == null)
                    {
                        break;
                    }
                    sacrificeIds += SimParamManager.evolutionParameter.evolutionMaterial[3].materialGear[i].uniqueId.ToString() + ",";
                }
                alchemyRequest_.sacrifice4 = sacrificeIds;
                sacrificeIds = string.Empty;
            }
            if (SimParamManager.evolutionParameter.evolutionMaterial[4].materialGear[0] != null)
            {
                for (int i = 0; i < SimParamManager.evolutionParameter.evolutionMaterial[4].materialGear.Length; i++)
                {
                    if (SimParamManager.evolutionParameter.evolutionMaterial[4].materialGear[i] == null)
                    {
                        break;
                    }
                    sacrificeIds += SimParamManager.evolutionParameter.evolutionMaterial[4].materialGear[i].uniqueId.ToString() + ",";
                }
                alchemyRequest_.sacrifice5 = sacrificeIds;
                sacrificeIds = string.Empty;
            }
            if (SimParamManager.evolutionParameter.evolutionMaterial[5].materialGear[0] != null)
            {
                for (int i = 0; i < SimParamManager.evolutionParameter.evolutionMaterial[5].materialGear.Length; i++)
                {
                    if (SimParamManager.evolutionParameter.evolutionMaterial[5].materialGear[i] == null)
                    {
                        break;
                    }
                    sacrificeIds += SimParamManager.evolutionParameter.evolutionMaterial[5].materialGear[i].uniqueId.ToString() + ",";
                }
                alchemyRequest_.sacrifice6 = sacrificeIds;
                sacrificeIds = string.Empty;
            }
        }

        /// <summary>
        /// Every counted slot is cleared; gear slots are then refilled to num times the current
        /// count, while other slots stay empty.
        /// </summary>
        private void OnPressAutoSelect(int buttonNo)
        {
            int count = 0;

            for (int i = 0; i < alchemyData_.recipeData.Length; i++)
            {
                //何も設定されていなければ何もしない
                if (alchemyData_.recipeData[i].num == 0)
                {
                    continue;
                }
                SimParamManager.evolutionParameter.evolutionMaterial[i] = new SimEvolutionMaterial();

                if (SimItemUtil.GetItemType(alchemyData_.recipeData[i].itemId[0]) == SimItemType.Gear)
                {
                    SelectLecipeGear(alchemyData_.recipeData[i].itemId[0], alchemyData_.recipeData[i].num * alchemyCount_, i);
                    count += SimParamManager.evolutionParameter.evolutionMaterial[i].selectCount;
                }
            }

            // A zero total means no eligible gear was found in any slot, so an information dialog
            // is shown without being awaited.
            if (count == 0)
            {
                // 該当する装備が無い
                SimSeqMessageDialog.CreateConfirm(SysTextData.GetText("equip_random_none_text"), SysUIPanelId.Dialog);
            }

            // Refreshes the material buttons and the start button state from the new selections.
            view_.alchemyMaterial.MaterialButtonDisplay(alchemyData_);
            view_.UpdateView(alchemyCount_);
        }


        /// <summary>
        /// 素材ギアの検索指定を行う
        /// </summary>
        private void SelectLecipeGear(int gearId, int recipeMax, int materialIndex)
        {
            // searchIndex is the next free position in the slot's materialGear array and carries
            // over across all four passes below.
            int searchIndex = 0;

            //リストのコピー.
            SimJsonGearData[] tmp = new SimJsonGearData[SimParamManager.jsonEquipDatas.gear.Length];

            // The shared list is copied so the sort below does not reorder
            // SimParamManager.jsonEquipDatas.gear.
            for (int i = 0; i < SimParamManager.jsonEquipDatas.gear.Length; i++)
            {
                tmp[i] = SimParamManager.jsonEquipDatas.gear[i];
            }

            // Sorted by ascending level, so each pass takes lower-level gear first; Array.Sort is
            // not stable, so gear at equal levels may come in any order.
            Array.Sort(tmp, this.GetLevelSort());


            // レベル1、磨き無し　(優先度 大)
            foreach (SimJsonGearData data in tmp)
            {
                //選択数チェック
                if (SimParamManager.evolutionParameter.evolutionMaterial[materialIndex].selectCount >= recipeMax)
                {
                    // Each pass stops once the slot holds enough; later passes then also break at
                    // once.
                    break;
                }

                //条件
                // レベル = 1
                if (data.level > 1 || data.awakeCount > 0)
                {
                    continue;
                }
                // お気に入り無し
                // 限界突破 0
                // 狩人セットギアではないこと
                if (data.id == gearId
                    && data.favorite == false
                    && data.exceedLimit == 0
                    && !this.isEquipHunter(data))
                {
                    SimParamManager.evolutionParameter.evolutionMaterial[materialIndex].materialGear[searchIndex] = data;
                    // 選択数をインクリメント
                    SimParamManager.evolutionParameter.evolutionMaterial[materialIndex].selectCount++;
                    searchIndex++;
                }
            }

            // レベル2以上　(優先度 小)
            foreach (SimJsonGearData data in tmp)
            {
                //選択数チェック
                if (SimParamManager.evolutionParameter.evolutionMaterial[materialIndex].selectCount >= recipeMax)
                {
                    break;
                }

                //条件
                // レベル > 1
                if (data.level == 1 || data.awakeCount > 0)
                {
                    continue;
                }
                // お気に入り無し
                // 限界突破 0
                // 狩人セットギアではないこと
                if (data.id == gearId
                    && data.favorite == false
                    && data.exceedLimit == 0
                    && !this.isEquipHunter(data))
                {
                    SimParamManager.evolutionParameter.evolutionMaterial[materialIndex].materialGear[searchIndex] = data;
                    // 選択数をインクリメント
                    SimParamManager.evolutionParameter.evolutionMaterial[materialIndex].selectCount++;
                    searchIndex++;
                }
            }

            // 限界突破ギア (優先度 極小)
            foreach (SimJsonGearData data in tmp)
            {
                // Pass 3 takes limit-broken gear, which counts as exceedLimit plus 1. For example,
                // needing 4 with 2 already chosen, one piece with exceedLimit 2 adds 3 and gives
                // 5, which IsMaterialOver will report.
                if (SimParamManager.evolutionParameter.evolutionMaterial[materialIndex].selectCount >= recipeMax)
                {
                    break;
                }

                //条件
                // レベル > 1
                if (data.level == 1 || data.awakeCount > 0)
                {
                    continue;
                }
                // お気に入り無し
                // 限界突破済み
                // 狩人セットギアではないこと
                if (data.id == gearId
                    && data.favorite == false
                    && data.exceedLimit > 0
                    && !this.isEquipHunter(data))
                {
                    SimParamManager.evolutionParameter.evolutionMaterial[materialIndex].materialGear[searchIndex] = data;
                    // 選択数をインクリメント
                    SimParamManager.evolutionParameter.evolutionMaterial[materialIndex].selectCount += (data.exceedLimit + 1);
                    searchIndex++;
                }
            }

            // 覚醒経験済み (優先度 最小)
            foreach (SimJsonGearData data in tmp)
            {
                //選択数チェック
                if (SimParamManager.evolutionParameter.evolutionMaterial[materialIndex].selectCount >= recipeMax)
                {
                    break;
                }

                //条件
                // 覚醒済み
                if (data.awakeCount == 0)
                {
                    continue;
                }
                // お気に入り無し
                // 狩人セットギアではないこと
                if (data.id == gearId
                    && data.favorite == false
                    && !this.isEquipHunter(data))
                {
                    SimParamManager.evolutionParameter.evolutionMaterial[materialIndex].materialGear[searchIndex] = data;
                    // 選択数をインクリメント
                    SimParamManager.evolutionParameter.evolutionMaterial[materialIndex].selectCount += (data.exceedLimit + 1);
                    searchIndex++;
                }
            }
        }

        // 指定したギアが狩人装備かチェックする
        private bool isEquipHunter(SimJsonGearData gearData)
        {
            // Compares by uniqueId against the weapon, helmet, armor and gauntlet of every hunter
            // in every deck, returning at the first match.
            foreach (SimJsonDeckData deckData in SimParamManager.jsonDeckDatas)
            {
                foreach (SimJsonHunterData hunterData in deckData.hunterData)
                {
                    if (hunterData.weapon.uniqueId == gearData.uniqueId)
                    {
                        return true;
                    }
                    if (hunterData.helmet.uniqueId == gearData.uniqueId)
                    {
                        return true;
                    }
                    if (hunterData.armor.uniqueId == gearData.uniqueId)
                    {
                        return true;
                    }
                    if (hunterData.gauntlet.uniqueId == gearData.uniqueId)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// 装備レベル昇順ソート取得デリゲート
        /// </summary>
        private Comparison<SimJsonGearData> GetLevelSort()
        {
            return delegate (SimJsonGearData p, SimJsonGearData q)
            {
                // A negative result orders p first, giving ascending level; for example levels 3
                // and 5 give -2.
                return p.level - q.level;
            };
        }

        // 素材にオーブが付いているか判別する
        private bool IsMaterialOrb()
        {
            // Returns true as soon as any selected gear in any slot has a non-null orb with a
            // nonzero uniqueId; each slot's scan stops at its first empty entry.
            foreach (SimEvolutionMaterial data in SimParamManager.evolutionParameter.evolutionMaterial)
            {
                for (int j = 0; j < data.materialGear.Length; j++)
                {
                    if (data.materialGear[j] == null)
                    {
                        break;
                    }

                    foreach (SimJsonOrbData orbData in data.materialGear[j].orb)
                    {
                        if (orbData == null)
                        {
                            continue;
                        }
                        if (orbData.uniqueId != 0)
                        {
                            return true;
                            
                        }
                    }
                }
                
            }
            return false;
        }

        // 擬似錬金レシピで要求された設定数を上回っていないか判別する
        private bool IsMaterialOver()
        {
            // Single-id non-gear entries are skipped. For example, num 2 at count 2 needs 4, so 5
            // selected returns true. recipeData must have as many entries as the slot array, which
            // OnInitialize guarantees.
            for (int i = 0; i < SimParamManager.evolutionParameter.evolutionMaterial.Length; i++)
            {
                if (alchemyData_.recipeData[i].itemId.Length == 1
                    && SimItemUtil.GetItemType(alchemyData_.recipeData[i].itemId[0]) != SimItemType.Gear)
                {
                    continue;
                }
                if (SimParamManager.evolutionParameter.evolutionMaterial[i].selectCount
                    > alchemyData_.recipeData[i].num * alchemyCount_)
                {
                    return true;
                }
            }
            return false;
        }

        private void itemCountReset()
        {
            // Copies current item holdings into the home user parameters, then pushes them to the
            // UI.
            SimParamManager.jsonHome.userParam.gold = SimItemUtil.GetItemNumber(10000001);
            SimParamManager.jsonHome.userParam.cp = SimItemUtil.GetItemNumber(10000002);
            SimParamManager.jsonHome.userParam.coin = SimItemUtil.GetItemNumber(10000003);
            SimParamManager.jsonHome.userParam.fp = SimItemUtil.GetItemNumber(10000004);
            SimParamManager.jsonHome.userParam.license = SimItemUtil.GetItemNumber(10000005);
            SimParamManager.jsonHome.userParam.potStamina = SimItemUtil.GetItemNumber(20000001);
            SimParamManager.jsonHome.userParam.potPower = SimItemUtil.GetItemNumber(20000002);
            SimParamManager.jsonHome.userParam.ticket = SimItemUtil.GetItemNumber(20000003);
            SimParamManager.jsonHome.userParam.orbToreru = SimItemUtil.GetItemNumber(20000006);
            SimUserParamUtil.ApplyToUI();

            // Lowers this item's own exchange counter by the count just traded.
            alchemyData_.exchange -= alchemyCount_;
        }

        private void OnPressCountChange(int buttonNo)
        {
            // Passes the lineup's remaining exchange count to the count dialog; the new count
            // comes back through the shared parameter and is applied in phase 0.
            inputResult_ = new SimWindowInputResult { changeType = SimWindowChangeType.Open, nextWindow = new SimAlchemyCountDialogWindow(alchemyData_,  lineupData_.exchange)};

            // Raises raycast priority to the dialog layer so the count dialog receives input.
            SysUIPanelManager.PushRaycastPriority(SysUILayerId.Dialog);
        }
    }
}
