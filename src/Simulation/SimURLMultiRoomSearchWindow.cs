/*
 * Screen that lists multiplayer rooms fetched for the mid held in SimSNSHandler.tap_mid and routes
 * the player on from there. cmdShow fetches the list and either fills the view's cells or queues a
 * return to the home quest window. cmdInput then binds cell and reload callbacks and polls each
 * tick for the flags they set: reload_, subRequest_, ui_inputResult_ and inputResult_. When one is
 * set it unbinds the callbacks and handles the flags in that priority. Parallel sub commands
 * handle the advent-super confirmation and the guild-info lookup, and both feed back through
 * subRequest_ or inputResult_.
 */
using DRAROTEC;

namespace Simulation
{
    public class SimURLMultiRoomSearchWindow : SimWindowBase
    {
        private const int TickerLoadingTextId = 10028;
        /// <summary>
        /// Room questType value that sends a room press through the cmdAdventSuper confirmation
        /// instead of straight to deck select.
        /// </summary>
        private const int QuestTypeAdventSuper = 6;
        /// <summary>
        /// YesNo dialog result that means Yes, compared with lastRequest.result.
        /// </summary>
        private const int ConfirmButtonYes = 2;

        private SimQuestRoomSearchView view_;
        /// <summary>
        /// Pending transition; any non-null value makes cmdInput finish with it.
        /// </summary>
        private SimWindowInputResult inputResult_ = null;
        /// <summary>
        /// Transition requested by the shared UI, which this screen confirms before leaving.
        /// </summary>
        private SimWindowInputResult ui_inputResult_ = null;
        /// <summary>
        /// Set by the reload button and cleared when callbacks are rebound.
        /// </summary>
        private bool reload_ = false;

        private SimJsonURLMultiRoom jsonMultiRoom_;

        /// <summary>
        /// Parallel sub command that cmdInput must wait on before acting.
        /// </summary>
        private SysCommandRequest subRequest_ = null;
        private SimSeqHttpRequestGuildInfo requestGuildInfo_;

        public SimURLMultiRoomSearchWindow()
        { }

        public override SimViewBase OnInitialize()
        {
            SetBGM("bgm_sim_quest");
            bgType = SimBGType.BgQuestEvent;
            menuTitle = SysTextData.GetText("title_quest_room_select");

            bookmark = true;

            // 画面をインスタンス化
            view_ = new SimQuestRoomSearchView(true);
            return view_;
        }

        public override void cmdShow()
        {
            switch (phase)
            {
                case 0:
                    // Clears any result left from an earlier show, so an old transition isn't
                    // replayed.
                    inputResult_ = null;
                    SimUIManager.ticker.Setup(TickerLoadingTextId);
                    SelfCommand(base.cmdShow, args);
                    phase++;
                    break;

                case 1:
                    phase = 1;
                    // The fetch result is read from lastRequest in the next phase.
                    WaitSequence(new SimSeqHttpRequestURLMultiRoom() { mid = SimSNSHandler.tap_mid });
                    phase++;
                    break;

                case 2:
                    // 一覧に表示する
                    jsonMultiRoom_ = (SimJsonURLMultiRoom)lastRequest.result;

                    // On the first fetch, an error code is checked before expiry; either one
                    // queues a return to the home quest top, which cmdInput carries out at once.
                    if (jsonMultiRoom_.res != 0)
                    {
                        inputResult_ = new SimWindowInputResult
                        {
                            changeType = SimWindowChangeType.Top,
                            nextWindow = new SimHomeQuestWindow(null)
                        };
                    }
                    else if (jsonMultiRoom_.expired)
                    {
                        WaitSequence(SimSeqMessageDialog.CreateConfirm(SysTextData.GetText("url_multi_room_expired"), SysUIPanelId.Dialog));
                        inputResult_ = new SimWindowInputResult
                        {
                            changeType = SimWindowChangeType.Top,
                            nextWindow = new SimHomeQuestWindow(null)
                        };
                    }
                    else
                    {
                        if (view_ != null)
                        {
                            WaitCommand(view_, view_.cmdCreateCell, (object)jsonMultiRoom_.room);
                        }

                        // An empty list only shows a notice; the screen stays open so the player
                        // can reload.
                        if (jsonMultiRoom_.room.Length == 0)
                        {
                            WaitSequence(SimSeqMessageDialog.CreateConfirm(SysTextData.GetText("url_multi_room_empty"), SysUIPanelId.Dialog));
                        }
                    }
                    phase++;
                    break;

                case 3:
                    Done();
                    break;
            }
        }

        public override void cmdInput()
        {
            switch (phase)
            {
                case 0:
                    // Re-set because cases 102, 201 and 301 arrive here by goto with phase holding
                    // another value.
                    phase = 0;

                    // A transition queued by cmdShow leaves without enabling input.
                    if (inputResult_ != null)
                    {
                        // 遷移イベント
                        Done(inputResult_);
                        break;
                    }

                    inputResult_ = null;
                    ui_inputResult_ = null;
                    subRequest_ = null;

                    // コールバック関数登録
                    addCallback_();

                    // 入力再開
                    SimUIManager.BeginAcceptButtonPress();
                    phase++;
                    break;

                case 1:
                    // ui_inputResult_を取得する前にreload_を取得する形にしないと
                    // 再読み込み要求したときにui_inputResult_がnullでないと遷移する
                    ui_inputResult_ = SimUIManager.inputResult;

                    // Nothing requested yet; phase stays at 1, so the next tick polls again.
                    if (reload_ == false && inputResult_ == null && ui_inputResult_ == null && subRequest_ == null)
                    {
                        // 入力待機中
                        return;
                    }

                    // Unbinding before handling stops further taps from changing the flags
                    // mid-dispatch; case 0 binds them again.
                    removeCallback_();

                    // 入力停止
                    SimUIManager.EndAcceptButtonPress();

                    // Priority is reload, then sub command, then shared-UI transition, then this
                    // screen's own result.
                    if (reload_)
                    {
                        goto case 100;
                    }
                    if (subRequest_ != null)
                    {
                        goto case 300;
                    }
                    if (ui_inputResult_ != null)
                    {
                        goto case 200;
                    }

                    // 遷移イベント
                    Done(inputResult_);
                    break;

                case 100:
                    phase = 100;
                    WaitSequence(new SimSeqHttpRequestURLMultiRoom() { mid = SimSNSHandler.tap_mid });
                    phase++;
                    break;

                case 101:
                    jsonMultiRoom_ = (SimJsonURLMultiRoom)lastRequest.result;

                    // On reload, expiry is checked before the error code; both end the screen
                    // toward the home quest top.
                    if (jsonMultiRoom_.expired)
                    {
                        WaitSequence(SimSeqMessageDialog.CreateConfirm(SysTextData.GetText("url_multi_room_expired"), SysUIPanelId.Dialog));
                        Done(new SimWindowInputResult
                        {
                            changeType = SimWindowChangeType.Top,
                            nextWindow = new SimHomeQuestWindow(null)
                        });
                        break;
                    }
                    else if (jsonMultiRoom_.res != 0)
                    {
                        Done(new SimWindowInputResult
                        {
                            changeType = SimWindowChangeType.Top,
                            nextWindow = new SimHomeQuestWindow(null)
                        });
                        break;
                    }

                    // Refills the cells from the new list; case 102 then returns to case 0 so the
                    // callbacks bind to the refreshed cells.
                    WaitCommand(view_, view_.cmdCreateCell, (object)jsonMultiRoom_.room);
                    if (jsonMultiRoom_.room.Length == 0)
                    {
                        WaitSequence(SimSeqMessageDialog.CreateConfirm(SysTextData.GetText("url_multi_room_empty"), SysUIPanelId.Dialog));
                    }
                    phase++;
                    break;

                case 102:
                    goto case 0;

                case 200:
                    // 他画面
                    phase = 200;
                    WaitSequence(SimSeqMessageDialog.CreateYesNo(SysTextData.GetText("url_multi_change_other_window"), SysUIPanelId.Dialog));
                    phase++;
                    break;

                case 201:
                    // Only Yes leaves for the requested screen; any other answer returns to input.
                    if ((int)lastRequest.result == ConfirmButtonYes)
                    {
                        // 他画面へ遷移
                        Done(ui_inputResult_);
                        break;
                    }
                    goto case 0;

                case 300:
                    phase = 300;
                    // Waits for the command started in OnPressFriend to finish.
                    WaitRequest(subRequest_);
                    phase++;
                    break;

                case 301:
                    // A result that isn't a SimWindowInputResult, such as after a No in
                    // cmdAdventSuper, sends control back to input.
                    inputResult_ = lastRequest.result as SimWindowInputResult;
                    if (inputResult_ != null)
                    {
                        // 遷移イベント
                        Done(inputResult_);
                        break;
                    }
                    goto case 0;
            }
        }

        /// <summary>
        /// Parallel confirmation for an advent-super room; args[0] is the room data passed by
        /// OnPressFriend.
        /// </summary>
        private void cmdAdventSuper()
        {
            switch (phase)
            {
                case 0:
                    WaitSequence(SimSeqMessageDialog.CreateYesNo(SysTextData.GetText("advent_dialog_advent_super"), SysUIPanelId.Dialog));
                    phase++;
                    break;

                case 1:
                    if ((int)lastRequest.result == ConfirmButtonYes)
                    {
                        Done(new SimWindowInputResult
                        {
                            changeType = SimWindowChangeType.Next,
                            nextWindow = new SimQuestDeckSelectGuestWindow((SimJsonQuestRoomData)(args[0]), true, SimCallFrom.AdventQuest),
                        });
                    }
                    else
                    {
                        Done();
                    }
                    break;
            }
        }

        /// <summary>
        /// Numbers buttons in cell order, so a handler maps buttonNo to a cell, then to its
        /// listIndex, then to a room.
        /// </summary>
        private void addCallback_()
        {
            int buttonNo = 0;
            var cF = view_.cellFriends;
            foreach (SimUICellFriend c in cF)
            {
                c.button.buttonNo = buttonNo;
                c.button.onClick += OnPressFriend;
                c.button.onLongTap += OnLongTapFriend;

                c.buttonGuildInfo.buttonNo = buttonNo;
                c.buttonGuildInfo.onClick += OnClickGuild;

                buttonNo++;
            }

            view_.buttonReload.onPressOn += OnPressReload;

            // Cleared here, so a reload press made before binding is not carried over.
            reload_ = false;
        }

        /// <summary>
        /// Removes exactly the handlers that addCallback_ added, so rebinding never stacks
        /// duplicates.
        /// </summary>
        private void removeCallback_()
        {
            var cF = view_.cellFriends;
            foreach (SimUICellFriend c in cF)
            {
                c.button.onClick -= OnPressFriend;
                c.button.onLongTap -= OnLongTapFriend;

                c.buttonGuildInfo.onClick -= OnClickGuild;
            }
            view_.buttonReload.onPressOn -= OnPressReload;
        }

        private void OnPressFriend(int buttonNo)
        {
            // For example, buttonNo 2 reads cellFriends[2].listIndex; if that is 5, the room used
            // is room[5].
            int index = view_.cellFriends[buttonNo].listIndex;
            SimJsonQuestRoomData data = jsonMultiRoom_.room[index];

            if (data.questType == QuestTypeAdventSuper)
            {
                // The request is stored so cmdInput waits on it in case 300.
                subRequest_ = SelfCommandParallel(cmdAdventSuper, data);
            }
            else
            {
                // Any other quest type goes straight to guest deck select, called from Home.
                inputResult_ = new SimWindowInputResult
                {
                    changeType = SimWindowChangeType.Next,
                    nextWindow = new SimQuestDeckSelectGuestWindow(data, true, SimCallFrom.Home),
                };
            }
        }

        private void OnLongTapFriend(int buttonNo)
        {
            int listIndex = view_.cellFriends[buttonNo].listIndex;
            SimJsonQuestRoomData data = jsonMultiRoom_.room[listIndex];

            // A long tap opens the detail window of the room's player instead of joining.
            inputResult_ = new SimWindowInputResult
            {
                changeType = SimWindowChangeType.Next,
                nextWindow = new SimHunterDetailWindow(data.player, true)
            };
        }

        private void OnPressReload(int buttonNo)
        {
            reload_ = true;
        }

        private void OnClickGuild(int buttonNo)
        {
            int index = view_.cellFriends[buttonNo].listIndex;
            int guild_id = jsonMultiRoom_.room[index].player.guildId;

            // Not stored in subRequest_; cmdGuildButton reports back only by setting inputResult_,
            // which the case 1 poll then acts on.
            SelfCommandParallel(cmdGuildButton, guild_id);
        }
        private void cmdGuildButton()
        {
            switch (phase)
            {
                case 0:
                    // Guild id comes from the room's player, passed by OnClickGuild.
                    int guildId = (int)args[0];
                    requestGuildInfo_ = new SimSeqHttpRequestGuildInfo() { id = guildId };
                    phase++;
                    break;
                case 1:
                    // Polls each tick until the HTTP request completes.
                    if (requestGuildInfo_.request.isDone == false)
                    {
                        break;
                    }
                    // On failure inputResult_ stays null, so the screen remains open.
                    if (requestGuildInfo_.isSuccess == true)
                    {
                        inputResult_ = new SimWindowInputResult
                        {
                            changeType = SimWindowChangeType.Next,
                            nextWindow = new SimGuildWindow(requestGuildInfo_.jsonResult, SimGuildWinodwType.Browse, true),
                        };
                    }
                    phase++;
                    break;
                case 2:
                    Done();
                    break;
            }
        }
    }
}
