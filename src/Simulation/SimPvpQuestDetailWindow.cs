/*
 * Controls the PvP quest detail screen. The constructor stores the hunter data and quest id and
 * marks the call origin as Competition. OnInitialize creates the view with the hunter's monster
 * limit, and cmdCreate forwards the hunter data and quest id to the view's cmdCreate. cmdInput
 * subscribes to the solo battle and sub-menu buttons and polls until a press or a global input
 * result sets inputResult_, then unsubscribes and ends with that result. The battle button leads
 * to SimQuestHelperListWindow, and the sub-menu button opens SimPvPBonusDialogWindow with the PvP
 * home bonus arrays.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
	public class SimPvpQuestDetailWindow : SimWindowBase{
		private	SimPvpQuestDetailView		view_;

		private SimWindowInputResult		inputResult_ = null;
		private DRAROTEC.SysCommandRequest		cmdRequest_ = null;

		private SimJsonPvPBattleHunterData	pvpHunterData_;
		private int							questId_;
	
		public SimPvpQuestDetailWindow( SimJsonPvPBattleHunterData pvpHunterData,int questId){
			pvpHunterData_=pvpHunterData;
			questId_ = questId;
			SimParamManager.callOtherScene.callFrom = SimCallFrom.Competition;
		}

		public override SimViewBase OnInitialize(){
			menuTitle = SysTextData.GetText("title_pvp_quest_detail");

			// Reads pvpHunterData_.limit, so the hunter data passed to the constructor must not be
			// null.
			view_ = new SimPvpQuestDetailView(pvpHunterData_.limit);

			return view_;
		}
		public override void cmdCreate(){
			switch (phase){
			case 0:
				// If there is no view, the create step is skipped and the command finishes on the
				// next phase.
				if (view != null){
					WaitCommand(view, view.cmdCreate, pvpHunterData_,questId_);

					phase++;
					break;
				}
				phase++;
				break;
			case 1:
				Done();
				break;
			}
		}

		public override void cmdInput(){
			switch (phase){
			case 0:
			// Phase 101 starts input over in the same way as phase 0.
			case 101:
				phase = 0;
				inputResult_ = null;
				cmdRequest_ = null;
				addCallback_();
				SimUIManager.BeginAcceptButtonPress();
				phase++;
				break;

			case 1:
				if (cmdRequest_ == null){
					// A result set by a button callback takes precedence. Otherwise the global
					// result is polled, and phase stays at 1 while both are null.
					if (inputResult_ == null){
						inputResult_ = SimUIManager.inputResult;
						if (inputResult_ == null){
							return;
						}
					}

					// The callbacks are removed before Done so the buttons can no longer overwrite
					// inputResult_ afterwards.
					removeCallback_();
					SimUIManager.EndAcceptButtonPress();
					Done(inputResult_);
					return;
				}

				phase = 100;
				removeCallback_();
				SimUIManager.EndAcceptButtonPress();
				WaitRequest(cmdRequest_);

				phase++;
				break;
			case 100:
				removeCallback_();
				SimUIManager.EndAcceptButtonPress();
				WaitRequest(cmdRequest_);

				phase++;
				break;
			}
		}

		public override void cmdShow(){
			SimUIManager.ticker.Setup(10133);
			SelfCommand(base.cmdShow, args[0]);
			Done();
		}

		private void addCallback_(){
			view_.pvpQuestDetail.buttonSolo.onPressOn += OnPressBattle;
			view_.buttonMenuSub.onPressOn += OnPressSub;
		}
		
		private void removeCallback_(){
			view_.pvpQuestDetail.buttonSolo.onPressOn -= OnPressBattle;
			view_.buttonMenuSub.onPressOn -= OnPressSub;
		}

		private void OnPressBattle(int buttonNo){
			// Continues to the helper list for the same hunter and quest.
			inputResult_ = new SimWindowInputResult{ 
				changeType = SimWindowChangeType.Next,
				nextWindow = new SimQuestHelperListWindow(pvpHunterData_,questId_)
			};
		}
		private void OnPressSub(int buttonNo){
			// The bonus arrays are read from SimParamManager.jsonPvPHome when the button is
			// pressed, so it must be set by then.
			inputResult_ = new SimWindowInputResult{
				changeType = SimWindowChangeType.Open,
				nextWindow = new SimPvPBonusDialogWindow(SimParamManager.jsonPvPHome.equipBonus,SimParamManager.jsonPvPHome.monsterBonus)
			};
		}
	}
}
