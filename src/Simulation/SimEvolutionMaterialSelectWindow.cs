/*
 * Lets the player pick which owned gear to spend as material for one recipe slot of a gear
 * evolution. The constructor gathers every owned gear whose id matches the material base id. Each
 * selection is written straight into the shared evolution parameter entry at recipeNumber_, where
 * selectCount counts each gear as its exceedLimit + 1. cmdCreate builds and sorts the icon
 * gallery. cmdInput then runs a phase machine: it registers button callbacks, waits for a sort
 * dialog, a yes/no confirmation or plain input, and finishes with an input result. cmdShow drops
 * favorited gear from the selection when the window is returned to, and Refresh re-derives the dim
 * state and labels after every change.
 */
using DRAROTEC;
using System;
using System.Linq;

namespace Simulation
{
    /// <summary>
    /// 武具進化の素材選択ウィンドウ
    /// </summary>
    public class SimEvolutionMaterialSelectWindow : SimWindowBase
    {
        private SimJsonGearBaseData materialBaseData_   = null;
        /// <summary>
        /// Required material count; selectCount is compared against it to enable OK, dim the
        /// gallery and refuse further additions.
        /// </summary>
        private int needNumber_                         = 0;
        private SimEquipGearSelectViewFast view_        = null;
        private SimWindowInputResult inputResult_       = null;
        private SimSeqSortDialog sortDialog_            = null;
        private SysCommandRequest cmdDialogRequest_     = null;
        private SimSortInfo sortInfo_                   = null;
        private SimSeqHttpRequestGetEquipData equipData_    = null;
        /// <summary>
        /// Index into SimParamManager.evolutionParameter.evolutionMaterial; every read and write of
        /// the selection goes through this entry.
        /// </summary>
        private int recipeNumber_                       = 0;
        /// <summary>
        /// Set by Refresh when selectCount has reached needNumber_; it makes onSetupIcon_ dim every
        /// icon that is not already selected.
        /// </summary>
        private bool isDimAll_                          = false;
        /// <summary>
        /// Gallery callbacks pass an index (num or buttonNo) that is used directly as an index into
        /// this array.
        /// </summary>
        private SimJsonGearData[] gearList_              = null;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="baseData">gearのbaseデータ</param>
        public SimEvolutionMaterialSelectWindow(SimJsonGearBaseData baseData, int needNum, int recipeNum)
            : base()
        {
            materialBaseData_   = baseData;
            needNumber_         = needNum;
            recipeNumber_       = recipeNum;
            // Filters the player's whole gear inventory down to copies of the material gear,
            // compared by base id.
            gearList_           = SimParamManager.jsonEquipDatas.gear.Where(p => p.id == materialBaseData_.id).ToArray();
        }

        /// <summary>初期化命令処理</summary>
        public override SimViewBase OnInitialize()
        {
            // ソート情報
            sortInfo_ = SimSortMemorize.Load(SimSortOccasion.EvolutionMaterialSelect);
            // Replaces whatever attribute filter was saved for this occasion, so every attribute
            // is included when the gallery is sorted.
            sortInfo_.sortAttributes = SimSortAttribute.All;

            // メニュータイトル
            menuTitle = SysTextData.GetText("equip_material_select_title");

            // 表示ビューオブジェクトを作りレイヤー設定
            view_ = new SimEquipGearSelectViewFast(null, 99, SimEquipGearSelectViewParam.EvolutionMaterial);

            return view_;
        }

        /// <summary>produce命令処理</summary>
        public override void cmdCreate()
        {
            // Phase 0 starts the view's own create command and waits for it; phase 1 runs only
            // after that command has finished.
            switch (phase)
            {
                case 0:
                    WaitCommand(view_, view_.cmdCreate);
                    phase++;
                    break;

                case 1:
                    // Anchoring needs the view's panel, which is why this step waits until phase
                    // 1.
                    view_.iconGallery.simScrollView.SetAnchor(SysUIPanelManager.GetPanel(view_.panelId).panel.transform, SimUIScrollView.AnchorType.SelectMaterial);

                    // アイコンコールバック
                    view_.onSetupIcon = onSetupIcon_;

                    // ここから進化選択
                    view_.Sort(gearList_, sortInfo_, false);
                    // Refresh runs before Done so that labels, buttons and icon numbers reflect
                    // any selection already stored in the shared entry from an earlier visit.
                    Refresh();

                    Done();
                    break;
                default:
                    break;
            }
        }

        /// <summary>execute命令の処理</summary>
        public override void cmdInput()
        {
            switch (phase)
            {
                // Clears the results and dialogs of any earlier pass so that phase 1 starts clean;
                // phase 101 comes back here when the player chooses to redo the selection.
                case 0:
                    // コールバック登録
                    phase = 0;
                    inputResult_ = null;
                    sortDialog_ = null;
                    cmdDialogRequest_ = null;
                    Refresh();
                    addCallback_();
                    SimUIManager.BeginAcceptButtonPress();
                    phase++;
                    break;

                // Called repeatedly. It checks, in priority order, for a pending sort dialog, a
                // pending confirmation dialog and then UI input, because button callbacks fill
                // these fields in between calls.
                case 1:
                    // ソートダイアログの表示チェック
                    if (sortDialog_ != null)
                    {
                        // Setting 200 and then incrementing leaves the phase at 201, so the next
                        // call reads the closed dialog's result.
                        phase = 200;

                        // ダイアログ終了を検出するためコールバック登録を解除する
                        removeCallback_();
                        SimUIManager.EndAcceptButtonPress();
                        // ソートダイアログ終了を待つ
                        WaitSequence(sortDialog_);
                        phase++;
                        break;
                    }

                    // キャンセルボタン(決定) ダイアログの処理
                    if (cmdDialogRequest_ != null)
                    {
                        // As with the sort dialog, 100 then ++ leaves the phase at 101, where the
                        // confirmation result is read.
                        phase = 100;
                        removeCallback_();
                        SimUIManager.EndAcceptButtonPress();
                        WaitRequest(cmdDialogRequest_);
                        phase++;
                        break;
                    }

                    // リクエストを受け取る
                    if (inputResult_ == null)
                    {
                        // 通常の入力
                        inputResult_ = SimUIManager.inputResult;

                        // 取得できなかったらまだ入力待ち
                        if (inputResult_ == null)
                        {
                            // No input yet: the phase stays at 1 and the callbacks remain
                            // registered.
                            return;
                        }

                        // A Back request goes through OnPressOK so that the same warning checks
                        // apply. OnPressOK either opens a confirmation dialog or overwrites
                        // inputResult_ with Back, and the Back result falls through to Done below.
                        if (inputResult_.changeType == SimWindowChangeType.Back)
                        {
                            OnPressOK(0);
                            // ダイアログ(on)
                            if (cmdDialogRequest_ != null)
                            {
                                phase = 100;
                                removeCallback_();
                                SimUIManager.EndAcceptButtonPress();
                                WaitRequest(cmdDialogRequest_);
                                phase++;
                                break;
                            }
                        }
                    }

                    // コールバック登録を解除する
                    removeCallback_();
                    SimUIManager.EndAcceptButtonPress();
                    // 入力が取れたら終了
                    Done(inputResult_);
                    break;

                // Same transition as the dialog branch of phase 1, so entering phase 100 directly
                // waits on the confirmation request in the same way.
                case 100:
                    phase = 100;
                    removeCallback_();
                    SimUIManager.EndAcceptButtonPress();
                    WaitRequest(cmdDialogRequest_);
                    phase++;
                    break;

                case 101:
                    phase = 101;

                    // Result 1 restarts the selection by re-running phase 0 at once. Result 2 ends
                    // the window with Back. Any other value leaves the phase at 101, so the next
                    // call reads the result again.
                    switch ((int)cmdDialogRequest_.result)
                    {
                        case 1:
                            // 素材選択をやり直す
                            phase = 0;
                            cmdInput();
                            break;
                        case 2:
                            inputResult_ = new SimWindowInputResult() { changeType = SimWindowChangeType.Back };
                            phase = 102;
                            Done(inputResult_);
                            break;
                        default: break;
                    }
                    break;
                case 102:
                    phase = 102;

                    // Repeats Done with the Back result stored by phase 101.
                    Done(inputResult_);
                    break;

                // Same transition as the sort branch of phase 1: it waits for the sort dialog and
                // then moves to 201.
                case 200:
                    phase = 200;

                    // ダイアログ終了を検出するためコールバック登録を解除する
                    removeCallback_();
                    SimUIManager.EndAcceptButtonPress();
                    // ソートダイアログ終了を待つ
                    WaitSequence(sortDialog_);
                    phase++;
                    break;
                case 201:
                    // lastRequest holds the result of the sequence just waited on. The dialog is
                    // released first, and a non-null result ends the window with it.
                    inputResult_ = lastRequest.result as SimWindowInputResult;
                    DestroySortDialog();
                    if (inputResult_ != null)
                    {
                        Done(inputResult_);
                        break;
                    }
                    break;
                default: break;
            }
        }

        /// <summary>show命令処理</summary>
        public override void cmdShow()
        {
            // args[0] carries how the window is being shown; Back means returning from a window
            // opened on top of this one.
            SimWindowChangeType type = (SimWindowChangeType)args[0];

            // When the window is returned to, favorited gear is taken out of the selection and
            // selectCount is reduced, before the base show runs.
            if (type == SimWindowChangeType.Back)
            {
                //お気に入りの素材を外す
                BackSceneFavorite();
            }

            SimUIManager.ticker.Setup(10068);
            // The base show runs as a self command with the same change type, and this command
            // then completes.
            SelfCommand(() => base.cmdShow(), args[0]);
            Done();
        }

        /// <summary>アイコンの設定</summary>
        private void onSetupIcon_(int num, SimUICommonIcon icon)
        {
            // The icon shows the 1-based slot that holds this gear, or 0 when it is not selected.
            // For example, a gear stored in materialGear[2] shows 3.
            bool setFlag = false;
            icon.gearIcon.selection = 0;
            for (int i = 0; i < SimParamManager.evolutionParameter.evolutionMaterial[recipeNumber_].materialGear.Length; i++)
            {
                if (gearList_[num] == SimParamManager.evolutionParameter.evolutionMaterial[recipeNumber_].materialGear[i])
                {
                    icon.gearIcon.selection = i + 1;
                    setFlag = true;
                    break;
                }
            }

            if (!setFlag)
            {
                icon.gearIcon.selection = 0;
            }

            // Once the required count is met, only selected icons stay active, so the player can
            // deselect but not add. Otherwise favorited gear and gear that checkEquipHunter
            // reports as used by a hunter are dimmed.
            if (isDimAll_)
            {
                icon.button.isDim = !setFlag;
            }
            else
            {
                icon.button.isDim = icon.gearIcon.isFavorite || (view_.checkEquipHunter(gearList_[num]) != null);
            }
        }

        /// <summary>コールバック登録</summary>
        private void addCallback_()
        {
            // Must stay paired with removeCallback_. cmdInput removes the handlers before every
            // wait and phase 0 adds them again, so each handler is subscribed once while input is
            // accepted.
            view_.buttonSort.button.onPressOn += OnPressSortButton;
            view_.iconGallery.onClickWithoutDim += OnPressIcon;
            view_.iconGallery.onLongTap += OnLongPressIcon;
            view_.selectMaterial.ResetButton.onPressOn += OnPressReset;
            view_.selectMaterial.OkButton.onPressOn += OnPressOK;
        }

        /// <summary>コールバック登録解除</summary>
        private void removeCallback_()
        {
            view_.buttonSort.button.onPressOn -= OnPressSortButton;
            view_.iconGallery.onClickWithoutDim -= OnPressIcon;
            view_.iconGallery.onLongTap -= OnLongPressIcon;
            view_.selectMaterial.ResetButton.onPressOn -= OnPressReset;
            view_.selectMaterial.OkButton.onPressOn -= OnPressOK;
        }

        /// <summary>ソートボタンを押した時の処理 </summary>
        private void OnPressSortButton(int buttonNo)
        {
            CreateSortDialog();
        }

        /// <summary>ソートダイアログを作る</summary>
        private void CreateSortDialog()
        {
            // Repeated presses before cmdInput phase 1 picks up the dialog do not create a second
            // one.
            if (sortDialog_ != null)
            {
                return;
            }

            // The dialog starts with the current sort info and gallery count, and later gallery
            // count changes are forwarded to it. DestroySortDialog undoes both subscriptions.
            sortDialog_ = new SimSeqSortDialog(sortInfo_, SimSortDialogType.Gear, view_.iconGalleryNum);
            sortDialog_.OnSortInfoChange += onSortInfoChange_;
            view_.OnIconGalleryNumChange += sortDialog_.SetIconGalleryNum;
        }

        /// <summary>ソートダイアログを破棄する</summary>
        private void DestroySortDialog()
        {
            if (sortDialog_ == null)
            {
                return;
            }

            sortDialog_.OnSortInfoChange -= onSortInfoChange_;
            view_.OnIconGalleryNumChange -= sortDialog_.SetIconGalleryNum;
            sortDialog_ = null;
        }

        /// <summary>ソート情報変更(ただし、元確認ダイアログを使ってるので、本当の変更ではない)</summary>
        private void onSortInfoChange_(SimSortInfo sortInfo)
        {
            // で、一時的に記憶しておいて、
            sortInfo_ = sortInfo;

            // ソート実行
            view_.Sort(gearList_, sortInfo_, false);
        }


        /// <summary>
        /// Toggles this gear in or out of the selection, then refreshes counts, buttons and icon
        /// numbers.
        /// </summary>
        private void OnPressIcon(int buttonNo)
        {
            MaterialGearCheck(gearList_[buttonNo]);
            Refresh();
        }

        /// <summary>
        /// Sets a Next result that opens a detail view of the pressed gear; cmdInput phase 1 picks
        /// it up and ends the window with it. The weapon id comes from the first hunter of the
        /// first deck.
        /// </summary>
        private void OnLongPressIcon(int buttonNo)
        {
            inputResult_ = new SimWindowInputResult()
            {
                changeType = SimWindowChangeType.Next,
                nextWindow = new SimGearDetailWindow(
                    gearList_[buttonNo], 
                    SimParamManager.jsonDeckDatas[0].hunterData[0].weapon.id, 
                    SimParamManager.jsonPlayerData.hunter.gender, 
                    gearList_[buttonNo].uniqueId, false)
                    {
                        enableSkillMatch = true
                    },
            };
        }

        private void OnPressReset(int buttonNo)
        {
            // Clears the selection by replacing the slots with a fresh array of 10 empty entries
            // and zeroing the count.
            SimParamManager.evolutionParameter.evolutionMaterial[recipeNumber_].materialGear = new SimJsonGearData[10];
            SimParamManager.evolutionParameter.evolutionMaterial[recipeNumber_].selectCount = 0;
            Refresh();
        }

        private void OnPressOK(int buttonNo)
        {
            SimEvolutionMaterial data = SimParamManager.evolutionParameter.evolutionMaterial[recipeNumber_];

            string comment = string.Empty;
            // Scans the filled slots in order until the first empty one. A gear above level 1
            // selects the text02 warning but keeps scanning, because a gear with exceedLimit above
            // 0 takes precedence with text03 and ends the scan. Example: slots [level 3, exceed 0]
            // and [level 1, exceed 2] give text03.
            for (int i = 0; i < data.materialGear.Length; i++)
            {
                if (data.materialGear[i] == null)
                {
                    break;
                }

                if (data.materialGear[i].level > 1)
                {
                    comment = "equip_evolution_dialog_text02";
                }

                if (data.materialGear[i].exceedLimit > 0)
                {
                    comment = "equip_evolution_dialog_text03";
                    break;
                }
            }

            // Without a warning, the Back result ends the window directly. Otherwise a yes/no
            // dialog request is stored for cmdInput to wait on.
            if (comment == string.Empty)
            {
                inputResult_ = SimWindowInputResult.Back;
            }
            else
            {
                cmdDialogRequest_ = SimSeqMessageDialog.CreateYesNo(SysTextData.GetText(comment)).request;
            }
        }

        /// <summary>
        /// 素材武具の選択処理
        /// </summary>
        /// <param name="gearData">選択された武具</param>
        /// <returns>素材武具スロット位置</returns>
        private int MaterialGearCheck(SimJsonGearData gearData)
        {
            // Works as a toggle. Because filled slots are kept contiguous, reaching an empty slot
            // means the gear is not yet selected, so it goes there. Meeting the gear first removes
            // it. The return value is the 1-based slot on insert, otherwise 0.
            SimEvolutionMaterial evolutionMaterial = SimParamManager.evolutionParameter.evolutionMaterial[recipeNumber_];

            // 素材武具ならば空きスロットにインサート
            for (int i = 0; i < evolutionMaterial.materialGear.Length; i++)
            {
                if (evolutionMaterial.materialGear[i] == null)
                {
                    // Only an already full count blocks an insert, so one heavy gear can
                    // overshoot. Example: need 3, count 2, adding a gear with exceedLimit 2 gives
                    // count 5.
                    if (evolutionMaterial.selectCount >= needNumber_)
                    {
                        return 0;
                    }
                    evolutionMaterial.materialGear[i] = gearData;
                    // Each gear counts as exceedLimit + 1. With need 3, a single gear with
                    // exceedLimit 2 satisfies the recipe.
                    evolutionMaterial.selectCount += gearData.exceedLimit + 1;
                    return i + 1; // 素材位置
                }
                else if (evolutionMaterial.materialGear[i] == gearData)
                {
                    evolutionMaterial.selectCount -= gearData.exceedLimit + 1;
                    evolutionMaterial.materialGear[i] = null;
                    MaterialGearNumberDown(i + 1);
                    // Closes the gap left by the removal so the slots stay contiguous.
                    MaterialGearAdjust(i);
                    return 0;
                }
            }
            // Reached only when every slot is full and the gear is not among them.
            return 0;
        }

        /// <summary>
        /// 素材武具の番号を更新
        /// </summary>
        private void MaterialGearNumberDown(int startNo)
        {

        }

        /// <summary>
        /// 素材武具に抜けがないようにする
        /// </summary>
        private void MaterialGearAdjust(int startNo)
        {
            // Shifts every slot after startNo down by one and empties the last slot. Example: [A,
            // null, C, D] with startNo 1 becomes [A, C, D, null]. OnPressOK and BackSceneFavorite
            // rely on this when they stop at the first null.
            SimEvolutionMaterial evolutionMaterial = SimParamManager.evolutionParameter.evolutionMaterial[recipeNumber_];

            // 以降繰り上げ
            for (int i = startNo; i < evolutionMaterial.materialGear.Length - 1; i++)
            {
                evolutionMaterial.materialGear[i] = evolutionMaterial.materialGear[i + 1];
            }

            // 最後のスロットを空に
            int final = evolutionMaterial.materialGear.Length - 1;
            evolutionMaterial.materialGear[final] = null;
        }

        /// <summary>
        /// ウィンドウの表示更新
        /// </summary>
        private void Refresh()
        {
            SimEvolutionMaterial evolutionMaterial = SimParamManager.evolutionParameter.evolutionMaterial[recipeNumber_];
            SimUIEvolutionSelect obj_ = view_.selectMaterial;

            // Set before the gallery refresh so that icon setup reads the current dim mode.
            isDimAll_ = evolutionMaterial.selectCount >= needNumber_;

            // 武器屋_武具進化 素材選択ウィンドウ // 必要数 表示文字列フォーマット= "/{0}", needNumber_
            obj_.needNumberLabel.text = "/" + needNumber_.ToString();

            SelectNumberUpdate();

            view_.iconGallery.Refresh();
        }

        public void SelectNumberUpdate()
        {
            SimEvolutionMaterial evolutionMaterial  = SimParamManager.evolutionParameter.evolutionMaterial[recipeNumber_];
            SimUIEvolutionSelect obj_               = view_.selectMaterial;

            // 選択数、OKボタンと色表示
            if (evolutionMaterial.selectCount >= needNumber_)
            {
                obj_.selectNumber.color = UnityEngine.Color.white;
                obj_.OkButton.isEnable = true;
            }
            else
            {
                obj_.selectNumber.color = UnityEngine.Color.red;
                obj_.OkButton.isEnable = false;
            }

            // リセットボタン
            if (evolutionMaterial.selectCount > 0)
            {
                obj_.ResetButton.isEnable = true;
            }
            else
            {
                obj_.ResetButton.isEnable = false;
            }

            // 選択数表示
            obj_.selectNumber.text = evolutionMaterial.selectCount.ToString();
        }

        private void BackSceneFavorite()
        {
            SimEvolutionMaterial evolutionMaterial = SimParamManager.evolutionParameter.evolutionMaterial[recipeNumber_];

            // After a favorite is removed, the shift pulls the next gear into the same index, and
            // --i re-checks it. For example, [favA, favB, C] becomes [C] with both favorites'
            // weights subtracted.
            for (int i = 0; i < evolutionMaterial.materialGear.Length; i++)
            {
                if (evolutionMaterial.materialGear[i] == null)
                {
                    break;
                }

                if (evolutionMaterial.materialGear[i].favorite)
                {
                    evolutionMaterial.selectCount -= evolutionMaterial.materialGear[i].exceedLimit + 1;
                    evolutionMaterial.materialGear[i] = null;
                    MaterialGearNumberDown(i + 1);
                    MaterialGearAdjust(i);
                    --i;
                }
            }
        }
    }
}
