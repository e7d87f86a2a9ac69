/*
 * Runs the window where the player fills the exploration's monster slots from their breed list.
 * Creation fetches the monster list for exploreId_ from the server, retrying while the response
 * code is nonzero, then builds the view with it and applies the remembered sort settings. The
 * slots live in the shared SimParamManager.jsonExploreData.monsters array, kept packed from the
 * front. Pressing an icon fills the first empty slot or removes that monster and shifts later ones
 * down, and Refresh then updates dimming and the percent list. cmdInput is a phase loop that
 * listens for buttons, hands off to the sort dialog or a command request, and on a Back result
 * sends the chosen ids to the server before closing.
 */
using DRAROTEC;

namespace Simulation
{
    public class SimExploreBreedSelectWindow : SimWindowBase
    {
        private SimExploreBreedSelectView view_;
        /// <summary>
        /// Non-null until a list response with res 0 arrives; cmdCreate polls it.
        /// </summary>
        private SimSeqHttpRequestExploreMonsterList httpRequest_;
        private SimWindowInputResult inputResult_;
        private SimSeqSortDialog sortDialog_;
        private SysCommandRequest cmdRequest_;
        private SimSortRule sortRule_ = SimSortRule.Numerical;
        private SimSortAttribute sortAttributes_ = SimSortAttribute.All;
        private SimSortOrder sortOrder_;
        /// <summary>
        /// Rarity tab index 0..4, matching the button numbers assigned in addCallback_ and the
        /// cases in the view's filter.
        /// </summary>
        private int selectedTab_;
        private int exploreId_;
        private SimJsonExploreMonsterList monsterList_;
        /// <summary>
        /// True when every slot is filled; onSetupIcon_ then dims all unselected icons.
        /// </summary>
        private bool isDimAll_;

        public SimExploreBreedSelectWindow(int exploreId)
        {
            exploreId_ = exploreId;
        }

        /// <summary>
        /// Loads the stored sort rule, attributes and order for this screen into the fields before
        /// anything uses them, and creates the list request that cmdCreate polls.
        /// </summary>
        public override SimViewBase OnInitialize()
        {
            SimSortMemorize.Load(SimSortOccasion.BreedSelect, ref sortRule_, ref sortAttributes_, ref sortOrder_);
            menuTitle = SysTextData.GetText("breed_list_title");
            view_ = new SimExploreBreedSelectView();
            httpRequest_ = new SimSeqHttpRequestExploreMonsterList()
            {
                exploreId = exploreId_,
            };
            return view_;
        }

        public override void cmdCreate()
        {
            switch (phase)
            {
                case 0:
                    if(httpRequest_ != null)
                    {
                        if (!httpRequest_.request.isDone) { return; }
                        SimJsonExploreMonsterList response = httpRequest_.jsonResult;
                        // A nonzero res replaces the request with a fresh one and waits again, so
                        // creation goes on only once a list with res 0 arrives.
                        if (response.res != 0)
                        {
                            httpRequest_ = new SimSeqHttpRequestExploreMonsterList()
                            {
                                exploreId = exploreId_,
                            };
                            return;
                        }
                        monsterList_ = response;
                        httpRequest_ = null;
                    }
                    // The list is passed as the view's first argument, which the view's cmdCreate
                    // reads.
                    WaitCommand(view_, view_.cmdCreate, monsterList_);
                    ++phase;
                    break;
                case 1:
                    // The hook is attached and Sort is run only after the view has built its
                    // gallery. Refresh needs both monsterList_ and the view's percent list.
                    view_.onSetupIcon = onSetupIcon_;
                    view_.Sort(sortRule_, sortAttributes_, selectedTab_, SimSortOrder.Decending);
                    Refresh();
                    ++phase;
                    break;
                case 2:
                    Done();
                    break;
            }
        }

        /// <summary>
        /// Phase 1 is the listening loop. Each exit jumps to a base phase (100, 200 or 300) and
        /// then increments it, so the pass after the wait runs the matching x01 case. That case
        /// either finishes the window or returns to phase 0 to listen again.
        /// </summary>
        public override void cmdInput()
        {
            switch (phase)
            {
                // Callbacks are added on every entry to phase 0, so every path out of phase 1
                // removes them first; otherwise handlers would fire twice after a return.
                case 0:
                    phase = 0;
                    inputResult_ = null;
                    sortDialog_ = null;
                    cmdRequest_ = null;
                    addCallback_();
                    SimUIManager.BeginAcceptButtonPress();
                    ++phase;
                    break;
                case 1:
                    // A pending command request takes priority, then the sort dialog, then a
                    // direct input result.
                    if (cmdRequest_ != null)
                    {
                        phase = 200;
                        removeCallback_();
                        SimUIManager.EndAcceptButtonPress();
                        WaitRequest(cmdRequest_);
                        ++phase;
                        break;
                    }
                    if (sortDialog_ != null)
                    {
                        phase = 100;
                        removeCallback_();
                        SimUIManager.EndAcceptButtonPress();
                        WaitSequence(sortDialog_);
                        ++phase;
                        break;
                    }
                    // inputResult_ may already be set by the OK button; otherwise the UI manager's
                    // result is polled, and while both are null nothing has been pressed yet.
                    if (inputResult_ == null)
                    {
                        inputResult_ = SimUIManager.inputResult;
                        if (inputResult_ == null)
                        {
                            return;
                        }
                    }
                    removeCallback_();
                    SimUIManager.EndAcceptButtonPress();
                    // Back, which the OK button also produces, first sends the slot selection; any
                    // other result closes the window at once.
                    if (inputResult_.changeType == SimWindowChangeType.Back)
                    {
                        phase = 300;
                        WaitSequence(SetupMonsterSetRequest());
                        ++phase;
                        break;
                    }
                    Done(inputResult_);
                    break;
                // Unsubscribing here keeps a later dialog from reaching this handler twice.
                case 101:
                    sortDialog_.onSortChange -= OnSortChange;
                    sortDialog_ = null;
                    phase = 0;
                    break;
                case 201:
                    // A command result that is not a window input result sends the loop back to
                    // listening.
                    inputResult_ = cmdRequest_.result as SimWindowInputResult;
                    if (inputResult_ != null)
                    {
                        Done(inputResult_);
                        break;
                    }
                    phase = 0;
                    break;
                case 301:
                    // A failed send keeps the window open and listening, with the slots as they
                    // are.
                    if (!SimHttpUtil.IsSuccess(lastRequest))
                    {
                        phase = 0;
                        break;
                    }
                    Done(inputResult_);
                    break;

            }
        }
        public override void cmdShow()
        {
            SimUIManager.ticker.Setup(10112);
            SelfCommand(base.cmdShow, args[0]);
            Done();
        }
        /// <summary>
        /// Phase 0 requests the detail of the monster id given as the first argument. Phase 1
        /// finishes with a Next result that opens the profile window built from that response.
        /// </summary>
        public void cmdMonsterPedia()
        {
            switch (phase)
            {
                case 0:
                    WaitSequence(new SimSeqHttpRequestMonsterDetail()
                    {
                        monsterId = (int)args[0],
                    });
                    ++phase;
                    break;
                case 1:
                    Done(new SimWindowInputResult()
                    {
                        changeType = SimWindowChangeType.Next,
                        nextWindow = new SimMonsterDetailProfileWindow(((SimJsonMonsterDetail)lastRequest.result).monster),
                    });
                    break;
            }
        }

        private void addCallback_()
        {
            view_.buttonSort.button.onPressOn += OnPressSortButton;
            view_.percentList.buttonOk.onPressOn += OnPressOkButton;
            view_.percentList.buttonReset.onPressOn += OnPressResetButton;

            view_.iconGallery.onClick += OnPressIcon;

            // Tabs are numbered from 0 upward in their order, and that number becomes selectedTab_
            // in OnPressTab.
            int tab = 0;
            foreach (var equipTabIcon in view_.tabRarity.tabButton)
            {
                equipTabIcon.button.buttonNo = tab;
                equipTabIcon.button.onPressOn += OnPressTab;
                tab++;
            }
        }
        private void removeCallback_()
        {
            view_.buttonSort.button.onPressOn -= OnPressSortButton;
            view_.percentList.buttonOk.onPressOn -= OnPressOkButton;
            view_.percentList.buttonReset.onPressOn -= OnPressResetButton;
            view_.iconGallery.onClick -= OnPressIcon;
            foreach (var equipTabIcon in view_.tabRarity.tabButton)
            {
                equipTabIcon.button.onPressOn -= OnPressTab;
            }
        }

        private void OnPressIcon(int buttonNo)
        {
            // buttonNo is a gallery index, which follows the filtered itemDatas_ in the view, not
            // this unfiltered list, so the monster is taken from the gallery's data.
            MaterialGearCheck(view_.iconGallery.datas[buttonNo].breedData);
            // Recounts the slots so icon dimming and the percent list follow the change.
            Refresh();
        }
        private void OnPressSortButton(int buttonNo)
        {
            sortDialog_ = new SimSeqSortDialog(sortRule_, sortAttributes_, sortOrder_, SimSortDialogType.Breed, string.Empty);
            sortDialog_.onSortChange += OnSortChange;
        }
        private void OnPressOkButton(int buttonNo)
        {
            inputResult_ = new SimWindowInputResult()
            {
                changeType = SimWindowChangeType.Back,
            };
        }
        /// <summary>
        /// Empties every slot without resizing the array, so its length stays the slot count.
        /// </summary>
        private void OnPressResetButton(int buttonNo)
        {
            for(int loop = 0; loop < SimParamManager.jsonExploreData.monsters.Length; loop++)
            {
                SimParamManager.jsonExploreData.monsters[loop] = null;
            }
            Refresh();
        }
        /// <summary>
        /// Re-sorts and saves only when something changed; the saved values are what OnInitialize
        /// loads the next time.
        /// </summary>
        private void OnSortChange(SimSortRule sortRule, SimSortAttribute sortAttributes, SimSortOrder sortOrder)
        {
            if (sortRule_ != sortRule || sortAttributes_ != sortAttributes || sortOrder_ != sortOrder)
            {
                sortRule_ = sortRule;
                sortAttributes_ = sortAttributes;
                sortOrder_ = sortOrder;
                view_.Sort(sortRule_, sortAttributes_, selectedTab_, sortOrder_);
                SimSortMemorize.Save(SimSortOccasion.BreedSelect, sortRule_, sortAttributes_, sortOrder_);
            }
        }

        private void OnPressTab(int buttonNo)
        {
            selectedTab_ = buttonNo;
            view_.Sort(sortRule_, sortAttributes_, selectedTab_, sortOrder_);
        }


        /// <summary>
        /// While the slots stay packed, a monster that is already chosen is met before the first
        /// empty slot. Returns the 1-based slot that was filled, or 0 when the monster was removed
        /// or no slot was free; with every slot full and the monster absent, nothing changes.
        /// </summary>
        private int MaterialGearCheck(SimJsonBreedMonsterData breedData)
        {
            //空きの枠を探す
            for (int loop = 0; loop < SimParamManager.jsonExploreData.monsters.Length; loop++)
            {
                //空き
                if (SimParamManager.jsonExploreData.monsters[loop] == null)
                {
                    //モンスター登録
                    SimParamManager.jsonExploreData.monsters[loop] = new SimJsonExploreMonsterData();
                    SimParamManager.jsonExploreData.monsters[loop].monsterId = breedData.id;
                    SimParamManager.jsonExploreData.monsters[loop].monsterLv = breedData.level;
                    return loop + 1;
                }
                //素材と同じインスタンスの時は外す
                else if (SimParamManager.jsonExploreData.monsters[loop].monsterId == breedData.id)
                {
                    SimParamManager.jsonExploreData.monsters[loop] = null;
                    MaterialGearAdjust(loop);
                    Refresh();
                    return 0;
                }
            }
            //空き無しそのままで返る
            return 0;
        }

        /// <summary>
        /// Shifts every slot after startNo down by one and clears the last, keeping the slots
        /// packed. With three slots [A, B, C] and startNo 1, slot 1 takes C to give [A, C, C], and
        /// then the last slot is nulled to give [A, C, null].
        /// </summary>
        void MaterialGearAdjust(int startNo)
        {
            for (int loop = startNo; loop < SimParamManager.jsonExploreData.monsters.Length - 1; loop++)
            {
                SimParamManager.jsonExploreData.monsters[loop] = SimParamManager.jsonExploreData.monsters[loop + 1];
            }

            int maxNo = SimParamManager.jsonExploreData.monsters.Length - 1;
            SimParamManager.jsonExploreData.monsters[maxNo] = null;
        }

        private void Refresh()
        {
            //全枠にモンスターが設定されているか
            int selectCnt = 0;
            // Counting stops at the first null, which equals the filled count because the slots
            // stay packed.
            foreach (var explore_gear in SimParamManager.jsonExploreData.monsters)
            {
                if (explore_gear == null)
                    break;
                selectCnt++;
            }

            // With three slots all filled, isDimAll_ is true; with zero slots it is also true,
            // since 0 >= 0.
            isDimAll_ = selectCnt >= SimParamManager.jsonExploreData.monsters.Length;

            view_.iconGallery.Refresh();

            view_.percentList.Setup(SimParamManager.jsonExploreData, monsterList_.monsters);
        }
        /// <summary>
        /// selection is the monster's 1-based position among the non-null slots; for example, with
        /// slots [X, Y, null] an icon for Y gets 2, and 0 means the monster is not chosen.
        /// </summary>
        private void onSetupIcon_(int num, SimUICommonIcon icon)
        {
            bool setted = false;
            int setNum = 1;
            icon.gearIcon.selection = 0;
            foreach (var monsterId in SimParamManager.jsonExploreData.monsters)
            {
                if (monsterId == null)
                    continue;
                if (icon.breedData.id == monsterId.monsterId)
                {
                    setted = true;
                    icon.gearIcon.selection = setNum;
                    break;
                }
                ++setNum;
            }
            icon.gearIcon.labelGeneral = string.Empty;
            if (!setted)
            {
                icon.gearIcon.selection = 0;
            }
            // When all slots are full, only chosen icons stay undimmed, so a press can only remove
            // a monster; otherwise only busy monsters are dimmed.
            if (isDimAll_)
            {
                icon.button.isDim = !setted;
            }
            else
            {
                icon.button.isDim = icon.gearIcon.breedData.isExplore || icon.gearIcon.breedData.isGvgMain || (icon.gearIcon.breedData.position != -1);
            }
            if (icon.gearIcon.breedData.isExplore)
            {
                icon.gearIcon.labelGeneral = SysTextData.GetText("icon_explore_now");
            }
            //ギルバト
            if (icon.gearIcon.breedData.isGvgMain || (icon.gearIcon.breedData.position != -1))
            {
                // Runs after the explore label, so a monster that is both exploring and in battle
                // shows the battle label.
                icon.gearIcon.labelGeneral = SysTextData.GetText("icon_battle_now");
            }
        }

        //最終的にサーバに登録するためのデータ送ります
        private SimSeqHttpRequestExploreMonsterSet SetupMonsterSetRequest()
        {
            SimSeqHttpRequestExploreMonsterSet request = new SimSeqHttpRequestExploreMonsterSet();

            // A comma follows each id, so ids 12 and 34 give "12,34,". Reading stops at the first
            // empty slot, and an id of 0 is skipped.
            string monstersIds = "";

            foreach (var material_monsterId in SimParamManager.jsonExploreData.monsters)
            {
                if (material_monsterId == null)
                    break;
                if (material_monsterId.monsterId != 0)
                {
                    monstersIds += material_monsterId.monsterId + ",";
                }
            }

            request.exploreId = exploreId_;
            request.monsterIds = monstersIds;
            return request;
        }
    }
}
