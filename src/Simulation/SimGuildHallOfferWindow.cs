/*
 * Runs the guild offer screen. It fetches the join-request list, has SimGuildHallOfferView draw
 * either the scout list or the apply list, and turns taps into dialogs and HTTP requests.
 * cmdCreate waits for the list request, creates the view and gives each cell a Cancel or Accept
 * button depending on the list. cmdInput is a phase machine: case 0 attaches callbacks and case 1
 * polls them, while the callbacks act only by setting cmdRequest_, tabChange_, inputResult_ and
 * the all flags. Confirmed actions run through 300, 400, 500 or 600, and each of those paths ends
 * at 9999.
 */
using DRAROTEC;


namespace Simulation { 
public class SimGuildHallOfferWindow : SimWindowBase
{
	//========================================================================
	//	Functions.
	//========================================================================
	public SimGuildHallOfferWindow() {
	}

	//========================================================================
	//	variables.
	//========================================================================
	private SimGuildHallOfferView		view_;

	/// <summary>
	/// Set either by a callback or from SimUIManager.inputResult; once non-null, case 1 finishes
	/// cmdInput with it.
	/// </summary>
	private SimWindowInputResult	inputResult_;
	/// <summary>
	/// A pending yes/no dialog raised by a callback; case 1 waits on it and case 101 reads its
	/// answer.
	/// </summary>
	private SysCommandRequest		cmdRequest_;

	/// <summary>
	/// Holds both the scout and the apply arrays; the list-view request is created only on the
	/// first switch to the apply tab.
	/// </summary>
	private SimSeqHttpRequestGuildJoinRequestList		requestList_;
	private SimSeqHttpRequestGuildJoinRequestListView	requestListView_;

	SimJsonPlayerData[]				playerDatas_;
	SimGuildHallOfferListType		listType_;
	bool							tabChange_;
		
	/// <summary>
	/// The userId of the last tapped player, used by the single cancel and accept requests.
	/// </summary>
	private int						playerID_;
	/// <summary>
	/// These record which all-button raised cmdRequest_ so case 101 routes a Yes to 500 or 600;
	/// addCallback_ resets both.
	/// </summary>
	private bool					allCancel_;
	private bool					allReject_;

	private SimSeqHttpRequestGuildScoutCancel				scoutCancel_;
	private SimSeqHttpRequestGuildJoinReject				joinReject_;
	private SimSeqHttpRequestGuildInfo						requestGuildInfo_;

	// initialize.
	//========================================================================
	public override SimViewBase OnInitialize() {
		// set menu title.
		menuTitle	= SysTextData.GetText("guild_hall_offer");

		listType_	= SimGuildHallOfferListType.Scout;
		// Created here so cmdCreate can poll it from its first phase.
		requestList_ = new SimSeqHttpRequestGuildJoinRequestList();

		// create a view.
		view_	= new SimGuildHallOfferView();
		return view_;
	}

	// create.
	//========================================================================
	// for ready.
	public override void cmdCreate() {
		switch (phase) {
		case 0:
			// request.
			if(!requestList_.request.isDone) {
				break;
			}
			// On failure a new request object replaces the old one and phase stays 0, so polling
			// starts again on the next call.
			if(requestList_.isFail) {
				// retry.
				requestList_	= new SimSeqHttpRequestGuildJoinRequestList();
				break;
			}

			// set.
			playerDatas_		= (listType_ == SimGuildHallOfferListType.Scout) ? requestList_.jsonResult.scoutPlayer : requestList_.jsonResult.player;
			// Every position other than 3 gets the Request cell type, which also makes the view
			// build the all buttons; position 3 gets GuildLodge.
			var data			= ((SimParamManager.jsonGuildHome.myPosition != 3) ? SimUICellFriend.CellType.Request : SimUICellFriend.CellType.GuildLodge);

			// create a view.
			if(view_ != null) {
				WaitCommand(view_, view_.cmdCreate, playerDatas_, data);
			}

			++phase;
			break;

		case 1:
			// Position 3 gets no per-cell action buttons, matching OnClickFriend ignoring taps for
			// that position.
			if(SimParamManager.jsonGuildHome.myPosition != 3) {
				for(int i = 0; i < view_.cellFriends.Count; ++i) {
					if(listType_ == SimGuildHallOfferListType.Scout) {
						view_.cellFriends[i].FriendButton(SimFriendOfferedButton.Cancel);
					} else {
						view_.cellFriends[i].FriendButton(SimFriendOfferedButton.Accept);
					}
				}
			}
	
			Done();
			break;
		}
	}

	//========================================================================
	public override void cmdInput() {
		switch (phase) {
		case 0:
			// Reset to 0 explicitly because later cases jump here with goto while phase holds
			// another value; the ++phase below then lands on 1.
			phase			= 0;
			inputResult_	= null;
			cmdRequest_		= null;

			addCallback_();
			SimUIManager.BeginAcceptButtonPress();

			++phase;
			break;

		case 1: {
			// Checks run in priority order: a pending dialog, then a tab change, then a window
			// input.
			if (cmdRequest_ != null) {
				// wait a dialog.
				phase = 100;
				removeCallback_();
				SimUIManager.EndAcceptButtonPress();
				WaitRequest(cmdRequest_);
				++phase;
				break;
			}
			if(tabChange_) {
				// Change a scout/apply.
				phase = 200;
				removeCallback_();
				SimUIManager.EndAcceptButtonPress();
				// The view request is made only on the first switch to apply; later switches, and
				// any switch to scout, skip its wait.
				if(requestListView_ == null && listType_ == SimGuildHallOfferListType.Apply) {
					requestListView_ = new SimSeqHttpRequestGuildJoinRequestListView();
				}
				++phase;
				break;
			}
			if (inputResult_ == null) {
				// check a touch.
				inputResult_ = SimUIManager.inputResult;

				// nothing window input.
				if(inputResult_ == null) {
					break;
				}
			}

			removeCallback_();
			SimUIManager.EndAcceptButtonPress();
			Done(inputResult_);
			break;
		}

		case 101:
			// check the result.
			inputResult_ = cmdRequest_.result as SimWindowInputResult;
			if (cmdRequest_.result == SysCommandResult.Yes) {
				// The all flags take priority over the list type; otherwise a Yes on a single cell
				// goes to 300 on the scout list and 400 on the apply list.
				if(allCancel_) {
					goto case 500;
				}
				if(allReject_) {
					goto case 600;
				}

				if(listType_ == SimGuildHallOfferListType.Scout) {
					goto case 300;
				} else {
					goto case 400;
				}
			} else {
				if(inputResult_ != null) {
					Done(inputResult_);
					break;
				}

				// Return to a selection level.
				goto case 0;
			}

		case 201:
			// request.
			if(requestListView_ != null) {
				if(!requestListView_.request.isDone) {
					break;
				}
				if(requestListView_.isFail) {
					// retry.
					requestListView_	= new SimSeqHttpRequestGuildJoinRequestListView();
					break;
				}
			}

			// set.
			playerDatas_		= (listType_ == SimGuildHallOfferListType.Scout) ? requestList_.jsonResult.scoutPlayer : requestList_.jsonResult.player;
			var cellType		= ((SimParamManager.jsonGuildHome.myPosition != 3) ? SimUICellFriend.CellType.Request : SimUICellFriend.CellType.GuildLodge);

			WaitCommand(view_, view_.cmdCreateCell, listType_, playerDatas_, cellType);
			++phase;
			break;

		case 202:
			if(SimParamManager.jsonGuildHome.myPosition != 3) {
				for(int i = 0; i < view_.cellFriends.Count; ++i) {
					if(listType_ == SimGuildHallOfferListType.Scout) {
						view_.cellFriends[i].FriendButton(SimFriendOfferedButton.Cancel);
					} else {
						view_.cellFriends[i].FriendButton(SimFriendOfferedButton.Accept);
					}
				}

				// The all buttons are non-null here because this branch and the view's button
				// creation both require a position other than 3.
				if(listType_ == SimGuildHallOfferListType.Scout) {
					view_.buttonAllCancel.allButton.isDisplay = true;
					view_.buttonAllReject.allButton.isDisplay = false;
				} else {
					view_.buttonAllCancel.allButton.isDisplay = false;
					view_.buttonAllReject.allButton.isDisplay = true;
				}
			}

			// create a UI.
			goto case 0;

		case 300:
			// Request cancel scout.
			phase = 300;
			WaitSequence(new SimSeqHttpRequestGuildScoutCancel() {
				id = playerID_,
			});

			++phase;
			break;

		case 301:
			// The confirmation dialog is shown only on success; either way the next phase leaves
			// the screen through 9999.
			if (SimHttpUtil.IsSuccess(lastRequest)) {
				// Confirm.
				WaitSequence(SimSeqMessageDialog.CreateConfirm(SysTextData.GetText("guild_scout_cancel_was"), SysUIPanelId.Dialog));
			}
			++phase;
			break;

		case 302:
			goto case 9999;

		case 400:
			// Request join accept.
			phase = 400;
			WaitSequence(new SimSeqHttpRequestGuildJoinAccept() {
				id = playerID_,
			});

			++phase;
			break;

		case 401:
			if (SimHttpUtil.IsSuccess(lastRequest)) {
				// Confirm.
				WaitSequence(SimSeqMessageDialog.CreateConfirm(SysTextData.GetText("guild_join_accept_was"), SysUIPanelId.Dialog));
			}
			++phase;
			break;

		case 402:
			goto case 9999;

		case 500:
			// Request all cancel scout.
			phase = 500;
			scoutCancel_	= new SimSeqHttpRequestGuildScoutCancel();
			// All ids go into one request as repeated "id" fields, one per record in the current
			// list.
			foreach(var playerData in playerDatas_) {
				scoutCancel_.AddField("id",  playerData.userId.ToString());

			}
			WaitSequence(scoutCancel_);

			++phase;
			break;

		case 501:
			if (scoutCancel_.isSuccess) {
				// Confirm.
				WaitSequence(SimSeqMessageDialog.CreateConfirm(SysTextData.GetText("guild_scout_all_cancel_was"), SysUIPanelId.Dialog));
			}
			++phase;
			break;

		case 502:
			goto case 9999;

		case 600:
			// Request all reject.
			phase = 600;
			joinReject_	= new SimSeqHttpRequestGuildJoinReject();
			foreach(var playerData in playerDatas_) {
				joinReject_.AddField("id",  playerData.userId.ToString());

			}
			WaitSequence(joinReject_);

			++phase;
			break;

		case 601:
			if (joinReject_.isSuccess) {
				// Confirm.
				WaitSequence(SimSeqMessageDialog.CreateConfirm(SysTextData.GetText("guild_join_all_reject_was"), SysUIPanelId.Dialog));
			}
			++phase;
			break;

		case 602:
			goto case 9999;

		case 9999:
			// Change window.
			phase				= 9999;

			// Reached from every confirmed action, successful or not, so the cached guild home is
			// cleared before the guild home window opens at top level.
			SimParamManager.jsonGuildHome	= null;

			Done(new SimWindowInputResult {
				changeType		= SimWindowChangeType.Top,
				nextWindow		= new SimGuildWindow(null, SimGuildWinodwType.Home, true),
				select			= SimMenuButtonSelect.Guild,
			});
			break;
		}
	}

	//========================================================================
	public override void cmdShow () {
		SimUIManager.ticker.Setup(10089);
		SelfCommand(base.cmdShow, args[0]);
		Done();
	}

	//========================================================================
	private void addCallback_() {
		int i = 0;
		// Each cell's buttons are numbered by the cell's position in cellFriends. The handlers map
		// that number to a cell, then through listIndex to playerDatas_.
		foreach(var cell in view_.cellFriends) {
			cell.button.buttonNo = i;
			cell.button.onClick		+= OnClickFriend;
			cell.button.onLongTap	+= OnLongTapFriend;
			cell.buttonGuildInfo.buttonNo = i;
			cell.buttonGuildInfo.onClick	+= OnClickGuild;
			++i;
		}

		if(view_.buttonAllCancel != null) {
			view_.buttonAllCancel.allButton.onPressOn	+= OnPressAllCancel;
		}
		if(view_.buttonAllReject != null) {
			view_.buttonAllReject.allButton.onPressOn	+= OnPressAllReject;
		}

		// The flags and tabChange_ are reset on each attach so an earlier dialog or tab press does
		// not carry over.
		allCancel_		= false;
		allReject_		= false;

		foreach(var button in view_.friendTab.tabButton) {
			button.button.onPressOn += OnPressTab;
		}

		tabChange_	= false;
	}

	private void removeCallback_() {
		foreach(var cell in view_.cellFriends) {
			cell.button.onClick		-= OnClickFriend;
			cell.button.onLongTap	-= OnLongTapFriend;
			cell.buttonGuildInfo.onClick	-= OnClickGuild;
		}

		if(view_.buttonAllCancel != null) {
			view_.buttonAllCancel.allButton.onPressOn	-= OnPressAllCancel;
		}
		if(view_.buttonAllReject != null) {
			view_.buttonAllReject.allButton.onPressOn	-= OnPressAllReject;
		}

		foreach(var button in view_.friendTab.tabButton) {
			button.button.onPressOn -= OnPressTab;
		}
	}

	// 候補/申請者クリック
	private void OnClickFriend(int buttonNo) {
		// Position 3 can only view the list, so a tap does nothing.
		if(SimParamManager.jsonGuildHome.myPosition == 3) {
			return;
		}

		int index	= view_.cellFriends[buttonNo].listIndex;
		playerID_	= playerDatas_[index].userId;

		if(listType_ == SimGuildHallOfferListType.Scout) {
			// ask scount cancel.
			cmdRequest_ = SimSeqMessageDialog.CreateYesNo(SysTextData.GetText("guild_scout_cancel", playerDatas_[index].name), SysUIPanelId.Dialog).request;
		} else {
			// ask to allow join a guild.
			cmdRequest_ = SimSeqMessageDialog.CreateYesNo(SysTextData.GetText("guild_join_accept", playerDatas_[index].name), SysUIPanelId.Dialog).request;
		}
	}

	private void OnLongTapFriend(int buttonNo) {
		// The tapped cell's listIndex selects the record as in OnClickFriend. The result goes into
		// inputResult_, so case 1 finishes cmdInput with the detail window on its next call.
		int index		= view_.cellFriends[buttonNo].listIndex;

		// go to a page.
		inputResult_	= new SimWindowInputResult {
			changeType	= SimWindowChangeType.Next,
			nextWindow	= new SimHunterDetailWindow(playerDatas_[index], true)
		};
    }

	// タブ切替
	private void OnPressTab(int buttonNo) {
		// The button number becomes the list type directly, so 0 selects scout, the same value the
		// view's empty message treats as scout.
		view_.friendTab.Setup(buttonNo, true);
		listType_	= (SimGuildHallOfferListType)buttonNo;
		tabChange_	= true;
	}

	// 全て撤回クリック
	private void OnPressAllCancel(int buttonNo) {
		cmdRequest_ = SimSeqMessageDialog.CreateYesNo(SysTextData.GetText("guild_scout_all_cancel"), SysUIPanelId.Dialog).request;
		allCancel_	= true;
	}

	// 全て拒否クリック
	private void OnPressAllReject(int buttonNo) {
		// ask to allow join a guild.
		cmdRequest_ = SimSeqMessageDialog.CreateYesNo(SysTextData.GetText("guild_join_all_reject"), SysUIPanelId.Dialog).request;
		allReject_	= true;
    }

	private	void OnClickGuild(int buttonNo) {
		int index			= view_.cellFriends[buttonNo].listIndex;
		int guildID			= playerDatas_[index].guildId;
		// Runs in parallel with cmdInput, and its result reaches the screen only through
		// inputResult_.
		SelfCommandParallel(cmdGuildButton, guildID);
	}

	private void cmdGuildButton() {
		switch (phase) {
		case 0: {
			int guildID				= (int) args[0];
			requestGuildInfo_		= new SimSeqHttpRequestGuildInfo() { id = guildID };
			++phase;
			break;
			}

		case 1:
			if(!requestGuildInfo_.request.isDone) {
				break;
			}
			// A failed guild-info request sets nothing, so the screen stays in cmdInput.
			if(requestGuildInfo_.isSuccess) {
				inputResult_	= new SimWindowInputResult {
					changeType	= SimWindowChangeType.Next,
					nextWindow	= new SimGuildWindow(requestGuildInfo_.jsonResult, SimGuildWinodwType.Browse, true)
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

} // namespace
