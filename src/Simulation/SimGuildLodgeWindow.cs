/*
 * Runs the guild lodge window. It fetches lodge info for one guild id over HTTP, retrying until a
 * request succeeds, then builds SimGuildLodgeView from the returned lodge and fills in the member
 * count title. cmdInput registers handlers on every member cell and on the friend button, then
 * polls until a handler or the UI manager supplies a window result or a command to wait on.
 * Pressing the friend button turns the list into request cells and arms member presses, which run
 * cmdDialog to confirm and send a friend offer. Long taps and guild buttons produce results that
 * move on to a hunter detail or guild window.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
	public class SimGuildLodgeWindow : SimWindowBase {

		SimGuildLodgeView view_;
		SimWindowInputResult inputResult_;

		SimSeqHttpRequestGuildLodgeInfo httpRequest_;

		private int guildId_;

		bool isFriendRequest_;

		//クリック処理
		SysCommandRequest cmdRequest_;
		private SimJsonPlayerData playerData_;

		bool isChangeList_ = false;

		/// <summary>
		/// Only the id is stored here; the HTTP request is built in OnInitialize and rebuilt from
		/// this id whenever it fails.
		/// </summary>
		public SimGuildLodgeWindow (int guildId)
		{
			guildId_ = guildId;
		}

		public override SimViewBase OnInitialize ()
		{
			menuTitle = "ダミー";

			httpRequest_ = new SimSeqHttpRequestGuildLodgeInfo();
			httpRequest_.id = guildId_;

			view_ = new SimGuildLodgeView ();
			return view_;
		}

		public override void cmdCreate ()
		{
			switch (phase) {
			case 0:
				// Polls until the lodge request completes; a failed request is replaced by a fresh
				// one with the same id and phase stays 0, so failures are retried without limit.
				if (httpRequest_.request.isDone == false) {
					break;
				}

				if (httpRequest_.isFail == true) {
					httpRequest_ = new SimSeqHttpRequestGuildLodgeInfo ();
					httpRequest_.id = guildId_;
				} else {
					// The view's cmdCreate reads args[0] as its lodge data, which is this lodge
					// object.
					WaitCommand (view_, view_.cmdCreate, httpRequest_.jsonResult.lodge);
					++phase;
				}
				break;

			case 1:
				// friendTitle is created on this first read, which works only because the view's
				// cmdCreate has finished loading its prefabs.
				goMenuTitle = view_.friendTitle.gameObject;
				view_.friendTitle.FriendNum (httpRequest_.jsonResult.lodge.memberNum, httpRequest_.jsonResult.lodge.memberMax);
				Done (null);
				break;
			}
		}

		public override void cmdShow ()
		{
			SimUIManager.ticker.Setup (10082);
        
            SimParamManager.jsonBadgeData.guildLodge = false;
		    SimParamManager.OnBadgeData();
            
			SelfCommand (base.cmdShow, args);
			Done (null);
		}

		public override void cmdInput ()
		{
			switch( phase ) {
			// Every entry into phase 0 clears pending results and re-registers handlers on the
			// current cells; cases 101 and 201 jump back here after a dialog or a list rebuild.
			case 0:
				phase = 0;
				inputResult_ = null;
				cmdRequest_ = null;

				addCallback_ ();
				SimUIManager.BeginAcceptButtonPress ();
				++phase;
				break;

			case 1:
				// The friend button only sets isFriendRequest_; the list is rebuilt the first time
				// it is seen, and isChangeList_ stops a second rebuild on later polls.
				if (isFriendRequest_ == true && isChangeList_ == false) {
					goto case 200;
				}

                //クリック時の処理
                if (cmdRequest_ != null) {
					goto case 100;
                }

				// A result already set by the long-tap or guild handlers is used first; otherwise
				// the UI manager's result is polled, and with neither the phase stays at 1.
				if (inputResult_ == null) {
					inputResult_ = SimUIManager.inputResult;
					if (inputResult_ == null) {
						break;
					}
				}

				// Handlers are removed before Done so presses on these cells cannot change state
				// once the window has its result.
				removeCallback_ ();
				SimUIManager.EndAcceptButtonPress ();
				Done (inputResult_);
				break;

			case 100:
				phase = 100;
				// Handlers stay removed while the dialog runs, so a second member press cannot
				// replace cmdRequest_.
				removeCallback_ ();
				SimUIManager.EndAcceptButtonPress ();
				WaitRequest (cmdRequest_);
				++phase;
				break;

			case 101:
				
				// cmdDialog always ends with Done(null), so this cast gives null and control
				// returns to case 0, which clears cmdRequest_ and registers the handlers again.
				inputResult_ = cmdRequest_.result as SimWindowInputResult;
				if (inputResult_ != null) {
					Done (inputResult_);
					break;
				}
				goto case 0;

			case 200:
				//　申請リストへ行くための処理
				phase = 200;

				// Old cells lose their handlers before cmdCreateCell replaces them; case 201 then
				// reaches case 0, which registers handlers on the new Request cells.
				removeCallback_ ();
				SimUIManager.EndAcceptButtonPress ();
				WaitCommand (view_, view_.cmdCreateCell, SimUICellFriend.CellType.Request);
				++phase;
				break;

			case 201:
				isChangeList_ = true;
				goto case 0;
			}
		}

		/// <summary>
		/// Runs in parallel from a member press, with args[0] as that member's player data; a
		/// non-zero friend field only shows an already-friends confirmation, and otherwise a yes/no
		/// prompt is shown whose text depends on whether the user id is on the black list.
		/// </summary>
		private void cmdDialog() {
			switch (phase) {
			case 0:
				phase = 0;
				playerData_ = (SimJsonPlayerData)args [0];

				if (playerData_.friend != 0) {
					goto case 200;
				}
				goto case 100;

			case 100:
				phase = 100;
				if (SysArrayExtension.Find (SimParamManager.jsonBlackList.black_list, p => p.userId == playerData_.userId) != null) {
					WaitSequence (SimSeqMessageDialog.CreateYesNo (SysTextData.GetText ("friend_black_release", playerData_.name), SysUIPanelId.Dialog));
				} else {
					WaitSequence (SimSeqMessageDialog.CreateYesNo (SysTextData.GetText ("friend_request", playerData_.name), SysUIPanelId.Dialog));
				}
				++phase;
				break;

			case 101:
				// Result 1 ends without sending and result 2 goes on to send the offer; any other
				// value leaves the phase at 101 so it is checked again.
				switch ((int)lastRequest.result) {
				case 1:
					Done (null);
					break;
				case 2:
					++phase;
					break;
				}
				break;

			case 102:
				WaitSequence (new SimSeqHttpRequestFriendOffer () {
					fid = playerData_.userId,
				});
				++phase;
				break;

			case 103:
				// A failed request or a non-zero res ends with no message; otherwise offer_result
				// 0, 1 or 2 picks the confirmation text, and any other value shows none.
				if (SimHttpUtil.IsFail (lastRequest)) {
					Done (null);
					break;
				}

				SimJsonFriendOffer jsonResult = (SimJsonFriendOffer)lastRequest.result;
				if (jsonResult.res != 0) {
					Done (null);
					break;
				}

				switch (jsonResult.offer_result) {
				case 0:
					WaitSequence (SimSeqMessageDialog.CreateConfirm (SysTextData.GetText ("friend_request_send", playerData_.name), SysUIPanelId.Dialog));
					break;

				case 1:
					WaitSequence (SimSeqMessageDialog.CreateConfirm (SysTextData.GetText ("friend_make_friend", playerData_.name), SysUIPanelId.Dialog));
					break;

				case 2:
					WaitSequence (SimSeqMessageDialog.CreateConfirm (SysTextData.GetText ("friend_make_real_friend", playerData_.name), SysUIPanelId.Dialog));
					break;
				}

				goto case 999;

			case 200:

				WaitSequence (SimSeqMessageDialog.CreateConfirm (SysTextData.GetText ("friend_already", playerData_.name), SysUIPanelId.Dialog));
				goto case 999;

			// Every finishing path of this command lands here, so its result is always null.
			case 999:
				phase = 999;
				Done (null);
				break;
			}
		}

		private void addCallback_()
		{
            int i = 0;
            foreach (SimUICellFriend friend in view_.cellFriends)
            {
                // buttonNo is the cell's position in cellFriends, which each handler uses to get
                // back to the cell and its listIndex.
                friend.button.buttonNo = i;
                friend.button.onLongTap += OnLongTapMember;
                friend.button.onClick += OnPressMember;

                friend.buttonGuildInfo.buttonNo = i;
                friend.buttonGuildInfo.onClick += OnClickGuild;
                
                ++i;
            }
            
			view_.buttonFriend.onPressOn += OnPressFriend;
		}

		private void removeCallback_()
		{
            foreach (SimUICellFriend friend in view_.cellFriends)
            {
                friend.button.onLongTap -= OnLongTapMember;
                friend.button.onClick -= OnPressMember;
                
                friend.buttonGuildInfo.onClick -= OnClickGuild;
            }

			view_.buttonFriend.onPressOn -= OnPressFriend;
		}

		///ハンターのステータスを見るクリック
		private void OnLongTapMember(int buttonNo) {
			// listIndex maps the cell to an entry of the lodge member array; setting inputResult_
			// here is what cmdInput phase 1 picks up to open the detail window.
			int index = view_.cellFriends [buttonNo].listIndex;
            inputResult_ = new SimWindowInputResult() {
				changeType = SimWindowChangeType.Next,
				nextWindow = new SimHunterDetailWindow(httpRequest_.jsonResult.lodge.member[index], false),
			};
		}

		private void OnPressMember(int buttonNo) {

			// Member presses do nothing until the friend button has switched the window into
			// request mode, and a press on one's own entry is ignored.
			if (isFriendRequest_ == false) {
				return;
			}

			int index = view_.cellFriends [buttonNo].listIndex;

			SimJsonPlayerData data = httpRequest_.jsonResult.lodge.member [index];
			if (data.userId == SimParamManager.jsonPlayerData.userId) {
				return;
			} else {
				cmdRequest_ = SelfCommandParallel (cmdDialog, data);
			}
		}

        private void OnPressFriend(int buttonNo) {
            isFriendRequest_ = true;
			// Disabling the button at once keeps it from being pressed again; cmdInput notices
			// isFriendRequest_ on its next poll and rebuilds the list.
			view_.buttonFriend.isEnable = !isFriendRequest_;
        }

		private void OnClickGuild(int buttonNo)
		{
			int index = view_.cellFriends[buttonNo].listIndex;

			int guildId = httpRequest_.jsonResult.lodge.member[index].guildId;

			// The clicked member's guild is fetched by cmdGuildButton in parallel, so input
			// polling carries on meanwhile.
			SelfCommandParallel(cmdGuildButton, guildId);
		}

		SimSeqHttpRequestGuildInfo requestGuildInfo_;

		void cmdGuildButton()
		{
			switch (phase) {
			case 0:
				int id = (int)args[0];
				// The request object is created here and polled in phase 1 through request.isDone.
				requestGuildInfo_ = new SimSeqHttpRequestGuildInfo();
				requestGuildInfo_.id = id;
				++phase;
				break;

			case 1:
				if (requestGuildInfo_.request.isDone == false) {
					return;
				}

				// Only a successful fetch sets inputResult_, which cmdInput then returns to open
				// the guild window in Browse mode; on failure nothing changes and the lodge stays
				// open.
				if (requestGuildInfo_.isSuccess == true) {
					inputResult_ = new SimWindowInputResult () {
						changeType = SimWindowChangeType.Next,
						nextWindow = new SimGuildWindow (requestGuildInfo_.jsonResult,  SimGuildWinodwType.Browse,true),
					};
				}
				++phase;
				break;

            case 2:
				Done(null);
				break;
			}
		}
	}
}
