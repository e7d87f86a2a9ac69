/*
 * Drives the friend request window: it fetches the request lists over HTTP, hands them to
 * SimFriendOfferedListView and reacts to taps on cells, tabs, guild buttons and the refusal
 * button. Button handlers only record what happened: a sub-command request, a tab change flag or a
 * window change result. cmdInput polls these on each call. It unhooks the handlers, runs the work,
 * then returns to phase 0 to hook them onto the rebuilt cells. cmdDialog accepts, denies or
 * cancels one request, and cmdRefusal denies every listed request at once; after each change the
 * local list is trimmed and the cells rebuilt from it.
 */
using System;
using System.Linq;
using DRAROTEC;
using UnityEngine;

namespace Simulation
{
	public class SimFriendOfferedWindow : SimWindowBase
	{
        /// <summary>
        /// Index into playerDatas_ of the entry the open dialog acts on, taken from the cell's
        /// listIndex rather than its button number.
        /// </summary>
        private int						  listIndex 	 = 0;                //  リスト要素No.
        private SimJsonPlayerData   playerData_	= null;				//	プレイヤーデータ
        private SimFriendOfferedListView view_ 			= null;             //	ビュー.
        private SimWindowInputResult      inputResult_ 	= null;             //	入力結果.
        private SysCommandRequest 		  cmdRequest_ 	= null;				//	実行中のコマンド.
        
        private SimSeqHttpRequestFriendOffered	friendList_ = null;             //  フレンド要求リスト
        private SimJsonPlayerData[]  		    playerDatas_= null;             //  フレンド要求リストのデータ
        private SimFriendOfferedListType		listType_   = SimFriendOfferedListType.Decide;  // リストタイプ
        /// <summary>
        /// Set by OnPressTab and cleared each time addCallback_ attaches the handlers.
        /// </summary>
        private bool							tabChange_  = false;           //  タブ変更発生ありなし
        
        private SimSeqHttpRequestGuildInfo      requestGuildInfo_ = null;       //  ギルド情報取得リクエスト
        
		public SimFriendOfferedWindow()
		{

		}
		
		/// <summary>
		/// The request object created here is the one cmdCreate phase 0 polls, so the fetch runs
		/// while the window is set up.
		/// </summary>
		public override SimViewBase	OnInitialize()
		{
            this.menuTitle  = SysTextData.GetText("title_friend_offered");
            this.listType_  = SimFriendOfferedListType.Decide;
            this.friendList_= new SimSeqHttpRequestFriendOffered();
            this.view_      = new SimFriendOfferedListView();
            
            return this.view_;
		}
		
		public override void cmdCreate()
		{
            switch(phase)
            {
            case 0:
                {
                    // Waits for the fetch. A failed fetch is replaced with a new one and the phase
                    // stays at 0, so it retries until one succeeds.
                    if (!this.friendList_.request.isDone)
                    {
                        return ;
                    }
                    if (this.friendList_.isFail)
                    {
                        this.friendList_ = new SimSeqHttpRequestFriendOffered();
                    }
                    else
                    {
                        // The Cancel tab shows jsonResult.offerList and any other list type shows
                        // jsonResult.friendList; cmdInput phase 201 repeats this choice after a
                        // tab change.
                        this.playerDatas_   = (this.listType_ == SimFriendOfferedListType.Cancel) ? this.friendList_.jsonResult.offerList : this.friendList_.jsonResult.friendList;
                        this.friendList_    = null;
			            if (this.view != null)
			            {
                            // The view receives the list, Request cells and true for its message
                            // flag.
                            this.WaitCommand(this.view, new System.Action(this.view.cmdCreate), this.playerDatas_, SimUICellFriend.CellType.Request, true);
			            }
				        this.phase++;
                        break;
				    }
                    break;
                }
            case 1:
                // Refreshes home data before phase 2 reads friendNum and friendMax from it.
                this.WaitSequence(new SimSeqUpdateHome(0, true));
                this.phase++;
                break;
            case 2:
                this.goMenuTitle = this.view_.frendTitle.gameObject;
                this.view_.frendTitle.menuTitle = SysTextData.GetText("title_friend_offered");
                this.view_.frendTitle.FriendNum(SimParamManager.jsonHome.userParam.friendNum, SimParamManager.jsonHome.userParam.friendMax);
                // The refusal button is usable only on the Decide tab with at least one entry.
                this.view_.buttonRefusal.isEnable = (this.listType_ == SimFriendOfferedListType.Decide) && 0 < this.playerDatas_.Length;
                this.Done(null);
                break;
            }
		}
		
		/// <summary>
		/// Phase 1 is polled on every call and checks, in order, a pending sub-command (phase 100),
		/// a tab change (phase 200) and a window change result; the first one found wins. Both the
		/// 100 and 200 paths unhook the handlers before the cells are rebuilt. Each ends by setting
		/// phase 0 and calling cmdInput again, so the handlers are attached to the new cells.
		/// </summary>
		public override void cmdInput()
		{
            switch (this.phase)
            {
            case 0:
                this.phase = 0;
                this.inputResult_   = null;
                this.cmdRequest_    = null;
                this.addCallback_();
                SimUIManager.BeginAcceptButtonPress();
                this.phase++;
                break;
            case 1:
                if (this.cmdRequest_ != null)
                {
                    this.phase = 100;
                    // Recursing runs the new phase in this same call instead of waiting for the
                    // next one.
                    this.cmdInput();
                }
                else if (this.tabChange_)
                {
                    this.phase = 200;
                    this.cmdInput();
                }
                else
                {
                    // A result set earlier by OnLongTapFriend or cmdGuildButton is used before
                    // SimUIManager.inputResult; with neither, the call returns and phase 1 is
                    // polled again.
                    if (this.inputResult_ == null)
                    {
                        this.inputResult_ = SimUIManager.inputResult;
                        if (this.inputResult_ == null)
                        {
                            return;
                        }
                    }
                    this.removeCallback_();
                    SimUIManager.EndAcceptButtonPress();
                    this.Done(inputResult_);
                }
                break;
            case 100:
                this.phase = 100;
                this.removeCallback_();
                SimUIManager.EndAcceptButtonPress();
                this.WaitRequest(this.cmdRequest_);
                this.phase++;
                break;
            case 101:
                // cmdDialog and cmdRefusal both finish with a null result, so after them the home
                // data and friend count are refreshed; a non-null window change result ends input
                // at once.
                this.inputResult_ = this.cmdRequest_.result as SimWindowInputResult;
                if (this.inputResult_ != null)
                {
                    this.Done(this.inputResult_);
                    return;
                }
                this.WaitSequence(new SimSeqUpdateHome(0, true));
                this.phase++;
                break;
            case 102:
                // Shows the friend count from the refreshed home data, for example after a request
                // was accepted.
                this.view_.frendTitle.FriendNum(SimParamManager.jsonHome.userParam.friendNum, SimParamManager.jsonHome.userParam.friendMax);
                this.phase = 0;
                this.cmdInput();
                break;
            case 200:
                this.phase = 200;
                this.removeCallback_();
                SimUIManager.EndAcceptButtonPress();
                // A tab change always fetches fresh lists rather than reusing the earlier
                // response.
                this.friendList_ = new SimSeqHttpRequestFriendOffered();
                this.phase++;
                break;
            case 201:
                // Same wait and retry-on-failure as cmdCreate phase 0.
                if (!this.friendList_.request.isDone)
                {
                    break;
                }
                if (this.friendList_.isFail)
                {
                    this.friendList_ = new SimSeqHttpRequestFriendOffered();
                    break;
                }
                this.playerDatas_   = (this.listType_ == SimFriendOfferedListType.Cancel) ? this.friendList_.jsonResult.offerList : this.friendList_.jsonResult.friendList;
                this.friendList_    = null;
                // Rebuilds the cells with the new tab's list type, so the cell buttons and empty
                // message follow the tab.
                this.WaitCommand(this.view_, new System.Action(this.view_.cmdCreateCell), this.listType_, this.playerDatas_, SimUICellFriend.CellType.Request, true);
                this.phase++;
                break;
            case 202:
                this.view_.buttonRefusal.isEnable = (this.listType_ == SimFriendOfferedListType.Decide) && 0 < this.playerDatas_.Length;
                this.phase = 0;
                this.cmdInput();
                break;
            }
		}

        /// <summary>
        /// Sets up the ticker, then runs the base show step as a sub-command with this command's
        /// first argument.
        /// </summary>
        public override void cmdShow()
        {
            SimUIManager.ticker.Setup(10012);
			this.SelfCommand(new System.Action(base.cmdShow), this.args[0]);
            this.Done(null);
        }
        
        /// <summary>
        /// Acts on the one entry whose data index arrives in args[0]. On the Cancel tab it jumps to
        /// phase 300 to confirm withdrawing a sent request. Otherwise a three-button dialog offers
        /// later, deny and accept, leading to phase 100 or 200. Every path ends with Done(null).
        /// </summary>
        private void cmdDialog()
        {
			switch(this.phase)
			{
            case 0:
                this.phase = 0;
                this.removeCallback_();
                this.listIndex = (int)this.args[0];
                // The entry is kept because later phases still need its userId and name after it
                // has been removed from playerDatas_.
                this.playerData_ = this.playerDatas_[this.listIndex];
                if (this.listType_ == SimFriendOfferedListType.Cancel)
                {
                    this.phase = 300;
                    this.cmdDialog();
                    break;
                }
                string s = SysTextData.GetText("friend_required", playerData_.name);
                SimDialogButtonInfo info6 = new SimDialogButtonInfo {
                    text = SysTextData.GetText("common_later"),
                    color = SimDialogButtonColor.Red
                };
                SimDialogButtonInfo info7 = new SimDialogButtonInfo {
                    text = SysTextData.GetText("common_deny"),
                    color = SimDialogButtonColor.Red
                };
                this.WaitSequence(new SimSeqMessageDialog(s, info6, info7, new SimDialogButtonInfo { 
                    text = SysTextData.GetText("common_accept"), color = SimDialogButtonColor.Green
                }));
                phase++;
                break;
			case 1:
                // Button numbers follow the dialog's constructor arguments: later, deny, accept.
                switch ((SimSeqMessageDialog.Result)this.lastRequest.result)
                {
                case SimSeqMessageDialog.Result.Button1:				//	「あとで決める」.
                    this.Done(null);
                    return;

                case SimSeqMessageDialog.Result.Button2:				//	No
                    this.phase = 100;
                    break;

                case SimSeqMessageDialog.Result.Button3:				//	Yes
                    this.phase = 200;
                    break;
                }
				break;
            case 100:
                this.phase = 100;
                this.WaitSequence(new SimSeqHttpRequestFriendDeny() { fid = this.playerData_.userId });
                phase++;
                break;
            case 101:
                // On failure the list and counters stay as they were and the command ends.
                if (SimHttpUtil.IsFail(this.lastRequest))
                {
                    this.Done(null);
                }
                else
                {
                    // The denied entry is dropped by reference; with four entries and the one at
                    // index 2 denied, three remain and the cells are rebuilt from them.
                    this.playerDatas_ = this.playerDatas_.Where(p => p != this.playerData_).ToArray();
                    this.WaitCommand(this.view_, new Action(this.view_.cmdCreateCell), this.listType_, this.playerDatas_, SimUICellFriend.CellType.Request, true);
                    // Both the home and badge request counters drop by one to match the removed
                    // entry.
                    SimParamManager.jsonHome.userParam.friendRequest--;
                    SimParamManager.jsonBadgeData.friendRequest--;
                    this.WaitSequence(SimSeqMessageDialog.CreateConfirm(SysTextData.GetText("friend_require_deny", playerData_.name), SysUIPanelId.Dialog));
                    this.phase++;
                }
                break;
            case 102:
                this.Done(null);
                break;

            case 200:
                this.phase = 200;
                this.WaitSequence(new SimSeqHttpRequestFriendAccept() { fid = this.playerData_.userId });
                phase++;
                break;
            case 201:
                if (SimHttpUtil.IsFail(this.lastRequest))
                {
                    this.Done(null);
                }
                else
                {
                    // The accepted entry is removed by its saved index, then the cells are rebuilt
                    // and both counters lowered as in the deny path.
                    this.playerDatas_ = this.playerDatas_.RemoveAt(listIndex);
                    this.WaitCommand(this.view_, new Action(this.view_.cmdCreateCell), this.listType_, this.playerDatas_, SimUICellFriend.CellType.Request, true);
                    SimParamManager.jsonHome.userParam.friendRequest--;
                    SimParamManager.jsonBadgeData.friendRequest--;
                    this.WaitSequence(SimSeqMessageDialog.CreateConfirm(SysTextData.GetText("friend_require_accept", playerData_.name), SysUIPanelId.Dialog));
                    this.phase++;
                }
                break;
            case 202:
                this.Done(null);
                break;
            // Cancel path: Button1 closes with no change and Button2 goes on to send the cancel
            // request.
            case 300:
                this.phase = 300;
                s = SysTextData.GetText("friend_request_cancel", playerData_.name);
                info6 = new SimDialogButtonInfo {
                    text = SysTextData.GetText("common_cancel"),
                    color = SimDialogButtonColor.Red
                };
                this.WaitSequence(new SimSeqMessageDialog(s, info6, new SimDialogButtonInfo { 
                    text = SysTextData.GetText("common_ok"), color = SimDialogButtonColor.Green
                }, null));
                phase++;
                break;
            case 301:
                switch ((SimSeqMessageDialog.Result)this.lastRequest.result)
                {
                case SimSeqMessageDialog.Result.Button1:				//	No
                    this.Done(null);
                    return;

                case SimSeqMessageDialog.Result.Button2:				//	Yes
                    phase++;
                    break;
                }
                break;
            case 302:
                this.WaitSequence(new SimSeqHttpRequestFriendCancel() { fid = this.playerData_.userId });
                phase++;
                break;
            case 303:
                if (SimHttpUtil.IsFail(this.lastRequest))
                {
                    this.Done(null);
                }
                else
                {
                    // Unlike deny and accept, this path leaves the request counters unchanged.
                    this.playerDatas_ = this.playerDatas_.RemoveAt(listIndex);
                    this.WaitCommand(this.view_, new Action(this.view_.cmdCreateCell), this.listType_, this.playerDatas_, SimUICellFriend.CellType.Request, true);
                    this.WaitSequence(SimSeqMessageDialog.CreateConfirm(SysTextData.GetText("friend_require_cancel", playerData_.name), SysUIPanelId.Dialog));
                    this.phase++;
                }
                break;
            case 304:
                this.Done(null);
                break;
			}
        }
        
        /// <summary>
        /// Denies every entry in playerDatas_ with one request after a yes/no caution dialog. On
        /// success the list is emptied, the cells rebuilt, both request counters set to 0 and the
        /// refusal button disabled. Phase 102 then falls to the default branch, which ends the
        /// command.
        /// </summary>
        private void cmdRefusal()
        {
			switch(this.phase)
			{
            case 0:
                this.phase = 0;
                string s = SysTextData.GetText("common_caution");
                string s2 = SysTextData.GetText("friend_refusal");
                SimDialogButtonInfo info6 = new SimDialogButtonInfo {
                    text = SysTextData.GetText("common_no"),
                    color = SimDialogButtonColor.Red
                };
                this.WaitSequence(new SimSeqMessageDialog(s, s2, info6, new SimDialogButtonInfo { 
                    text = SysTextData.GetText("common_yes"), color = SimDialogButtonColor.Green
                }, null));
                phase++;
                break;
			case 1:
                switch ((SimSeqMessageDialog.Result)this.lastRequest.result)
                {
                case SimSeqMessageDialog.Result.Button1:				//	No
                    this.Done(null);
                    return;

                case SimSeqMessageDialog.Result.Button2:				//	Yes
                    this.phase = 100;
                    break;
                }
				break;
            case 100:
                this.phase = 100;
                string fidList = string.Empty;
                // Builds a comma-separated id list; userIds 11, 42 and 7 give "11,42,7".
                for (int i = 0; i < playerDatas_.Length; i++)
                {
                    if (i > 0)
                        fidList += ",";
                    fidList += playerDatas_[i].userId.ToString();
                }
                this.WaitSequence(new SimSeqHttpRequestFriendDeny() { friendList = fidList });
                phase++;
                break;
            case 101:
                if (SimHttpUtil.IsFail(this.lastRequest))
                {
                    this.Done(null);
                }
                else
                {
                    // Removes the first entry until none remain, so cmdCreateCell gets an empty
                    // array and shows the empty message.
                    while (0 < playerDatas_.Length)
                        this.playerDatas_ = this.playerDatas_.RemoveAt(0);
                    this.WaitCommand(this.view_, new Action(this.view_.cmdCreateCell), this.listType_, this.playerDatas_, SimUICellFriend.CellType.Request, true);
                    SimParamManager.jsonHome.userParam.friendRequest = 0;
                    SimParamManager.jsonBadgeData.friendRequest = 0;
                    this.view_.buttonRefusal.isEnable = false;
                    this.phase++;
                }
                break;
            default:
                this.Done(null);
                break;
			}
        }
        
        /// <summary>
        /// Numbers each cell button by its position in cellFriends, so handlers can find the cell
        /// and read its listIndex, the index into playerDatas_. Clearing tabChange_ here ends the
        /// tab change that sent cmdInput to phase 200.
        /// </summary>
        private void addCallback_()
		{
			int num = 0;
			foreach(SimUICellFriend cell in this.view_.cellFriends)
			{
				cell.button.buttonNo  = num;
				cell.button.onClick	 += this.OnClickFriend;
				cell.button.onLongTap+= this.OnLongTapFriend;
				cell.buttonGuildInfo.buttonNo = num;
				cell.buttonGuildInfo.onClick += this.OnClickGuild;
				num++;
			}
            foreach (var button in this.view_.friendTab.tabButton)
            {
                button.button.onPressOn += this.OnPressTab;
            }
            
            tabChange_ = false;
            
            this.view_.buttonRefusal.onClick += this.OnClickRefusal;
        }

        /// <summary>
        /// Mirrors addCallback_. It walks the current cellFriends, so it must run before
        /// cmdCreateCell clears and replaces the cells; after that the old cells can no longer be
        /// reached to unhook them.
        /// </summary>
        private void removeCallback_()
        {
			foreach(SimUICellFriend cell in this.view_.cellFriends)
			{
				cell.button.onClick	 -= this.OnClickFriend;
				cell.button.onLongTap-= this.OnLongTapFriend;
				cell.buttonGuildInfo.onClick -= this.OnClickGuild;
			}
            foreach (var button in this.view_.friendTab.tabButton)
            {
                button.button.onPressOn -= this.OnPressTab;
            }
            this.view_.buttonRefusal.onClick -= this.OnClickRefusal;
        }

        private void OnClickFriendConfirm(int buttonNo)
        {
            int num = this.view_.cellFriends[buttonNo].listIndex;
            this.cmdRequest_ = this.SelfCommand(new System.Action(this.cmdDialog), num);
        }

        /// <summary>
        /// Only starts the dialog command and records it; cmdInput phase 1 sees cmdRequest_ and
        /// waits for it.
        /// </summary>
        private void OnClickFriend(int buttonNo)
        {
            int num = this.view_.cellFriends[buttonNo].listIndex;
            this.cmdRequest_ = this.SelfCommand(new System.Action(this.cmdDialog), num);
        }

        /// <summary>
        /// Records a move to the player's detail window, which cmdInput phase 1 returns on its next
        /// poll.
        /// </summary>
        private void OnLongTapFriend(int buttonNo)
        {
			int num = this.view_.cellFriends[buttonNo].listIndex;
			this.inputResult_ = new SimWindowInputResult {
				changeType = SimWindowChangeType.Next,
				nextWindow = new SimHunterDetailWindow(playerDatas_[num], true)
			};
        }
        
        /// <summary>
        /// The tab's button number is cast straight to the list type, so the tab order must match
        /// the enum's numeric values.
        /// </summary>
        private void OnPressTab(int buttonNo)
        {
			this.view_.friendTab.Setup(buttonNo, true);
			this.listType_ = (SimFriendOfferedListType)buttonNo;
			this.tabChange_ = true;
        }
        
        private void OnClickRefusal(int buttonNo)
        {
            this.cmdRequest_ = this.SelfCommand(new System.Action(this.cmdRefusal));
        }

        /// <summary>
        /// Runs in parallel, so input polling continues while the guild info loads.
        /// </summary>
        private void OnClickGuild(int buttonNo)
        {
            int listIdx = this.view_.cellFriends[buttonNo].listIndex;
            int id_     = this.playerDatas_[listIdx].guildId;
            this.SelfCommandParallel(new System.Action(this.cmdGuildButton), id_);
        }

        /// <summary>
        /// Polls the guild info request. On success it sets inputResult_ so cmdInput phase 1 moves
        /// to the guild window in browse mode; on failure it ends without changing anything.
        /// </summary>
        private void cmdGuildButton()
        {
            switch(this.phase)
            {
            case 0:
                int id = (int)this.args[0];
                requestGuildInfo_ = new SimSeqHttpRequestGuildInfo(){id = id};
                this.phase++;
                break;
            case 1:
                if (!requestGuildInfo_.request.isDone)
                {
                    return ;
                }
                if (requestGuildInfo_.isSuccess)
				{
                    inputResult_ = new SimWindowInputResult(){changeType = SimWindowChangeType.Next, 
                                                              nextWindow = new SimGuildWindow(requestGuildInfo_.jsonResult, SimGuildWinodwType.Browse, true)};
                }
                this.phase++;
                break;
            case 2:
                this.Done(null);
                break;
            }
            return ;
        }
	}
}
