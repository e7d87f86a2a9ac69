/*
 * Lists the guild member sub-menu (sub-leader, tactist, leadership transfer, expulsion,
 * dissolution) and carries out the chosen action. cmdCreate builds the view, then removes the
 * cells the player's position in SimParamManager.jsonGuildHome may not use. A click either sets
 * inputResult_ to open the lodge member list, or stores a dialog request in cmdRequest_ together
 * with clickCellType_. cmdInput waits for that dialog and, on Yes, runs the position-change or
 * dissolve request. After a request, the cached guild home data is cleared and the window returns
 * to the guild home, or to the home quest window after dissolving.
 */
using DRAROTEC;

namespace Simulation
{
	//ギルド施設（団員のサブメニュー）： リーダー権限の委譲、戦術担当の指定、解雇、ギルドの解散が行える一覧のWindow
	public class SimGuildHallMembarWindow : SimWindowBase 
	{

		private SimGuildHallMembarView view_;
		private SimWindowInputResult inputResult_;
		private SysCommandRequest cmdRequest_;
		
		/// <summary>
		/// Num means no cell has been clicked; phase 101 acts only on the four types in its switch.
		/// </summary>
		private SimGuildHallMembarCellType clickCellType_ = SimGuildHallMembarCellType.Num;
		
		public override SimViewBase OnInitialize()
		{
			menuTitle = SysTextData.GetText("guild_hall_member");
			
			view_ = new SimGuildHallMembarView();
			return view_;
		}
		
		public override void cmdCreate()
		{
			switch (phase)
			{
			case 0:
				WaitCommand(view_, view_.cmdCreate);
				++phase;
				break;
				
			case 1:
			{
				// jsonGuildHome must already be loaded here. Positions other than 1, 2, 3 and 4
				// keep every cell.
				switch (SimParamManager.jsonGuildHome.myPosition)
				{
				case 1://※団長の場合は全て表示
					break;
					
				case 2://※副団長の場合はメンバー編成・権限の委譲・ギルド解散を表示しない
					// Cells are removed only from the scroll view, so the cell list and GetCell
					// still hold them, and addCallback_ still subscribes to them.
					view_.scrollView.RemoveCell(view_.GetCell(SimGuildHallMembarCellType.Personnel));
					view_.scrollView.RemoveCell(view_.GetCell(SimGuildHallMembarCellType.Transfer));
					view_.scrollView.RemoveCell(view_.GetCell(SimGuildHallMembarCellType.Dissolution));
					break;
					
				case 4://※戦術担当(Positionが4)の場合はメンバー編成・権限の委譲・解雇・ギルド解散を表示しない
					view_.scrollView.RemoveCell(view_.GetCell(SimGuildHallMembarCellType.Personnel));
					view_.scrollView.RemoveCell(view_.GetCell(SimGuildHallMembarCellType.Transfer));
					view_.scrollView.RemoveCell(view_.GetCell(SimGuildHallMembarCellType.Expulsion));
					view_.scrollView.RemoveCell(view_.GetCell(SimGuildHallMembarCellType.Dissolution));
					break;

				case 3://※団員(Positionが3)の場合はメンバー編成・戦術担当・権限の委譲・解雇・ギルド解散を表示しない
					view_.scrollView.RemoveCell(view_.GetCell(SimGuildHallMembarCellType.Personnel));
					view_.scrollView.RemoveCell(view_.GetCell(SimGuildHallMembarCellType.Tactist));
					view_.scrollView.RemoveCell(view_.GetCell(SimGuildHallMembarCellType.Transfer));
					view_.scrollView.RemoveCell(view_.GetCell(SimGuildHallMembarCellType.Expulsion));
					view_.scrollView.RemoveCell(view_.GetCell(SimGuildHallMembarCellType.Dissolution));
					break;
				}
				
				view_.scrollView.ResetPosition(true);
				Done();
				break;
			}
			}
		}
		
		public override void cmdInput()
		{
			switch (phase)
			{
			case 0:
				// Phase is set explicitly because phases 101 and 401 jump here with goto while
				// phase still holds their own value.
				phase = 0;
				inputResult_ = null;
				cmdRequest_ = null;
				
				// Resetting to Num keeps an earlier click's type from driving a later dialog's
				// Yes.
				clickCellType_ = SimGuildHallMembarCellType.Num;
				
				addCallback_();
				SimUIManager.BeginAcceptButtonPress();
				
				++phase;
				break;
				
			case 1:
				if (cmdRequest_ != null) goto case 100;
				
				if (inputResult_ == null)
				{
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
				
				WaitRequest(cmdRequest_);
				++phase;
				break;
				
			case 101:
				inputResult_ = cmdRequest_.result as SimWindowInputResult;
				
				// Expulsion never appears here, because its click only sets inputResult_ and opens
				// no dialog.
				if ((SimSeqMessageDialog.Result)cmdRequest_.result == SimSeqMessageDialog.Result.Yes)
				{
					switch (clickCellType_)
					{
					case SimGuildHallMembarCellType.Personnel://メンバー編成
						phase = 200; return;
						
					case SimGuildHallMembarCellType.Tactist://戦術担当
						phase = 500; return;
						
					case SimGuildHallMembarCellType.Transfer://団長権限委譲
						phase = 300; return;
						
					case SimGuildHallMembarCellType.Dissolution://ギルド解散
						phase = 400; return;
					}
				}
				
				if (inputResult_ != null)
				{
					Done(inputResult_);
					break;
				}
				
				goto case 0;
				
				//◇副団長解任
			case 200:
				phase = 200;
				// Sets the current sub-leader to position 3. The Yes/No dialog leading here is
				// offered only when subLeaderId is non-zero.
				WaitSequence(new SimSeqHttpRequestGuildPositionChange()
				             { id = SimParamManager.jsonGuildHome.subLeaderId, position = 3 });
				++phase;
				break;
				
			case 201:
				if (SimHttpUtil.IsSuccess(lastRequest))
				{
					WaitSequence(SimSeqMessageDialog.CreateConfirm(
						DRAROTEC.SysTextData.GetText("guild_sub_leader_dismiss"), 
						DRAROTEC.SysUIPanelId.Dialog));
				}

				++phase;
				break;

			case 202:
				goto case 9999;
				
				//◇担当解任
			case 500:
				phase = 500;
				// Same flow as phase 200, but for the current tactist.
				WaitSequence(new SimSeqHttpRequestGuildPositionChange()
				             {
					id = SimParamManager.jsonGuildHome.tactistId, 
					position = 3
				});
				++phase;
				break;
				
			case 501:
				if (SimHttpUtil.IsSuccess(lastRequest))
				{
					WaitSequence(SimSeqMessageDialog.CreateConfirm(
						DRAROTEC.SysTextData.GetText("guild_tactist_dismissed"), 
						DRAROTEC.SysUIPanelId.Dialog));
				}

				++phase;
				break;
				
			case 502:
				goto case 9999;
				
				//◇権限の委譲
			case 300:
				phase = 300;
				// Gives position 1 to the member in subLeaderId.
				WaitSequence(new SimSeqHttpRequestGuildPositionChange()
				             {
					id = SimParamManager.jsonGuildHome.subLeaderId, 
					position = 1
				});
				++phase;
				break;
				
			case 301:
				if (SimHttpUtil.IsSuccess(lastRequest))
				{
					WaitSequence(SimSeqMessageDialog.CreateConfirm(
						DRAROTEC.SysTextData.GetText("guild_leader_transfer_was"), 
						DRAROTEC.SysUIPanelId.Dialog));
				}

				++phase;
				break;
			
			case 302:
				goto case 9999;
				
				//◇ギルド解散
			case 400:
				phase = 400;
				// Dissolution asks a second Yes/No question; answering No returns to phase 0 and
				// keeps the menu open.
				WaitSequence(SimSeqMessageDialog.CreateYesNo(
					DRAROTEC.SysTextData.GetText("guild_dissolusion_again"), 
					DRAROTEC.SysUIPanelId.Dialog));
				++phase;
				break;
				
			case 401:
				if ((SimSeqMessageDialog.Result)lastRequest.result == SimSeqMessageDialog.Result.Yes)
				{
					WaitSequence(new SimSeqHttpRequestGuildDissolve());
					++phase;
				}
				else
				{
					goto case 0;
				}
				break;
				
			case 402:
				if (SimHttpUtil.IsSuccess(lastRequest))
				{
					WaitSequence(SimSeqMessageDialog.CreateConfirm(
						DRAROTEC.SysTextData.GetText("guild_dissolusion_was"), 
						DRAROTEC.SysUIPanelId.Dialog));
				}
				
				++phase;
				break;
				
			case 403:
				// The data is cleared here because phase 99999 does not clear it; after
				// dissolving, the window goes to the home quest window instead of the guild.
				SimParamManager.jsonGuildHome = null;

				goto case 99999;
				
			case 9999:
				phase = 9999;
				SimParamManager.jsonGuildHome = null;
				
				Done(new SimWindowInputResult()
				     { changeType = SimWindowChangeType.Top, nextWindow = new SimGuildWindow(null, SimGuildWinodwType.Home, true), select = SimMenuButtonSelect.Guild});
				break;

			case 99999:
				phase = 99999;
				Done(new SimWindowInputResult()
				{ changeType = SimWindowChangeType.Top, nextWindow = new SimHomeQuestWindow(null), select = SimMenuButtonSelect.Home});
				break;
			}
		}
		
		
		public override void cmdShow()
		{
			SimUIManager.ticker.Setup(10085);
			SelfCommand(base.cmdShow, args[0]);
			Done();
		}
		
		
		
		private void addCallback_()
		{
			foreach (var cell in view_.cells)
			{
				// Attached on each entry to phase 0 and removed before each exit, so each cell
				// holds one subscription at a time.
				cell.button.onPressOn += OnClickCell;
			}
		}
		
		private void removeCallback_()
		{
			foreach (var cell in view_.cells)
			{
				cell.button.onPressOn -= OnClickCell;
			}
		}
		
		private void OnClickCell(int buttonNo)
		{
			// The view set buttonNo to the enum value, so this cast recovers the cell type.
			switch ((SimGuildHallMembarCellType)buttonNo)
			{
			case SimGuildHallMembarCellType.Personnel://副団長発令
				//副団長を任命

				if (SimParamManager.jsonGuildHome.subLeaderId == 0)
				{
					// A subLeaderId of 0 means there is no sub-leader, so the member list opens in
					// appoint mode instead of a dialog.
					inputResult_ = new SimWindowInputResult() 
					{
						changeType = SimWindowChangeType.Next, 
						nextWindow = new SimGuildHallLodgeWindow(SimGuildHallLodgeWindowType.PostAppoint), 
					}; 
				}
				else 
				{
					// When a sub-leader exists, a Yes answer later leads to phase 200, which sets
					// that member to position 3.
					cmdRequest_ = SimSeqMessageDialog.CreateYesNo(
						DRAROTEC.SysTextData.GetText("guild_post_dismiss", new object[] { SimParamManager.jsonGuildHome.subLeaderName }), 
						DRAROTEC.SysUIPanelId.Dialog).request;
				}
				break;
				
			case SimGuildHallMembarCellType.Tactist://戦術担当の任命
				// Same pattern for the tactist: an id of 0 opens the list in tactist mode;
				// otherwise, a Yes answer leads to phase 500.
				if (SimParamManager.jsonGuildHome.tactistId == 0)
				{
					inputResult_ = new SimWindowInputResult() 
					{ 
						changeType = SimWindowChangeType.Next, 
						nextWindow = new SimGuildHallLodgeWindow(SimGuildHallLodgeWindowType.TactistAppoint), 
					};
				}
				else 
				{
					cmdRequest_ = SimSeqMessageDialog.CreateYesNo(
						DRAROTEC.SysTextData.GetText("guild_tactist_dismiss", new object[] { SimParamManager.jsonGuildHome.tactistName }), 
						DRAROTEC.SysUIPanelId.Dialog).request;
				}
				break;
				
			case SimGuildHallMembarCellType.Transfer://リーダー権限の委譲
				if (SimParamManager.jsonGuildHome.subLeaderId == 0)
				{
					// With no sub-leader, only a notice dialog is shown, and no yes/no choice is
					// offered.
					cmdRequest_ = SimSeqMessageDialog.CreateConfirm(
						DRAROTEC.SysTextData.GetText("guild_no_sub_leader"), 
						DRAROTEC.SysUIPanelId.Dialog).request;
				}
				else 
				{
					cmdRequest_ = SimSeqMessageDialog.CreateYesNo(
						DRAROTEC.SysTextData.GetText("guild_leader_transfer", new object[] { SimParamManager.jsonGuildHome.subLeaderName }), 
						DRAROTEC.SysUIPanelId.Dialog).request;
				}
				break;
				
			case SimGuildHallMembarCellType.Expulsion://解雇
				inputResult_ = new SimWindowInputResult()
				{
					changeType = SimWindowChangeType.Next, 
					nextWindow = new SimGuildHallLodgeWindow(SimGuildHallLodgeWindowType.Expulsion),
				};
				break;
				
			case SimGuildHallMembarCellType.Dissolution://ギルドの解散
				cmdRequest_ = SimSeqMessageDialog.CreateYesNo(
					DRAROTEC.SysTextData.GetText("guild_dissolusion"), 
					DRAROTEC.SysUIPanelId.Dialog).request;
				break;
				
			default:
				// Unknown buttons store -1, which matches no case in phase 101.
				buttonNo = -1;
				break;
			}
			
			// Also stored on paths that set inputResult_; there, phase 1 finishes without reading
			// it.
			clickCellType_ = (SimGuildHallMembarCellType)buttonNo;
		}
	}
}
