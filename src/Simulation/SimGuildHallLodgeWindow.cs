/*
 * Shows the guild lodge member list and lets the player choose a member to appoint as sub-leader,
 * appoint as tactist or expel. A long tap on a member opens their hunter detail window, and the
 * guild button on a member opens that guild in browse mode. cmdCreate polls the lodge-info
 * request, hands the lodge data to the view, then fills in the member count. cmdInput is a phase
 * machine: click callbacks set either inputResult_ (change window) or cmdRequest_ (a Yes/No
 * dialog). A Yes answer runs the position-change or banish request for selectPlayer_, and each
 * such request path ends by clearing SimParamManager.jsonGuildHome and returning to the guild home
 * window.
 */
using DRAROTEC;

namespace Simulation
{
	//ギルド施設（展開所）： ギルドに所属するハンターの一覧と詳細ステータス確認、メンバー除名の為のWindow
	public class SimGuildHallLodgeWindow : SimWindowBase
	{

		/// <summary>
		/// Decides which ticker cmdShow sets up, which dialog text a member click uses, and which
		/// request phase (200, 400 or 300) a Yes answer jumps to.
		/// </summary>
		private SimGuildHallLodgeWindowType listType_;

		private SimGuildLodgeView view_;
		private SimWindowInputResult inputResult_;

		/// <summary>
		/// Created in OnInitialize; cmdCreate only polls it. Its jsonResult.lodge.member list is
		/// what every cell's listIndex indexes into.
		/// </summary>
		private SimSeqHttpRequestGuildLodgeInfo httpRequest_;
		/// <summary>
		/// Set by OnClickMember to a pending Yes/No dialog request; a non-null value makes phase 1
		/// of cmdInput move on to phase 100.
		/// </summary>
		private SysCommandRequest cmdRequest_;
		
		/// <summary>
		/// Member from the last click, read later for the userId sent to the server. Callbacks are
		/// removed in phase 100, so it cannot change while a dialog is open.
		/// </summary>
		private SimJsonPlayerData selectPlayer_;

		private SimSeqHttpRequestGuildPositionChange positionChange_;
		
		/// <summary>
		/// Guild lookup for a tapped member's guild, created and polled only by cmdGuildButton.
		/// </summary>
		private SimSeqHttpRequestGuildInfo requestGuildInfo_;

		public SimGuildHallLodgeWindow(SimGuildHallLodgeWindowType listType)
		{
			listType_ = listType;
		}


		public override SimViewBase OnInitialize()
		{
			menuTitle = "ダミー";
			httpRequest_ = new SimSeqHttpRequestGuildLodgeInfo();
			view_ = new SimGuildLodgeView();
			return view_;
		}
		
		public override void cmdCreate()
		{
			switch (phase)
			{
			case 0:
				// Polled once per call; nothing advances until the lodge request has finished.
				if (httpRequest_.request.isDone == false) break;
				if (httpRequest_.isFail)
				{
					// On failure a new request object replaces the old one and phase stays 0, so
					// the lodge info is requested again until it succeeds.
					httpRequest_ = new SimSeqHttpRequestGuildLodgeInfo();
					break;
				}
				else
				{
					// The view builds the member cells from the lodge data; phase 1 runs only
					// after that finishes, because it reads friendTitle from the built view.
					WaitCommand(view_, view_.cmdCreate, httpRequest_.jsonResult.lodge);
					++phase;
				}
				break;
				
			case 1:
				goMenuTitle = view_.friendTitle.gameObject;
				// Example: a lodge with 12 members and a cap of 30 gives FriendNum(12, 30).
				view_.friendTitle.FriendNum(httpRequest_.jsonResult.lodge.memberNum, httpRequest_.jsonResult.lodge.memberMax);
				Done();
				break;
			}
		}
		
		public override void cmdShow()
		{
			switch (listType_)
			{
			case SimGuildHallLodgeWindowType.PostAppoint: //発令
				SimUIManager.ticker.Setup(10086);
				break;
			case SimGuildHallLodgeWindowType.TactistAppoint: //戦術担当の指定
				break;
			case SimGuildHallLodgeWindowType.Expulsion: //除名
				SimUIManager.ticker.Setup(10087);
				break;
			}
			
			SelfCommand(base.cmdShow, args);
			Done();
		}
		
		public override void cmdInput()
		{
			switch (phase)
			{
			case 0:
				// Phase is set explicitly because phases 101 and 301 jump here with goto while
				// phase still holds their own value.
				phase = 0;
				inputResult_ = null;
				cmdRequest_ = null;
				
				// Callbacks are attached on every entry to phase 0 and removed before every exit
				// from phase 1, so each cell holds one subscription at a time.
				addCallback_();
				SimUIManager.BeginAcceptButtonPress();
				
				++phase;
				break;
				
			case 1:
				// A dialog opened by a member click is handled before any window result.
				if (cmdRequest_ != null) goto case 100;
				
				if (inputResult_ == null)
				{
					// With no click result, the global UI input result is used; if that is also
					// null, the phase stays 1 and polls again next call.
					inputResult_ = SimUIManager.inputResult;
					if (inputResult_ == null) break;
				}
				
				removeCallback_();
				SimUIManager.EndAcceptButtonPress();
				Done(inputResult_);
				break;
				
			case 100:
				phase = 100;
				removeCallback_();
				SimUIManager.EndAcceptButtonPress();
				
				// Further phases wait until the dialog opened by the click returns an answer.
				WaitRequest(cmdRequest_);
				++phase;
				break;
				
			case 101:
				inputResult_ = cmdRequest_.result as SimWindowInputResult;
				
				// On Yes, return leaves the new phase set, so the next call starts the matching
				// request phase.
				if ((SimSeqMessageDialog.Result)cmdRequest_.result == SimSeqMessageDialog.Result.Yes)
				{
					switch (listType_)
					{
					case SimGuildHallLodgeWindowType.PostAppoint:
						phase = 200; return;
						
					case SimGuildHallLodgeWindowType.TactistAppoint:
						phase = 400; return;
						
					case SimGuildHallLodgeWindowType.Expulsion:
						phase = 300; return;
					}
					
				}
				
				// Any other answer finishes with the result if one was produced; otherwise it
				// re-enters phase 0 to re-arm the member callbacks.
				if (inputResult_ != null)
				{
					Done(inputResult_);
					break;
				}
				
				goto case 0;
				
				//◇副団長の任命
			case 200:
				phase = 200;
				// Asks the server to give the chosen member position 2; the next phase checks
				// lastRequest for success.
				WaitSequence(new SimSeqHttpRequestGuildPositionChange()
				             {
					id = selectPlayer_.userId, 
					position = 2 //副団長
				});
				++phase;
				break;

			// If the change failed, no dialog is shown, but the window still advances to phase 202
			// and returns home.
			case 201:
				//メッセージ表示
				if (SimHttpUtil.IsSuccess(lastRequest))
				{
					WaitSequence(SimSeqMessageDialog.CreateConfirm(
						DRAROTEC.SysTextData.GetText("guild_sub_leader_appoint"), 
						DRAROTEC.SysUIPanelId.Dialog));
				}

				++phase;
				break;

			case 202:
				goto case 9999;
				
				//◇戦術担当の任命
			case 400:
				phase = 400;
				// Same flow as phase 200, but requests position 4 for the chosen member.
				WaitSequence(new SimSeqHttpRequestGuildPositionChange()
				             {
					id = selectPlayer_.userId, 
					position = 4 //戦術担当
				});
				++phase;
				break;
				
			case 401:
				//メッセージ表示
				if (SimHttpUtil.IsSuccess(lastRequest))
				{
					WaitSequence(SimSeqMessageDialog.CreateConfirm(
						DRAROTEC.SysTextData.GetText("guild_tactist_appointed"), 
						DRAROTEC.SysUIPanelId.Dialog));
				}
				++phase;
				break;
				
			case 402:
				goto case 9999;
				
				//◇除名
			case 300:
				phase = 300;
				// Expulsion asks a second Yes/No question before anything is sent to the server.
				WaitSequence(SimSeqMessageDialog.CreateYesNo(
					DRAROTEC.SysTextData.GetText("guild_expulsion_again"), 
					DRAROTEC.SysUIPanelId.Dialog));
				++phase;
				break;
				
			case 301:
				if ((SimSeqMessageDialog.Result)lastRequest.result == SimSeqMessageDialog.Result.Yes)
				{
					WaitSequence(new SimSeqHttpRequestGuildMemberBanish()
					             {
						id = selectPlayer_.userId
					});
					++phase;
				}
				else 
				{
					// Answering No sends no request and returns to phase 0, so the member list
					// stays open.
					goto case 0;
				}
				break;
				
			case 302:
				// The completion dialog appears only on success; either way, phase 303 leads to
				// the guild home.
				if (SimHttpUtil.IsSuccess(lastRequest))
				{
					WaitSequence(SimSeqMessageDialog.CreateConfirm(
						DRAROTEC.SysTextData.GetText("guild_expulsion_was"), 
						DRAROTEC.SysUIPanelId.Dialog));
				}
				
				++phase;
				break;
				
			case 303:
				goto case 9999;
				
			case 9999:
				phase = 9999;
				// The cached guild home data is cleared before returning, since the positions or
				// membership it holds may have changed.
				SimParamManager.jsonGuildHome = null;
				
				Done(new SimWindowInputResult()
				     { changeType = SimWindowChangeType.Top, nextWindow = new SimGuildWindow(null, SimGuildWinodwType.Home, true), select = SimMenuButtonSelect.Guild});
				break;
			}
		}
		
		
		private void addCallback_()
		{
			var i = 0;
			// buttonNo is the cell's index in cellFriends; the handlers map it to the member list
			// through the cell's listIndex.
			foreach (var cell in view_.cellFriends)
			{
				cell.button.buttonNo = i;
				cell.button.onClick += OnClickMember;
				cell.button.onLongTap += OnLongMember;
				
				cell.buttonGuildInfo.buttonNo = i;
				cell.buttonGuildInfo.onClick += OnClickGuild;
				
				++i;
			}
		}
		
		private void removeCallback_()
		{
			foreach (var cell in view_.cellFriends)
			{
				cell.button.onClick -= OnClickMember;
				cell.button.onLongTap -= OnLongMember;
				
				cell.buttonGuildInfo.onClick -= OnClickGuild;
			}
		}
		
		private void OnClickMember(int buttonNo)
		{
			// Cell order and member order may differ, so the cell's listIndex picks the member;
			// for example, cell 0 with listIndex 5 selects member[5].
			var listIndex = view_.cellFriends[buttonNo].listIndex;
			selectPlayer_ = httpRequest_.jsonResult.lodge.member[listIndex];
			
			// 団長・副団長・戦術担当は対象外
			if (selectPlayer_.guildPosition == 1) return;
			
			if (selectPlayer_.guildPosition == 2) return;
			
			if (selectPlayer_.guildPosition == 4) return;
			
			// For eligible members, this stores only the dialog request; cmdInput phase 1 then
			// picks it up and waits for the answer.
			switch (listType_)
			{
			case SimGuildHallLodgeWindowType.PostAppoint://リーダー権限は、副団長に任せる事が出来る
				cmdRequest_ = SimSeqMessageDialog.CreateYesNo(
					DRAROTEC.SysTextData.GetText("guild_post_appoint", new object[] { selectPlayer_.name }), 
					DRAROTEC.SysUIPanelId.Dialog).request;
				break;
				
			case SimGuildHallLodgeWindowType.TactistAppoint://ギルド会議場に「戦術担当」を任命できる
				cmdRequest_ = SimSeqMessageDialog.CreateYesNo(
					DRAROTEC.SysTextData.GetText("guild_tactist_appoint", new object[] { selectPlayer_.name }), 
					DRAROTEC.SysUIPanelId.Dialog).request;
				break;
				
			case SimGuildHallLodgeWindowType.Expulsion://解雇（除名）：ハンターを解雇し、ギルドから脱退させる事が出来る
				cmdRequest_ = SimSeqMessageDialog.CreateYesNo(
					DRAROTEC.SysTextData.GetText("guild_expulsion", new object[] { selectPlayer_.name }), 
					DRAROTEC.SysUIPanelId.Dialog).request;
				break;
			}
		}
		
		private void OnLongMember(int buttonNo)
		{
			var listIndex = view_.cellFriends[buttonNo].listIndex;
			
			// A long tap sets a result instead of opening a dialog, so phase 1 finishes with a
			// move to the hunter detail window.
			inputResult_ = new SimWindowInputResult()
			{
				changeType = SimWindowChangeType.Next,
				nextWindow = new SimHunterDetailWindow(httpRequest_.jsonResult.lodge.member[listIndex], true),
			};
		}
		
		private void OnClickGuild(int buttonNo)
		{
			var listIndex = view_.cellFriends[buttonNo].listIndex;
			var guildId = httpRequest_.jsonResult.lodge.member[listIndex].guildId;
			
			// Runs the guild lookup alongside the input loop without blocking it; guildId reaches
			// cmdGuildButton as args[0].
			SelfCommandParallel(cmdGuildButton, guildId);
		}
		
		private void cmdGuildButton()
		{
			switch (phase)
			{
			case 0:
				var guildId = (int)args[0];
				
				requestGuildInfo_ = new SimSeqHttpRequestGuildInfo() 
				{ id = guildId };
				
				++phase;
				break;
				
			case 1:
				// Returning keeps the phase at 1, so the lookup is polled until it is done.
				if (requestGuildInfo_.request.isDone == false) return;
				
				// On failure nothing is set and the tap has no effect. On success, cmdInput phase
				// 1 picks up inputResult_ and opens the guild in browse mode.
				if (requestGuildInfo_.isSuccess)
				{
					inputResult_ = new SimWindowInputResult()
					{
						changeType = SimWindowChangeType.Next,
						nextWindow = new SimGuildWindow(requestGuildInfo_.jsonResult, SimGuildWinodwType.Browse, true),
					};
				}
				
				++phase;
				break;
				
			case 2:
				Done();
				break;
			}
		}
		
	}
}
