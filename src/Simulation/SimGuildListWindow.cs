/*
 * Shows the guild search results and turns a tap on a cell into a join flow or a detail flow.
 * cmdInput hooks each cell's buttons and polls until a button press or a window-level input result
 * arrives. On a press it runs cmdGuildJoin or cmdGuildDetail as a sub-command, reads its result
 * through lastRequest, and loops back to waiting when the result is null. Button handlers only
 * record buttonNo_ and buttonPress_. The sub-commands map buttonNo_ through the cell's listIndex
 * to an entry of guildDatas_, because a cell's position need not equal the entry it shows. Each
 * input round clears the request fields, so at most one info or join request is made per round.
 */
using UnityEngine;

namespace Simulation
{
	// 酒場一覧ウィンドウ
	//-------------------------------------------------------------------------
	public class SimGuildListWindow : SimWindowBase
	{
		enum ButtonPress{
			None,Join,Detail
		}

		private SimGuildListView view_;
		/// <summary>
		/// Non-null means the window should finish with a window change; cmdInput passes it to
		/// Done.
		/// </summary>
		private SimWindowInputResult inputResult_ = null;
		private SimJsonGuildData[] guildDatas_;
		private SimSeqHttpRequestGuildInfo  requestGuildIfo_;
		private SimSeqHttpRequestGuildJoinRequest requestJoin_;

		private DRAROTEC.SysCommandRequest cmdDialogRequest_;

		private ButtonPress buttonPress_;
		private int buttonNo_;
		/// <summary>
		/// Remembers which prompt was shown, so phase 2 of cmdGuildJoin moves to the guild home
		/// only when the prompt offered a direct join.
		/// </summary>
		private bool isEnableJoin_;
		//---------------------------------------------------------------------
		public SimGuildListWindow (SimJsonGuildData[] guildDatas)
		{
			guildDatas_ = guildDatas;
		}
		//---------------------------------------------------------------------
		public override SimViewBase OnInitialize() {
			menuTitle = DRAROTEC.SysTextData.GetText("title_friend_search_result");
			view_ = new SimGuildListView(guildDatas_);
			return view_;
		}

		//---------------------------------------------------------------------
		public override void cmdCreate() {
			switch(phase)
			{
			case 0:
				// With no view the wait is skipped and phase 1 finishes on the next call.
				if( view != null )
				{
					WaitCommand( view, view.cmdCreate );
				}
				phase++;
				break;
			case 1:
				// 一覧_初期描画完了
				Done();
				break;
			}
		}

		//---------------------------------------------------------------------
		public override void cmdInput() {
			switch(phase)
			{
			case 0:
				// Reached both on first entry and by goto from phase 101. The fields reset below
				// let the next round send fresh requests.
				phase =0;
				inputResult_ = null;
				requestGuildIfo_ = null;
				requestJoin_ = null;
				cmdDialogRequest_ = null;

				// addCallback_ also clears buttonPress_, so the press that started the last round
				// does not fire again.
				addCallback_();
				SimUIManager.BeginAcceptButtonPress();
				phase = 100;
				break;
			case 100:
				if(inputResult_ == null)
				{
					inputResult_ = SimUIManager.inputResult;
				}
				// Either a cell button or a result from SimUIManager ends the wait; otherwise the
				// call returns and polls again.
				if((buttonPress_ == ButtonPress.None)&&(inputResult_ == null))
				{
					return;
				}

				removeCallback_();
				SimUIManager.EndAcceptButtonPress();

				// A window-level result wins over a cell press recorded in the same call.
				if(inputResult_ != null)
				{
					Done(inputResult_);
					return;
				}
				switch(buttonPress_)
				{
				case ButtonPress.Join:
					SelfCommand(cmdGuildJoin);
					break;
				case ButtonPress.Detail:
					SelfCommand(cmdGuildDetail);
					break;
				default:
					break;
				}
				phase++;
				break;
			// The sub-command has finished. Its result, if any, is the window change to return;
			// otherwise the loop restarts at phase 0 with the buttons hooked again.
			case 101:
				if(lastRequest != null)
				{
					inputResult_ = lastRequest.result as SimWindowInputResult;
				}
				else
				{
					inputResult_ = null;
				}
				if(inputResult_ != null)
				{
					Done(inputResult_);
				}
				else
				{
					goto case 0;
				}
				return;
			}
		}
		//---------------------------------------------------------------------
		public override void cmdShow() {
			SimUIManager.ticker.Setup(10094);
			SelfCommand(base.cmdShow, args[0]);
			Done();
		}


		//---------------------------------------------------------------------
		private void cmdGuildJoin(){
			switch(phase)
			{
			case 0:
				// Example: if cell 2 shows entry 9, buttonNo_ 2 gives dataIdx 9 and the prompt
				// names guildDatas_[9].
				int dataIdx = view_.cellGuilds[buttonNo_].listIndex;
				var guildData = guildDatas_[dataIdx];
				// Admission 1 picks the guild_join_text01 prompt and any other value picks
				// guild_join_text02. Both prompts have a red No button and a green Yes button.
				if(guildData.admission == 1)
				{
					isEnableJoin_ = true;
					cmdDialogRequest_ = new SimSeqMessageDialog(DRAROTEC.SysTextData.GetText("guild_join_text01", guildData.name), 
					                                            new SimDialogButtonInfo(){text = DRAROTEC.SysTextData.GetText("common_no"), color =SimDialogButtonColor.Red}, 
					                                            new SimDialogButtonInfo(){text = DRAROTEC.SysTextData.GetText("common_yes"), color =SimDialogButtonColor.Green}, 
					                                            null).request;
				}
				else
				{
					isEnableJoin_ = false;
					cmdDialogRequest_ = new SimSeqMessageDialog(DRAROTEC.SysTextData.GetText("guild_join_text02", guildData.name), 
					                                            new SimDialogButtonInfo(){text = DRAROTEC.SysTextData.GetText("common_no"), color =SimDialogButtonColor.Red}, 
					                                            new SimDialogButtonInfo(){text = DRAROTEC.SysTextData.GetText("common_yes"), color =SimDialogButtonColor.Green}, 
					                                            null).request;
				}
				phase++;
				WaitRequest(cmdDialogRequest_);
				break;
			case 1:
				// A result of 2 sends the join request and 1 ends with no result. Any other value
				// leaves the phase unchanged, so the check repeats on the next call.
				int result = (int)cmdDialogRequest_.result;
				if (result == 2) {
					GuildJoinRequest(buttonNo_);
					phase++;
				} else if(result == 1){
					Done();
				}

				break;
			case 2:
				// Polls on each call until the join HTTP request finishes.
				if(!requestJoin_.request.isDone) return;
				
				if(requestJoin_.isSuccess)
				{
					// These locals were declared in case 0 and share the switch scope, so they are
					// reassigned here rather than declared again.
					dataIdx = view_.cellGuilds[buttonNo_].listIndex;
					guildData = guildDatas_[dataIdx];
					// Only a joined response after a direct-join prompt moves on. Any other
					// success shows guild_join_answer_02 and returns to the list.
					if(requestJoin_.jsonResult.join && isEnableJoin_)
					{
						WaitSequence(SimSeqMessageDialog.CreateConfirm(DRAROTEC.SysTextData.GetText("guild_join_answer_01", guildData.name), DRAROTEC.SysUIPanelId.Dialog));
						
						// The cached guild home data is cleared before the Home window is opened
						// as the new top window.
						SimParamManager.jsonGuildHome = null;
						Done(new SimWindowInputResult{ changeType = SimWindowChangeType.Top, nextWindow = new SimGuildWindow(null, SimGuildWinodwType.Home, true) });
					}
					else
					{
						WaitSequence(SimSeqMessageDialog.CreateConfirm(DRAROTEC.SysTextData.GetText("guild_join_answer_02", guildData.name), DRAROTEC.SysUIPanelId.Dialog));
						Done();
					}
				}
				else
				{
					// A failed request ends with no result, so cmdInput hooks the buttons again
					// and waits.
					Done();
				}
				break;
			}
		}

		//---------------------------------------------------------------------
		private void cmdGuildDetail() {
			switch(phase)
			{
			// GuildInfoRequest skips creation if a request already exists this round, and phase 1
			// then waits on that one.
			case 0:
				GuildInfoRequest(buttonNo_);
				phase++;
				break;
			case 1:
				if(!requestGuildIfo_.request.isDone) return;
				
				if(requestGuildIfo_.isSuccess)
				{
					SimParamManager.jsonGuildHome = null;
					// Unlike a join, this opens a Request-type guild window with the fetched data
					// as the next window instead of replacing the top.
					inputResult_ = new SimWindowInputResult{ changeType = SimWindowChangeType.Next, nextWindow = new SimGuildWindow(requestGuildIfo_.jsonResult, SimGuildWinodwType.Request, true) };
					Done(inputResult_);
				}
				else
				{
					Done();
				}
				break;
			}
		}

		//---------------------------------------------------------------------
		private void addCallback_()
		{
			buttonPress_ = ButtonPress.None;
			buttonNo_ = 0;
			int i = 0;
			foreach(var cellGuild in view_.cellGuilds)
			{
				// Numbers follow cellGuilds order from 0, so a handler's buttonNo is an index into
				// view_.cellGuilds.
				cellGuild.buttonDetail.buttonNo = i;
				// The detail flow is started by the detail button's onClick.
				cellGuild.buttonDetail.onClick += OnLongTapDetail;
				cellGuild.buttonJoin.buttonNo = i;
				cellGuild.buttonJoin.onClick += OnPressJoin;
				i++;
			}
		}
		//---------------------------------------------------------------------
		private void removeCallback_()
		{
			foreach(var cellGuild in view_.cellGuilds)
			{
				cellGuild.buttonDetail.onClick -= OnLongTapDetail;
				cellGuild.buttonJoin.onClick -= OnPressJoin;
			}

		}
		//---------------------------------------------------------------------
		private void OnPressJoin(int buttonNo)
		{
			buttonNo_ = buttonNo;
			buttonPress_ = ButtonPress.Join;
		}
		//---------------------------------------------------------------------
		private void OnLongTapDetail(int buttonNo)
		{
			buttonNo_ = buttonNo;
			buttonPress_ = ButtonPress.Detail;
		}
		//---------------------------------------------------------------------
		private void GuildInfoRequest(int buttonNo)
		{
			// This guard keeps one info request per input round; cmdInput phase 0 resets the field
			// to null.
			if(requestGuildIfo_ != null) return;
			int idx = view_.cellGuilds[buttonNo].listIndex;
			requestGuildIfo_ = new SimSeqHttpRequestGuildInfo{id = guildDatas_[idx].id};
		}
		//---------------------------------------------------------------------
		private void GuildJoinRequest(int buttonNo)
		{
			if(requestJoin_ != null) return;
			int idx = view_.cellGuilds[buttonNo].listIndex;
			requestJoin_ = new SimSeqHttpRequestGuildJoinRequest{id = guildDatas_[idx].id};
		}
	}
}
