/*
 * Shows one player's PvP formation and handles edits to it. Creation polls a formation-list
 * request, retrying on error. For the player's own formation it then fetches breed monster data
 * and attaches a breed to each slot. It then builds position info and creates the view. Input runs
 * as a phase loop: click handlers either store a window change in inputResult_ or start a parallel
 * remove command in cmdRequest_, and cmdInput polls both. The static jsonData_ and
 * selectMonsterId_ hold state that every handler and command reads.
 */
namespace Simulation
{
    using System;
    using UnityEngine;
    using DRAROTEC;

    public class SimPvpFormationWindow : SimWindowBase
    {
        private SimGuildMonsterPosition posotionTo_;

        /// <summary>
        /// Static, so the value is shared by every instance; when it is nonzero at the start of
        /// input, beginInput_ runs cmdChangeFormation to redraw the cells, and the shown code
        /// resets it to 0 after creation, after each redraw and in the click handlers.
        /// </summary>
        public static int selectMonsterId_;
        /// <summary>
        /// Static copy of the last successful formation-list result; handlers index its formation
        /// array with the cell's buttonNo.
        /// </summary>
        public static SimJsonPvPFormationList jsonData_;

        private SimPvpFormationView view_;
        /// <summary>
        /// Filled by the click handlers or taken from SimUIManager.inputResult; cmdInput finishes
        /// with it once it is non-null.
        /// </summary>
        private SimWindowInputResult inputResult_;

        /// <summary>
        /// Parallel command in progress (remove or redraw); while it is non-null, cmdInput phase 1
        /// switches to waiting on it instead of reading input.
        /// </summary>
        private SysCommandRequest cmdRequest_;

        private SimSeqHttpRequestPvPFormationList httpRequest_;
        private SimSeqHttpRequestGetBreedMonsterData httpRequestBreedMonster_;
        private SimSeqHttpRequestPvPChangeFormation changeRequest_;

        private SimGuildFormationInfo[] infos_;

        private SimUIGuildMonsterRoleChangeDialog01 dialog1_;
        private SimUIGuildMonsterRoleChangeDialog02 dialog2_;

        private bool enableButton_;

        /// <summary>
        /// Player whose formation is shown; compared with the own player id to decide whether breed
        /// data is fetched.
        /// </summary>
        private int userId_;

        /// <summary>
        /// When non-null, replaces the formation array received from the server in cmdCreate phase
        /// 0.
        /// </summary>
        private SimJsonPvPFormationData[] formatonDatas_;

        /// <summary>
        /// フォーメーションのコンストラクタ
        /// </summary>
        /// <param name="userId">プレイヤーID（省略時は自分）</param>
        public SimPvpFormationWindow(int userId = -1)
        {
            userId_ = userId;

            // 自分の場合
            if (userId_ == -1)
            {
                userId_ = SimParamManager.jsonPlayerData.userId;
            }

            // Null means the formation received from the server is used unchanged.
            formatonDatas_ = null;
        }

        /// <summary>
        /// Supplied formation data overrides the fetched formation; breed data is only fetched when
        /// userId is the own player, so for anyone else each occupied entry's breed is used as
        /// given.
        /// </summary>
        public SimPvpFormationWindow(SimJsonPvPFormationData[] formatonDatas, int userId)
        {
            userId_ = userId;
            formatonDatas_ = formatonDatas;
        }

        /// <summary>
        /// 初期化処理
        /// </summary>
        public override SimViewBase OnInitialize()
        {
            SetBGM("bgm_sim_contest");
            menuTitle = SysTextData.GetText("title_guild_formation");
            bgType = SimBGType.BgPvp;

            // The request is polled in cmdCreate phase 0 and replaced by a new one on each error.
            httpRequest_ = new SimSeqHttpRequestPvPFormationList();
            httpRequest_.playerId = userId_;
            view_ = new SimPvpFormationView();
            return view_;
        }

        public override void cmdCreate()
        {
            switch (phase)
            {
                case 0:
                    // Stays in phase 0 until the request finishes; each later call checks again.
                    if (httpRequest_ != null &&
                        httpRequest_.request.isDone == false)
                    {
                        break;
                    }

                    // On error the request is destroyed and recreated with the same player id, so
                    // loading repeats until it succeeds.
                    if (httpRequest_.request.isError)
                    {
                        httpRequest_.Destroy();
                        httpRequest_ = new SimSeqHttpRequestPvPFormationList();
                        httpRequest_.playerId = userId_;
                    }
                    else
                    {
                        jsonData_ = httpRequest_.jsonResult;

                        // The bonuses are copied into SimParamManager.jsonPvPHome, creating it if
                        // absent, because onPressParam reads them from there.
                        if (SimParamManager.jsonPvPHome == null)
                        {
                            SimParamManager.jsonPvPHome = new SimJsonPvPHome();
                        }

                        SimParamManager.jsonPvPHome.equipBonus = jsonData_.equipBonus;
                        SimParamManager.jsonPvPHome.monsterBonus = jsonData_.monsterBonus;

                        if (formatonDatas_ != null)
                        {
                            jsonData_.formation = formatonDatas_;
                        }

                        httpRequest_ = null;

                        // Only the own player's formation gets breed data; any other player skips
                        // phase 1 and goes straight to view creation in phase 2.
                        if (userId_ == SimParamManager.jsonPlayerData.userId)
                        {
                            httpRequestBreedMonster_ = new SimSeqHttpRequestGetBreedMonsterData();
                            httpRequestBreedMonster_.playerId = userId_;
                            httpRequestBreedMonster_.isExceed = false;
                            httpRequestBreedMonster_.isPvp = true;
                            ++phase;
                        }
                        else
                        {
                            phase = 2;
                            break;
                        }
                    }
                    break;

                case 1:
                    // Same poll and retry pattern as phase 0, for the breed monster request.
                    if (httpRequestBreedMonster_.request.isDone == false)
                    {
                        break;
                    }

                    if (httpRequestBreedMonster_.request.isError)
                    {
                        httpRequestBreedMonster_.Destroy();
                        httpRequestBreedMonster_ = new SimSeqHttpRequestGetBreedMonsterData();
                        httpRequestBreedMonster_.playerId = userId_;
                        httpRequestBreedMonster_.isExceed = false;
                        httpRequestBreedMonster_.isPvp = true;
                    }
                    else
                    {
                        SimParamManager.jsonBreedMonsterDatas = httpRequestBreedMonster_.jsonResult;

                        // Each slot gets the breed whose id equals its monsterId; Array.Find
                        // returns null when nothing matches, which an empty slot with monsterId 0
                        // gets unless some breed has id 0.
                        foreach (var formation in jsonData_.formation)
                        {
                            formation.breed = Array.Find(SimParamManager.jsonBreedMonsterDatas.breedData, p => p.id == formation.monsterId);
                        }
                        httpRequestBreedMonster_ = null;
                        ++phase;
                        break;
                    }
                    break;

                case 2:
                    // Position info is built from the loaded data, and the base create then
                    // receives the formation, the info and the user id to build the view.
                    infos_ = SimGuildFormationInfo.CreatePvPInfo(jsonData_);

                    SelfCommand(base.cmdCreate, jsonData_.formation, infos_, userId_);
                    ++phase;
                    break;

                case 3:
                    // 遷移時に選択状態を解除
                    selectMonsterId_ = 0;
                    // Every cell's change button is enabled before creation completes.
                    enableButton_ = true;
                    int n = 0;

                    foreach (var cell in view_.cells)
                    {
                        cell.button.buttonNo = n;
                        cell.button.isEnable = enableButton_;
                    }

                    Done();
                    break;
            }
        }
        public override void cmdShow()
        {
            SimUIManager.ticker.Setup(10130);
            SelfCommand(base.cmdShow, args);
            Done();
        }

        /// <summary>
        /// Phase 0 starts input; phase 1 waits for a handler result or a parallel command; phases
        /// 100 and 101 wait for that command and then either finish with its result or restart
        /// input.
        /// </summary>
        public override void cmdInput()
        {
            switch (phase)
            {
                case 0:
                    beginInput_();
                    break;

                case 1:
                    if (cmdRequest_ != null)
                    {
                        waitCommandRequest_();
                        break;
                    }

                    // A result already stored by a handler takes precedence; otherwise
                    // SimUIManager.inputResult is checked, and a null there keeps polling.
                    if (inputResult_ == null)
                    {
                        inputResult_ = SimUIManager.inputResult;

                        if (inputResult_ == null)
                        {
                            break;
                        }
                    }
                    // Handlers are detached before finishing, so no later click can change
                    // inputResult_ or start a command.
                    removeCallback_();
                    SimUIManager.EndAcceptButtonPress();
                    Done(inputResult_);
                    break;

                case 100:
                    waitCommandRequest_();
                    break;

                case 101:
                    // If the finished command produced no SimWindowInputResult, inputResult_ is
                    // null and input restarts through beginInput_, which reattaches the handlers.
                    inputResult_ = cmdRequest_.result as SimWindowInputResult;
                    if (inputResult_ != null)
                    {
                        Done(inputResult_);
                        return;
                    }
                    beginInput_();
                    break;
            }
        }

        /// <summary>
        /// Resets the input state and attaches the handlers. If a monster is selected, it redraws
        /// the formation through a parallel cmdChangeFormation; otherwise it moves to phase 1 to
        /// poll for input.
        /// </summary>
        private void beginInput_()
        {
            phase = 0;
            inputResult_ = null;
            cmdRequest_ = null;
            addCallback_();
            SimUIManager.BeginAcceptButtonPress();

            if (selectMonsterId_ != 0)
            {
                cmdRequest_ = SelfCommandParallel(cmdChangeFormation);
                waitCommandRequest_();
            }
            else
            {
                ++phase;
            }
        }

        /// <summary>
        /// Sets phase 100, detaches handlers and stops button acceptance while the request runs,
        /// then advances to 101, where cmdInput reads the request's result.
        /// </summary>
        private void waitCommandRequest_()
        {
            phase = 100;
            removeCallback_();
            SimUIManager.EndAcceptButtonPress();
            WaitRequest(cmdRequest_);
            ++phase;
        }

        /// <summary>
        /// フォーメーション更新コマンド
        /// </summary>
        private void cmdChangeFormation()
        {
            switch (phase)
            {
                case 0:
                    phase = 0;
                    SimGuildFormationInfo.UpdatePvPInfo(infos_, jsonData_.formation);
                    WaitCommand(view_, view_.cmdUpdateCell, jsonData_.formation, infos_, userId_);
                    ++phase;
                    break;

                case 1:
                    // 選択状態を解除
                    selectMonsterId_ = 0;
                    Done();
                    break;
            }
        }

        /// <summary>
        /// フォーメーション解除コマンド
        /// </summary>
        private void cmdRemoveFormation()
        {
            // args[0] is the cell index passed by onClickRemoveButton.
            int buttonNo = (int)args[0];

            switch (phase)
            {
                case 0:
                    phase = 0;
                    changeRequest_ = new SimSeqHttpRequestPvPChangeFormation();
                    // A monsterId of 0 sent for the slot's position and positionOrder clears that
                    // slot.
                    changeRequest_.monsterId = 0;
                    changeRequest_.position = jsonData_.formation[buttonNo].position;
                    changeRequest_.positionOrder = jsonData_.formation[buttonNo].positionOrder;
                    ++phase;
                    break;

                case 1:
                    if (changeRequest_.request.isDone == false)
                    {
                        break;
                    }

                    if (changeRequest_.request.isError)
                    {
                        // On error, phase 0 builds a fresh request, so the removal repeats until
                        // it succeeds.
                        phase = 0;
                    }
                    else
                    {
                        // The server's formation replaces the whole array, so breeds are attached
                        // again from the cached breed data loaded in cmdCreate phase 1.
                        jsonData_.formation = changeRequest_.jsonResult.formation;
                        changeRequest_ = null;

                        foreach (var formation in jsonData_.formation)
                        {
                            formation.breed = SysArrayExtension.Find(SimParamManager.jsonBreedMonsterDatas.breedData, p => p.id == formation.monsterId);
                        }
                        ++phase;
                        break;
                    }
                    break;

                case 2:
                    // Redraws the cells and then finishes without a window result, so cmdInput
                    // phase 101 restarts input.
                    WaitRequest(SelfCommandParallel(cmdChangeFormation));
                    Done();
                    break;
            }
        }

        /// <summary>
        /// Each cell's buttons are numbered with the cell's index, and handlers use that number to
        /// index jsonData_.formation, so cell n must show formation[n].
        /// </summary>
        private void addCallback_()
        {
            int n = 0;
            foreach (var cell in view_.cells)
            {
                cell.button.onClick += onClickButton;
                cell.button.onClickDisable += onClickButtonDisable;
                cell.button.buttonNo = n;
                cell.buttonRemove.onClick += onClickRemoveButton;
                cell.buttonRemove.buttonNo = n;
                // Cells whose icon has no button get no long-tap handler.
                if (cell.buttonIcon != null)
                {
                    cell.buttonIcon.onLongTap += onLongTapIcon;
                    cell.buttonIcon.buttonNo = n;
                }
                ++n;
            }

            view_.buttonBonus.onPressOn += onPressParam;
        }

        /// <summary>
        /// Must unsubscribe exactly what addCallback_ subscribed, because beginInput_ adds the
        /// handlers again each time input restarts.
        /// </summary>
        private void removeCallback_()
        {
            foreach (var cell in view_.cells)
            {
                cell.button.onClick -= onClickButton;
                cell.button.onClickDisable -= onClickButtonDisable;
                cell.buttonRemove.onClick -= onClickRemoveButton;
                if (cell.buttonIcon != null)
                {
                    cell.buttonIcon.onLongTap -= onLongTapIcon;
                }
            }

            view_.buttonBonus.onPressOn -= onPressParam;
        }

        /// <summary>
        /// Tapping a slot opens the selection window for that slot's monster, position and order.
        /// </summary>
        private void onClickButton(int buttonNo)
        {
            selectMonsterId_ = 0;

            inputResult_ = new SimWindowInputResult
            {
                changeType = SimWindowChangeType.Next,
                nextWindow = new SimPvPFormationSelectWindow(new SimPvPFormationSelectInfo
                {
                    monsterId = jsonData_.formation[buttonNo].monsterId,
                    position = jsonData_.formation[buttonNo].position,
                    positionOrder = jsonData_.formation[buttonNo].positionOrder,
                }),
            };
        }

        private void onClickRemoveButton(int buttonNo)
        {
            // An empty slot has nothing to remove; otherwise the remove command starts, and
            // cmdInput phase 1 picks it up through cmdRequest_.
            if (jsonData_.formation[buttonNo].monsterId == 0)
            {
                return;
            }

            selectMonsterId_ = 0;
            cmdRequest_ = SelfCommandParallel(cmdRemoveFormation, buttonNo);
        }

        private void onClickButtonDisable(int buttonNo)
        {
        }

        /// <summary>
        /// A long tap opens the breed window for the slot's monster, with isTopOnly set and the
        /// shown player's id.
        /// </summary>
        private void onLongTapIcon(int buttonNo)
        {
            inputResult_ = new SimWindowInputResult
            {
                changeType = SimWindowChangeType.Next,
                nextWindow = new SimBreedTopWindow(jsonData_.formation[buttonNo].breed,
                                                   new SimBreedMonsterInfo
                                                   {
                                                       breedId = jsonData_.formation[buttonNo].monsterId,
                                                       isExceed = false,
                                                       isGuildMember = false,
                                                       isTopOnly = true,
                                                       playerId = userId_,
                                                   },
                                                   true),
            };
        }

        private void onPressParam(int buttonNo)
        {
            // Uses Open rather than Next and passes the bonuses stored during creation.
            inputResult_ = new SimWindowInputResult
            {
                changeType = SimWindowChangeType.Open,
                nextWindow = new SimPvPBonusDialogWindow(SimParamManager.jsonPvPHome.equipBonus, SimParamManager.jsonPvPHome.monsterBonus),
            };
        }

        protected override void OnDestroy()
        {
            releaseDialog_();
            base.OnDestroy();
        }

        /// <summary>
        /// Destroys each dialog's game object if present and clears the field, so repeated calls do
        /// nothing.
        /// </summary>
        protected void releaseDialog_()
        {
            if (dialog1_ != null)
            {
                UnityEngine.Object.Destroy(dialog1_.gameObject);
                dialog1_ = null;
            }

            if (dialog2_ != null)
            {
                UnityEngine.Object.Destroy(dialog2_.gameObject);
                dialog2_ = null;
            }
        }
    }
}
