/*
 * Holds the competition quest detail screen and its rules popup, each split into a view that
 * builds panels and a window that handles input. Every cmd method is called again and again while
 * the phase drives it, and it ends by calling Done. The detail view loads its prefabs in the
 * background, builds the detail panel and a rule button, and plays the shared window animation on
 * show and hide. The detail window waits for a button: the solo and multi entries first pass the
 * competition consume check, while the rule button opens SimCompeRuleWindow directly, whose OK
 * press closes it again.
 */
using System;
using UnityEngine;

namespace Simulation 
{
	using DRAROTEC;

	/// <summary>
	/// Loads its two prefabs asynchronously in phase 0 and builds the panels in phase 1, once every
	/// load is done.
	/// </summary>
	public class SimCompeQuestDetailView : SimPanelView
	{
		SimJsonQuestData	questData_;
		SimJsonQuestBaseData	questBaseData_;
		/// <summary>
		/// One request per ResourceType entry, all made in cmdCreate phase 0 and unloaded together
		/// in release_.
		/// </summary>
		DRAROTEC.SysResourceRequest[]	requests_;

		SimUICompeQuestDetail	questDetail_;
		SimUIButton ruleButton_;

		/// <summary>
		/// Indexed by ResourceType, so the order here must match the enum.
		/// </summary>
		string[]	ResourceNames = new string[] {
			"Assets/Sim Assets/Interfaces/Prefabs/Compe/Detail/SimCompetitionDetail.prefab",
			"Assets/Sim Assets/Interfaces/Prefabs/Compe/Detail/SimCompeRuleButton.prefab",
		};

		private enum ResourceType : int
		{
			SimQuestDetail		= 0,	//!< 大会詳細
			RuleButton			= 1,	//!< ルールボタン

			/// <summary>
			/// Num is the entry count, used to size the request array and to bound the loops.
			/// </summary>
			Num
		};

		/// <summary>
		/// Only stores the quest data; nothing is loaded until cmdCreate runs.
		/// </summary>
		public SimCompeQuestDetailView(SimJsonQuestData questData, SimJsonQuestBaseData questBaseData)
		{
			questData_ = questData;
			questBaseData_ = questBaseData;
		}

		/// <summary>
		/// Null before cmdCreate finishes and again after release_.
		/// </summary>
		public SimUICompeQuestDetail	questDetail {
			get { return questDetail_; }
		}
		public SimUIButton ruleButton {
			get { return ruleButton_; }
		}

		public override void cmdCreate()
		{
			switch(phase) {
				case 0:
					// The array order follows ResourceType, which indexes ResourceNames.
					requests_ = new DRAROTEC.SysResourceRequest[(int)ResourceType.Num];
					for(int i = 0; i < (int)ResourceType.Num; ++i) {
						requests_[i] = DRAROTEC.SysResourceLoader.Load(ResourceNames[i], DRAROTEC.SysResourceLoadType.Async, false);
					}
					phase++;
					break;

				case 1:
					for(int i = 0; i < (int)ResourceType.Num; ++i) {
						// Returning keeps the phase, so this check repeats on the next call until
						// all loads finish.
						if(!requests_[i].isDone)	return;
					}

					//!< 大会詳細なパネルをつくる
					questDetail_ = DRAROTEC.SysUIPanelManager.Instantiate2d(panelId, DRAROTEC.SysUIAnchorType.CenterScale, requests_[(int)ResourceType.SimQuestDetail].prefab).GetComponent<SimUICompeQuestDetail>();

					// Reads the rule data from SimParamManager.jsonCompeTop, which must already be
					// loaded when this view is created.
					questDetail_.Setup(questData_, questBaseData_, SimParamManager.jsonCompeTop.compeRuleData);

					//!< 説明ルールボタン
					ruleButton_ = DRAROTEC.SysUIPanelManager.Instantiate2d(panelId, DRAROTEC.SysUIAnchorType.TopRight, requests_[(int)ResourceType.RuleButton].prefab).GetComponent<SimUIButton>();

					Done(null);
					break;
			}
		}

		public override void cmdShow()
		{
			switch(phase) {
				case 0:
					// Only argument 6 plays this view's open animation. Any other value goes to
					// the base show.
					if((int)args[0] != 6)
					{
						SelfCommand(()=>{base.cmdShow();}, args);
						Done(null);
						return;
					}
					ShowPanel();
					questDetail_.gameObject.SetActive(true);
					// The animation is started here and waited for in phase 1 on later calls.
					questDetail_.anime.PlayForward("common_window_01");
					++phase;
					break;
				case 1:
					if(questDetail_.anime.IsAnimating("common_window_01"))
					{
						return;
					}
					Done(null);
					break;
			}
		}

		public override void cmdHide()
		{
			switch(phase) {
				case 0:
					// Only argument 7 plays the close animation. Any other value goes to the base
					// hide.
					if((int)args[0] != 7)
					{
						SelfCommand(()=>{base.cmdHide();}, args);
						Done(null);
						return;
					}
					// Closing plays the same animation backwards; phase 1 waits for it the same
					// way.
					questDetail_.anime.PlayReverse("common_window_01");
					++phase;
					break;
				case 1:
					if(questDetail_.anime.IsAnimating("common_window_01"))
					{
						return;
					}
					Done(null);
					break;
			}
		}

		public override void cmdRelease()
		{
			// Unloads and destroys first, then reports the command done.
			release_();
			Done(null);
		}

		protected override void OnDestroy()
		{
			release_();
			base.OnDestroy();
		}

		/// <summary>
		/// Fields are nulled, so a second call from OnDestroy after cmdRelease does nothing.
		/// </summary>
		protected void	release_()
		{
			if(questDetail_!=null)
			{
				GameObject.Destroy(questDetail_.gameObject);
				questDetail_ = null;
			}
			if(requests_!=null)
			{
				for(int i=0; i<(int)ResourceType.Num; ++i)
				{
					// requests_ is set only after phase 0 has filled every entry, so each index
					// holds a request here.
					requests_[i].UnloadAsset();
				}
				requests_ = null;
			}
		}

	}

	/// <summary>
	/// Detail window for one competition quest: shows SimCompeQuestDetailView and turns a button
	/// press into the next window, with a cost check first for battle entries.
	/// </summary>
	public class SimCompeQuestDetailWindow : SimWindowBase
	{
		SimJsonQuestData	questData_;
		SimJsonQuestBaseData	questBaseData_;
		SimCompeQuestDetailView	view_;
		SimWindowInputResult	inputResult_;
		/// <summary>
		/// Set by the solo and multi buttons, so cmdInput knows to run the consume check; it is
		/// cleared again on any check result other than true.
		/// </summary>
		bool	battleStart_;

		public SimCompeQuestDetailWindow(SimJsonQuestData questData)
		{
			questData_ = questData;
			// The base data is looked up once by questId and shared with the view.
			questBaseData_ = SimBaseDataUtil.GetCompeQuestBaseData(questData_.questId);
		}

		public override SimViewBase OnInitialize()
		{
			menuTitle = DRAROTEC.SysTextData.GetText("title_quest_detail");
			view_ = new SimCompeQuestDetailView(questData_, questBaseData_);
			return view_;
		}

		public override void cmdInput()
		{
			switch(phase) {
				case 0:
					// Cleared before the callbacks are added, so only a press from this round of
					// input counts.
					inputResult_ = null;
					addCallback_();
					SimUIManager.BeginAcceptButtonPress();
					++phase;
					break;
				case 1:
					if(inputResult_==null)
					{
						// A pending SimUIManager.inputResult also ends the wait, even when no
						// button of this window was pressed.
						inputResult_ = SimUIManager.inputResult;
						if(inputResult_==null){ return; }
					}
					removeCallback_();
					SimUIManager.EndAcceptButtonPress();
					// Solo and multi entry go through the consume check first. The rule button
					// finishes directly.
					if(!battleStart_){
						Done(inputResult_);
					}else{
						// The check uses this quest's license; its result is read in phase 2
						// through lastRequest.
						WaitSequence(new Simulation.SimSeqConsumeCheck(SimConsumeType.Competition,questData_.license));
						++phase;
					}
					break;
				case 2:
					// The check result is either a window change or a bool.
					if(lastRequest.result is SimWindowInputResult) {
						battleStart_ = false;
						Done(lastRequest.result as SimWindowInputResult);
						return;
					}
					// A false result returns to phase 0, which registers the callbacks again and
					// waits for new input.
					if(!((bool)lastRequest.result)) {
						battleStart_ = false;
						phase = 0;
						return;
					}
					// A true result lets the window chosen by the button go ahead.
					Done(inputResult_);
					break;
			}
		}

		private void addCallback_()
		{
			// The callbacks are attached only while cmdInput waits in phase 1, and removeCallback_
			// takes off exactly the same four.
			view_.questDetail.buttonSolo.onPressOn += OnPressSolo;
			view_.questDetail.buttonMulti.onPressOn += OnPressMulti;
			view_.questDetail.buttonMultiFriend.onPressOn += OnPressMultiFriend;
			view_.ruleButton.onPressOn += OnPressRule;
		}

		private void removeCallback_()
		{
			view_.questDetail.buttonSolo.onPressOn -= OnPressSolo;
			view_.questDetail.buttonMulti.onPressOn -= OnPressMulti;
			view_.questDetail.buttonMultiFriend.onPressOn -= OnPressMultiFriend;
			view_.ruleButton.onPressOn -= OnPressRule;
		}

		private void OnPressSolo(int buttonNo)
		{
			battleStart_ = true;
			// Solo play goes next to the helper list for this quest.
			inputResult_ = new SimWindowInputResult() {
				changeType = SimWindowChangeType.Next,
				nextWindow = new SimQuestHelperListWindow(questData_),
			};
		}

		private void OnPressMulti(int buttonNo)
		{
			battleStart_ = true;
			inputResult_ = new SimWindowInputResult() {
				changeType = SimWindowChangeType.Next,
				nextWindow = new SimQuestDeckSelectMultiWindow(questData_, false),
			};
		}

		private void OnPressMultiFriend(int buttonNo)
		{
			battleStart_ = true;
			inputResult_ = new SimWindowInputResult() {
				changeType = SimWindowChangeType.Next,
				nextWindow = new SimQuestDeckSelectMultiWindow(questData_, true),
			};
		}

		/// <summary>
		/// battleStart_ is left unchanged, so opening the rules needs no cost check.
		/// </summary>
		private void OnPressRule(int buttonNo)
		{
			inputResult_ = new SimWindowInputResult() {
				changeType = SimWindowChangeType.Open,
				nextWindow = new SimCompeRuleWindow(),
			};
		}

	}

	/// <summary>
	/// Rules popup panel: loads a single prefab and fills it with the competition rule data.
	/// </summary>
	public class SimCompeRuleView : SimPanelView
	{
		DRAROTEC.SysResourceRequest[]	requests_;

		SimUICompeQuestRule	rule_;

		string[]	ResourceNames = new string[] {
		"Assets/Sim Assets/Interfaces/Prefabs/Compe/Detail/SimCompetitonRule.prefab",
		};

		private enum ResourceType : int
		{
			Rule		= 0,	//!< ルール

			Num
		};

		public SimCompeRuleView()
		{
		}

		public SimUICompeQuestRule	rule {
			get { return rule_; }
		}

		public override void cmdCreate()
		{
			switch(phase) {
			case 0:
				// Same loading pattern as the detail view, with a single entry.
				requests_ = new DRAROTEC.SysResourceRequest[(int)ResourceType.Num];
				for(int i = 0; i < (int)ResourceType.Num; ++i) {
					requests_[i] = DRAROTEC.SysResourceLoader.Load(ResourceNames[i], DRAROTEC.SysResourceLoadType.Async, false);
				}
				phase++;
				break;

			case 1:
				for(int i = 0; i < (int)ResourceType.Num; ++i) {
					if(!requests_[i].isDone)	return;
				}
				rule_ = DRAROTEC.SysUIPanelManager.Instantiate2d(panelId, DRAROTEC.SysUIAnchorType.CenterScale, requests_[(int)ResourceType.Rule].prefab).GetComponent<SimUICompeQuestRule>();
				// Relies on SimParamManager.jsonCompeTop being loaded, as the detail view does.
				rule_.Setup(SimParamManager.jsonCompeTop.compeRuleData);
				Done(null);
				break;
			}
		}

		public override void cmdRelease()
		{
			release_();
			Done(null);
		}

		protected override void OnDestroy()
		{
			release_();
			base.OnDestroy();
		}

		protected void	release_()
		{
			if(rule_!=null)
			{
				GameObject.Destroy(rule_.gameObject);
				rule_ = null;
			}
		}

	}

	/// <summary>
	/// Rules popup window; it creates its view itself and closes when OK is pressed.
	/// </summary>
	public class SimCompeRuleWindow : SimWindowBase
	{
		SimCompeRuleView	view_;
		DRAROTEC.SysCommandRequest	cmdRequest_;
		SimWindowInputResult	inputResult_;

		public SimCompeRuleWindow()
		{
		}

		public override SimViewBase OnInitialize()
		{
			menuTitle = DRAROTEC.SysTextData.GetText("compe_rule");
			view_ = new SimCompeRuleView();
			return view_;
		}

		public override void cmdCreate()
		{
			switch(phase) {
				case 0:
					// Phase 1 finishes this window's create only after the view's cmdCreate has
					// run.
					WaitCommand(view_, ()=>{view_.cmdCreate();});
					++phase;
					break;
				case 1:
					Done(null);
					break;
			}
		}

		public override void cmdInput()
		{
			switch(phase) {
				case 0:
					inputResult_ = null;
					// cmdRequest_ is only ever cleared in this class, so phase 1 goes down the
					// input path.
					cmdRequest_ = null;
					addCallback_();
					SimUIManager.BeginAcceptButtonPress();
					++phase;
					break;
				case 1:
					if(cmdRequest_!=null)
					{
						// Combined with the increment below, the next call runs case 101 directly.
						phase=100;
						removeCallback_();
						SimUIManager.EndAcceptButtonPress();
						WaitRequest(cmdRequest_);
						++phase;
						break;
					}
					if(inputResult_==null)
					{
						inputResult_ = SimUIManager.inputResult;
						if(inputResult_==null){ return; }
					}
					removeCallback_();
					SimUIManager.EndAcceptButtonPress();
					// The result from OK, or any result taken from SimUIManager, ends the popup's
					// input.
					Done(inputResult_);
					break;

				// 非同期コマンド実行
				case 100:
					removeCallback_();
					SimUIManager.EndAcceptButtonPress();
					WaitRequest(cmdRequest_);
					++phase;
					break;

				// 非同期コマンド実行終了
				case 101:
					inputResult_ = cmdRequest_.result as SimWindowInputResult;
					if(inputResult_!=null)
					{
						Done(inputResult_);
						return;
					}
					// A result that is not a window change leaves the phase at 101, and it is
					// checked again on the next call.
					break;
			}
		}

		private void addCallback_()
		{
			view_.rule.okButton.onPressOn += OnPressOK;
		}

		private void removeCallback_()
		{
			view_.rule.okButton.onPressOn -= OnPressOK;
		}

		private void OnPressOK(int buttonNo)
		{
			inputResult_ = new SimWindowInputResult() {
				changeType = SimWindowChangeType.Close,
			};
		}
	}
}
