/*
 * Runs the guild hall menu. It creates SimGuildHallView with the player's guild position and waits
 * in cmdInput for a cell press. Config, Member, Scout and Offer presses open the matching window
 * as the next screen, while Secede raises a yes/no dialog instead. A Yes to that dialog and to a
 * second confirmation sends the leave request. Success shows a notice and goes to the home quest
 * window, and failure returns to the guild home window.
 */
using UnityEngine;

using DRAROTEC;


namespace Simulation { 
public class SimGuildHallWindow : SimWindowBase
{
	//========================================================================
	//	Functions.
	//========================================================================
	public SimGuildHallWindow() {
	}

	//========================================================================
	//	variables.
	//========================================================================
	private SimGuildHallView	view_;

	private SimWindowInputResult	inputResult_;
	private SysCommandRequest		cmdRequest_;

	// initialize.
	//========================================================================
	public override SimViewBase OnInitialize() {
		// set menu title.
		menuTitle	= SysTextData.GetText("guild_hall");

		// create a view.
		view_	= new SimGuildHallView();
		return view_;
	}

	// create.
	//========================================================================
	// for ready.
	public override void cmdCreate() {
		switch (phase) {
		case 0:
			// The position is passed so the view builds only the cells allowed for it.
			WaitCommand(view_, view_.cmdCreate, SimParamManager.jsonGuildHome.myPosition);

			++phase;
			break;
		case 1:
			Done();
			break;
		}
	}

	//========================================================================
	public override void cmdInput() {
		switch (phase) {
		case 0:
			// Reset explicitly because other cases reach this code through goto while phase holds
			// another value.
			phase			= 0;
			inputResult_	= null;
			cmdRequest_		= null;

			addCallback_();
			SimUIManager.BeginAcceptButtonPress();

			++phase;
			break;

		case 1: {
			// A pending dialog takes priority over any window input gathered in the same call.
			if (cmdRequest_ != null) {
				// wait a dialog.
				phase = 100;
				removeCallback_();
				SimUIManager.EndAcceptButtonPress();
				WaitRequest(cmdRequest_);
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
				// request a secede.
				goto case 200;
			} else {
				if(inputResult_ != null) {
					Done(inputResult_);
					break;
				}

				// Return to a selection level.
				goto case 0;
			}

		case 200:
			// Ask finally.
			phase = 200;
			WaitSequence(SimSeqMessageDialog.CreateYesNo(SysTextData.GetText("guild_secede_again"), SysUIPanelId.Dialog));

			++phase;
			break;

		case 201:
			// Any answer other than Yes on the second dialog goes back to case 0 without sending a
			// request.
			if (lastRequest.result == SysCommandResult.Yes) {
				// Request.
				WaitSequence(new SimSeqHttpRequestGuildLeave());

				++phase;
				break;
			}
			goto case 0;

		case 202:
			if (SimHttpUtil.IsSuccess(lastRequest)) {
				// Confirm.
				WaitSequence(SimSeqMessageDialog.CreateConfirm(SysTextData.GetText("guild_secede_was"), SysUIPanelId.Dialog));
			} else {
				// On failure no notice is shown, and 9999 clears the cached guild home and opens
				// the guild home window.
				goto case 9999;
			}

			++phase;
			break;

		case 203:
			// After a successful leave the cached guild home is cleared and the screen goes to the
			// home quest window instead of the guild window.
			SimParamManager.jsonGuildHome = null;
			goto case 99999;

		case 9999:
			// Change window.
			phase				= 9999;

			SimParamManager.jsonGuildHome	= null;

			Done(new SimWindowInputResult {
				changeType		= SimWindowChangeType.Top,
				nextWindow		= new SimGuildWindow(null, SimGuildWinodwType.Home, true),
				select			= SimMenuButtonSelect.Guild,
			});
			break;

		case 99999:
			// Change window.
			phase			= 99999;

			Done(new SimWindowInputResult {
				changeType	= SimWindowChangeType.Top,
				nextWindow	= new SimHomeQuestWindow(null),
				select		= SimMenuButtonSelect.Home,
			});
			break;
		}
	}

	//========================================================================
	public override void cmdShow () {
		SimUIManager.ticker.Setup(10083);
		SelfCommand(base.cmdShow, args[0]);
		Done();
	}
		
	//========================================================================
	private void addCallback_() {
		foreach(var cell in view_.cells) {
			cell.button.onPressOn	+= OnClickCell;
		}
	}

	private void removeCallback_() {
		foreach(var cell in view_.cells) {
			cell.button.onPressOn	-= OnClickCell;
		}
	}

	private void OnClickCell(int buttonNo) {
		// buttonNo is the enum value the view stored in each cell, and values with no case are
		// ignored.
		switch((SimGuildHallCellType)buttonNo) {
		case SimGuildHallCellType.Config:
			inputResult_ = new SimWindowInputResult {
				changeType		= SimWindowChangeType.Next,
				nextWindow		= new SimGuildSettingWindow()
			};
			break;

		case SimGuildHallCellType.Member:
			inputResult_ = new SimWindowInputResult {
				changeType		= SimWindowChangeType.Next,
				nextWindow		= new SimGuildHallMembarWindow()
			};
			break;

		case SimGuildHallCellType.Scout:
			inputResult_ = new SimWindowInputResult {
				changeType		= SimWindowChangeType.Next,
				nextWindow		= new SimGuildScoutTopWindow()
			};
			break;

		case SimGuildHallCellType.Offer:
			inputResult_ = new SimWindowInputResult {
				changeType		= SimWindowChangeType.Next,
				nextWindow		= new SimGuildHallOfferWindow()
			};
			break;
		
		case SimGuildHallCellType.Secede:
			// Only Secede goes through a dialog; the other entries set inputResult_, which case 1
			// returns on its next call.
			cmdRequest_ = SimSeqMessageDialog.CreateYesNo(SysTextData.GetText("guild_secede"), SysUIPanelId.Dialog).request;
			break;

		default:
			break;
		}
    }
}

} // namespace
