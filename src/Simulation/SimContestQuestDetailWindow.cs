/*
 * Window for one contest quest. It marks the shared call origin as Contest, sets its title, has
 * its view build the detail panel, and in cmdInput waits for either the solo battle button or a
 * result from SimUIManager. Pressing the button builds a quest request from the contest data,
 * chooses the next window, and input ends with that Next result.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation {
	/// <summary>
	/// コンテストのクエスト詳細のwindow
	/// </summary>
	public class SimContestQuestDetailWindow : SimWindowBase {

		private SimContestQuestDetailView view_;
		private SimWindowInputResult inputResult_;
		private SysCommandRequest cmdRequest_ = null;
		private SimJsonContestTop jsonData_ = null;

		public SimContestQuestDetailWindow(SimJsonContestTop jsonData) : base() {
			jsonData_ = jsonData;
			SimParamManager.callOtherScene.callFrom = SimCallFrom.Contest;
		}

		public override SimViewBase OnInitialize() {
			menuTitle = SysTextData.GetText("title_contest_quest_detail");

			view_ = new SimContestQuestDetailView();
			return view_;
		}

		public override void cmdCreate() {
			switch (phase) {
			case 0:
				if( view != null ){
				WaitCommand(view, view.cmdCreate, jsonData_);
				}
				phase++;
				break;
			case 1:
				Done();
				break;
			}
		}
		
		public override void cmdShow() {
			SimUIManager.ticker.Setup(10135);
			SelfCommand(base.cmdShow, args);
			Done();
		}

		public override void cmdInput() {
			switch (phase) {
			case 0:
				phase = 0;
				inputResult_ = null;
				cmdRequest_ = null;
				AddCallback();
				SimUIManager.BeginAcceptButtonPress();
				phase++;
				break;
			case 1:
				// A pending request goes to phase 100, which stops accepting input and waits for
				// it. Phase 101 then restarts input at phase 0.
				if( cmdRequest_ != null ){
					phase = 100;
					goto case 100;
				}
				// The button callback may already have set inputResult_; otherwise the global
				// result is polled on each call.
				if (inputResult_ == null) {
					inputResult_ = SimUIManager.inputResult;
					if (inputResult_ == null) {
						return;
					}
				}
				RemoveCallback();
				SimUIManager.EndAcceptButtonPress();
				Done(inputResult_);
				break;
			case 100:
				RemoveCallback();
				SimUIManager.EndAcceptButtonPress();
				WaitRequest(cmdRequest_);
				phase++;
				break;
			case 101:
				goto case 0;
			}
		}

		private void AddCallback() {
			view_.questDetail.buttonSolo.onPressOn += OnPressBattle;
		}
		private void RemoveCallback() {
			view_.questDetail.buttonSolo.onPressOn -= OnPressBattle;
		}
		private void OnPressBattle(int buttonNo) {
			// Only questId and the qualify data are copied from the contest data.
			SimJsonQuestData jsonData = new SimJsonQuestData();
			jsonData.questId = jsonData_.questData.questId;
			jsonData.QuestQualifyData = jsonData_.questData.qualify;
			SimJsonQuestBaseData baseData = SimParamManager.jsonQuestBaseDatas[jsonData_.questData.questId];

			// A fixed-deck quest without a dummy helper goes straight to deck selection. Every
			// other case goes to the helper list first.
			if( !jsonData.isSetDummyHelper && baseData.fixedDeck ){
				inputResult_ = new SimWindowInputResult { changeType = SimWindowChangeType.Next, nextWindow = new SimQuestDeckSelectWindow( jsonData, null ) };
			}else{
				inputResult_ = new SimWindowInputResult { changeType = SimWindowChangeType.Next, nextWindow = new SimQuestHelperListWindow( jsonData ) };
			}
		}
	}

}
