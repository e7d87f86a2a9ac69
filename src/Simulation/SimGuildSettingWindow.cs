/*
 * Edits the settings of the current guild held in SimParamManager.jsonGuildHome.guild. The form
 * view shows name, comment and three option choices. Each choice is a SelectId that pairs its id
 * with its position in the matching guildBase list. An option button opens the view's dialog
 * through the cmdDialog sub-command, which copies the dialog's choice back when the dialog closes.
 * Nothing is sent while editing. When SimUIManager reports a window-level input result, cmdInput
 * sends one config request with all current values, copies them into the cached guild on success
 * and finishes with that result. A failed request restores the initial name and returns to
 * editing.
 */
using UnityEngine;

namespace Simulation
{
	// 酒場設定ウィンドウ
	//-------------------------------------------------------------------------
	public class SimGuildSettingWindow : SimWindowBase
	{
		enum ButtonPress{
			None, 
			Make,
			activetime,
			policy,
			join,
			dialogEnd,
		}

		private SimJsonGuildData guildData_;
		private SimSeqHttpRequestGuildConfig configRequest_;
		private SimGuildMakeView  view_;
		private DRAROTEC.SysCommandRequest cmdDialogRequest_;
		private SimWindowInputResult inputResult_ = null;
		private ButtonPress buttonPress_;
		/// <summary>
		/// Each option keeps two values: id is what is sent and stored, and buttonNo is the dialog
		/// position used to open the dialog on the current choice.
		/// </summary>
		private SelectId activeTimeSelect_;
		private SelectId policySelect_;
		private SelectId joinSelect_;
		/// <summary>
		/// Kept so a failed save can put the original name back into the name field.
		/// </summary>
		private string initGuildName_;
		private class SelectId
		{
			public int buttonNo;
			public int id;
		}
		//---------------------------------------------------------------------
		public SimGuildSettingWindow ()
		{
		}
		//---------------------------------------------------------------------
		public override SimViewBase OnInitialize() {
			menuTitle = DRAROTEC.SysTextData.GetText("guild_setup");
			// jsonGuildHome and its guild must be set before this window initialises, because all
			// three option ids come from it.
			view_ = new SimGuildMakeView(SimParamManager.jsonGuildHome.guild);
			initGuildName_ = SimParamManager.jsonGuildHome.guild.name;
			guildData_ = SimParamManager.jsonGuildHome.guild;
			activeTimeSelect_ = new SelectId(){buttonNo = 0, id = guildData_.activeTime};
			policySelect_ = new SelectId(){buttonNo = 0, id = guildData_.activity};
			joinSelect_  = new SelectId(){buttonNo = 0, id = guildData_.admission};

			// Runs after the SelectIds exist and turns their ids into list positions.
			InitButtonNoSetup();
			return view_;
		}
		//---------------------------------------------------------------------
		public override void cmdCreate() {
			switch(phase)
			{
			case 0:
				WaitCommand(view_, view_.cmdCreate);
				phase++;
				break;
			case 1:
				// Runs after the view exists, so the three option labels show the guild's current
				// values.
				view_.guildMake.TextUpdate(activeTimeSelect_.id, policySelect_.id, joinSelect_.id);
				Done();
				break;
			}
		}
		//---------------------------------------------------------------------
		public override void cmdInput() {
			switch(phase)
			{
			case 0:
				// Needed when arriving by goto from phase 2 or 101, so that phase++ below lands on
				// 1.
				phase =0;
				inputResult_ = null;
				configRequest_ = null;

				// addCallback_ resets buttonPress_ to None, which stops a finished dialog's
				// dialogEnd press from matching again.
				addCallback_();
				SimUIManager.BeginAcceptButtonPress();
				phase++;
				break;
			case 1:
				if(inputResult_ == null)
				{
					inputResult_ = SimUIManager.inputResult;
				}
				
				if((buttonPress_ == ButtonPress.None)&&(inputResult_ == null))
				{
					return;
				}

				removeCallback_();
				SimUIManager.EndAcceptButtonPress();

				// Leaving the window is handled first, and the settings are saved before the
				// result is passed on.
				if(inputResult_ != null)
				{
					goto case 100;
				}
				switch(buttonPress_)
				{
				case ButtonPress.Make:
					break;
				case ButtonPress.activetime:
					SelfCommand(cmdDialog, SimGuildSetupDialogType.ActiveTime, activeTimeSelect_.buttonNo);
					break;
				case ButtonPress.policy:
					SelfCommand(cmdDialog, SimGuildSetupDialogType.Policy, policySelect_.buttonNo);
					break;
				case ButtonPress.join:
					SelfCommand(cmdDialog, SimGuildSetupDialogType.Join, joinSelect_.buttonNo);
					break;
				default:
					break;
				}
				phase++;
				break;
			// A null result restarts the loop at phase 0 with the buttons hooked again; a non-null
			// one finishes the window.
			case 2:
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
			case 100:
				// Set explicitly because the goto arrives with phase still 1; phase++ below then
				// moves to 101.
				phase = 100;
				RequestConfig();
				WaitSequence(configRequest_);
				phase++;
				break;
			case 101:
				if(!configRequest_.request.isDone)
				{
					return;
				}

				// The cached guild is updated only after the server accepts the change, and it
				// gets the same values that were sent.
				if(configRequest_.isSuccess)
				{
					SimParamManager.jsonGuildHome.guild.name = view_.guildMake.inputName.value;
					SimParamManager.jsonGuildHome.guild.comment = view_.guildMake.inputComment.value;
					SimParamManager.jsonGuildHome.guild.activeTime = activeTimeSelect_.id;
					SimParamManager.jsonGuildHome.guild.activity = policySelect_.id;
					SimParamManager.jsonGuildHome.guild.admission = joinSelect_.id;
					Done(inputResult_);
					return;
				}

				// On failure only the name field is reset, and the comment and option choices keep
				// their edited values. Whether the request failed or not, editing resumes at phase
				// 0.
				if(configRequest_.isFail)
				{
					view_.guildMake.inputName.value = initGuildName_;
				}
				goto case 0; 
			}
		}
		//---------------------------------------------------------------------
		public override void cmdShow () {
			SimUIManager.ticker.Setup(10084);
			SelfCommand(base.cmdShow, args[0]);
			Done();
		}
		//---------------------------------------------------------------------
		private void cmdDialog(){
			switch(phase)
			{
			case 0:
				// args[0] is the dialog type and args[1] the stored buttonNo; both are passed on
				// to view_.cmdDialogDisply.
				WaitCommand(view_, view_.cmdDialogDisply, args[0], args[1]);
				addCallbackDialog_();
				phase++;
				break;
			case 1:
				// Dialog buttons only change the dialog's selection, and the command stays here
				// until the change button sets dialogEnd.
				if(buttonPress_ == ButtonPress.dialogEnd)
				{
					phase++;
				}
				break;
			case 2:
				removeCallbackDialog_();
				WaitCommand(view_, view_.cmdDialogEnd);
				// Uses the same 1/2/3 mapping as cmdDialogDisply and writes the dialog's selectId
				// and selectNo into the matching SelectId.
				switch((int)args[0])
				{
				case 1:
					activeTimeSelect_.id = view_.setupDialog.selectId;
					activeTimeSelect_.buttonNo = view_.setupDialog.selectNo;
					break;
				case 2:
					policySelect_.id = view_.setupDialog.selectId;
					policySelect_.buttonNo = view_.setupDialog.selectNo;
					break;
				case 3:
					joinSelect_.id  = view_.setupDialog.selectId;
					joinSelect_.buttonNo = view_.setupDialog.selectNo;
					break;
				}
				// Labels are refreshed at once, but the values reach the server only when the
				// window is left.
				view_.guildMake.TextUpdate(activeTimeSelect_.id, policySelect_.id, joinSelect_.id);
				Done();
				break;
			}
		}
		//---------------------------------------------------------------------
		public override void Update() {
		}
		//---------------------------------------------------------------------
		public override void cmdRelease (){
			base.cmdRelease();
		}
		//---------------------------------------------------------------------
		private void addCallback_()
		{
			buttonPress_ = ButtonPress.None;
			view_.guildMake.buttonActiveTime.onPressOn += OnPressActive;
			view_.guildMake.buttonPolicy.onPressOn += OnPressPolicy;
			view_.guildMake.buttonJoin.onPressOn += OnPressJoin;
			// The form's input colliders are on only while the option buttons are hooked, and
			// removeCallback_ turns them off again.
			view_.guildMake.SetInputCollider(true);
		}
		//---------------------------------------------------------------------
		private void removeCallback_()
		{
			view_.guildMake.buttonActiveTime.onPressOn -= OnPressActive;
			view_.guildMake.buttonPolicy.onPressOn -= OnPressPolicy;
			view_.guildMake.buttonJoin.onPressOn -= OnPressJoin;
			view_.guildMake.SetInputCollider(false);
		}
		//---------------------------------------------------------------------
		private void addCallbackDialog_()
		{
			// Hooked only while cmdDialog runs, and unhooked in its phase 2 before the dialog
			// closes.
			foreach(var button in view_.setupDialog.buttons){
				button.onPressOn += OnPressInDialogButtons;
			}
			view_.setupDialog.buttonChange.onPressOn += OnPressDialogEnd;
		}
		//---------------------------------------------------------------------
		private void removeCallbackDialog_()
		{
			foreach(var button in view_.setupDialog.buttons){
				button.onPressOn -= OnPressInDialogButtons;
			}
			view_.setupDialog.buttonChange.onPressOn -= OnPressDialogEnd;
		}
		//---------------------------------------------------------------------
		private void OnPressActive(int buttonNo)
		{
			buttonPress_ = ButtonPress.activetime;
		}
		//---------------------------------------------------------------------
		private void OnPressPolicy(int buttonNo)
		{
			buttonPress_ = ButtonPress.policy;
		}
		//---------------------------------------------------------------------
		private void OnPressJoin(int buttonNo)
		{
			buttonPress_ = ButtonPress.join;
		}
		//---------------------------------------------------------------------
		private void OnPressInDialogButtons(int buttonNo)
		{
			view_.setupDialog.ButtonUpDate(buttonNo);
		}
		//---------------------------------------------------------------------
		private void OnPressDialogEnd(int buttonNo)
		{
			buttonPress_ = ButtonPress.dialogEnd;
		}
		//---------------------------------------------------------------------
		private void RequestConfig()
		{
			// Takes a snapshot of the form fields and the three stored ids; this is the only place
			// the edited values are sent.
			configRequest_ = new SimSeqHttpRequestGuildConfig(){
				name = view_.guildMake.inputName.value,
				comment = view_.guildMake.inputComment.value,
				activity = policySelect_.id,
				activeTime = activeTimeSelect_.id,
				admission = joinSelect_.id
			};
		}
		//---------------------------------------------------------------------
		private void InitButtonNoSetup()
		{
			// Finds the position of each current id in its guildBase list. Example: activeTime ids
			// 3, 5, 7 with id 5 give buttonNo 1. If no entry matches, buttonNo stays 0.
			int i = 0;
			foreach(var data in SimParamManager.jsonGameBaseData.guildBase.activeTime)
			{
				if(data.id == activeTimeSelect_.id)
				{
					activeTimeSelect_.buttonNo = i;
					break;
				}
				i++;
			}

			i = 0;
			foreach(var data in SimParamManager.jsonGameBaseData.guildBase.activity)
			{
				if(data.id == policySelect_.id)
				{
					policySelect_.buttonNo = i;
					break;
				}
				i++;
			}

			i = 0;
			foreach(var data in SimParamManager.jsonGameBaseData.guildBase.admission)
			{
				if(data.id == joinSelect_.id)
				{
					joinSelect_.buttonNo = i;
					break;
				}
				i++;
			}
		}
	}

}
