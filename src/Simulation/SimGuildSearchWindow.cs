/*
 * Runs the guild search screen as phased commands. cmdInput attaches button callbacks, then waits
 * until a search-screen button sets buttonPress_ or the UI manager reports a window-level input
 * result. Filter buttons hand off to cmdDialog, which shows a setup dialog, stores the choice in
 * one of five SelectId records and refreshes the labels. Search buttons build one of four HTTP
 * requests and hand off to cmdGuildSearch, which waits on commandRequest_ and then opens a guild
 * list window or shows a no-result notice. When a sub-command ends without a window result,
 * cmdInput restarts at phase 0 and re-attaches the callbacks.
 */
using UnityEngine;

namespace Simulation {
//----------------------------------------
public class SimGuildSearchWindow : SimWindowBase
{
	/// <summary>
	/// Records which control was pressed since the callbacks were last attached; cmdInput and
	/// cmdDialog poll it each tick instead of acting inside the callbacks.
	/// </summary>
	private enum ButtonPress
	{
		None = 0,
		Search,
		SearchName,
		SearchId,
		SearchFriend,
		policy,
		join,
		scale,
		level,
		rank,
		dialogEnd,
	}

	/// <summary>
	/// One filter choice: buttonNo is the row the setup dialog reported and is passed back to
	/// preselect it when the dialog reopens, while id is the value sent in the search request.
	/// </summary>
	private class SelectId
	{
		public int buttonNo;
		public int id;
	}
	
	/// <summary>
	/// Only the field matching the pressed search button is filled; cmdGuildSearch reads the
	/// response from that same field.
	/// </summary>
	private SimSeqHttpRequestGuildSearch	searchRequest_			= null;
	private SimSeqHttpRequestGuildSearchName searchNameRequest_		= null;
	private SimSeqHttpRequestGuildSearchID searchIdRequest_			= null;
	private SimSeqHttpRequestGuildSearchFriend searchFriendRequest_	= null;
	/// <summary>
	/// Handle of whichever search request was issued last; cmdGuildSearch polls it, so each Request
	/// method sets it before that command runs.
	/// </summary>
	private DRAROTEC.SysCommandRequest			commandRequest_			= null;

	private SimGuildSearchView			view_					= null;
	private DRAROTEC.SysCommandRequest			cmdDialogRequest_		= null;

	private SimWindowInputResult			inputResult_			= null;

	private ButtonPress buttonPress_ = ButtonPress.None;

	private SelectId policySelect_;
	private SelectId joinSelect_;
	private SelectId scaleSelect_;
	private SelectId levelSelect_;
	private SelectId rankSelect_;

	//----------------------------------------

	public override SimViewBase OnInitialize()
	{
		menuTitle = DRAROTEC.SysTextData.GetText("guild_title_search");

		bgType = SimGuildUtil.GetBGType();

		view_ = new SimGuildSearchView();

		// All five filters start at buttonNo 0 and id 0, so the first label refresh shows the
		// "select all" text for every filter and a plain search sends zeros.
		policySelect_						= new SelectId(){ buttonNo = 0,id = 0 };
		joinSelect_							= new SelectId(){ buttonNo = 0,id = 0 };
		scaleSelect_						= new SelectId(){ buttonNo = 0,id = 0 };
		levelSelect_						= new SelectId(){ buttonNo = 0,id = 0 };
		rankSelect_							= new SelectId(){ buttonNo = 0,id = 0 };
		
		return view_;
	}

	//----------------------------------------

	public override void cmdCreate()
	{
		switch (phase)
		{
			case 0:
				// Labels are filled only in phase 1, after the view has finished building.
				WaitCommand(view_,				view_.cmdCreate);
				phase++;
				break;
			case 1:
				view_.guildSearch.TextUpdate(scaleSelect_.id, policySelect_.id, joinSelect_.id, levelSelect_.id, rankSelect_.id);
				Done();
				break;
		}
	}
	
	//----------------------------------------

	public override void cmdInput()
	{
		switch (phase)
		{
			case 0:
				phase = 0;
				// Clearing the requests and the latched result matters because phase 2 jumps back
				// here after each sub-command, so nothing from the previous round can be read
				// again.
				inputResult_ = null;
				commandRequest_ = null;
				searchRequest_  = null;
				searchNameRequest_  = null;
				searchIdRequest_  = null;
				searchFriendRequest_  = null;
				addCallback_();
				SimUIManager.BeginAcceptButtonPress();
				phase++;
				break;
			case 1:
				// A truncation notice from the search form comes before any button press: the
				// exceeded limit is shown in a confirm dialog and then cleared, so it appears
				// once.
				if (view_.guildSearch.overCharacter > 0)
				{
					WaitSequence(SimSeqMessageDialog.CreateConfirm(DRAROTEC.SysTextData.GetText("option_over_character", view_.guildSearch.overCharacter), DRAROTEC.SysUIPanelId.Dialog));
					view_.guildSearch.overCharacter = 0;
				}
				else
				{
					// Once captured, the window-level result is kept across ticks rather than read
					// again.
					if (inputResult_ == null)
					{
						inputResult_ = SimUIManager.inputResult;
					}

					// Nothing has happened yet, so stay in phase 1 and poll again next tick.
					if(buttonPress_ == ButtonPress.None && inputResult_ == null)
					{
						break;
					}
					// Callbacks are detached before dispatching, so later presses cannot change
					// buttonPress_ while a dialog or request runs; phase 0 attaches them again.
					removeCallback_();
					SimUIManager.EndAcceptButtonPress();
					if (inputResult_ != null)
					{
						Done(inputResult_);
					}
					else
					{
						switch (buttonPress_)
						{
							case ButtonPress.None:					break; 
							case ButtonPress.Search:			
								// Each search fills its request field and commandRequest_ first;
								// the pressed button goes as args[0] so cmdGuildSearch knows which
								// response to read.
								RequestSearch();
								SelfCommand(cmdGuildSearch, buttonPress_); 
								break; 
							case ButtonPress.SearchName:			
								RequestSearchName();
								SelfCommand(cmdGuildSearch, buttonPress_); 
								break; 
							case ButtonPress.SearchId:			
								RequestSearchID();
								SelfCommand(cmdGuildSearch, buttonPress_); 
								break; 
							case ButtonPress.SearchFriend:			
								RequestSearchFriend();
								SelfCommand(cmdGuildSearch, buttonPress_); 
								break; 
							// Dialog commands get the dialog type as args[0] and the stored
							// buttonNo as args[1]; if Scale was last set to row 2, the dialog
							// reopens with row 2.
							case ButtonPress.scale:				SelfCommand(cmdDialog, SimGuildSetupDialogType.Scale, scaleSelect_.buttonNo); break; 
							case ButtonPress.policy:			SelfCommand(cmdDialog, SimGuildSetupDialogType.Policy, policySelect_.buttonNo); break; 
							case ButtonPress.join:				SelfCommand(cmdDialog, SimGuildSetupDialogType.Join, joinSelect_.buttonNo); break; 
							case ButtonPress.level:				SelfCommand(cmdDialog, SimGuildSetupDialogType.Level, levelSelect_.buttonNo); break;
							case ButtonPress.rank:				SelfCommand(cmdDialog, SimGuildSetupDialogType.Rank, rankSelect_.buttonNo); break; 
						}
						
						phase++;
					}
				}
				break;
			case 2:
				// A sub-command that ended with a SimWindowInputResult, such as a guild list to
				// open, finishes this window; a null result after a closed dialog, an error or an
				// empty search loops back to phase 0.
				inputResult_ = lastRequest == null ? null : lastRequest.result as SimWindowInputResult;
				if (inputResult_ != null)
				{
					Done(inputResult_);
				}
				else
				{
					goto case 0;
				}
				break;
		}
	}
	
	//----------------------------------------

	public override void cmdShow()
	{
		SimUIManager.ticker.Setup(TickerDef.GUILD_INFO_SEARCH);
		// The ticker is set first, then the base show runs as a sub-command with the first
		// argument.
		SelfCommand (base.cmdShow, args[0]);
		Done();
	}

    //----------------------------------------

	private void cmdDialog()
	{
		switch (phase)
		{
			case 0:
				// Dialog option callbacks are attached after the view command is queued; phase 1
				// then polls until the change button sets dialogEnd.
				WaitCommand(view_, view_.cmdDialogDisply, args[0], args[1]);
				addCallbackDialog_();
				phase++;
				break;
			case 1:
				// While the dialog is open, buttonPress_ still holds the filter that opened it,
				// because the main callbacks are detached and only OnPressDialogEnd can change it.
				if (buttonPress_ == ButtonPress.dialogEnd)
				{
					phase++;
				}
				break;
			case 2:
				removeCallbackDialog_();
				WaitCommand(view_, view_.cmdDialogEnd);
				// args[0] picks the filter that receives the selection; Level with selectNo 3 and
				// selectId 7 stores buttonNo 3 and id 7 in levelSelect_, and a later Search sends
				// level 7.
				switch((int)args[0])
				{
					case (int)SimGuildSetupDialogType.Scale:	scaleSelect_.id  = view_.setupDialog.selectId;  scaleSelect_.buttonNo  = view_.setupDialog.selectNo; break;
					case (int)SimGuildSetupDialogType.Policy:	policySelect_.id = view_.setupDialog.selectId; policySelect_.buttonNo = view_.setupDialog.selectNo; break; 
					case (int)SimGuildSetupDialogType.Join:		joinSelect_.id   = view_.setupDialog.selectId;   joinSelect_.buttonNo = view_.setupDialog.selectNo; break; 
					case (int)SimGuildSetupDialogType.Level:	levelSelect_.id  = view_.setupDialog.selectId;  levelSelect_.buttonNo  = view_.setupDialog.selectNo; break; 
					case (int)SimGuildSetupDialogType.Rank:		rankSelect_.id   = view_.setupDialog.selectId;   rankSelect_.buttonNo = view_.setupDialog.selectNo; break;
				}
				view_.guildSearch.TextUpdate(scaleSelect_.id, policySelect_.id, joinSelect_.id, levelSelect_.id, rankSelect_.id);
				Done();
				break;
		}
	}

	//----------------------------------------
	
	private void cmdGuildSearch()
	{
		switch(phase)
		{
			case 0:
				// Phase 0 waits for the server; on error the command ends with no result, so
				// cmdInput returns to accepting input.
				if (!commandRequest_.isDone) break;
				if (!commandRequest_.isError) phase++;
				else Done();
				break;
			case 1:
			{
				SimJsonGuildData[] guildDatas = null;
				// args[0] is the ButtonPress passed by cmdInput; an empty guildData array moves to
				// phase 2 on the next tick instead of opening the list.
				switch((ButtonPress)(int)args[0])
				{
				case ButtonPress.Search:
					if (searchRequest_.jsonResult.guildData.Length == 0) 
					{
						phase = 2;
						return;
					}
					guildDatas = searchRequest_.jsonResult.guildData;
					break;
				case ButtonPress.SearchName:
					if (searchNameRequest_.jsonResult.guildData.Length == 0) 
					{
						phase = 2;
						return;
					}
					guildDatas = searchNameRequest_.jsonResult.guildData;
					break;
				case ButtonPress.SearchId:
					if (searchIdRequest_.jsonResult.guildData.Length == 0) 
					{
						phase = 2;
						return;
					}
					guildDatas = searchIdRequest_.jsonResult.guildData;
					break;
				case ButtonPress.SearchFriend:
					if (searchFriendRequest_.jsonResult.guildData.Length == 0) 
					{
						phase = 2;
						return;
					}
					guildDatas = searchFriendRequest_.jsonResult.guildData;
					break;
				}
				// A non-empty result becomes a Next change to a SimGuildListWindow built from the
				// returned guilds, which cmdInput's phase 2 passes on through Done.
				Done(new SimWindowInputResult()
				{
					changeType = SimWindowChangeType.Next,
					nextWindow = new SimGuildListWindow(guildDatas),
				});
				break;
			}
			case 2:
				// Shows the no-guild notice and ends without a result, so the search screen stays
				// open.
				WaitSequence(SimSeqMessageDialog.CreateConfirm(DRAROTEC.SysTextData.GetText("guild_search_guild_none"), DRAROTEC.SysUIPanelId.Dialog));
				Done();
				break;
		}
	}

    public override void Update()
    {
       
    }

	//----------------------------------------

	public override void cmdRelease()
	{
		SimParamManager.jsonItemGet = null;
		base.cmdRelease();
	}

    //----------------------------------------

	private void addCallback_()
	{
		// Resetting to None before attaching drops the press that ended the previous round, such
		// as a leftover dialogEnd, so it cannot dispatch again.
		buttonPress_ = ButtonPress.None;
		view_.guildSearch.buttonSearch.onPressOn += OnPressSearch;
		view_.guildSearch.buttonSearchName.onPressOn += OnPressSearchName;
		view_.guildSearch.buttonSearchId.onPressOn += OnPressSearchID;
		view_.guildSearch.buttonSearchFriend.onPressOn += OnPressSearchFriend;
		view_.guildSearch.buttonScale.onPressOn += OnPressScale;
		view_.guildSearch.buttonPolicy.onPressOn += OnPressPolicy;
		view_.guildSearch.buttonJoin.onPressOn += OnPressJoin;
		view_.guildSearch.buttonLevel.onPressOn += OnPressLevel;
		view_.guildSearch.buttonRank.onPressOn += OnPressRank;
		// The name and ID fields accept touches only while the search buttons are live.
		view_.guildSearch.SetInputCollider(true);
	}

	//----------------------------------------

	private void removeCallback_()
	{
		view_.guildSearch.buttonSearch.onPressOn -= OnPressSearch;
		view_.guildSearch.buttonSearchName.onPressOn -= OnPressSearchName;
		view_.guildSearch.buttonSearchId.onPressOn -= OnPressSearchID;
		view_.guildSearch.buttonSearchFriend.onPressOn -= OnPressSearchFriend;
		view_.guildSearch.buttonScale.onPressOn -= OnPressScale;
		view_.guildSearch.buttonPolicy.onPressOn -= OnPressPolicy;
		view_.guildSearch.buttonJoin.onPressOn -= OnPressJoin;
		view_.guildSearch.buttonLevel.onPressOn -= OnPressLevel;
		view_.guildSearch.buttonRank.onPressOn -= OnPressRank;
		view_.guildSearch.SetInputCollider(false);
	}

	//----------------------------------------

	private void addCallbackDialog_()
	{
		// Option buttons only move the dialog's own selection; the change button alone ends the
		// dialog.
		foreach(var button in view_.setupDialog.buttons)
		{
			button.onPressOn += OnPressInDialogButtons;
		}
		view_.setupDialog.buttonChange.onPressOn += OnPressDialogEnd; 
	}
	
	//----------------------------------------
	
	private void removeCallbackDialog_()
	{
		foreach(var button in view_.setupDialog.buttons)
		{
			button.onPressOn -= OnPressInDialogButtons;
		}
		view_.setupDialog.buttonChange.onPressOn -= OnPressDialogEnd; 
	}

	//----------------------------------------

	private void OnPressSearch(int buttonNo)
	{
		buttonPress_ = ButtonPress.Search;
	}

	//----------------------------------------
	
	private void OnPressSearchName(int buttonNo)
	{
		buttonPress_ = ButtonPress.SearchName;
	}
	
	//----------------------------------------
	
	private void OnPressSearchID(int buttonNo)
	{
		buttonPress_ = ButtonPress.SearchId;
	}
	
	//----------------------------------------
	
	private void OnPressSearchFriend(int buttonNo)
	{
		buttonPress_ = ButtonPress.SearchFriend;
	}

	//----------------------------------------

	private void OnPressScale(int buttonNo)
	{
		buttonPress_ = ButtonPress.scale;
	}
	
	//----------------------------------------
	
	private void OnPressPolicy(int buttonNo)
	{
		buttonPress_ = ButtonPress.policy;
	}
	
	//----------------------------------------
	
	private void OnPressJoin(int buttonNo)
	{
		buttonPress_ = ButtonPress.join;
	}
	
	//----------------------------------------
	
	private void OnPressLevel(int buttonNo)
	{
		buttonPress_ = ButtonPress.level;
	}
	
	//----------------------------------------
	
	private void OnPressRank(int buttonNo)
	{
		buttonPress_ = ButtonPress.rank;
	}
	
	//----------------------------------------

	private void OnPressInDialogButtons(int buttonNo)
	{
		view_.setupDialog.ButtonUpDate(buttonNo);
	}

	//----------------------------------------
	
	private void OnPressDialogEnd(int buttonNo)
	{
		buttonPress_ = ButtonPress.dialogEnd;
	}

	//----------------------------------------
	
	private void RequestSearch()
	{
		searchRequest_  = new SimSeqHttpRequestGuildSearch();
		// Filter names differ from the request fields: join maps to admission, policy to activity
		// and rank to gvgRankId.
		searchRequest_.admission = joinSelect_.id;
		searchRequest_.activity = policySelect_.id;
		searchRequest_.scale = scaleSelect_.id;
		searchRequest_.level = levelSelect_.id;
		searchRequest_.gvgRankId = rankSelect_.id;

		commandRequest_ = searchRequest_.request;
	}

	//----------------------------------------
	
	private void RequestSearchName()
	{
		if (view_.guildSearch.inputName.value == DRAROTEC.SysTextData.GetText("title_alchemy"))
		{
			commandRequest_ = null;
		}
		searchNameRequest_  = new SimSeqHttpRequestGuildSearchName();
		searchNameRequest_.name = view_.guildSearch.inputName.value;
		
		commandRequest_ = searchNameRequest_.request;
	}

	//----------------------------------------
	
	private void RequestSearchID()
	{
		if (view_.guildSearch.inputId.value == DRAROTEC.SysTextData.GetText("title_alchemy"))
		{
			commandRequest_ = null;
		}
		searchIdRequest_  = new SimSeqHttpRequestGuildSearchID();
		// The ID field text is sent as the guild code.
		searchIdRequest_.code = view_.guildSearch.inputId.value;
		
		commandRequest_ = searchIdRequest_.request;
	}

	//----------------------------------------
	
	private void RequestSearchFriend()
	{
		// The friend search takes no parameters from the screen.
		searchFriendRequest_   = new SimSeqHttpRequestGuildSearchFriend();
		
		commandRequest_ = searchFriendRequest_.request;
	}
}
}
