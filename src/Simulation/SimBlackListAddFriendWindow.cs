/*
 * Lists the friends fetched from the server and lets the user add one of them to the blacklist.
 * cmdCreate polls the friend-list request until it succeeds, then has the view build one cell per
 * player. cmdInput registers the cell handlers and waits for input. A tap opens a Yes/No dialog,
 * and a Yes sends the register request, rebuilds the list and then refreshes the stored blacklist.
 * The handlers only store a dialog request or a window result in fields, and cmdInput acts on them
 * on its next call. A long tap opens the player detail window, and the guild button opens a guild
 * window through a parallel lookup.
 */
using DRAROTEC;

namespace Simulation
{
    public class SimBlackListAddFriendWindow : SimWindowBase
    {
        SimFriendListView view_;
        SimWindowInputResult inputResult_;
        SysCommandRequest cmdRequest_;
        SimSeqHttpRequestFriendList friendList_;
        SimSeqHttpRequestBlacklistInfo blackListInfo_;

        /// <summary>
        /// Player records in server order. Each cell's listIndex points into this array, and a
        /// successful registration replaces the array.
        /// </summary>
        SimJsonPlayerData[] playerDatas_;
        /// <summary>
        /// These hold the player picked by the last tap and that player's index in playerDatas_.
        /// Phases 102 and 103 read them to know whom to register and which entry to take out.
        /// </summary>
        SimJsonPlayerData playerData_;
        int listIndex_;

        SimSeqHttpRequestGuildInfo requestGuildInfo_;
        public override SimViewBase OnInitialize()
        {
            menuTitle = SysTextData.GetText("blacklist_add_friend");
            // cmdCreate phase 0 polls this request, so it has to exist before cmdCreate runs.
            friendList_ = new SimSeqHttpRequestFriendList();

            view_ = new SimFriendListView();

            return view_;
        }

        public override void cmdCreate()
        {
            switch (phase)
            {
                case 0:
                    // Phase stays 0 until the request finishes, so each call returns here until
                    // then.
                    if (!friendList_.request.isDone) { break; }

                    if (friendList_.isFail)
                    {
                        // A failed request is replaced with a new one and the phase stays 0, so
                        // the fetch repeats until it succeeds.
                        friendList_ = new SimSeqHttpRequestFriendList();
                        break;
                    }

                    playerDatas_ = friendList_.jsonResult.friendList;

                    // リクエスト解放
                    friendList_ = null;

                    if (view != null)
                    {
                       // The view builds cells from playerDatas_. Phase 1 reads cellFriends only
                       // after this wait ends.
                       WaitCommand(view, view.cmdCreate, playerDatas_, SimUICellFriend.CellType.FriendList);
                    }

                    phase++;
                    break;

                case 1:
                    // With no friends, an empty-list message is shown in place of cells.
                    if (view_.cellFriends.Count == 0){
                        view_.addMessage(SimEmptyMessageType.friend_list);
                    }
                   
                    Done();
                    break;
            }
        }

        public override void cmdInput()
        {
            switch (phase)
            {
                case 0:
                    phase = 0;

                    inputResult_ = null;
                    cmdRequest_ = null;

                    // Handlers and button acceptance are switched on together, and every way out
                    // of phase 1 switches both off again.
                    addCallback_();
                    SimUIManager.BeginAcceptButtonPress();

                    phase++;
                    break;

                case 1: // ボタンクリック待ち
                    // A pending dialog request is handled before any stored window result.
                    if (cmdRequest_ == null)
                    {
                        if (inputResult_ == null)
                        {
                            // If no handler stored a result, the UI manager's result is used
                            // instead. While both are null, phase stays 1.
                            inputResult_ = SimUIManager.inputResult;
                            if (inputResult_ == null) { break; }
                        }

                        removeCallback_();
                        SimUIManager.EndAcceptButtonPress();

                        Done(inputResult_);
                        break;
                    }
                    // Setting 100 and then incrementing gives 101, so the dialog request is
                    // awaited here and phase 101 reads its answer.
                    phase = 100;
                    removeCallback_();
                    SimUIManager.EndAcceptButtonPress();
                            
                    WaitRequest(cmdRequest_);
                    phase++;
                    break;

                case 100: // debug
                    phase = 100;
                    removeCallback_();
                    SimUIManager.EndAcceptButtonPress();

                    WaitRequest(cmdRequest_);
                    phase++;
                    break;

                case 101: // 確認ダイアログ待ち
                    // Yes goes on to registration. No goes back to phase 0, which resets the
                    // fields and re-registers the handlers. Any other value leaves the phase at
                    // 101, so the answer is read again next call.
                    SysUIId choice = (SysUIId)cmdRequest_.result;
                    if (choice == SysUIId.Yes) {
                        phase++;
                    } else if (choice == SysUIId.No) {
                        phase = 0;
                    } 
                    break;

                case 102:

                    // Sends the chosen player's userId. The finished request comes back through
                    // lastRequest in phase 103.
                    WaitSequence(new SimSeqHttpRequestBlacklistRegister
                        { id = playerData_.userId });

                    phase++;
                    break;

                case 103:

                    // A failed request, or a reply whose res is not 0, sends control back to phase
                    // 0 with the list unchanged.
                    if (SimHttpUtil.IsFail(lastRequest))
                    {
                        phase = 0;
                        break;
                    }
                    if (((SimJsonBlacklistRegister)lastRequest.result).res != 0)
                    {
                        phase = 0;
                        break;
                    }

                    // The array returned by RemoveAt for listIndex_ replaces playerDatas_. The
                    // cells are then rebuilt from it, so new cells carry indices into the new
                    // array.
                    playerDatas_ = playerDatas_.RemoveAt(listIndex_);
                    WaitCommand(view_, view_.cmdCreateCell, playerDatas_, SimUICellFriend.CellType.FriendList);

                    WaitSequence(SimSeqMessageDialog.CreateConfirm(
                        SysTextData.GetText("blacklist_registered"), 
                        SysUIPanelId.Dialog));

                    phase++;
                    break;

                case 104:

                   

                     // After a registration the blacklist is fetched again, so
                     // SimParamManager.jsonBlackList matches the server.
                     blackListInfo_ = new SimSeqHttpRequestBlacklistInfo();
                     phase++;
                    break;

                case 105:
                    if (!blackListInfo_.request.isDone) { break; }

                    if (blackListInfo_.isFail)
                    {
                        // A failure replaces the request and stays in phase 105, retrying until it
                        // succeeds.
                        blackListInfo_ = new SimSeqHttpRequestBlacklistInfo();
                        break;
                    }
                    SimParamManager.jsonBlackList = blackListInfo_.jsonResult;


                    // Repeats the phase 0 setup on the rebuilt cells and then returns to phase 1
                    // to wait for the next press.
                    inputResult_ = null;
                    cmdRequest_ = null;

                    addCallback_();
                    SimUIManager.BeginAcceptButtonPress();
                    phase = 1;
                    break;
            }
        }

        public override void cmdShow()
        {
            SimUIManager.ticker.Setup(10104);
            // Runs the base show with the window's first argument and then finishes.
            SelfCommand(base.cmdShow, args[0]);
            Done();
        }

        /// <summary>
        /// Numbers each cell's buttons by position, from 0 to count - 1, so a handler can find its
        /// cell. The player itself is picked by that cell's listIndex, not by this number.
        /// </summary>
        void addCallback_()
        {
            int i = 0;
            foreach (SimUICellFriend cell in view_.cellFriends)
            {
                cell.button.buttonNo = i;
                cell.button.onClick += OnPressFriend;
                cell.button.onLongTap += OnLongTapFriend;

                cell.buttonGuildInfo.buttonNo = i;
                cell.buttonGuildInfo.onClick += OnClickGuild;
                ++i;
            }
        }

        /// <summary>
        /// Each addCallback_ call adds one more subscription, so this must run before the next
        /// addCallback_ or the handlers fire more than once per press.
        /// </summary>
        void removeCallback_()
        {

            foreach (SimUICellFriend cell in view_.cellFriends)
            {
                cell.button.onClick -= OnPressFriend;
                cell.button.onLongTap -= OnLongTapFriend;

                cell.buttonGuildInfo.onClick -= OnClickGuild;
            }
        }

        void OnPressFriend(int buttonNo)
        {
            // Example: buttonNo 2 selects cellFriends[2]. If that cell's listIndex is 5, then
            // playerDatas_[5] is the player asked about.
            listIndex_ = view_.cellFriends[buttonNo].listIndex;

            playerData_ = playerDatas_[listIndex_];
            // Only the dialog's request is kept here. cmdInput phase 1 sees that it is not null
            // and waits for the answer.
            cmdRequest_ = SimSeqMessageDialog.CreateYesNo( 
                SysTextData.GetText("blacklist_register", playerData_.name), 
                SysUIPanelId.Dialog).request;
        }

        void OnLongTapFriend(int buttonNo)
        {
            int listIndex = view_.cellFriends[buttonNo].listIndex;
            // Stores a result that opens the detail window. cmdInput phase 1 completes with it on
            // its next call, as long as no dialog request is pending.
            inputResult_ = new SimWindowInputResult{
                    changeType = SimWindowChangeType.Next,
                    nextWindow = new SimHunterDetailWindow(playerDatas_[listIndex], true),
                };
        }

        void OnClickGuild(int buttonNo)
        {
            int listIndex = view_.cellFriends[buttonNo].listIndex;
            int guildId = playerDatas_[listIndex].guildId;

            // The guild lookup runs as a parallel command with guildId as its first argument, so
            // cmdInput keeps polling meanwhile.
            SelfCommandParallel(cmdGuildButton, guildId);
        }

        /// <summary>
        /// Creates the guild-info request, polls it until done, then finishes. The result it leaves
        /// in inputResult_ is handed on by cmdInput phase 1.
        /// </summary>
        void cmdGuildButton()
        {
            switch (phase)
            {
                case 0:
                    int guildId = (int)args[0];

                    requestGuildInfo_ = new SimSeqHttpRequestGuildInfo { id = guildId };

                    phase++;
                    break;

                case 1:
                    if (!requestGuildInfo_.request.isDone) { break; }

                    // Only a successful lookup stores a result. On failure the command ends and
                    // inputResult_ is left as it was.
                    if (requestGuildInfo_.isSuccess)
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
